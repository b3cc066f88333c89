/*
 * Checks the text of the signature panel. With no signature it reads unverified and has no name.
 * With a signature it reads verified and shows the signer's first and last name joined by a space,
 * along with the signature's time.
 */
using LORRIRIA.Properties;
using LORRIRIA.Reports.PrintTemplates;
using LORRIRIA.Security;
using Xunit;

namespace LORRIRIA.Tests
{
    public class PrintingTests
    {
        [Fact]
        public void SignaturePanel_ShowsWhetherWhoAndWhenTheReportWasSigned()
        {
            var unsigned = new SignaturePanelVM(null);
            Assert.Equal(Resources.UNVERIFIED, unsigned.SignedString);
            Assert.Null(unsigned.SignedName);

            // The panel's signer name is expected to come from this current user, so the user is
            // set before the signature is made.
            Secure.CurrentUser = User.CreateUser(1, 1, "ann", string.Empty, string.Empty, "Ann", "Lee", "ann@example.com", 0, 0, true, 0);
            var signature = new Signature(true, "Checked");
            var signed = new SignaturePanelVM(signature);

            Assert.Equal(Resources.VERIFIED, signed.SignedString);
            Assert.Equal("Ann Lee", signed.SignedName);
            // The panel shows the time stored on the signature itself.
            Assert.Equal(signature.SignTime, signed.SignedTime);
        }
    }
}
