/*
 * Drives the settings and mods dialogs as a user would. Each test seeds config.ini in the test
 * folder and shows the form so it loads its controls from that file. It then changes controls
 * found by name, clicks Save and rereads config.ini through IniFile to check what was written.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DorneVia.Tests
{
    public class DialogTests : TestFolder
    {
        [Fact]
        public void SettingsDialogWritesItsKeysAndMutesTheLauncher()
        {
            // minimizeOnLaunch is the only key seeded, so muteLauncher is absent from the file and
            // its box is expected to start unchecked.
            File.WriteAllLines("config.ini", new[] { "[Settings]", "minimizeOnLaunch=true" });
            SettingsForm settings = new SettingsForm();
            settings.Show();
            Assert.True(Find<CheckBox>(settings, "CB_MinimizeOnLaunch").Checked);
            Assert.False(Find<CheckBox>(settings, "CB_MuteLauncher").Checked);
            Find<CheckBox>(settings, "CB_MuteLauncher").Checked = true;
            Find<CheckBox>(settings, "CB_MinimizeOnLaunch").Checked = false;
            Find<Button>(settings, "Button_Save").PerformClick();

            IniFile iniFile = new IniFile("config.ini");
            Assert.Equal("true", iniFile.Read("muteLauncher", "Settings"));
            Assert.Equal("false", iniFile.Read("minimizeOnLaunch", "Settings"));
            // closeOnLaunch was never in the file, yet Save writes it from its unchecked box.
            Assert.Equal("false", iniFile.Read("closeOnLaunch", "Settings"));
            // A new Form1 reads the saved mute flag back from config.ini.
            using (Form1 form = new Form1())
                Assert.True(form.GetIsMuted());
        }

        [Fact]
        public void ModsDialogShowsModsOnUnlessFalseAndWritesSWGMods()
        {
            // useSounds=false is the only mod flag present. The asserts show that an absent flag
            // reads as checked and only the literal false unchecks a box.
            File.WriteAllLines("config.ini", new[] { "[SWGMods]", "useSounds=false", "maxFPS=144", "maxRAM=2048" });
            ModsForm mods = new ModsForm();
            mods.Show();
            Assert.False(Find<CheckBox>(mods, "CB_Sounds").Checked);
            Assert.True(Find<CheckBox>(mods, "CB_Borfection").Checked);
            Assert.Equal(144, Find<NumericUpDown>(mods, "IF_MaxFPS").Value);
            Find<CheckBox>(mods, "CB_HQSpecies").Checked = false;
            Find<NumericUpDown>(mods, "IF_MaxRAM").Value = 3072;
            Find<Button>(mods, "Button_Save").PerformClick();

            IniFile iniFile = new IniFile("config.ini");
            Assert.Equal("true", iniFile.Read("useBorfection", "SWGMods"));
            Assert.Equal("false", iniFile.Read("useHQSpecies", "SWGMods"));
            Assert.Equal("false", iniFile.Read("useSounds", "SWGMods"));
            Assert.Equal("true", iniFile.Read("useSmoothMovement", "SWGMods"));
            Assert.Equal("144", iniFile.Read("maxFPS", "SWGMods"));
            Assert.Equal("3072", iniFile.Read("maxRAM", "SWGMods"));
        }
    }
}
