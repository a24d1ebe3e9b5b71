/*
 * Checks IniFile's contract on files in the test folder. A read of a missing file, section or key
 * gives an empty string rather than failing, and KeyExists tells present keys from absent ones.
 * Write edits the file in place, creating the file or a section when needed.
 */
using System.IO;
using Xunit;

namespace DorneVia.Tests
{
    public class IniFileTests : TestFolder
    {
        [Fact]
        public void ReadGivesEmptyForMissingFileSectionOrKey()
        {
            Assert.Equal("", new IniFile("none.ini").Read("key", "Section"));
            File.WriteAllText("a.ini", "[Section]\nkey=1\n");
            IniFile iniFile = new IniFile("a.ini");
            Assert.Equal("", iniFile.Read("key", "Other"));
            Assert.Equal("", iniFile.Read("other", "Section"));
            // Without a section, Read looks in the default section (DorneVia, as the next test
            // shows), not in Section, so key is not found.
            Assert.Equal("", iniFile.Read("key"));
            Assert.False(iniFile.KeyExists("other", "Section"));
            Assert.True(iniFile.KeyExists("key", "Section"));
        }

        [Fact]
        public void WriteCreatesTheFileWithTheProgramsSectionByDefault()
        {
            IniFile iniFile = new IniFile("new.ini");
            iniFile.Write("manifestAddress", "http://x/manifest.xml");
            iniFile.Write("maxFPS", "60", "SWGMods");
            // The added section is set off from the one before it by a blank line.
            Assert.Equal(new[] { "[DorneVia]", "manifestAddress=http://x/manifest.xml", "", "[SWGMods]", "maxFPS=60" }, File.ReadAllLines("new.ini"));
            Assert.Equal("http://x/manifest.xml", iniFile.Read("manifestAddress"));
        }

        [Fact]
        public void WriteReplacesOrAddsTheKeyInItsOwnSectionKeepingOtherLines()
        {
            File.WriteAllLines("c.cfg", new[] { "; comment", "[ClientGame]", "loginClientID=old", "skipIntro=true", "", "[Station]", "subscriptionFeatures=1" });
            IniFile iniFile = new IniFile("c.cfg");
            iniFile.Write("loginClientID", "acc2", "ClientGame");
            iniFile.Write("skipSplash", "true", "ClientGame");
            // skipSplash goes after the section's last key and before the blank line that ends it;
            // the comment line outside any section is kept.
            Assert.Equal(new[] { "; comment", "[ClientGame]", "loginClientID=acc2", "skipIntro=true", "skipSplash=true", "", "[Station]", "subscriptionFeatures=1" }, File.ReadAllLines("c.cfg"));
            Assert.Equal("acc2", iniFile.Read("loginClientID", "ClientGame"));
            Assert.Equal("1", iniFile.Read("subscriptionFeatures", "Station"));
        }
    }
}
