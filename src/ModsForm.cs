/*
 * Edits the SWGMods section of config.ini. On Load it fills four check boxes and two number inputs
 * from the stored values, and the Save button writes all six back as text and closes the form. A
 * check box shows as on unless its stored value is exactly "false", so a missing key, a missing
 * section or "False" all show the option ticked.
 */
using System;
using System.Windows.Forms;

namespace DorneVia
{
    public class ModsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ModsForm()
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
            this.CB_Borfection = new System.Windows.Forms.CheckBox();
            this.CB_HQSpecies = new System.Windows.Forms.CheckBox();
            this.CB_Sounds = new System.Windows.Forms.CheckBox();
            this.CB_SmoothMovement = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.IF_MaxFPS = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.IF_MaxRAM = new System.Windows.Forms.NumericUpDown();
            this.Button_Save = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.IF_MaxFPS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IF_MaxRAM)).BeginInit();
            this.SuspendLayout();
            // 
            // CB_Borfection
            // 
            this.CB_Borfection.AutoSize = true;
            this.CB_Borfection.ForeColor = System.Drawing.Color.White;
            this.CB_Borfection.Location = new System.Drawing.Point(12, 12);
            this.CB_Borfection.Name = "CB_Borfection";
            this.CB_Borfection.TabIndex = 0;
            this.CB_Borfection.Text = "Use Borfection";
            // 
            // CB_HQSpecies
            // 
            this.CB_HQSpecies.AutoSize = true;
            this.CB_HQSpecies.ForeColor = System.Drawing.Color.White;
            this.CB_HQSpecies.Location = new System.Drawing.Point(12, 35);
            this.CB_HQSpecies.Name = "CB_HQSpecies";
            this.CB_HQSpecies.TabIndex = 1;
            this.CB_HQSpecies.Text = "Use HQ Species";
            // 
            // CB_Sounds
            // 
            this.CB_Sounds.AutoSize = true;
            this.CB_Sounds.ForeColor = System.Drawing.Color.White;
            this.CB_Sounds.Location = new System.Drawing.Point(12, 58);
            this.CB_Sounds.Name = "CB_Sounds";
            this.CB_Sounds.TabIndex = 2;
            this.CB_Sounds.Text = "Use Sounds";
            // 
            // CB_SmoothMovement
            // 
            this.CB_SmoothMovement.AutoSize = true;
            this.CB_SmoothMovement.ForeColor = System.Drawing.Color.White;
            this.CB_SmoothMovement.Location = new System.Drawing.Point(12, 81);
            this.CB_SmoothMovement.Name = "CB_SmoothMovement";
            this.CB_SmoothMovement.TabIndex = 3;
            this.CB_SmoothMovement.Text = "Use Smooth Movement";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 112);
            this.label1.Name = "label1";
            this.label1.TabIndex = 4;
            this.label1.Text = "Max FPS:";
            // 
            // IF_MaxFPS
            // 
            this.IF_MaxFPS.BackColor = System.Drawing.Color.Black;
            this.IF_MaxFPS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IF_MaxFPS.ForeColor = System.Drawing.Color.White;
            this.IF_MaxFPS.Location = new System.Drawing.Point(112, 110);
            this.IF_MaxFPS.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.IF_MaxFPS.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.IF_MaxFPS.Name = "IF_MaxFPS";
            this.IF_MaxFPS.Size = new System.Drawing.Size(120, 20);
            this.IF_MaxFPS.TabIndex = 5;
            this.IF_MaxFPS.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 138);
            this.label2.Name = "label2";
            this.label2.TabIndex = 6;
            this.label2.Text = "Max RAM (MB):";
            // 
            // IF_MaxRAM
            // 
            this.IF_MaxRAM.BackColor = System.Drawing.Color.Black;
            this.IF_MaxRAM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IF_MaxRAM.ForeColor = System.Drawing.Color.White;
            this.IF_MaxRAM.Increment = new decimal(new int[] { 256, 0, 0, 0 });
            this.IF_MaxRAM.Location = new System.Drawing.Point(112, 136);
            this.IF_MaxRAM.Maximum = new decimal(new int[] { 16384, 0, 0, 0 });
            this.IF_MaxRAM.Minimum = new decimal(new int[] { 256, 0, 0, 0 });
            this.IF_MaxRAM.Name = "IF_MaxRAM";
            this.IF_MaxRAM.Size = new System.Drawing.Size(120, 20);
            this.IF_MaxRAM.TabIndex = 7;
            this.IF_MaxRAM.Value = new decimal(new int[] { 4096, 0, 0, 0 });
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
            this.Button_Save.Location = new System.Drawing.Point(12, 170);
            this.Button_Save.Name = "Button_Save";
            this.Button_Save.Size = new System.Drawing.Size(162, 23);
            this.Button_Save.TabIndex = 8;
            this.Button_Save.Text = "Save";
            this.Button_Save.UseVisualStyleBackColor = false;
            this.Button_Save.Click += new System.EventHandler(this.Button_Save_Click);
            // 
            // ModsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(250, 205);
            this.Controls.Add(this.Button_Save);
            this.Controls.Add(this.IF_MaxRAM);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.IF_MaxFPS);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CB_SmoothMovement);
            this.Controls.Add(this.CB_Sounds);
            this.Controls.Add(this.CB_HQSpecies);
            this.Controls.Add(this.CB_Borfection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ModsForm";
            this.Text = "Mods";
            this.Load += new System.EventHandler(this.OnLoadModsForm);
            ((System.ComponentModel.ISupportInitialize)(this.IF_MaxFPS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IF_MaxRAM)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void OnLoadModsForm(object sender, EventArgs e)
        {
            IniFile iniFile = new IniFile("config.ini");
            // A mod is on unless it's switched off, as GenerateLiveConfigFile reads it
            CB_Borfection.Checked = iniFile.Read("useBorfection", "SWGMods") != "false";
            CB_HQSpecies.Checked = iniFile.Read("useHQSpecies", "SWGMods") != "false";
            CB_Sounds.Checked = iniFile.Read("useSounds", "SWGMods") != "false";
            CB_SmoothMovement.Checked = iniFile.Read("useSmoothMovement", "SWGMods") != "false";
            // ShowNumber clamps each value to the input's range. A maxFPS of "5000" shows 1000,
            // "0" shows 1, and a maxRAM of "100" shows 256. An empty or non-numeric value keeps
            // the defaults of 60 and 4096.
            ShowNumber(IF_MaxFPS, iniFile.Read("maxFPS", "SWGMods"));
            ShowNumber(IF_MaxRAM, iniFile.Read("maxRAM", "SWGMods"));
        }

        // Keeps the input's default when the value can't be read
        private void ShowNumber(NumericUpDown input, string value)
        {
            decimal number;
            // decimal.TryParse follows the current culture, which is the same culture that
            // Value.ToString uses when Save writes the number.
            if (decimal.TryParse(value, out number))
                input.Value = Math.Min(Math.Max(number, input.Minimum), input.Maximum);
        }

        private void Button_Save_Click(object sender, EventArgs e)
        {
            IniFile iniFile = new IniFile("config.ini");
            // Each Write reloads and rewrites config.ini, so a save rewrites the file six times.
            // When the section is new, the keys are appended in this order.
            iniFile.Write("useBorfection", CB_Borfection.Checked ? "true" : "false", "SWGMods");
            iniFile.Write("useHQSpecies", CB_HQSpecies.Checked ? "true" : "false", "SWGMods");
            iniFile.Write("useSounds", CB_Sounds.Checked ? "true" : "false", "SWGMods");
            iniFile.Write("useSmoothMovement", CB_SmoothMovement.Checked ? "true" : "false", "SWGMods");
            iniFile.Write("maxFPS", IF_MaxFPS.Value.ToString(), "SWGMods");
            // The saved value is not rounded to the 256 step, so a stored 1000 comes through a
            // load and a save unchanged.
            iniFile.Write("maxRAM", IF_MaxRAM.Value.ToString(), "SWGMods");
            this.Close();
        }

        private System.Windows.Forms.CheckBox CB_Borfection;
        private System.Windows.Forms.CheckBox CB_HQSpecies;
        private System.Windows.Forms.CheckBox CB_Sounds;
        private System.Windows.Forms.CheckBox CB_SmoothMovement;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown IF_MaxFPS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown IF_MaxRAM;
        private System.Windows.Forms.Button Button_Save;
    }
}
