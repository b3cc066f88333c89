namespace LORRIRIA.Email
{
    public partial class EmailTestInformation
    {
        /// <summary>No test made yet.</summary>
        public EmailTestInformation()
        {
        }
    }
}
