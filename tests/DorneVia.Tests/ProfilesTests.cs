/*
 * Tests ProfilesForm on a client profiles tree built for each test. There are two accounts: acc1
 * with character 111 and a keymap, and acc2 with character 222 and none. Tests select list items
 * by their exact display text, click buttons and check labels, files, config.ini and the captions
 * of the message boxes caught by AnswerBoxes.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DorneVia.Tests
{
    public class ProfilesTests : TestFolder
    {
        public ProfilesTests()
        {
            // acc1's keymap makes its list entry end in " *"; acc2 has none, so its entry ends in
            // a bare space.
            WriteProfile("acc1", "111", "bothan_male", "keymap of 111");
            WriteProfile("acc2", "222", "human_female", null);
        }

        private static void WriteProfile(string account, string id, string species, string keymap)
        {
            // Each character lives in Client/profiles/account/Galaxy as id.ca, with its keymap
            // beside it as id.inp.
            string folder = Path.Combine("Client", "profiles", account, "Galaxy");
            Directory.CreateDirectory(folder);
            byte[] template = Encoding.ASCII.GetBytes("object/creature/player/shared_" + species + ".iff");
            // The .ca file is 33 zero bytes, the template path and 4 zero bytes. The form lists
            // shared_bothan_male.iff as Male Bothan.
            File.WriteAllBytes(Path.Combine(folder, id + ".ca"), new byte[33].Concat(template).Concat(new byte[4]).ToArray());
            if (keymap != null)
                File.WriteAllText(Path.Combine(folder, id + ".inp"), keymap);
        }

        private static ProfilesForm Open()
        {
            ProfilesForm form = new ProfilesForm();
            form.Show();
            return form;
        }

        private static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        [Fact]
        public void ListsEveryCharacterWithSpeciesAndKeymapStar()
        {
            using (ProfilesForm form = Open())
            {
                ListBox list = Find<ListBox>(form, "LB_Profiles");
                // Sorted so the check does not depend on the order in which accounts are listed.
                Assert.Equal(new[] { "acc1: 111 (Male Bothan) *", "acc2: 222 (Female Human) " }, list.Items.Cast<string>().OrderBy(x => x));
                // Selection is by the exact display string, trailing space included.
                list.SelectedItem = "acc2: 222 (Female Human) ";
                Assert.Equal("Female Human", Find<Label>(form, "Text_ProfileDescription").Text);
                Assert.Equal("Selected Profile: acc2: 222", Find<Label>(form, "Text_SelectedProfile").Text);
            }
        }

        [Fact]
        public void NamingAProfileShowsAndKeepsTheName()
        {
            using (ProfilesForm form = Open())
            {
                ListBox list = Find<ListBox>(form, "LB_Profiles");
                list.SelectedItem = "acc1: 111 (Male Bothan) *";
                Find<TextBox>(form, "IF_ProfileName").Text = "Main";
                // The name is taken when the text box validates, and ValidateChildren runs that
                // validation without moving the focus.
                form.ValidateChildren();
                // A named character shows its name, with the id in brackets.
                Assert.Contains("acc1: Main (111) *", list.Items.Cast<string>());
            }
            // Stored under Profiles with the character id as key, and shown again by the next
            // form.
            Assert.Equal("Main", new IniFile("config.ini").Read("111", "Profiles"));
            using (ProfilesForm form = Open())
                Assert.Contains("acc1: Main (111) *", Find<ListBox>(form, "LB_Profiles").Items.Cast<string>());
        }

        [Fact]
        public void CopyAndPasteMovesAKeymapToAnotherAccountsCharacter()
        {
            using (ProfilesForm form = Open())
            {
                ListBox list = Find<ListBox>(form, "LB_Profiles");
                list.SelectedItem = "acc2: 222 (Female Human) ";
                // Copying a character that has no keymap shows one box and leaves nothing copied.
                Assert.Equal(new[] { "No Custom Keybindings!" }, AnswerBoxes(DialogResult.OK, () => Click(form, "Button_Copy")));
                Assert.Equal("Current Copied Profile: None", Find<Label>(form, "Text_CurrentCopied").Text);

                list.SelectedItem = "acc1: 111 (Male Bothan) *";
                Click(form, "Button_Copy");
                list.SelectedItem = "acc2: 222 (Female Human) ";
                Click(form, "Button_Paste");
                Assert.Equal("keymap of 111", File.ReadAllText("Client/profiles/acc2/Galaxy/222.inp"));
                Assert.Contains("acc2: 222 (Female Human) *", list.Items.Cast<string>());
                // Pasting again writes the same keymap, so the file is unchanged.
                Click(form, "Button_Paste");
                Assert.Equal("keymap of 111", File.ReadAllText("Client/profiles/acc2/Galaxy/222.inp"));

                list.SelectedItem = "acc1: 111 (Male Bothan) *";
                // Pasting onto the source character keeps its keymap.
                Click(form, "Button_Paste");
                Assert.Equal("keymap of 111", File.ReadAllText("Client/profiles/acc1/Galaxy/111.inp"));
            }
        }

        [Fact]
        public void WithoutASelectedProfileNothingIsCopiedOrRenamed()
        {
            using (ProfilesForm form = Open())
            {
                // No item is selected, so validating the typed name writes no Profiles key, as
                // checked after the form closes.
                Find<TextBox>(form, "IF_ProfileName").Text = "Main";
                form.ValidateChildren();
                Assert.Equal(new[] { "No Profile Selected!" }, AnswerBoxes(DialogResult.OK, () => Click(form, "Button_Copy")));
                Assert.Equal("Current Copied Profile: None", Find<Label>(form, "Text_CurrentCopied").Text);
            }
            Assert.False(new IniFile("config.ini").KeyExists("111", "Profiles"));

            // With both accounts removed the list is empty, so saving a preset reports no
            // selection even with a name typed.
            Directory.Delete("Client/profiles/acc1", true);
            Directory.Delete("Client/profiles/acc2", true);
            using (ProfilesForm form = Open())
            {
                Find<TextBox>(form, "IF_NewPresetName").Text = "Pvp";
                Assert.Equal(new[] { "No Profile Selected!" }, AnswerBoxes(DialogResult.OK, () => Click(form, "Button_SavePreset")));
            }
        }

        [Fact]
        public void PresetsAreSavedLoadedAndDeleted()
        {
            using (ProfilesForm form = Open())
            {
                ListBox list = Find<ListBox>(form, "LB_Profiles");
                ListBox presets = Find<ListBox>(form, "LB_Presets");
                list.SelectedItem = "acc1: 111 (Male Bothan) *";
                // Saving without a name stops before the KeymapPresets folder is created.
                Assert.Equal(new[] { "Need Preset Name" }, AnswerBoxes(DialogResult.OK, () => Click(form, "Button_SavePreset")));
                Assert.False(Directory.Exists("KeymapPresets"));

                Find<TextBox>(form, "IF_NewPresetName").Text = "Pvp";
                // The box that Save shows is answered, but its caption is not checked.
                AnswerBoxes(DialogResult.OK, () => Click(form, "Button_SavePreset"));
                Assert.Equal("keymap of 111", File.ReadAllText("KeymapPresets/Pvp.inp"));
                Assert.Equal(new[] { "Pvp" }, presets.Items.Cast<string>());
                File.WriteAllText("Client/profiles/acc1/Galaxy/111.inp", "new keymap of 111");
                // Saving under an existing name overwrites the preset with the character's current
                // keymap.
                AnswerBoxes(DialogResult.OK, () => Click(form, "Button_SavePreset"));
                Assert.Equal("new keymap of 111", File.ReadAllText("KeymapPresets/Pvp.inp"));

                list.SelectedItem = "acc2: 222 (Female Human) ";
                // The preset goes to whichever character is selected, here acc2's 222, which had
                // no keymap.
                presets.SelectedIndex = 0;
                Assert.Equal(new[] { "Preset loaded!" }, AnswerBoxes(DialogResult.OK, () => Click(form, "Button_LoadPreset")));
                Assert.Equal("new keymap of 111", File.ReadAllText("Client/profiles/acc2/Galaxy/222.inp"));

                presets.SelectedIndex = 0;
                // Delete asks first; answering Yes removes both the file and the list entry.
                Assert.Equal(new[] { "Confirm Delete Preset" }, AnswerBoxes(DialogResult.Yes, () => Click(form, "Button_DeletePreset")));
                Assert.False(File.Exists("KeymapPresets/Pvp.inp"));
                Assert.Empty(presets.Items);
            }
        }
    }
}
