/*
 * Edits the Settings section of config.ini with three check boxes. Load sets each box from its
 * stored value, and Save writes all three back as "true" or "false" and closes the form. Unlike
 * the mods form, an option starts unchecked unless its value is exactly "true", so a missing key,
 * a missing file or "True" all read as off.
 */
using System;
using System.Windows.Forms;

namespace DorneVia
{
    public class SettingsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SettingsForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CB_MuteLauncher = new System.Windows.Forms.CheckBox();
            this.CB_MinimizeOnLaunch = new System.Windows.Forms.CheckBox();
            this.CB_CloseOnLaunch = new System.Windows.Forms.CheckBox();
            this.Button_Save = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CB_MuteLauncher
            // 
            this.CB_MuteLauncher.AutoSize = true;
            this.CB_MuteLauncher.ForeColor = System.Drawing.Color.White;
            this.CB_MuteLauncher.Location = new System.Drawing.Point(12, 12);
            this.CB_MuteLauncher.Name = "CB_MuteLauncher";
            this.CB_MuteLauncher.TabIndex = 0;
            this.CB_MuteLauncher.Text = "Mute Launcher";
            // 
            // CB_MinimizeOnLaunch
            // 
            this.CB_MinimizeOnLaunch.AutoSize = true;
            this.CB_MinimizeOnLaunch.ForeColor = System.Drawing.Color.White;
            this.CB_MinimizeOnLaunch.Location = new System.Drawing.Point(12, 35);
            this.CB_MinimizeOnLaunch.Name = "CB_MinimizeOnLaunch";
            this.CB_MinimizeOnLaunch.TabIndex = 1;
            this.CB_MinimizeOnLaunch.Text = "Minimize on Launch";
            // 
            // CB_CloseOnLaunch
            // 
            this.CB_CloseOnLaunch.AutoSize = true;
            this.CB_CloseOnLaunch.ForeColor = System.Drawing.Color.White;
            this.CB_CloseOnLaunch.Location = new System.Drawing.Point(12, 58);
            this.CB_CloseOnLaunch.Name = "CB_CloseOnLaunch";
            this.CB_CloseOnLaunch.TabIndex = 2;
            this.CB_CloseOnLaunch.Text = "Close on Launch";
            // 
            // Button_Save
            // 
            this.Button_Save.BackColor = System.Drawing.Color.Black;
            this.Button_Save.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button_Save.FlatAppearance.BorderSize = 0;
            this.Button_Save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.Button_Save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Button_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Save.ForeColor = System.Drawing.Color.White;
            this.Button_Save.Location = new System.Drawing.Point(12, 91);
            this.Button_Save.Name = "Button_Save";
            this.Button_Save.Size = new System.Drawing.Size(162, 23);
            this.Button_Save.TabIndex = 3;
            this.Button_Save.Text = "Save";
            this.Button_Save.UseVisualStyleBackColor = false;
            this.Button_Save.Click += new System.EventHandler(this.Button_Save_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(250, 126);
            this.Controls.Add(this.Button_Save);
            this.Controls.Add(this.CB_CloseOnLaunch);
            this.Controls.Add(this.CB_MinimizeOnLaunch);
            this.Controls.Add(this.CB_MuteLauncher);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SettingsForm";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.OnLoadSettingsForm);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void OnLoadSettingsForm(object sender, EventArgs e)
        {
            // The relative path resolves against the process's current directory, which may not be
            // the executable's folder.
            IniFile iniFile = new IniFile("config.ini");
            CB_MuteLauncher.Checked = iniFile.Read("muteLauncher", "Settings") == "true";
            CB_MinimizeOnLaunch.Checked = iniFile.Read("minimizeOnLaunch", "Settings") == "true";
            CB_CloseOnLaunch.Checked = iniFile.Read("closeOnLaunch", "Settings") == "true";
        }

        private void Button_Save_Click(object sender, EventArgs e)
        {
            IniFile iniFile = new IniFile("config.ini");
            // Each Write rereads and rewrites config.ini and leaves other sections and keys as
            // they were. A new Settings section is appended at the end of the file, with its keys
            // in this order.
            iniFile.Write("muteLauncher", CB_MuteLauncher.Checked ? "true" : "false", "Settings");
            iniFile.Write("minimizeOnLaunch", CB_MinimizeOnLaunch.Checked ? "true" : "false", "Settings");
            iniFile.Write("closeOnLaunch", CB_CloseOnLaunch.Checked ? "true" : "false", "Settings");
            this.Close();
        }

        private System.Windows.Forms.CheckBox CB_MuteLauncher;
        private System.Windows.Forms.CheckBox CB_MinimizeOnLaunch;
        private System.Windows.Forms.CheckBox CB_CloseOnLaunch;
        private System.Windows.Forms.Button Button_Save;
    }
}
