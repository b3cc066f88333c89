// Stand-in for the maker's licence validation (MTC.Security.LicenseValidation, not available): no
// licence ever validates, so the program stays in its trial.
namespace MTC.Security.LicenseValidation
{
    public static class LicenseValidator
    {
        /// <summary>
        /// Whether a valid licence for the product is installed: never.
        /// </summary>
        public static bool Validate(string product)
        {
            return false;
        }
    }
}
