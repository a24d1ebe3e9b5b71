/*
 * Runs a launcher window that installs, updates, checks and starts a game client kept in a
 * "Client" folder under the current working directory. At startup it reads config.ini, looks for
 * Client/SWGEmu.exe, sets the button states and, if the client is installed, starts a background
 * update check. Install, update and full-scan work runs on thread-pool tasks. Each task fetches an
 * XML manifest, downloads the listed files one at a time with WebClient, and rebuilds the client's
 * .cfg files from the manifest; every UI change from those tasks goes through Invoke. The
 * isDownloading and isInstalled flags are shared by those tasks and the UI thread, and
 * UpdatePlayButton turns them into button states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using DorneVia.Properties;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using System.Threading.Tasks;
using System.Media;


namespace DorneVia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Used with ReleaseCapture in Form1_MouseDown to send a fake title-bar click to this
        /// window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Releases the mouse capture the form took on mouse-down, so the system can take over the
        /// pointer for the window drag.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        //Buffer holding the Manifest as Raw Bytes
        private byte[] rawManifest;

        //Actual XML document holding the manifest data
        private System.Xml.XmlDocument manifest;

        /// <summary>
        /// Empty until ReadConfigFile finds a manifestAddress key. RetrieveManifest treats empty as
        /// "not configured" and fails before any network call.
        /// </summary>
        public String manifestURL = "";
        /// <summary>
        /// True once Client/SWGEmu.exe exists or an install finishes. It picks the Play/Install
        /// label and decides whether the scan, update and external-tool buttons can be enabled.
        /// </summary>
        public bool isInstalled = false;

        /// <summary>
        /// Set while a manifest fetch or file download task runs. It is written from worker threads
        /// and read by UpdatePlayButton on the UI thread to disable the action buttons.
        /// </summary>
        public bool isDownloading = false;
        //Error of the last file download, null when it succeeded
        private Exception downloadError;

        /// <summary>
        /// Stays null when config.ini has no discordAddress key. Button_Discord_Click checks for
        /// both null and empty.
        /// </summary>
        public string discordURL;
        public string websiteURL;

        /// <summary>
        /// Kept as a field, but PromptInstall creates a new dialog on each call.
        /// </summary>
        OpenFileDialog ofd;


        /// <summary>
        /// Windows message for a left-button press in a window's non-client area. Paired with
        /// HT_CAPTION, it makes the system treat a press on the form body as a press on its title
        /// bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Hit-test code for the caption area, passed as the wParam of the fake WM_NCLBUTTONDOWN.
        /// </summary>
        public const int HT_CAPTION = 0x2;


        /// <summary>
        /// Only builds the UI and sets up networking here. Launcher start-up runs later in
        /// OnHandleCreated, because it needs a window handle.
        /// </summary>
        public Form1()
        {         

            // Must run first: every control the later steps touch is created here.
            InitializeComponent();

            // Turns on user painting and transparent back colours so the images set in the
            // designer can draw over a transparent background.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // Applies the styles just set; without this the new style bits would not take effect
            // on the existing control.
            UpdateStyles();
            // Back colour and transparency key are set to the same colour, so any area left in the
            // form's plain back colour is cut out of the window. This replaces the Gold key set in
            // the designer.
            BackColor = Color.LimeGreen;
            TransparencyKey = Color.LimeGreen;

            // Sets global TLS protocol version to TLS 1.2 for HTTPS comms.
            System.Net.ServicePointManager.Expect100Continue = true;
            // Process-wide setting, so it also covers the WebClient instances the update and
            // install tasks create later.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        }

        /// <summary>
        /// Runs once the native window exists. Invoke needs that handle, so the background update
        /// task started from InitializeLauncher can safely marshal status updates to the form.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call must come first, so the handle is fully set up before start-up logic
            // uses it.
            base.OnHandleCreated(e);
            // Start-up runs here rather than in the empty Load handler.
            InitializeLauncher();
        }


        /// <summary>
        /// Order matters: config.ini must be read before anything that uses manifestURL, and the
        /// installed check must set the flags before UpdatePlayButton and LoadProfiles read them.
        /// </summary>
        public void InitializeLauncher()
        {
            // Ensures config.ini exists and loads manifestURL, the links and the window title into
            // fields.
            INICheck();

            // An existing client causes an update check right away, so isDownloading is raised
            // first. The buttons then start disabled, and CalibrateClient clears the flag when it
            // finishes.
            if (CheckIfInstalled())
            {
                isDownloading = true;
                isInstalled = true;
            }
            else
            {
                // isDownloading keeps its default false here, so the first UpdatePlayButton call
                // enables the Play button as "Install".
                isInstalled = false;
            }

            // Applies the flags just set: with an installed client every action button starts
            // disabled while the check runs.
            UpdatePlayButton();
            // Profiles are listed only when isInstalled is true, so this must come after the
            // installed check.
            LoadProfiles();

            if (isInstalled)
                new Task(CheckForUpdates).Start();
        }

        /// <summary>
        /// Reads config.ini on every call, so changes made in the settings dialog apply to the next
        /// sound without a restart. Only the exact string "true" mutes; a missing key or any other
        /// value plays sounds.
        /// </summary>
        public bool GetIsMuted()
        {
            IniFile iniFile = new IniFile("config.ini");
            return (iniFile.Read("muteLauncher", "Settings") == "true");
        }

        /// <summary>
        /// Fills the profile combo box with the names of the folders in Client/profiles and
        /// preselects the last used profile. The early return leaves the list empty and the text
        /// blank when that folder does not exist.
        /// </summary>
        public void LoadProfiles()
        {
            CB_Username.Items.Clear();

            IniFile iniFile = new IniFile("Client/user.cfg");

            string lastProfile = "";
            string[] profilesList = null;

            if(Directory.Exists("Client/profiles") == false)
            {
                CB_Username.Text = lastProfile;
                return;
            }

            if (isInstalled)
            {
                // The remembered profile is the loginClientID that SetUsername writes into
                // user.cfg before each launch.
                lastProfile = iniFile.Read("loginClientID", "ClientGame");
                // Only direct child folders count; each one is a profile name.
                profilesList = Directory.GetDirectories("Client/profiles", "*", SearchOption.TopDirectoryOnly);
            }

            if (profilesList != null)
            {
                if (profilesList.Length != 0)
                {
                    if (lastProfile == null || lastProfile == "")
                    {
                        // 16 is the length of the "Client/profiles" prefix plus its separator, so
                        // Substring(16) keeps just the folder name. For example,
                        // "Client/profiles/Bob" becomes "Bob". When no profile was remembered, the
                        // first folder found becomes the default.
                        lastProfile = profilesList[0].Substring(16);
                    }

                    for (int i = 0; i < profilesList.Length; i++)
                    {
                        CB_Username.Items.Add(profilesList[i].Substring(16));
                    }
                }
            }

            // A remembered name is shown even if no folder with that name exists, because the text
            // is set directly rather than picked from the items.
            CB_Username.Text = lastProfile;

        }

        /// <summary>
        /// On first run, writes a config.ini holding only a placeholder manifest address, then
        /// reads the file in both cases.
        /// </summary>
        public void INICheck()
        {
            if (!File.Exists("config.ini"))
            {
                CreateConfigFile();
            }

            ReadConfigFile();
        }

        /// <summary>
        /// Maps the two flags to button states: while downloading, all four action buttons are
        /// disabled; otherwise Play is always enabled, and Utinni, Scan and Update are enabled only
        /// when installed. Must run on the UI thread, so worker tasks call it through Invoke.
        /// </summary>
        public void UpdatePlayButton()
        {
            if (isDownloading)
            {
                Button_Play.Enabled = false;
                Button_Utinni.Enabled = false;
                Button_Scan.Enabled = false;
                Button_Update.Enabled = false;
            }
            else
            {
                Button_Play.Enabled = true;
                if (isInstalled)
                {
                    Button_Utinni.Enabled = true;
                    Button_Scan.Enabled = true;
                    Button_Update.Enabled = true;
                }
                else
                {
                    Button_Utinni.Enabled = false;
                    Button_Scan.Enabled = false;
                    Button_Update.Enabled = false;
                }
            }

            // The label depends only on isInstalled, so during the first install the button
            // already reads "Install" and switches to "Play" when the task finishes.
            if (isInstalled)
            {
                Button_Play.Text = "Play";
            }
            else
                Button_Play.Text = "Install";
        }

        /// <summary>
        /// The client counts as installed only when the executable exists at Client/SWGEmu.exe
        /// relative to the current working directory. The Client folder alone is not enough.
        /// </summary>
        public bool CheckIfInstalled()
        {
            if (Directory.Exists("Client"))
            {
                if (File.Exists("Client/SWGEmu.exe"))
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Asks the user to pick an existing client executable. The install task starts only if the
        /// chosen file is named SWGEmu.exe, SWGClient.exe or SWGClient_r.exe, compared without
        /// regard to case through ToLower. Cancelling the dialog or picking any other file does
        /// nothing.
        /// </summary>
        public void PromptInstall()
        {
            MessageBox.Show("Please select an existing vanilla or SWGEmu Star Wars Galaxies installation's Executable (i.e. \"SWGEmu.exe\" or \"SWGClient.exe\")");
            ofd = new OpenFileDialog();
            ofd.FileName = "Select your vanilla SWG Installation";
            ofd.Filter = "SWG / SWGEmu Executable (*.exe)|*.exe";
            ofd.Title = "Select your pre-existing vanilla SWG Installation";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string fileName = Path.GetFileName(ofd.FileName).ToLower();
                if (fileName == "swgemu.exe" || fileName == "swgclient.exe" || fileName == "swgclient_r.exe")
                {
                    // Runs on the thread pool; InstallGame does its own UI updates through Invoke.
                    new Task(InstallGame).Start();
                }
            }
        }

        /// <summary>
        /// Downloads every file listed under the manifest's Files node into Client/, then writes
        /// the client config files. It runs on a worker thread and needs the form's handle, because
        /// every UI change goes through Invoke. A single failed file does not stop the install; it
        /// is counted and reported at the end.
        /// </summary>
        public void InstallGame()
        {
            isDownloading = true;
            this.Invoke(new Action(() =>
            {
                UpdatePlayButton();
            }));
            // RetrieveManifest fills the manifest field that the loop below and the Generate*
            // methods read, so it must succeed before anything is written.
            if (!RetrieveManifest())
            {
                isDownloading = false;
                this.Invoke(new Action(() =>
                {
                    UpdatePlayButton();
                    Text_Status.Text = "Could not retrieve manifest.";
                }));
                return;
            }
            this.Invoke(new Action(() =>
            {
                Text_Status.Text = "Creating Client Folder...";
            }));

            try
            {
                // CreateDirectory does nothing if the folder already exists, so a reinstall over
                // an existing Client folder is allowed.
                Directory.CreateDirectory("Client");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error attempting to create Client Folder: " + ex.Message);
                this.Invoke(new Action(() =>
                {
                    Text_Status.Text = "Could not ceate Client folder.";
                }));
                isDownloading = false;
                return;
            }

            int totalFiles = 0;
            int downloadedFiles = 0;
            int failedFiles = 0;

            // The manifest's first node must be the ManifestFile root; RetrieveManifest has
            // already checked its name.
            XmlNode manRoot = manifest.FirstChild;

            foreach (XmlNode node in manRoot.ChildNodes)
            {
                if (node.Name == "Files")
                {
                    // Taken from the Files node's child count, so each child is expected to be a
                    // file entry with path and url attributes.
                    totalFiles = node.ChildNodes.Count;

                    foreach (XmlNode fileNode in node.ChildNodes)
                    {
                        try
                        {
                            this.Invoke(new Action(() =>
                            {
                                Text_Status.Text = "Downloading " + fileNode.Attributes["path"].Value + "...";
                            }));

                            // Creates any subfolders in the file's relative path first, because
                            // the download cannot write into a folder that does not exist yet.
                            Directory.CreateDirectory("Client/" + Path.GetDirectoryName(fileNode.Attributes["path"].Value));

                            using (var wc = new WebClient())
                            {
                                wc.DownloadProgressChanged += DownloadFileProgressChanged;
                                wc.DownloadFileCompleted += HandleDownloadComplete;
                                var syncObject = new Object();
                                // The lock is taken before the download starts and is released
                                // only inside Monitor.Wait. HandleDownloadComplete locks the same
                                // object, so it cannot Pulse before this thread is waiting, even
                                // when the download finishes at once.
                                lock (syncObject)
                                {
                                    wc.DownloadFileAsync(new Uri(fileNode.Attributes["url"].Value), "Client/" + fileNode.Attributes["path"].Value, syncObject);
                                    //This will block the thread until download completes
                                    System.Threading.Monitor.Wait(syncObject);
                                    // downloadError was set by HandleDownloadComplete just before
                                    // the Pulse. A partly written file is deleted, so a later
                                    // check sees it as missing and downloads it again.
                                    if (downloadError != null)
                                    {
                                        File.Delete("Client/" + fileNode.Attributes["path"].Value);
                                        throw downloadError;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error trying to download file \"" + fileNode.Attributes["path"].Value + ",\" Error was: " + ex.Message);
                            failedFiles++;
                        }

                        // Counts failed files too, so the overall bar still reaches 100 once every
                        // entry has been tried.
                        downloadedFiles++;
                        this.Invoke(new Action(() =>
                        {
                            // Progress is computed from files tried, not bytes. For example, 3 of
                            // 8 files gives 3/8 = 0.375, shown as 37%.
                            int fileProgress = InverseLerp(0, totalFiles, downloadedFiles);
                            Text_Current.Text = fileProgress + "%";
                            PB_Overall.Value = fileProgress;
                        }));
                    }
                }
            }

            // Config generation runs even when some downloads failed, so the client folder always
            // gets its .cfg files.
            GenerateSmallConfigFiles();
            GenerateLiveConfigFile();
            GenerateLoginConfigFile();
            GenerateConfigMetaFile();

            isDownloading = false;
            isInstalled = true;

            this.Invoke(new Action(() =>
            {
                Text_Status.Text = failedFiles > 0 ? "Installation incomplete: " + failedFiles + " of " + totalFiles + " files could not be downloaded." : "Installation complete! Ready to play.";
            }));

            this.Invoke(new Action(() =>
            {
                UpdatePlayButton();
            }));
        }

        /// <summary>
        /// Writes Client/swgemu.cfg as a list of .include lines pointing at the login, live,
        /// preload, options and user configs, in that order.
        /// </summary>
        private void GenerateConfigMetaFile()
        {
            List<string> lines = new List<string>();
            lines.Add(".include \"swgemu_login.cfg\"");
            lines.Add(".include \"swgemu_live.cfg\"");
            lines.Add(".include \"swgemu_preload.cfg\"");
            lines.Add(".include \"options.cfg\"");
            lines.Add(".include \"user.cfg\"");
            File.WriteAllLines("Client/swgemu.cfg", lines.ToArray());
        }

        /// <summary>
        /// Writes the login server port and address from the first child of each ServerInfo node.
        /// If several ServerInfo nodes exist, each overwrites the same keys, so the last one wins.
        /// </summary>
        private void GenerateLoginConfigFile()
        {
            IniFile iniFile = new IniFile("Client/swgemu_login.cfg");

            XmlNode man = manifest.FirstChild;
            foreach (XmlNode node in man.ChildNodes)
            {
                if(node.Name == "ServerInfo")
                {
                    XmlNode serverInfoNode = node.FirstChild;
                    iniFile.Write("loginServerPort0", serverInfoNode.Attributes["port"].Value, "ClientGame");
                    iniFile.Write("loginServerAddress0", serverInfoNode.Attributes["ip"].Value, "ClientGame");
                }
            }
            // Written on every call, whether or not a ServerInfo node was found.
            iniFile.Write("subscriptionFeatures", "1", "Station");
        }

        /// <summary>
        /// Rebuilds Client/swgemu_live.cfg from the manifest's TREOrder node, leaving out the data
        /// files of mods turned off in config.ini. It returns early when no manifest has been
        /// loaded, which happens when Play is pressed before any manifest download has succeeded.
        /// </summary>
        private void GenerateLiveConfigFile()
        {
            if (manifest == null || manifest.FirstChild == null)
                return;
            // The file is deleted first, so only entries written in this pass end up in it. This
            // matters because a mod turned off since the last run must not keep its search-tree
            // line.
            File.Delete("Client/swgemu_live.cfg");

            IniFile iniFile = new IniFile("Client/swgemu_live.cfg");
            IniFile options = new IniFile("config.ini");

            XmlNode man = manifest.FirstChild;
            foreach (XmlNode node in man.ChildNodes)
            {
                if (node.Name == "TREOrder")
                {
                    // The count attribute is copied as given and is not reduced when entries are
                    // skipped below.
                    iniFile.Write("maxSearchPriority", node.Attributes["count"].Value, "SharedFile");
                    for(int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        XmlNode TRENode = node.ChildNodes[i];
                        if(TRENode.Attributes["tag"] != null)
                        {
                            string tag = TRENode.Attributes["tag"].Value;
                            // A tagged entry is skipped only when its option reads exactly
                            // "false". A missing option or any other value keeps the file, and
                            // entries without a tag are always written.
                            if (tag == "mod_borfection" && options.Read("useBorfection", "SWGMods") == "false")
                                continue;
                            if (tag == "mod_hqspecies" && options.Read("useHQSpecies", "SWGMods") == "false")
                                continue;
                            if (tag == "mod_sounds" && options.Read("useSounds", "SWGMods") == "false")
                                continue;
                            if (tag == "mod_smoothmovement" && options.Read("useSmoothMovement", "SWGMods") == "false")
                                continue;
                        }
                        

                        // The key is built from the pos attribute. For example, pos "3" with file
                        // "data.tre" writes searchTree_00_3=data.tre under SharedFile.
                        iniFile.Write("searchTree_00_" + TRENode.Attributes["pos"].Value, TRENode.Attributes["file"].Value, "SharedFile");

                    }
                }
            }
            iniFile.Write("networkHandlerDispatchThrottle", "true", "SharedNetwork");
            iniFile.Write("messageOfTheDayTable", "live_motd", "ClientUserInterface");
            iniFile.Write("knownIssuesArticle", "10424", "SwgClientUserInterface/SwgCuiService");
            iniFile.Write("subscriptionFeatures", "1", "Station");
            iniFile.Write("gameFeatures", "65535", "Station");
        }

        /// <summary>
        /// Writes fixed defaults into Client/user.cfg and Client/options.cfg. It runs only during
        /// install, so these values are set once and not reset by later updates.
        /// </summary>
        private void GenerateSmallConfigFiles()
        {
            IniFile iniFile = new IniFile("Client/user.cfg");
            iniFile.Write("SetFramesPerSecond", "90", "ClientLimits");
            iniFile.Write("skipSplash", "true", "ClientGame");
            iniFile.Write("skipIntro", "true", "ClientGame");
            iniFile.Write("allowMultipleInstances", "true", "SwgClient");

            iniFile = new IniFile("Client/options.cfg");

            iniFile.Write("soundProvider", "\"Headphones\"", "ClientAudio");
            iniFile.Write("preloadWorldSnapshot", "0", "ClientGame");
            iniFile.Write("skipIntro", "1", "ClientGame");
            iniFile.Write("borderlessWindow", "1", "ClientGraphics");
            iniFile.Write("useHardwareMouseCursor", "1", "ClientGraphics");
            // The width and height come from the primary screen at install time, so a later change
            // of display is not picked up.
            iniFile.Write("screenWidth", Screen.PrimaryScreen.Bounds.Width.ToString(), "ClientGraphics");
            iniFile.Write("screenHeight", Screen.PrimaryScreen.Bounds.Height.ToString(), "ClientGraphics");
            iniFile.Write("windowed", "1", "ClientGraphics");
            iniFile.Write("useSafeRenderer", "1", "ClientGraphics");
            iniFile.Write("rasterMajor", "5", "ClientGraphics");
            iniFile.Write("lodManagerEnable", "0", "ClientSkeletalAnimation");
            iniFile.Write("fullscreenRefreshRate", "60", "Direct3d9");
           
            iniFile.Write("disableFileCaching", "1", "SharedUtility");
            iniFile.Write("cache", "misc/cache_large.iff", "SharedUtility");
        }

        /// <summary>
        /// Hashes only files whose manifest entry has update="true", plus any missing files.
        /// </summary>
        public void CheckForUpdates()
        {
            CalibrateClient();
        }


        /// <summary>
        /// Hashes every file in the manifest, whatever its update flag.
        /// </summary>
        public void PerformFullScan()
        {
            CalibrateClient(true);
        }

        /// <summary>
        /// Compares the local Client folder with the manifest and downloads each file that is
        /// missing or whose MD5 does not match. It runs on a worker thread, resets isDownloading on
        /// every exit path shown, and plays the ready sound when it finishes, whether or not files
        /// were downloaded.
        /// </summary>
        public void CalibrateClient(bool fullScan = false)
        {
            isDownloading = true;
            this.Invoke(new Action(() =>
            {
                UpdatePlayButton();
            }));

            // On failure the flag is cleared and the buttons come back, so the user can retry.
            if (!RetrieveManifest())
            {
                isDownloading = false;
                this.Invoke(new Action(() =>
                {
                    UpdatePlayButton();
                    Text_Status.Text = "Could not retrieve manifest.";
                }));

                return;
            }

            List<XmlNode> filesToUpdate = new List<XmlNode>();

            this.Invoke(new Action(() =>
            {
                Text_Status.Text = fullScan ? "Scanning to verify client integrity..." : "Checking for updates...";
            }));

            XmlNode manRoot = manifest.FirstChild;

            foreach (XmlNode node in manRoot.ChildNodes)
            {
                if (node.Name == "Files")
                {
                    foreach (XmlNode fileNode in node.ChildNodes)
                    {
                        string filePath = "Client/" + fileNode.Attributes["path"].Value;
                        if (!File.Exists(filePath))
                            filesToUpdate.Add(fileNode);
                        else
                        {
                            // The non-short-circuit | reads the update attribute even during a
                            // full scan, so every file entry needs that attribute.
                            if(fileNode.Attributes["update"].Value == "true" | fullScan)
                            { 
                                MD5 md5 = MD5.Create();
                                FileStream fstream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                // BitConverter gives hex pairs like "9E-10-..."; removing the
                                // dashes and lowercasing gives "9e10...". The checksum attribute
                                // must therefore be 32 lowercase hex characters, or every file
                                // will look changed.
                                string checkSum = BitConverter.ToString(md5.ComputeHash(fstream)).Replace("-", "").ToLower();
                                if(checkSum != fileNode.Attributes["checksum"].Value)
                                    filesToUpdate.Add(fileNode);
                                fstream.Close();
                            }
                        }
                    }
                }
            }

            if(filesToUpdate.Count > 0)
            {
                this.Invoke(new Action(() =>
                {
                    Text_Status.Text = fullScan ? "Redownloading " + filesToUpdate.Count + " broken files..." : "Downloading " + filesToUpdate.Count + " updated files...";
                }));
                int downloadedFiles = 0;
                int failedFiles = 0;
                foreach(XmlNode fileNode in filesToUpdate)
                {
                    this.Invoke(new Action(() =>
                    {
                        Text_Status.Text = "Downloading " + fileNode.Attributes["path"].Value + "...";
                    }));

                    // Runs outside the try, so an error creating the folder is not counted as a
                    // failed file.
                    Directory.CreateDirectory("Client/" + Path.GetDirectoryName(fileNode.Attributes["path"].Value));
                    try
                    { 
                        using (var wc = new WebClient())
                        {
                            wc.DownloadProgressChanged += DownloadFileProgressChanged;
                            wc.DownloadFileCompleted += HandleDownloadComplete;
                            var syncObject = new Object();
                            // Same handshake as in InstallGame: holding the lock until
                            // Monitor.Wait keeps the completion handler's Pulse from arriving
                            // before the wait starts.
                            lock (syncObject)
                            {
                                wc.DownloadFileAsync(new Uri(fileNode.Attributes["url"].Value), "Client/" + fileNode.Attributes["path"].Value, syncObject);
                                //This will block the thread until download completes
                                System.Threading.Monitor.Wait(syncObject);
                                if (downloadError != null)
                                {
                                    File.Delete("Client/" + fileNode.Attributes["path"].Value);
                                    throw downloadError;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An exception has occurred while downloading file " + fileNode.Attributes["path"].Value + ": " + ex.Message);
                        failedFiles++;
                    }
                    // Counts failures as well, so progress reaches 100% after the last file.
                    downloadedFiles++;

                    this.Invoke(new Action(() =>
                    {
                        // filesToUpdate.Count is greater than zero inside this branch, so the
                        // division has a non-zero range.
                        int fileProgress = InverseLerp(0, filesToUpdate.Count, downloadedFiles);
                        Text_Current.Text = fileProgress + "%";
                        PB_Overall.Value = fileProgress;
                    }));
                }

                isDownloading = false;

                this.Invoke(new Action(() =>
                {
                    UpdatePlayButton();
                    Text_Status.Text = failedFiles > 0 ? (fullScan ? "Scan" : "Update") + " incomplete: " + failedFiles + " of " + filesToUpdate.Count + " files could not be downloaded." : fullScan ? "Scan complete. Client repaired and updated. Ready to play." : "Update complete! Ready to play.";
                }));

                // Plays from the worker thread; SoundPlayer.Play returns without waiting for the
                // sound to end.
                PlayReadySound();
            }
            else
            {
                isDownloading = false;
                this.Invoke(new Action(() =>
                {
                    UpdatePlayButton();
                    Text_Status.Text = fullScan ? "Scan complete. No issues were found. Ready to play." : "Up to date! Ready to play.";
                    Text_Current.Text = "100%";
                    Text_Overall.Text = "100%";
                    PB_Overall.Value = 100;
                    PB_Current.Value = 100;
                }));

                PlayReadySound();
            }
            
            // Rebuilt after every check, so mod choices and server info from the latest manifest
            // reach the client even when no file changed.
            GenerateLiveConfigFile();
            GenerateLoginConfigFile();
        }

        /// <summary>
        /// Downloads the manifest from manifestURL into rawManifest, parses it into the manifest
        /// field, and returns true only if the first node is named ManifestFile. A network or XML
        /// parse error is shown in a message box and returns false.
        /// </summary>
        public bool RetrieveManifest()
        {
            // An empty URL means config.ini had no manifestAddress key.
            if(manifestURL == string.Empty)
            {
                this.Invoke(new Action(() =>
                {
                    Text_Status.Text = "No manifest URL found. Check your config file.";
                }));
                return false;
            }

            this.Invoke(new Action(() =>
            {
                Text_Status.Text = "Retrieving Manifest...";
            }));

            try
            {
                using (var wc = new WebClient())
                {
                    // DownloadData blocks this worker thread until the whole manifest is in
                    // memory.
                    rawManifest = wc.DownloadData(manifestURL);
                }

                //Manifest Downloaded.
                if(rawManifest != null)
                {
                    this.Invoke(new Action(() =>
                    {
                        Text_Status.Text = "Manifest retrieved. Reading...";
                    }));
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        Text_Status.Text = "Error retrieving manifest.";
                    }));
                    return false;
                }

                // The manifest field is replaced before validation, so after a failed name check
                // it holds the rejected document.
                manifest = new XmlDocument();

                MemoryStream ms = new MemoryStream(rawManifest);
                manifest.Load(ms);

                // FirstChild is the document's first node, so the manifest must begin directly
                // with the ManifestFile element. An XML declaration or comment placed before it
                // would fail this check.
                if(manifest.FirstChild.Name == "ManifestFile")
                    this.Invoke(new Action(() =>
                    {
                        Text_Status.Text = "Manifest Retrieved and Authenticated.";
                    }));
                else
                { 
                    this.Invoke(new Action(() =>
                    {
                        Text_Status.Text = "Retrieved invalid file?";
                    }));
                    return false;
                }
                    

            }
            catch(Exception ex)
            {
                MessageBox.Show("An exception has occurred retrieving the manifest: " + ex.Message);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Writes only the manifestAddress key, so websiteAddress, discordAddress and name stay
        /// unset until the file is edited.
        /// </summary>
        public void CreateConfigFile()
        {
            IniFile iniFile = new IniFile("config.ini");
            iniFile.Write("manifestAddress", "PutManifestURLAddressHere");
        }

        /// <summary>
        /// Reads keys without a section argument. Values found are cached in fields for the rest of
        /// the run, whereas GetIsMuted, SetFPS, SetRAM and Button_Play_Click read config.ini afresh
        /// on each call.
        /// </summary>
        public void ReadConfigFile()
        {
            IniFile iniFile = new IniFile("config.ini");
            if (iniFile.KeyExists("manifestAddress"))
            {
                manifestURL = iniFile.Read("manifestAddress");
            }
            if (iniFile.KeyExists("websiteAddress"))
            {
                websiteURL = iniFile.Read("websiteAddress");
            }
            if (iniFile.KeyExists("discordAddress"))
            {
                discordURL = iniFile.Read("discordAddress");
            }
            if (iniFile.KeyExists("name"))
            {
                // Sets the window caption, replacing the text set in the designer.
                Text = iniFile.Read("name");
            }

        }

        /// <summary>
        /// Runs the full scan on the thread pool. The scan disables this button through
        /// UpdatePlayButton while it runs.
        /// </summary>
        private void Button_Scan_Click(object sender, EventArgs e)
        {
            new Task(PerformFullScan).Start();
        }

        /// <summary>
        /// Raised by each WebClient during a file download. It updates the per-file bar, and Invoke
        /// marshals the change to the UI thread. ProgressPercentage runs from 0 to 100, which
        /// matches the bar's range.
        /// </summary>
        private void DownloadFileProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                PB_Current.Value = e.ProgressPercentage;
                Text_Current.Text = e.ProgressPercentage + "%";
            }));
        }

        /// <summary>
        /// The download's UserState is the sync object its downloading thread is waiting on. The
        /// error is stored before the Pulse, so the woken thread reads this download's result.
        /// </summary>
        private void HandleDownloadComplete(object sender, AsyncCompletedEventArgs e)
        {
            lock (e.UserState)
            {
                downloadError = e.Error;
                //releases blocked thread
                System.Threading.Monitor.Pulse(e.UserState);
            }
        }

        /// <summary>
        /// Maps value in the range min to max onto 0 to 100, truncated toward zero. For example,
        /// min 0, max 4, value 3 gives 0.75, which becomes 75.
        /// </summary>
        private int InverseLerp(float min, float max, float value)
        {
            float t = ((value - min) / (max - min));
            return (int) (t * 100);
        }

        /// <summary>
        /// The form has no border, so a left-button press anywhere on its surface is turned into a
        /// title-bar press, and the system then drags the window.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        private void Button_Close_Click(object sender, EventArgs e)
        {
            // Exits the whole application rather than just closing this form.
            Application.Exit();
        }

        private void Button_Minimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Background swaps for the standard buttons: entering shows the selected image, leaving
        /// restores the normal image, pressing shows the clicked image, and releasing returns to
        /// selected because the pointer is still over the button.
        /// </summary>
        private void FancyButtonOnEnter(object sender, EventArgs e)
        {
            if(sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Selected;
            }
        }

        private void FancyButtonOnExit(object sender, EventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button;
            }
        }

        /// <summary>
        /// Same hover and press scheme as the standard buttons, using the Play button's own image
        /// set.
        /// </summary>
        private void PlayButtonOnEnter(object sender, EventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Play2_Selected;
            }
        }

        private void PlayButtonOnExit(object sender, EventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Play2;
            }
        }

        private void PlayButtonOnUp(object sender, MouseEventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Play2_Selected;
            }
        }

        private void PlayButtonOnDown(object sender, MouseEventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Play2_Clicked;
            }
        }

        private void Button_Settings_Click(object sender, EventArgs e)
        {
            // Shown as a modal dialog, so the launcher waits until it is closed.
            SettingsForm settings = new SettingsForm();
            settings.ShowDialog();
        }

        /// <summary>
        /// Checks the mute flag on each call. The sound comes from an embedded resource stream.
        /// </summary>
        private void PlayLaunchSound()
        {
            if (GetIsMuted())
                return;
            Stream stream = Resources.DarkForcesLauncherButton;
            var snd = new SoundPlayer(stream);
            snd.Play();
        }

        private void PlayUtinniSound()
        {
            if (GetIsMuted())
                return;
            Stream stream = Resources.utinni;
            var snd = new SoundPlayer(stream);
            snd.Play();
        }

        private void PlayReadySound()
        {
            if (GetIsMuted())
                return;
            Stream stream = Resources.DarkForcesLauncherStart;
            var snd = new SoundPlayer(stream);
            snd.Play();
        }

        private void FancyButtonOnUp(object sender, MouseEventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Selected;
            }
        }

        private void FancyButtonOnDown(object sender, MouseEventArgs e)
        {
            if (sender is Button newButton)
            {
                newButton.BackgroundImage = Resources.DR_Launcher_Button_Clicked;
            }
        }

        /// <summary>
        /// Patches the frame-rate value stored inside Client/SWGEmu.exe to match maxFPS from
        /// config.ini. Nothing happens if maxFPS does not parse as a float.
        /// </summary>
        public void SetFPS()
        {
            // Modifies SWGEmu.exe hex to whatever is in the fps config
            IniFile iniFile = new IniFile("config.ini");
            if (!Single.TryParse(iniFile.Read("maxFPS", "SWGMods"), out Single targetFramerate))
                return;
            try
            {
                byte[] bytes = new byte[7];
                using (Stream stream = File.Open("Client/SWGEmu.exe", FileMode.Open))
                {
                    // Reads 7 bytes from this fixed offset. The first three act as a marker, and
                    // the last four hold the current value as a float.
                    stream.Position = 0x1153;
                    stream.Read(bytes, 0, 7);
                }
                
                // The file is written only when the three marker bytes match, so an executable
                // with a different layout is left untouched.
                if(bytes.Length == 7 && bytes[0] == 0xC7 && bytes[1] == 0x45 && bytes[2] == 0x94)
                {
                    // Skips the write when the stored float already equals the target, so the
                    // executable is not rewritten on every launch.
                    if(BitConverter.ToSingle(bytes, 3) != targetFramerate)
                    {
                        using (Stream stream = File.Open("Client/SWGEmu.exe", FileMode.Open))
                        {
                            // 0x1153 + 3 = 0x1156, so the 4 float bytes overwrite exactly the
                            // value just read, right after the marker.
                            stream.Position = 0x1156;
                            byte[] bits = BitConverter.GetBytes(targetFramerate);
                            stream.Write(bits, 0, bits.Length);
                        }
                    }
                }

            }
            // Setting the hex will fail if the client is open
            // Just catching it and ignoring it if that happens
            catch (System.IO.IOException)
            {

            }
        }

        /// <summary>
        /// Sets the variable on the launcher's own process before the client is started, so the
        /// client process inherits it.
        /// </summary>
        public void SetRAM()
        {
            IniFile iniFile = new IniFile("config.ini");
            Environment.SetEnvironmentVariable("SWGCLIENT_MEMORY_SIZE_MB", iniFile.Read("maxRAM", "SWGMods"));
        }
        
        /// <summary>
        /// Saves the profile name in the combo box as loginClientID, which LoadProfiles preselects
        /// on the next start.
        /// </summary>
        public void SetUsername()
        {
            IniFile iniFile = new IniFile("Client/user.cfg");
            iniFile.Write("loginClientID", CB_Username.Text, "ClientGame");
        }

        /// <summary>
        /// Shows the install prompt when no client exists. Otherwise it applies the frame rate,
        /// memory and profile settings, rebuilds the live config, and then starts the client. These
        /// writes must finish before Process.Start, because the client reads them at start-up.
        /// </summary>
        private void Button_Play_Click(object sender, EventArgs e)
        {
            if (!isInstalled)
            {
                PromptInstall();
            }
            else
            {
                SetFPS();
                SetRAM();
                SetUsername();
                GenerateLiveConfigFile();
                PlayLaunchSound();
                // With UseShellExecute set to true, the working directory is also where the
                // executable is looked up, so this starts Client/SWGEmu.exe.
                ProcessStartInfo startInfo = new ProcessStartInfo("SWGEmu.exe");
                startInfo.WorkingDirectory = "Client";
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);

                IniFile iniFile = new IniFile("config.ini");
                // Both settings are checked; when both are "true", the launcher minimizes and then
                // exits.
                if (iniFile.Read("minimizeOnLaunch", "Settings") == "true")
                {
                    WindowState = FormWindowState.Minimized;
                }

                if (iniFile.Read("closeOnLaunch", "Settings") == "true")
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Writes the absolute Client path, with a trailing backslash, into Utinni/ut.ini, then
        /// starts Launcher.exe from the Utinni folder.
        /// </summary>
        private void Button_Utinni_Click(object sender, EventArgs e)
        {
            PlayUtinniSound();
            IniFile iniFile = new IniFile("Utinni/ut.ini");
            iniFile.Write("swgClientPath", Path.GetFullPath("Client") + "\\", "Launcher");

            ProcessStartInfo startInfo = new ProcessStartInfo("Launcher.exe");
            startInfo.WorkingDirectory = "Utinni";
            Process.Start(startInfo);
        }

        /// <summary>
        /// Opens the configured link through Process.Start, which hands it to the shell's default
        /// handler.
        /// </summary>
        private void Button_Discord_Click(object sender, EventArgs e)
        {
            if(discordURL == string.Empty || discordURL == null)
            {
                MessageBox.Show("No Discord URL discovered in config file!");
                return;
            }
            System.Diagnostics.Process.Start(discordURL);
        }

        private void Button_Website_Click(object sender, EventArgs e)
        {
            if (websiteURL == string.Empty || websiteURL == null)
            {
                MessageBox.Show("No Website URL discovered in config file!");
                return;
            }
            System.Diagnostics.Process.Start(websiteURL);
        }

        private void Button_Mods_Click(object sender, EventArgs e)
        {
            ModsForm modsForm = new ModsForm();
            modsForm.ShowDialog();
        }

        private void Button_Profiles_Click(object sender, EventArgs e)
        {
            ProfilesForm profileForm = new ProfilesForm();
            profileForm.ShowDialog();
        }

        /// <summary>
        /// The button is enabled only when installed, and this handler checks isInstalled again
        /// before starting the update task.
        /// </summary>
        private void Button_Update_Click(object sender, EventArgs e)
        {
            if (isInstalled)
                new Task(CheckForUpdates).Start();
        }
    }
}
