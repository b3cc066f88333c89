/*
 * Round-trips the interop preference page through the application settings. Saving stores every
 * field with the key in a form other than its plain text. Loading restores each field, and the
 * HTTP and named-pipe addresses are built from scheme, port and service name. A stored key that
 * fails to decrypt loads as an empty string.
 */
using LORRIRIA.PreferenceUI;
using LORRIRIA.Properties;
using Xunit;

namespace LORRIRIA.Tests
{
    public class PreferenceTests
    {
        [Fact]
        public void InteropSettings_AreSavedAndLoaded_WithTheKeyEncrypted()
        {
            var page = new InteropVM
            {
                ServiceName = "Lab",
                UserName = "service",
                HTTPPort = 8443,
                UseHTTPS = true,
                EnableHTTP = true,
                EnableNamedPipes = true,
                EnableMaster = true,
                Key = "k3y"
            };
            // The page writes into Settings.Default, which a fresh page then reads back.
            page.SaveChanges();
            Assert.NotEqual("k3y", Settings.Default.InteropPassword);

            var loaded = new InteropVM();
            loaded.LoadSettings();
            Assert.Equal(new object[] { "Lab", "service", 8443, true, true, true, true, "k3y" },
                         new object[] { loaded.ServiceName, loaded.UserName, loaded.HTTPPort, loaded.UseHTTPS, loaded.EnableHTTP, loaded.EnableNamedPipes, loaded.EnableMaster, loaded.Key });
            // UseHTTPS selects the https scheme, and the port and service name complete the
            // address.
            Assert.Equal("https://localhost:8443/Lab", loaded.HTTPAddress);
            Assert.Equal("net.pipe://localhost/Lab", loaded.NamedPipeAddress);

            // A key that can't be decrypted loads as empty.
            Settings.Default.InteropPassword = "bm55WUThB4C1mDMcDP==";
            // Loading must cope with a stored key that did not come from the encryption; the test
            // expects no exception and an empty key.
            loaded.LoadSettings();
            Assert.Equal(string.Empty, loaded.Key);
        }
    }
}
