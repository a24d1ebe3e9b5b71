/*
 * Runs Form1 end to end against a local ManifestServer. The constructor points manifestAddress in
 * config.ini at that server. Each test seeds files under Client and on the server, then shows the
 * form or clicks its buttons, and checks the status label, the files downloaded and the client
 * configs written. Form1 starts its downloads as tasks, so each step goes through RunAndWait: it
 * schedules those tasks on a TaskTracker, pumps messages until they finish, and rethrows any
 * exception they raised so the test fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DorneVia.Tests
{
    public class LauncherTests : TestFolder
    {
        /// <summary>
        /// Three TRE entries. The entry at pos 1 carries the tag mod_sounds and is dropped from the
        /// search tree when useSounds is false; the other two keep their pos as the index.
        /// </summary>
        private const string TREOrder = "<TREOrder count=\"3\"><TRE pos=\"0\" file=\"patch_00.tre\"/>"
            + "<TRE pos=\"1\" file=\"mod_sounds.tre\" tag=\"mod_sounds\"/><TRE pos=\"2\" file=\"data/patch_01.tre\"/></TREOrder>";
        /// <summary>
        /// Field initializers run before the constructor body, so Url is known when config.ini is
        /// written.
        /// </summary>
        private readonly ManifestServer server = new ManifestServer();

        public LauncherTests()
        {
            // maxFPS 144 and maxRAM 3072 are the values the play test later finds patched into
            // SWGEmu.exe and set in SWGCLIENT_MEMORY_SIZE_MB.
            File.WriteAllLines("config.ini", new[] { "[DorneVia]", "manifestAddress=" + server.Url + "manifest.xml",
                "[Settings]", "muteLauncher=true", "[SWGMods]", "maxFPS=144", "maxRAM=3072" });
        }

        public override void Dispose()
        {
            // Closing the listener ends the server's thread before the base class deletes the test
            // folder.
            server.Dispose();
            base.Dispose();
        }

        private static void WriteClientFile(string path, string content)
        {
            // Creates the parent folders for nested paths such as data/patch_01.tre.
            Directory.CreateDirectory(Path.GetDirectoryName("Client/" + path));
            File.WriteAllText("Client/" + path, content);
        }

        // Runs the action on this thread, then lets the tasks it started (the form's downloads) run to their end
        private static void RunAndWait(Action action)
        {
            // RunSynchronously runs the action on this thread with tracker as
            // TaskScheduler.Current. Tasks the action starts with Task.Start pick up that
            // scheduler, as do tasks started inside them, so every one of them is recorded in
            // Started.
            TaskTracker tracker = new TaskTracker();
            Task outer = new Task(action);
            outer.RunSynchronously(tracker);
            // A 30-second ceiling stops a hung download from stalling the test. After it, the
            // GetResult calls below still wait for any unfinished task.
            DateTime end = DateTime.Now.AddSeconds(30);
            int seen;
            do
            {
                // Pumps this thread's messages so that work the tasks post back to the form can
                // run while the test waits.
                Application.DoEvents();
                // The loop ends only when every recorded task is complete and no new task was
                // recorded between this count and the check.
                seen = tracker.Started.Count;
            }
            while ((tracker.Started.Any(task => !task.IsCompleted) || tracker.Started.Count != seen) && DateTime.Now < end);
            // GetResult rethrows the exception of a failed task, outer included, so an error in a
            // download task fails the test instead of being lost.
            foreach (Task task in tracker.Started.Concat(new[] { outer }))
                task.GetAwaiter().GetResult();
        }

        // The scheduler of the action's task, and so of the tasks the form starts in it: each on a thread of its own
        private sealed class TaskTracker : TaskScheduler
        {
            /// <summary>
            /// Every task queued to this scheduler, in order. The queue is never cleared, so each
            /// RunAndWait call creates its own tracker.
            /// </summary>
            public readonly ConcurrentQueue<Task> Started = new ConcurrentQueue<Task>();

            protected override void QueueTask(Task task)
            {
                Started.Enqueue(task);
                // Each task gets its own background thread, so a stuck task cannot keep the test
                // process alive.
                new Thread(() => TryExecuteTask(task)) { IsBackground = true }.Start();
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                // Lets a waiting thread run the task itself. TryExecuteTask returns false if the
                // task's own thread has already started it, so no task runs twice.
                return TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                // Gives debuggers the live queue.
                return Started;
            }
        }

        private static string Status(Form1 form)
        {
            return Find<Label>(form, "Text_Status").Text;
        }

        [Fact]
        public void InstallDownloadsTheClientAndWritesItsConfigs()
        {
            // With useSounds false, the mod_sounds entry is skipped: searchTree_00_1 is absent
            // below, while pos 2 keeps its index.
            new IniFile("config.ini").Write("useSounds", "false", "SWGMods");
            // The bool is the manifest's update flag. data/patch_01.tre has it false and is still
            // downloaded on install.
            server.AddFile("SWGEmu.exe", "client", true);
            server.AddFile("patch_00.tre", "tre 0", true);
            server.AddFile("mod_sounds.tre", "sounds", true);
            server.AddFile("data/patch_01.tre", "tre 1", false);
            server.ServeManifest(TREOrder);

            using (Form1 form = new Form1())
            {
                form.Show();
                // InstallGame is started as a task from inside RunAndWait, so it and the tasks it
                // starts land on the TaskTracker.
                RunAndWait(() => new Task(form.InstallGame).Start());
                Assert.Equal("Installation complete! Ready to play.", Status(form));
                Assert.Equal("Play", Find<Button>(form, "Button_Play").Text);
            }

            Assert.Equal("client", File.ReadAllText("Client/SWGEmu.exe"));
            Assert.Equal("tre 1", File.ReadAllText("Client/data/patch_01.tre"));
            IniFile live = new IniFile("Client/swgemu_live.cfg");
            // The value is 3, matching the three TRE entries even though one of them is skipped.
            Assert.Equal("3", live.Read("maxSearchPriority", "SharedFile"));
            Assert.Equal("patch_00.tre", live.Read("searchTree_00_0", "SharedFile"));
            Assert.False(live.KeyExists("searchTree_00_1", "SharedFile"));
            Assert.Equal("data/patch_01.tre", live.Read("searchTree_00_2", "SharedFile"));
            IniFile login = new IniFile("Client/swgemu_login.cfg");
            Assert.Equal("127.0.0.2", login.Read("loginServerAddress0", "ClientGame"));
            Assert.Equal("44463", login.Read("loginServerPort0", "ClientGame"));
            Assert.Equal(".include \"swgemu_login.cfg\"", File.ReadAllLines("Client/swgemu.cfg")[0]);
            Assert.Equal("true", new IniFile("Client/user.cfg").Read("skipIntro", "ClientGame"));
            Assert.Equal("1", new IniFile("Client/options.cfg").Read("windowed", "ClientGraphics"));
        }

        [Fact]
        public void UpdateCheckFetchesMissingAndChangedFilesAndFullScanEveryBrokenOne()
        {
            // With SWGEmu.exe present, showing the form runs an update check, as the status below
            // shows.
            WriteClientFile("SWGEmu.exe", "client");
            WriteClientFile("changed.tre", "old");
            WriteClientFile("kept.tre", "old");
            // Three cases: missing.tre is absent locally; changed.tre differs from the server and
            // is flagged for update; kept.tre differs but is flagged update=false. The check on
            // Show fetches only the first two.
            server.AddFile("missing.tre", "new missing", false);
            server.AddFile("changed.tre", "new changed", true);
            server.AddFile("kept.tre", "new kept", false);
            server.ServeManifest(TREOrder);

            using (Form1 form = new Form1())
            {
                RunAndWait(form.Show);
                Assert.Equal("Update complete! Ready to play.", Status(form));
                Assert.Equal("new missing", File.ReadAllText("Client/missing.tre"));
                Assert.Equal("new changed", File.ReadAllText("Client/changed.tre"));
                Assert.Equal("old", File.ReadAllText("Client/kept.tre"));

                // The full scan also compares files flagged update=false, so kept.tre is now
                // replaced.
                RunAndWait(Find<Button>(form, "Button_Scan").PerformClick);
                Assert.Equal("Scan complete. Client repaired and updated. Ready to play.", Status(form));
                Assert.Equal("new kept", File.ReadAllText("Client/kept.tre"));

                // After the scan no file differs, so a plain check fetches nothing.
                RunAndWait(Find<Button>(form, "Button_Update").PerformClick);
                Assert.Equal("Up to date! Ready to play.", Status(form));
            }
            // The login config is also written on the update path, not only on install.
            Assert.Equal("127.0.0.2", new IniFile("Client/swgemu_login.cfg").Read("loginServerAddress0", "ClientGame"));
        }

        [Fact]
        public void AFailedDownloadIsReportedAndRetriedByTheNextCheck()
        {
            // SWGEmu.exe is served but not added through AddFile, and the hand-built manifest
            // below lists it with gone.tre. No body is set for gone.tre, so the server answers 404
            // for it; both checksums are x.
            server.Serve("SWGEmu.exe", "client");
            server.Serve("manifest.xml", "<ManifestFile><ServerInfo><Server ip=\"127.0.0.2\" port=\"44463\"/></ServerInfo><Files>"
                + "<File path=\"SWGEmu.exe\" url=\"" + server.Url + "SWGEmu.exe\" checksum=\"x\" update=\"false\"/>"
                + "<File path=\"gone.tre\" url=\"" + server.Url + "gone.tre\" checksum=\"x\" update=\"false\"/></Files></ManifestFile>");

            using (Form1 form = new Form1())
            {
                form.Show();
                // Exactly one box reports the failure, and the status counts gone.tre as one of
                // the two listed files.
                Assert.Single(AnswerBoxes(DialogResult.OK, () => RunAndWait(() => new Task(form.InstallGame).Start())));
                Assert.Equal("Installation incomplete: 1 of 2 files could not be downloaded.", Status(form));
                Assert.False(File.Exists("Client/gone.tre"));

                // SWGEmu.exe now exists and is flagged update=false, so the check tries only the
                // still missing gone.tre: 1 of 1.
                Assert.Single(AnswerBoxes(DialogResult.OK, () => RunAndWait(Find<Button>(form, "Button_Update").PerformClick)));
                Assert.Equal("Update incomplete: 1 of 1 files could not be downloaded.", Status(form));
            }
        }

        [Fact]
        public void WithoutAManifestTheButtonsStayUsable()
        {
            // An empty address makes both the install and the later update check fail to fetch the
            // manifest; the buttons must stay enabled afterwards.
            new IniFile("config.ini").Write("manifestAddress", "");
            using (Form1 form = new Form1())
            {
                form.Show();
                RunAndWait(() => new Task(form.InstallGame).Start());
                Assert.Equal("Could not retrieve manifest.", Status(form));
                Assert.True(Find<Button>(form, "Button_Play").Enabled);
            }

            WriteClientFile("SWGEmu.exe", "client");
            using (Form1 form = new Form1())
            {
                RunAndWait(form.Show);
                Assert.Equal("Could not retrieve manifest.", Status(form));
                Assert.True(Find<Button>(form, "Button_Update").Enabled);
                // SWGEmu.exe holds only the text client, so the click ends in a Win32Exception at
                // the point of starting it, which shows Play was not blocked.
                Assert.Throws<Win32Exception>(() => Find<Button>(form, "Button_Play").PerformClick());
            }
        }

        [Fact]
        public void ManifestIsRefusedWithoutAnAddressOrWithAnotherRoot()
        {
            // The document is well formed, but its root is not ManifestFile, so it is refused.
            server.Serve("manifest.xml", "<Other><Files/></Other>");
            using (Form1 form = new Form1())
            {
                form.Show();
                // Called directly on this thread: it returns false and reports through the status
                // label instead of throwing.
                Assert.False(form.RetrieveManifest());
                Assert.Equal("Retrieved invalid file?", Status(form));

                // manifestURL is a public field, so emptying it here leaves config.ini untouched.
                form.manifestURL = "";
                Assert.False(form.RetrieveManifest());
                Assert.Equal("No manifest URL found. Check your config file.", Status(form));
            }
        }

        [Fact]
        public void AccountsAreListedWithTheLastOneChosen()
        {
            WriteClientFile("SWGEmu.exe", "client");
            // Accounts are the folder names under profiles; the one chosen is the loginClientID
            // from user.cfg.
            WriteClientFile("user.cfg", "[ClientGame]\nloginClientID=acc2\n");
            Directory.CreateDirectory("Client/profiles/acc1");
            Directory.CreateDirectory("Client/profiles/acc2");
            // An empty TRE order still gives a manifest with server info and an empty file list,
            // so the check on Show has a manifest to read.
            server.ServeManifest("");

            using (Form1 form = new Form1())
            {
                RunAndWait(form.Show);
                ComboBox accounts = Find<ComboBox>(form, "CB_Username");
                // Sorted because the order in which folders are listed is not fixed.
                Assert.Equal(new[] { "acc1", "acc2" }, accounts.Items.Cast<string>().OrderBy(x => x));
                Assert.Equal("acc2", accounts.Text);
            }
        }

        [Fact]
        public void PlayPatchesTheClientAndSavesTheChoicesBeforeStartingIt()
        {
            // A 0x1200-byte SWGEmu.exe with the three marker bytes at 0x1153 and, right after them
            // at 0x1156, the float 30. Play is expected to overwrite that float with maxFPS, 144.
            byte[] exe = new byte[0x1200];
            new byte[] { 0xC7, 0x45, 0x94 }.CopyTo(exe, 0x1153);
            BitConverter.GetBytes(30f).CopyTo(exe, 0x1156);
            Directory.CreateDirectory("Client/profiles/acc1");
            File.WriteAllBytes("Client/SWGEmu.exe", exe);
            WriteClientFile("patch_00.tre", "tre 0");
            // The local patch_00.tre matches the served MD5, so the check on Show fetches nothing.
            server.AddFile("patch_00.tre", "tre 0", true);
            server.ServeManifest(TREOrder);

            using (Form1 form = new Form1())
            {
                RunAndWait(form.Show);
                Assert.Equal("Up to date! Ready to play.", Status(form));
                // useSounds is still unset here, so the tagged entry is in the search tree.
                Assert.Contains("searchTree_00_1=mod_sounds.tre", File.ReadAllLines("Client/swgemu_live.cfg"));
                // Changed after Show, so Play must reread config.ini and rewrite swgemu_live.cfg
                // without mod_sounds, as the asserts below show.
                new IniFile("config.ini").Write("useSounds", "false", "SWGMods");
                // Play saves this account to user.cfg as loginClientID.
                Find<ComboBox>(form, "CB_Username").Text = "acc1";

                // No game client can start here: Play gets as far as starting it
                Assert.Throws<Win32Exception>(() => Find<Button>(form, "Button_Play").PerformClick());
            }

            // The float at the same offset now holds maxFPS, 144, in place of 30.
            Assert.Equal(144f, BitConverter.ToSingle(File.ReadAllBytes("Client/SWGEmu.exe"), 0x1156));
            // The variable is set in the test's own process from maxRAM before the start attempt.
            Assert.Equal("3072", Environment.GetEnvironmentVariable("SWGCLIENT_MEMORY_SIZE_MB"));
            Assert.Equal("acc1", new IniFile("Client/user.cfg").Read("loginClientID", "ClientGame"));
            string[] live = File.ReadAllLines("Client/swgemu_live.cfg");
            Assert.Contains("searchTree_00_0=patch_00.tre", live);
            Assert.DoesNotContain("searchTree_00_1=mod_sounds.tre", live);
        }

        [Fact]
        public void SetFPSLeavesTheExeAloneWithoutTheMarkerOrWithoutAnFPS()
        {
            // Only the float is written here, without the marker bytes before it.
            byte[] exe = new byte[0x1200];
            BitConverter.GetBytes(30f).CopyTo(exe, 0x1156);
            Directory.CreateDirectory("Client");
            File.WriteAllBytes("Client/SWGEmu.exe", exe);
            using (Form1 form = new Form1())
                form.SetFPS();
            // Without the marker, SetFPS writes nothing.
            Assert.Equal(exe, File.ReadAllBytes("Client/SWGEmu.exe"));

            new byte[] { 0xC7, 0x45, 0x94 }.CopyTo(exe, 0x1153);
            File.WriteAllBytes("Client/SWGEmu.exe", exe);
            // With the marker in place, config.ini is deleted and rebuilt by CreateConfigFile,
            // which leaves no FPS value, so SetFPS again leaves every byte as it was.
            File.Delete("config.ini");
            using (Form1 form = new Form1())
            {
                form.CreateConfigFile();
                form.SetFPS();
            }
            Assert.Equal(exe, File.ReadAllBytes("Client/SWGEmu.exe"));
        }
    }
}
