/*
 * Checks what Form1 does on start: in an empty folder it writes a default config.ini and, with no
 * client present, offers only an install. With a filled config.ini it reads the title and
 * addresses from it.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DorneVia.Tests
{
    public class StartTests : TestFolder
    {
        [Fact]
        public void NewConfigGetsTheManifestAddressAndNoClientOffersInstall()
        {
            // No config.ini exists yet, so the form creates one with a placeholder manifest
            // address and reads that back.
            using (Form1 form = new Form1())
            {
                form.Show();
                Assert.Equal("PutManifestURLAddressHere", new IniFile("config.ini").Read("manifestAddress"));
                Assert.Equal("PutManifestURLAddressHere", form.manifestURL);
                Assert.False(form.isInstalled);
                Assert.Equal("Install", Find<Button>(form, "Button_Play").Text);
                // Of these four buttons, only Play, labelled Install, is usable before a client
                // exists.
                Assert.True(Find<Button>(form, "Button_Play").Enabled);
                Assert.False(Find<Button>(form, "Button_Scan").Enabled);
                Assert.False(Find<Button>(form, "Button_Utinni").Enabled);
                Assert.False(Find<Button>(form, "Button_Update").Enabled);
            }
        }

        [Fact]
        public void ConfigNameBecomesTheTitle()
        {
            // name becomes the window title, and the three addresses end up in the form's public
            // fields.
            File.WriteAllLines("config.ini", new[] { "[DorneVia]", "manifestAddress=http://127.0.0.1:1/manifest.xml", "name=Test Galaxy", "websiteAddress=http://web", "discordAddress=http://chat" });
            using (Form1 form = new Form1())
            {
                form.Show();
                Assert.Equal("Test Galaxy", form.Text);
                Assert.Equal("http://127.0.0.1:1/manifest.xml", form.manifestURL);
                Assert.Equal("http://web", form.websiteURL);
                Assert.Equal("http://chat", form.discordURL);
            }
        }
    }
}
