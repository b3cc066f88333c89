namespace LORRIRIA.Exporters
{
    /// <summary>
    /// One packet of a PocketPC XML file's data stream: its number, its bytes as decimal text each
    /// followed by a comma, and the low 8 bits of their sum.
    /// </summary>
    public struct Packet
    {
        public int PackNumber;

        public string PackData;

        public int PackDataCheck;
    }
}
