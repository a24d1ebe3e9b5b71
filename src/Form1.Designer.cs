namespace DorneVia
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.PB_Current = new System.Windows.Forms.ProgressBar();
            this.PB_Overall = new System.Windows.Forms.ProgressBar();
            this.Text_Current = new System.Windows.Forms.Label();
            this.Text_Overall = new System.Windows.Forms.Label();
            this.Text_Status = new System.Windows.Forms.Label();
            this.Button_Settings = new System.Windows.Forms.Button();
            this.Button_Mods = new System.Windows.Forms.Button();
            this.Button_Profiles = new System.Windows.Forms.Button();
            this.Button_Discord = new System.Windows.Forms.Button();
            this.Button_Website = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Button_Scan = new System.Windows.Forms.Button();
            this.Button_Utinni = new System.Windows.Forms.Button();
            this.Button_Play = new System.Windows.Forms.Button();
            this.Button_Minimize = new DorneVia.NoFocusCueButton();
            this.Button_Close = new DorneVia.NoFocusCueButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CB_Username = new System.Windows.Forms.ComboBox();
            this.Button_Update = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PB_Current
            // 
            this.PB_Current.BackColor = System.Drawing.Color.Black;
            this.PB_Current.Location = new System.Drawing.Point(48, 300);
            this.PB_Current.Name = "PB_Current";
            this.PB_Current.Size = new System.Drawing.Size(474, 14);
            this.PB_Current.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.PB_Current.TabIndex = 3;
            // 
            // PB_Overall
            // 
            this.PB_Overall.BackColor = System.Drawing.Color.Black;
            this.PB_Overall.Location = new System.Drawing.Point(48, 320);
            this.PB_Overall.Name = "PB_Overall";
            this.PB_Overall.Size = new System.Drawing.Size(474, 24);
            this.PB_Overall.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.PB_Overall.TabIndex = 4;
            // 
            // Text_Current
            // 
            this.Text_Current.AutoSize = true;
            this.Text_Current.BackColor = System.Drawing.Color.Transparent;
            this.Text_Current.ForeColor = System.Drawing.Color.White;
            this.Text_Current.Location = new System.Drawing.Point(529, 300);
            this.Text_Current.Name = "Text_Current";
            this.Text_Current.Size = new System.Drawing.Size(33, 13);
            this.Text_Current.TabIndex = 5;
            this.Text_Current.Text = "100%";
            // 
            // Text_Overall
            // 
            this.Text_Overall.AutoSize = true;
            this.Text_Overall.BackColor = System.Drawing.Color.Transparent;
            this.Text_Overall.ForeColor = System.Drawing.Color.White;
            this.Text_Overall.Location = new System.Drawing.Point(528, 326);
            this.Text_Overall.Name = "Text_Overall";
            this.Text_Overall.Size = new System.Drawing.Size(33, 13);
            this.Text_Overall.TabIndex = 6;
            this.Text_Overall.Text = "100%";
            // 
            // Text_Status
            // 
            this.Text_Status.AutoSize = true;
            this.Text_Status.BackColor = System.Drawing.Color.Transparent;
            this.Text_Status.ForeColor = System.Drawing.Color.White;
            this.Text_Status.Location = new System.Drawing.Point(48, 351);
            this.Text_Status.Name = "Text_Status";
            this.Text_Status.Size = new System.Drawing.Size(226, 13);
            this.Text_Status.TabIndex = 7;
            this.Text_Status.Text = "No client detected. Ready to install new client!";
            // 
            // Button_Settings
            // 
            this.Button_Settings.BackColor = System.Drawing.Color.Transparent;
            this.Button_Settings.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Settings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Settings.FlatAppearance.BorderSize = 0;
            this.Button_Settings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Settings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Settings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Settings.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Settings.ForeColor = System.Drawing.Color.White;
            this.Button_Settings.Location = new System.Drawing.Point(604, 63);
            this.Button_Settings.Name = "Button_Settings";
            this.Button_Settings.Size = new System.Drawing.Size(156, 47);
            this.Button_Settings.TabIndex = 8;
            this.Button_Settings.Text = "Settings";
            this.Button_Settings.UseVisualStyleBackColor = false;
            this.Button_Settings.Click += new System.EventHandler(this.Button_Settings_Click);
            this.Button_Settings.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Settings.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Settings.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Settings.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // Button_Mods
            // 
            this.Button_Mods.BackColor = System.Drawing.Color.Transparent;
            this.Button_Mods.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Mods.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Mods.FlatAppearance.BorderSize = 0;
            this.Button_Mods.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Mods.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Mods.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Mods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Mods.ForeColor = System.Drawing.Color.White;
            this.Button_Mods.Location = new System.Drawing.Point(604, 116);
            this.Button_Mods.Name = "Button_Mods";
            this.Button_Mods.Size = new System.Drawing.Size(156, 47);
            this.Button_Mods.TabIndex = 9;
            this.Button_Mods.Text = "Mods";
            this.Button_Mods.UseVisualStyleBackColor = false;
            this.Button_Mods.Click += new System.EventHandler(this.Button_Mods_Click);
            this.Button_Mods.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Mods.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Mods.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Mods.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // Button_Profiles
            // 
            this.Button_Profiles.BackColor = System.Drawing.Color.Transparent;
            this.Button_Profiles.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Profiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Profiles.FlatAppearance.BorderSize = 0;
            this.Button_Profiles.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Profiles.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Profiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Profiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Profiles.ForeColor = System.Drawing.Color.White;
            this.Button_Profiles.Location = new System.Drawing.Point(604, 169);
            this.Button_Profiles.Name = "Button_Profiles";
            this.Button_Profiles.Size = new System.Drawing.Size(156, 47);
            this.Button_Profiles.TabIndex = 10;
            this.Button_Profiles.Text = "Profiles";
            this.Button_Profiles.UseVisualStyleBackColor = false;
            this.Button_Profiles.Click += new System.EventHandler(this.Button_Profiles_Click);
            this.Button_Profiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Profiles.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Profiles.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Profiles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // Button_Discord
            // 
            this.Button_Discord.BackColor = System.Drawing.Color.Transparent;
            this.Button_Discord.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Discord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Discord.FlatAppearance.BorderSize = 0;
            this.Button_Discord.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Discord.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Discord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Discord.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Discord.ForeColor = System.Drawing.Color.White;
            this.Button_Discord.Location = new System.Drawing.Point(604, 222);
            this.Button_Discord.Name = "Button_Discord";
            this.Button_Discord.Size = new System.Drawing.Size(156, 47);
            this.Button_Discord.TabIndex = 11;
            this.Button_Discord.Text = "Discord";
            this.Button_Discord.UseVisualStyleBackColor = false;
            this.Button_Discord.Click += new System.EventHandler(this.Button_Discord_Click);
            this.Button_Discord.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Discord.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Discord.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Discord.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // Button_Website
            // 
            this.Button_Website.BackColor = System.Drawing.Color.Transparent;
            this.Button_Website.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Website.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Website.FlatAppearance.BorderSize = 0;
            this.Button_Website.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Website.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Website.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Website.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Website.ForeColor = System.Drawing.Color.White;
            this.Button_Website.Location = new System.Drawing.Point(604, 275);
            this.Button_Website.Name = "Button_Website";
            this.Button_Website.Size = new System.Drawing.Size(156, 47);
            this.Button_Website.TabIndex = 12;
            this.Button_Website.Text = "Website";
            this.Button_Website.UseVisualStyleBackColor = false;
            this.Button_Website.Click += new System.EventHandler(this.Button_Website_Click);
            this.Button_Website.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Website.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Website.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Website.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(636, 379);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Fendanix VelveZa - Version 2.0";
            // 
            // Button_Scan
            // 
            this.Button_Scan.BackColor = System.Drawing.Color.Transparent;
            this.Button_Scan.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Scan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Scan.FlatAppearance.BorderSize = 0;
            this.Button_Scan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Scan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Scan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Scan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Scan.ForeColor = System.Drawing.Color.White;
            this.Button_Scan.Location = new System.Drawing.Point(29, 248);
            this.Button_Scan.Name = "Button_Scan";
            this.Button_Scan.Size = new System.Drawing.Size(120, 30);
            this.Button_Scan.TabIndex = 14;
            this.Button_Scan.Text = "Full Scan";
            this.toolTip1.SetToolTip(this.Button_Scan, "Performs a full scan on your client, and repairs damaged files.");
            this.Button_Scan.UseVisualStyleBackColor = false;
            this.Button_Scan.Click += new System.EventHandler(this.Button_Scan_Click);
            this.Button_Scan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Scan.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Scan.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Scan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // Button_Utinni
            // 
            this.Button_Utinni.BackColor = System.Drawing.Color.Transparent;
            this.Button_Utinni.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Utinni.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Utinni.FlatAppearance.BorderSize = 0;
            this.Button_Utinni.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Utinni.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Utinni.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Utinni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Utinni.ForeColor = System.Drawing.Color.White;
            this.Button_Utinni.Location = new System.Drawing.Point(155, 248);
            this.Button_Utinni.Name = "Button_Utinni";
            this.Button_Utinni.Size = new System.Drawing.Size(120, 30);
            this.Button_Utinni.TabIndex = 15;
            this.Button_Utinni.Text = "Launch Utinni";
            this.toolTip1.SetToolTip(this.Button_Utinni, "Launches the Utinni Plugin Framework. Useful for Developers.");
            this.Button_Utinni.UseVisualStyleBackColor = false;
            this.Button_Utinni.Click += new System.EventHandler(this.Button_Utinni_Click);
            this.Button_Utinni.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnDown);
            this.Button_Utinni.MouseEnter += new System.EventHandler(this.FancyButtonOnEnter);
            this.Button_Utinni.MouseLeave += new System.EventHandler(this.FancyButtonOnExit);
            this.Button_Utinni.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FancyButtonOnUp);
            // 
            // Button_Play
            // 
            this.Button_Play.BackColor = System.Drawing.Color.Transparent;
            this.Button_Play.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button_Play2;
            this.Button_Play.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Play.FlatAppearance.BorderSize = 0;
            this.Button_Play.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Play.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Play.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Play.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Play.ForeColor = System.Drawing.Color.White;
            this.Button_Play.Location = new System.Drawing.Point(12, 31);
            this.Button_Play.Name = "Button_Play";
            this.Button_Play.Size = new System.Drawing.Size(200, 200);
            this.Button_Play.TabIndex = 16;
            this.Button_Play.Text = "PLAY";
            this.Button_Play.UseVisualStyleBackColor = false;
            this.Button_Play.Click += new System.EventHandler(this.Button_Play_Click);
            this.Button_Play.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PlayButtonOnDown);
            this.Button_Play.MouseEnter += new System.EventHandler(this.PlayButtonOnEnter);
            this.Button_Play.MouseLeave += new System.EventHandler(this.PlayButtonOnExit);
            this.Button_Play.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PlayButtonOnUp);
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.BackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.BackgroundImage = global::DorneVia.Properties.Resources.icon_common_26;
            this.Button_Minimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Minimize.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.Button_Minimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Minimize.Location = new System.Drawing.Point(736, 12);
            this.Button_Minimize.Name = "Button_Minimize";
            this.Button_Minimize.Size = new System.Drawing.Size(24, 24);
            this.Button_Minimize.TabIndex = 2;
            this.Button_Minimize.UseVisualStyleBackColor = false;
            this.Button_Minimize.Click += new System.EventHandler(this.Button_Minimize_Click);
            // 
            // Button_Close
            // 
            this.Button_Close.BackColor = System.Drawing.Color.Transparent;
            this.Button_Close.BackgroundImage = global::DorneVia.Properties.Resources.icon_common_27;
            this.Button_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Close.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Button_Close.FlatAppearance.BorderSize = 0;
            this.Button_Close.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.Button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Close.Location = new System.Drawing.Point(766, 12);
            this.Button_Close.Name = "Button_Close";
            this.Button_Close.Size = new System.Drawing.Size(24, 24);
            this.Button_Close.TabIndex = 1;
            this.Button_Close.UseVisualStyleBackColor = false;
            this.Button_Close.Click += new System.EventHandler(this.Button_Close_Click);
            // 
            // CB_Username
            // 
            this.CB_Username.BackColor = System.Drawing.Color.Black;
            this.CB_Username.ForeColor = System.Drawing.Color.White;
            this.CB_Username.FormattingEnabled = true;
            this.CB_Username.Location = new System.Drawing.Point(604, 333);
            this.CB_Username.Name = "CB_Username";
            this.CB_Username.Size = new System.Drawing.Size(156, 21);
            this.CB_Username.TabIndex = 17;
            // 
            // Button_Update
            // 
            this.Button_Update.BackColor = System.Drawing.Color.Transparent;
            this.Button_Update.BackgroundImage = global::DorneVia.Properties.Resources.DR_Launcher_Button;
            this.Button_Update.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Update.FlatAppearance.BorderSize = 0;
            this.Button_Update.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.Button_Update.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
            this.Button_Update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Update.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Update.ForeColor = System.Drawing.Color.White;
            this.Button_Update.Location = new System.Drawing.Point(454, 248);
            this.Button_Update.Name = "Button_Update";
            this.Button_Update.Size = new System.Drawing.Size(120, 30);
            this.Button_Update.TabIndex = 18;
            this.Button_Update.Text = "Check Updates";
            this.toolTip1.SetToolTip(this.Button_Update, "Launches the Utinni Plugin Framework. Useful for Developers.");
            this.Button_Update.UseVisualStyleBackColor = false;
            this.Button_Update.Click += new System.EventHandler(this.Button_Update_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::DorneVia.Properties.Resources.SWG_LauncherBackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(801, 401);
            this.Controls.Add(this.Button_Update);
            this.Controls.Add(this.CB_Username);
            this.Controls.Add(this.Button_Play);
            this.Controls.Add(this.Button_Utinni);
            this.Controls.Add(this.Button_Scan);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Button_Website);
            this.Controls.Add(this.Button_Discord);
            this.Controls.Add(this.Button_Profiles);
            this.Controls.Add(this.Button_Mods);
            this.Controls.Add(this.Button_Settings);
            this.Controls.Add(this.Text_Status);
            this.Controls.Add(this.Text_Overall);
            this.Controls.Add(this.Text_Current);
            this.Controls.Add(this.PB_Overall);
            this.Controls.Add(this.PB_Current);
            this.Controls.Add(this.Button_Minimize);
            this.Controls.Add(this.Button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Fendanix\'s SWG Launcher";
            this.TransparencyKey = System.Drawing.Color.Gold;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private NoFocusCueButton Button_Close;
        private NoFocusCueButton Button_Minimize;
        private System.Windows.Forms.ProgressBar PB_Current;
        private System.Windows.Forms.ProgressBar PB_Overall;
        private System.Windows.Forms.Label Text_Current;
        private System.Windows.Forms.Label Text_Overall;
        private System.Windows.Forms.Label Text_Status;
        private System.Windows.Forms.Button Button_Settings;
        private System.Windows.Forms.Button Button_Mods;
        private System.Windows.Forms.Button Button_Profiles;
        private System.Windows.Forms.Button Button_Discord;
        private System.Windows.Forms.Button Button_Website;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button Button_Scan;
        private System.Windows.Forms.Button Button_Utinni;
        private System.Windows.Forms.Button Button_Play;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox CB_Username;
        private System.Windows.Forms.Button Button_Update;
    }
}
