using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace LORRIRIA.Tests
{
    public class Sha256HasherTests
    {
        private static readonly byte[] Data = Encoding.ASCII.GetBytes("LORRIRIA data logger");

        private static byte[] Digest()
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Data);
        }

        [Fact]
        public void VerifyHash_AcceptsDigestWordsOffsetByIndexStoredLittleEndian()
        {
            byte[] digest = Digest();
            byte[] expected = new byte[32];
            for (int i = 0; i < 8; i++)
            {
                uint word = (uint)(digest[i * 4] << 24 | digest[i * 4 + 1] << 16 | digest[i * 4 + 2] << 8 | digest[i * 4 + 3]);
                BitConverter.GetBytes(word + (uint)i).CopyTo(expected, i * 4);
            }

            var hasher = new Sha256Hasher();
            Assert.True(hasher.VerifyHash(Data, expected));
            // The state is reset after each check, so the same instance verifies again.
            Assert.True(hasher.VerifyHash(Data, expected));
        }

        [Fact]
        public void VerifyHash_RefusesThePlainDigest()
        {
            Assert.False(new Sha256Hasher().VerifyHash(Data, Digest()));
        }
    }
}
