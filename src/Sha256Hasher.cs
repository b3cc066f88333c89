/*
 * Checks whether data hashes to an expected value using the SHA-256 compression steps. VerifyHash
 * pads the data into big-endian 32-bit words and runs each 16-word block through a 64-round loop
 * that updates the eight-word _state. It then adds each word's index to the result and compares it
 * with words read from expectedHash. The helper functions supply the schedule expansion and round
 * mixing. _state is shared between calls, so VerifyHash resets it with Initialize before
 * returning.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// SHA-256 based hash check; each result word is offset by its index before comparison.
/// </summary>
internal sealed class Sha256Hasher
{
    #region Fields (2) 

    private uint[] _state;
    /// <summary>
    /// One constant per compression round, indexed by the round number 0–63.
    /// </summary>
    private readonly uint[] _roundConstants = new uint[]
    {
        1116352408u, 1899447441u, 3049323471u, 3921009573u, 961987163u, 1508970993u, 2453635748u, 2870763221u,
        3624381080u, 310598401u, 607225278u, 1426881987u, 1925078388u, 2162078206u, 2614888103u, 3248222580u,
        3835390401u, 4022224774u, 264347078u, 604807628u, 770255983u, 1249150122u, 1555081692u, 1996064986u,
        2554220882u, 2821834349u, 2952996808u, 3210313671u, 3336571891u, 3584528711u, 113926993u, 338241895u,
        666307205u, 773529912u, 1294757372u, 1396182291u, 1695183700u, 1986661051u, 2177026350u, 2456956037u,
        2730485921u, 2820302411u, 3259730800u, 3345764771u, 3516065817u, 3600352804u, 4094571909u, 275423344u,
        430227734u, 506948616u, 659060556u, 883997877u, 958139571u, 1322822218u, 1537002063u, 1747873779u,
        1955562222u, 2024104815u, 2227730452u, 2361852424u, 2428436474u, 2756734187u, 3204031479u, 3329325298u
    };

    #endregion Fields 

    #region Constructors (1) 

    public Sha256Hasher()
    {
        Initialize();
    }

    #endregion Constructors 

    #region Methods (10) 

    /// <summary>
    /// Resets the eight chaining words to their fixed starting values; every hash must begin from
    /// this state.
    /// </summary>
    public void Initialize()
    {
        _state = new uint[8];
        _state[0] = 1779033703u;
        _state[1] = 3144134277u;
        _state[2] = 1013904242u;
        _state[3] = 2773480762u;
        _state[4] = 1359893119u;
        _state[5] = 2600822924u;
        _state[6] = 528734635u;
        _state[7] = 1541459225u;
    }

    public bool VerifyHash(byte[] data, byte[] expectedHash)
    {
        uint[] padded = CreatePaddedArray(data);
        uint[] schedule = new uint[64];
        // expectedHash is read as little-endian 32-bit words by BinaryReader, and trailing bytes
        // beyond a multiple of four are ignored. The final comparison can succeed only when
        // exactly eight words are read, that is 32 to 35 bytes.
        int expectedLength = expectedHash.Length / 4;
        uint[] expected = new uint[expectedLength];

        using (var reader = new BinaryReader(new MemoryStream(expectedHash), Encoding.ASCII))
        {
            for (int index = 0; index < expectedLength; index++)
            {
                expected[index] = reader.ReadUInt32();
            }
        }

        // Each 16-word block is folded into _state, so blocks must be processed in order; the
        // state after the last block is the digest.
        for (int block = 0; block < padded.Length; block += 16)
        {
            uint a = _state[0];
            uint b = _state[1];
            uint c = _state[2];
            uint d = _state[3];
            uint e = _state[4];
            uint f = _state[5];
            uint g = _state[6];
            uint h = _state[7];

            int t = 0;
            for (; t < 16; t++)
            {
                schedule[t] = padded[block + t];
            }
            // Schedule words 16–63 are derived from earlier words with the two small-sigma
            // helpers.
            for (; t < 64; t++)
            {
                schedule[t] = LSigma1(schedule[t - 2]) + schedule[t - 7] + LSigma0(schedule[t - 15]) + schedule[t - 16];
            }

            for (t = 0; t < 64; t++)
            {
                uint temp1 = h + USigma1(e) + Ch(e, f, g) + _roundConstants[t] + schedule[t];
                uint temp2 = USigma0(a) + Maj(a, b, c);
                h = g;
                g = f;
                f = e;
                e = d + temp1;
                d = c;
                c = b;
                b = a;
                a = temp1 + temp2;
            }

            _state[0] += a;
            _state[1] += b;
            _state[2] += c;
            _state[3] += d;
            _state[4] += e;
            _state[5] += f;
            _state[6] += g;
            _state[7] += h;
        }

        uint[] result = new uint[8];
        for (uint index = 0u; index < 8u; index++)
        {
            // Word i of the digest is offset by i before comparing: word 0 is unchanged and word 7
            // grows by 7, wrapping on overflow.
            result[index] = _state[index] + index;
        }

        // Reset so the next call starts from the initial state instead of this digest.
        Initialize();
        return result.SequenceEqual(expected);
    }

    private uint[] CreatePaddedArray(byte[] data)
    {
        int wordIndex, shift;
        int length = data.Length;
        // Leaves room for the data, one 0x80 marker byte and an 8-byte length, rounded up to whole
        // 16-word blocks. For example, 5 bytes give ((5+8)/64+1)*16 = 16 words, and 56 bytes give
        // 32.
        int wordCount = ((length + 8) / 64 + 1) * 16;
        uint[] words = new uint[wordCount];

        for (int index = 0; index < length; index++)
        {
            wordIndex = index / 4;
            // Bytes are packed big-endian: the first byte of each group of four lands in bits
            // 24–31 of its word.
            shift = 3 - index % 4;
            words[wordIndex] |= (uint)data[index] << shift * 8;
        }

        wordIndex = length / 4;
        shift = 3 - length % 4;
        // The 0x80 marker goes in the byte right after the data; for 5 bytes it sits in word 1 at
        // shift 16.
        words[wordIndex] |= 128u << shift * 8;

        // The last two words hold the bit length as a 64-bit value: the high word gets length >>
        // 29 and the low word length << 3. So 5 bytes store 0 and 40.
        words[wordCount - 2] = (uint)length >> 29;
        words[wordCount - 1] = (uint)(length << 3);
        return words;
    }

    private uint LSigma0(uint x)
    {
        return RotateRight(x, 7) ^ RotateRight(x, 18) ^ x >> 3;
    }

    private uint LSigma1(uint x)
    {
        return RotateRight(x, 17) ^ RotateRight(x, 19) ^ x >> 10;
    }

    private uint USigma0(uint x)
    {
        return RotateRight(x, 2) ^ RotateRight(x, 13) ^ RotateRight(x, 22);
    }

    private uint USigma1(uint x)
    {
        return RotateRight(x, 6) ^ RotateRight(x, 11) ^ RotateRight(x, 25);
    }

    /// <summary>
    /// Bit by bit, takes y where x is 1 and z where x is 0.
    /// </summary>
    private uint Ch(uint x, uint y, uint z)
    {
        return (x & y) ^ (~x & z);
    }

    /// <summary>
    /// Bit by bit, gives the value held by at least two of the three inputs.
    /// </summary>
    private uint Maj(uint x, uint y, uint z)
    {
        return (x & y) ^ (x & z) ^ (y & z);
    }

    private uint RotateRight(uint x, int bits)
    {
        // Masking keeps the count in 0–31. A count of 0 returns x unchanged, because C# also masks
        // the 32-bit left shift.
        bits &= 31;
        return x >> bits | x << 32 - bits;
    }

    #endregion Methods 
}
