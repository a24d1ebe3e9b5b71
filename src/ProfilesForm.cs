/*
 * Lists character profiles found as .ca files under Client/profiles, lets the user name them,
 * copies one profile's .inp keybinding file onto another, and saves, loads or deletes .inp copies
 * kept in a KeymapPresets folder. On Load, OnLoadProfilesForm scans the files, builds and compiles
 * a Profile for each new file name, and fills both list boxes. The selection handlers keep list
 * indices in selectedProfile and selectedPreset. The button handlers use those indices to pick a
 * profile and build file paths. RegenerateListBox rebuilds the row text after a label or hasInput
 * changes and then restores the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DorneVia
{
  public class ProfilesForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public ProfilesForm()
    {
      // InitializeComponent also hooks Load to OnLoadProfilesForm, so the profile scan runs when
      // the form loads, not when it is constructed.
      InitializeComponent();
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components is only set inside InitializeComponent and owns toolTip1, so disposing it
      // releases the tooltip.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfilesForm));
            this.LB_Profiles = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Text_SelectedProfile = new System.Windows.Forms.Label();
            this.Text_CurrentCopied = new System.Windows.Forms.Label();
            this.Button_Copy = new System.Windows.Forms.Button();
            this.Button_Paste = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.IF_ProfileName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Text_ProfileDescription = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.LB_Presets = new System.Windows.Forms.ListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.IF_NewPresetName = new System.Windows.Forms.TextBox();
            this.Button_SavePreset = new System.Windows.Forms.Button();
            this.Button_LoadPreset = new System.Windows.Forms.Button();
            this.Button_DeletePreset = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // LB_Profiles
            // 
            this.LB_Profiles.BackColor = System.Drawing.Color.Black;
            this.LB_Profiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LB_Profiles.ForeColor = System.Drawing.Color.White;
            this.LB_Profiles.FormattingEnabled = true;
            this.LB_Profiles.Location = new System.Drawing.Point(12, 74);
            this.LB_Profiles.Name = "LB_Profiles";
            this.LB_Profiles.Size = new System.Drawing.Size(246, 364);
            this.LB_Profiles.TabIndex = 0;
            this.toolTip1.SetToolTip(this.LB_Profiles, "Full list of all characters with profile data in your client. An astrix (*) means " +
        "that this profile has custom keybindings that can be copied to other characters.");
            this.LB_Profiles.SelectedIndexChanged += new System.EventHandler(this.LB_Profiles_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Profiles:";
            // 
            // Text_SelectedProfile
            // 
            this.Text_SelectedProfile.AutoSize = true;
            this.Text_SelectedProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Text_SelectedProfile.ForeColor = System.Drawing.Color.White;
            this.Text_SelectedProfile.Location = new System.Drawing.Point(264, 49);
            this.Text_SelectedProfile.Name = "Text_SelectedProfile";
            this.Text_SelectedProfile.Size = new System.Drawing.Size(101, 13);
            this.Text_SelectedProfile.TabIndex = 2;
            this.Text_SelectedProfile.Text = "Selected Profile:";
            // 
            // Text_CurrentCopied
            // 
            this.Text_CurrentCopied.AutoSize = true;
            this.Text_CurrentCopied.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Text_CurrentCopied.ForeColor = System.Drawing.Color.White;
            this.Text_CurrentCopied.Location = new System.Drawing.Point(264, 388);
            this.Text_CurrentCopied.Name = "Text_CurrentCopied";
            this.Text_CurrentCopied.Size = new System.Drawing.Size(135, 13);
            this.Text_CurrentCopied.TabIndex = 3;
            this.Text_CurrentCopied.Text = "Current Copied Profile:";
            // 
            // Button_Copy
            // 
            this.Button_Copy.BackColor = System.Drawing.Color.Black;
            this.Button_Copy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Button_Copy.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button_Copy.FlatAppearance.BorderSize = 0;
            this.Button_Copy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.Button_Copy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Button_Copy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Copy.ForeColor = System.Drawing.Color.White;
            this.Button_Copy.Location = new System.Drawing.Point(264, 415);
            this.Button_Copy.Name = "Button_Copy";
            this.Button_Copy.Size = new System.Drawing.Size(162, 23);
            this.Button_Copy.TabIndex = 4;
            this.Button_Copy.Text = "Copy Input Settings";
            this.toolTip1.SetToolTip(this.Button_Copy, "Copies the keybindings of this currently selected character, to be pasted to anoth" +
        "er character.");
            this.Button_Copy.UseVisualStyleBackColor = false;
            this.Button_Copy.Click += new System.EventHandler(this.Button_Copy_Click);
            // 
            // Button_Paste
            // 
            this.Button_Paste.BackColor = System.Drawing.Color.Black;
            this.Button_Paste.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Button_Paste.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button_Paste.FlatAppearance.BorderSize = 0;
            this.Button_Paste.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.Button_Paste.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Button_Paste.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Paste.ForeColor = System.Drawing.Color.White;
            this.Button_Paste.Location = new System.Drawing.Point(432, 415);
            this.Button_Paste.Name = "Button_Paste";
            this.Button_Paste.Size = new System.Drawing.Size(162, 23);
            this.Button_Paste.TabIndex = 5;
            this.Button_Paste.Text = "Paste Input Settings";
            this.toolTip1.SetToolTip(this.Button_Paste, "Pastes any copied keybinding set that is stored on the clipboard to another selec" +
        "ted character.");
            this.Button_Paste.UseVisualStyleBackColor = false;
            this.Button_Paste.Click += new System.EventHandler(this.Button_Paste_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(264, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Profile Name:";
            // 
            // IF_ProfileName
            // 
            this.IF_ProfileName.BackColor = System.Drawing.Color.Black;
            this.IF_ProfileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IF_ProfileName.ForeColor = System.Drawing.Color.White;
            this.IF_ProfileName.Location = new System.Drawing.Point(264, 103);
            this.IF_ProfileName.Name = "IF_ProfileName";
            this.IF_ProfileName.Size = new System.Drawing.Size(330, 20);
            this.IF_ProfileName.TabIndex = 7;
            this.toolTip1.SetToolTip(this.IF_ProfileName, "Allows you to assign a name to this particular character ID.");
            this.IF_ProfileName.Validated += new System.EventHandler(this.OnProfileNameValidated);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(264, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Profile Description:";
            // 
            // Text_ProfileDescription
            // 
            this.Text_ProfileDescription.AutoSize = true;
            this.Text_ProfileDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Text_ProfileDescription.ForeColor = System.Drawing.Color.White;
            this.Text_ProfileDescription.Location = new System.Drawing.Point(264, 165);
            this.Text_ProfileDescription.Name = "Text_ProfileDescription";
            this.Text_ProfileDescription.Size = new System.Drawing.Size(67, 13);
            this.Text_ProfileDescription.TabIndex = 9;
            this.Text_ProfileDescription.Text = "Male Bothan";
            this.toolTip1.SetToolTip(this.Text_ProfileDescription, "The species and gender of the selected profile. The client does not store names f" +
        "or these characters.");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(12, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(424, 26);
            this.label7.TabIndex = 10;
            this.label7.Text = "The profile editor allows you to copy input bindings from one character profile t" +
    "o another, \r\nwithout having to manually enter a particular set of keybindings ea" +
    "ch time.";
            // 
            // LB_Presets
            // 
            this.LB_Presets.BackColor = System.Drawing.Color.Black;
            this.LB_Presets.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LB_Presets.ForeColor = System.Drawing.Color.White;
            this.LB_Presets.FormattingEnabled = true;
            this.LB_Presets.Location = new System.Drawing.Point(264, 242);
            this.LB_Presets.Name = "LB_Presets";
            this.LB_Presets.Size = new System.Drawing.Size(162, 117);
            this.LB_Presets.TabIndex = 11;
            this.toolTip1.SetToolTip(this.LB_Presets, "Presets are saved in the KeymapPresets folder, and can be traded to other players" +
        ".");
            this.LB_Presets.SelectedIndexChanged += new System.EventHandler(this.LB_Presets_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(264, 217);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "Presets:";
            // 
            // IF_NewPresetName
            // 
            this.IF_NewPresetName.BackColor = System.Drawing.Color.Black;
            this.IF_NewPresetName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.IF_NewPresetName.ForeColor = System.Drawing.Color.White;
            this.IF_NewPresetName.Location = new System.Drawing.Point(432, 242);
            this.IF_NewPresetName.Name = "IF_NewPresetName";
            this.IF_NewPresetName.Size = new System.Drawing.Size(162, 20);
            this.IF_NewPresetName.TabIndex = 13;
            // 
            // Button_SavePreset
            // 
            this.Button_SavePreset.BackColor = System.Drawing.Color.Black;
            this.Button_SavePreset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Button_SavePreset.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button_SavePreset.FlatAppearance.BorderSize = 0;
            this.Button_SavePreset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.Button_SavePreset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Button_SavePreset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_SavePreset.ForeColor = System.Drawing.Color.White;
            this.Button_SavePreset.Location = new System.Drawing.Point(432, 268);
            this.Button_SavePreset.Name = "Button_SavePreset";
            this.Button_SavePreset.Size = new System.Drawing.Size(162, 23);
            this.Button_SavePreset.TabIndex = 14;
            this.Button_SavePreset.Text = "Save Preset";
            this.toolTip1.SetToolTip(this.Button_SavePreset, "Saves this character\'s input keybindings as a preset which can be assigned to othe" +
        "r characters.");
            this.Button_SavePreset.UseVisualStyleBackColor = false;
            this.Button_SavePreset.Click += new System.EventHandler(this.Button_SavePreset_Click);
            // 
            // Button_LoadPreset
            // 
            this.Button_LoadPreset.BackColor = System.Drawing.Color.Black;
            this.Button_LoadPreset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Button_LoadPreset.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button_LoadPreset.FlatAppearance.BorderSize = 0;
            this.Button_LoadPreset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.Button_LoadPreset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Button_LoadPreset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_LoadPreset.ForeColor = System.Drawing.Color.White;
            this.Button_LoadPreset.Location = new System.Drawing.Point(432, 297);
            this.Button_LoadPreset.Name = "Button_LoadPreset";
            this.Button_LoadPreset.Size = new System.Drawing.Size(162, 23);
            this.Button_LoadPreset.TabIndex = 15;
            this.Button_LoadPreset.Text = "Load Preset";
            this.toolTip1.SetToolTip(this.Button_LoadPreset, "Loads the selected preset to this character, overwriting whatever preset it had b" +
        "efore.");
            this.Button_LoadPreset.UseVisualStyleBackColor = false;
            this.Button_LoadPreset.Click += new System.EventHandler(this.Button_LoadPreset_Click);
            // 
            // Button_DeletePreset
            // 
            this.Button_DeletePreset.BackColor = System.Drawing.Color.Black;
            this.Button_DeletePreset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Button_DeletePreset.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button_DeletePreset.FlatAppearance.BorderSize = 0;
            this.Button_DeletePreset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.Button_DeletePreset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Button_DeletePreset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_DeletePreset.ForeColor = System.Drawing.Color.White;
            this.Button_DeletePreset.Location = new System.Drawing.Point(432, 326);
            this.Button_DeletePreset.Name = "Button_DeletePreset";
            this.Button_DeletePreset.Size = new System.Drawing.Size(162, 23);
            this.Button_DeletePreset.TabIndex = 16;
            this.Button_DeletePreset.Text = "Delete Preset";
            this.toolTip1.SetToolTip(this.Button_DeletePreset, "Deletes the current preset.");
            this.Button_DeletePreset.UseVisualStyleBackColor = false;
            this.Button_DeletePreset.Click += new System.EventHandler(this.Button_DeletePreset_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(429, 217);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "New Preset Name:";
            // 
            // ProfilesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(613, 450);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.Button_DeletePreset);
            this.Controls.Add(this.Button_LoadPreset);
            this.Controls.Add(this.Button_SavePreset);
            this.Controls.Add(this.IF_NewPresetName);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.LB_Presets);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.Text_ProfileDescription);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.IF_ProfileName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Button_Paste);
            this.Controls.Add(this.Button_Copy);
            this.Controls.Add(this.Text_CurrentCopied);
            this.Controls.Add(this.Text_SelectedProfile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LB_Profiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProfilesForm";
            this.Text = "Profiles";
            this.Load += new System.EventHandler(this.OnLoadProfilesForm);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

        #endregion

        /// <summary>
        /// Shared index into both profiles and LB_Profiles, with -1 meaning no selection; it is
        /// only valid because both collections are filled in the same order.
        /// </summary>
        public int selectedProfile = -1;
        /// <summary>
        /// Mirrors LB_Presets.SelectedIndex; the load and delete handlers test it for -1 together
        /// with SelectedItem.
        /// </summary>
        public int selectedPreset = 0;
        public List<Profile> profiles;
        /// <summary>
        /// Holds the source profile's index rather than its path, and stays -1 until
        /// Button_Copy_Click succeeds.
        /// </summary>
        public int profileInClipboard = -1;

        /// <summary>
        /// One character profile backed by a .ca file; ID is that file's name without extension,
        /// and Compile fills label, account and description.
        /// </summary>
        public class Profile
    {
      /// <summary>
      /// User-chosen name stored in config.ini under section "Profiles", keyed by ID; when it is
      /// empty or null, the display text falls back to description.
      /// </summary>
      public string label;
      public string ID;
      public bool hasInput;
      public string fullPath;
      public string account;
      public string description;
      public void Compile()
      {
        var iniFile = new IniFile( "config.ini" );
        string value = iniFile.Read( this.ID, "Profiles" );
        // The label is only replaced when config.ini holds a non-empty value for this ID.
        if ( value != string.Empty && value != null )
        {
          this.label = value;
        }

        // Both separators are split because the recursive scan can mix '/' and '\\'. For example,
        // "Client/profiles/acct/sub/123.ca" gives five nodes, and nodes[2] is "acct", the folder
        // two levels above the file.
        var nodes = fullPath.Split( '\\', '/' );
        this.account = nodes[ nodes.Length-3 ];

        var loaded = System.IO.File.ReadAllBytes( this.fullPath );
        // The description bytes start at a fixed offset of 33 and run to the first zero byte, or
        // to the end of the file if none is found.
        byte kInfoStart = 33;
        List<byte> descripWord = new List<byte>();
        for ( int i = kInfoStart; i < loaded.Length; i++)
        {
          if ( loaded[ i ] == 0 )
          {
            break;
          }
          else
          {
            descripWord.Add( loaded[ i ] );
          }
        }
        // Example: the bytes "models/shared_human_male.dat" become "shared_human_male", then
        // "human_male", then traits species "human" and gender "male".
        description = System.Text.Encoding.ASCII.GetString( descripWord.ToArray() );
        description = System.IO.Path.GetFileNameWithoutExtension( description );
        description = description.Replace( "shared_", "" );
        // The name must contain an underscore, because traits[1] is read without a check.
        var traits = description.Split( '_' );

        string gender = traits[ 1 ];
        string species = traits[ 0 ];
        string gender2 = "";
        string species2 = "";
        // Only the first character is upper-cased and the rest are kept as is, so "male" becomes
        // "Male".
        for ( int i = 0; i < gender.Length; i++)
        {
          if ( i == 0 ) gender2 += gender[ i ].ToString().ToUpper();
          else gender2 += gender[ i ].ToString();
        }
        for ( int i = 0; i < species.Length; i++)
        {
          if ( i == 0 ) species2 += species[ i ].ToString().ToUpper();
          else species2 += species[ i ].ToString();
        }
        // For Male or Female the result reads "Male Human"; any other second word keeps the
        // species first, as in "Human Child".
        if ( gender2 != "Male" && gender2 != "Female" ) description = species2 + " " + gender2;
        else description = gender2 + " " + species2;
      }

      /// <summary>
      /// Example: account "acct", label "Main", ID "123" and hasInput give "acct: Main (123) *".
      /// Without a label the result is "acct: 123 (Male Human) ". The asterisk marks profiles that
      /// have an .inp file.
      /// </summary>
      public string GetDisplayName()
      {
        if ( label != string.Empty && label != null )
        {
          return this.account + ": " + label + " (" + ID + ") " + ( hasInput ? "*" : "" );
        }
        else
        {
          return this.account + ": " + ID + " (" + description + ") " + ( hasInput ? "*" : "" );
        }
      }

      /// <summary>
      /// Same text as GetDisplayName but without the description and the asterisk; it is used for
      /// status labels and message boxes.
      /// </summary>
      public string GetSelectionName()
      {
        if ( label != string.Empty && label != null )
        {
          return this.account + ": " + label + " (" + ID + ")";
        }
        else
        {
          return this.account + ": " + ID;
        }
      }

      /// <summary>
      /// Writes to the same config.ini key that Compile reads, so the label comes back on the next
      /// load; an empty label is written as empty.
      /// </summary>
      public void SaveLabel()
      {
        var iniFile = new IniFile( "config.ini" );
        iniFile.Write( this.ID, label, "Profiles" );
      }
    }

    private void OnLoadProfilesForm(object sender, EventArgs e)
    {
      profiles = new List<Profile>();
      Text_SelectedProfile.Text = "Selected Profile: None";
      Text_CurrentCopied.Text = "Current Copied Profile: None";
      Text_ProfileDescription.Text = "No Profile Selected";
      IF_NewPresetName.Text = string.Empty;
      IF_ProfileName.Text = string.Empty;
      LB_Profiles.Items.Clear();
      // The path is relative, so it resolves against the process's current directory. Close does
      // not end this method, so RegeneratePresetListBox still runs below.
      if ( !System.IO.Directory.Exists( "Client/profiles" ) )
      {
        System.Windows.Forms.MessageBox.Show( "There's no profiles currently! Before you can use this feature, you need to install your client, and log into an account that has characters.", "No profiles!" );
        this.Close();
      }
      else
      {
        var profileCAFiles = System.IO.Directory.GetFiles( "Client/profiles/", "*.*", System.IO.SearchOption.AllDirectories );
        List<string> loadedProfiles = new List<string>();
        for ( int i = 0; i < profileCAFiles.Length; i++)
        {
          string extension = System.IO.Path.GetExtension( profileCAFiles[ i ] );
          // The comparison is case-sensitive, so only a lowercase ".ca" extension counts.
          if ( extension == ".ca" )
          {
            string filename = System.IO.Path.GetFileNameWithoutExtension( profileCAFiles[ i ] );
            // If the same file name appears in several folders, only the first file found is kept
            // and the later ones are ignored.
            if ( !loadedProfiles.Contains( filename ) )
            {
              loadedProfiles.Add( filename );
              var profile = new ProfilesForm.Profile();
              profile.ID = filename;
              profile.hasInput = System.IO.File.Exists( System.IO.Path.GetFullPath( profileCAFiles[ i ] ).Replace( ".ca", ".inp" ) );
              profile.fullPath = profileCAFiles[ i ];
              // Compile reads config.ini and the .ca file; any exception it throws escapes this
              // Load handler.
              profile.Compile();
              this.profiles.Add( profile );
            }
          }
        }

        for ( int i = 0; i < this.profiles.Count; i++)
        {
          this.LB_Profiles.Items.Add( this.profiles[ i ].GetDisplayName() );
        }
      }
      this.RegeneratePresetListBox();
    }

    /// <summary>
    /// LB_Profiles_SelectedIndexChanged ignores -1 while the list is cleared, so selectedProfile
    /// survives the rebuild. Setting SelectedIndex again re-runs that handler and refreshes the
    /// labels.
    /// </summary>
    private void RegenerateListBox()
    {
      this.LB_Profiles.Items.Clear();
      for ( int i = 0; i < this.profiles.Count; i++)
      {
        this.LB_Profiles.Items.Add( this.profiles[ i ].GetDisplayName() );
      }
      this.LB_Profiles.SelectedIndex = this.selectedProfile;
    }

    private void LB_Profiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A -1 index is skipped so that clearing or deselecting the list never wipes the current
      // selection state.
      if ( this.LB_Profiles.SelectedIndex == -1 )
        return;
      this.selectedProfile = this.LB_Profiles.SelectedIndex;
      this.Text_SelectedProfile.Text = "Selected Profile: " + this.profiles[ this.selectedProfile ].GetSelectionName();
      this.Text_ProfileDescription.Text = this.profiles[ this.selectedProfile ].description;
      this.IF_ProfileName.Text = this.profiles[ this.selectedProfile ].label;
    }

    /// <summary>
    /// Runs when focus leaves the name box after validation. The label is stored, the rows are
    /// rebuilt and the value is saved to config.ini, in that order.
    /// </summary>
    private void OnProfileNameValidated(object sender, EventArgs e)
    {
      if ( this.selectedProfile == -1 )
        return;
      this.profiles[ this.selectedProfile ].label = this.IF_ProfileName.Text;
      this.RegenerateListBox();
      this.profiles[ this.selectedProfile ].SaveLabel();
    }

    /// <summary>
    /// Copy only records the index; no file is read until paste.
    /// </summary>
    private void Button_Copy_Click(object sender, EventArgs e)
    {
      if ( !this.IsProfileSelected() )
        return;
      if ( !this.profiles[ this.selectedProfile ].hasInput )
      {
        System.Windows.Forms.MessageBox.Show( "This profile doesn't have any custom keybindings associated with it!", "No Custom Keybindings!" );
        return;
      }
      this.profileInClipboard = this.selectedProfile;
      this.Text_CurrentCopied.Text = "Current Copied Profile: " + this.profiles[ this.profileInClipboard ].GetSelectionName();
    }

    private void Button_Paste_Click(object sender, EventArgs e)
    {
      if ( this.profileInClipboard == -1 )
      {
        System.Windows.Forms.MessageBox.Show( "You need to copy a profile with a custom keybinding setup before you can paste it!", "No Custom Keybinding in Clipboard!" );
        return;       
      }
      // hasInput is set before the copy, so the target row shows the asterisk. When source and
      // target are the same profile, nothing is copied but the list is still rebuilt.
      this.profiles[ this.selectedProfile ].hasInput = true;
      var fullPath = this.profiles[ this.profileInClipboard ].fullPath;
      if ( this.profileInClipboard != this.selectedProfile )
        System.IO.File.Copy( fullPath.Replace( ".ca", ".inp" ), this.profiles[ this.selectedProfile ].fullPath.Replace( ".ca", ".inp" ), true );
      
      this.RegenerateListBox();
    }

    /// <summary>
    /// Needs a selected profile, an existing .inp file and a non-empty name, checked in that order.
    /// The name is used as the file name as typed, and an existing preset of that name is
    /// overwritten.
    /// </summary>
    private void Button_SavePreset_Click(object sender, EventArgs e)
    {
      if ( !this.IsProfileSelected() )
        return;
      if ( !this.profiles[ this.selectedProfile ].hasInput )
      {
        System.Windows.Forms.MessageBox.Show( "This profile doesn't have any custom keybindings associated with it!", "No Custom Keybindings!" );
        return;  
      }
      if ( this.IF_NewPresetName.Text == string.Empty )
      {
        System.Windows.Forms.MessageBox.Show( "You need to specify a name for your new preset!", "Need Preset Name" );
        return;
      }
      var fullPath = this.profiles[ this.selectedProfile ].fullPath.Replace( ".ca", ".inp" );
      // CreateDirectory does nothing if the folder already exists, so the save can repeat.
      System.IO.Directory.CreateDirectory( "KeymapPresets" );
      System.IO.File.Copy( fullPath, "KeymapPresets/" + this.IF_NewPresetName.Text + ".inp", true );
      System.Windows.Forms.MessageBox.Show( "Preset \"" + this.IF_NewPresetName.Text + "\" saved!" );
      this.RegeneratePresetListBox();
    }

    private void Button_LoadPreset_Click(object sender, EventArgs e)
    {
      if ( this.LB_Presets.Items.Count == 0 )
      {
        System.Windows.Forms.MessageBox.Show( "There's no presets saved to load!", "No Presets!" );
        return;
      }
      // SelectedItem is null when no preset row is selected, and casting null to string gives
      // null.
      string selectedPreset = (string)this.LB_Presets.SelectedItem;
      if ( this.selectedPreset == -1 || selectedPreset == string.Empty || selectedPreset == null )
      {
        System.Windows.Forms.MessageBox.Show( "You don't have a preset selected!", "No Preset Selected!" );
        return;
      }
      if ( !this.IsProfileSelected() )
        return;
      // The preset overwrites the profile's .inp file, which may not exist before, so hasInput is
      // set to true afterwards.
      System.IO.File.Copy( "KeymapPresets/" + selectedPreset + ".inp", this.profiles[ this.selectedProfile ].fullPath.Replace( ".ca", ".inp" ), true );
      System.Windows.Forms.MessageBox.Show( "Keybinding preset \"" + selectedPreset + "\" loaded into " + this.profiles[ this.selectedProfile ].GetSelectionName() + "!", "Preset loaded!" );
      this.profiles[ this.selectedProfile ].hasInput = true;
      this.RegenerateListBox();
    }

    private void Button_DeletePreset_Click(object sender, EventArgs e)
    {
      if ( this.LB_Presets.Items.Count == 0 )
      {
        System.Windows.Forms.MessageBox.Show( "There's no presets saved to delete!", "No Presets!" );
        return;
      }
      string selectedPreset = (string)this.LB_Presets.SelectedItem;
      if ( this.selectedPreset == -1 || selectedPreset == string.Empty || selectedPreset == null )
      {
        System.Windows.Forms.MessageBox.Show( "You don't have a preset selected!", "No Preset Selected!" );
        return;
      }
      // The file is only deleted when the user answers Yes in the confirmation box.
      DialogResult result = System.Windows.Forms.MessageBox.Show( "Are you sure you want to delete the preset \"" + selectedPreset + "\"?", "Confirm Delete Preset", MessageBoxButtons.YesNo );
      if ( result == DialogResult.Yes )
      {
        System.IO.File.Delete( "KeymapPresets/" + selectedPreset + ".inp" );
        this.RegeneratePresetListBox();
      }
      else if ( result == DialogResult.No )
      {
        return;
      }
    }

    /// <summary>
    /// Shows the warning itself, so callers just return when this gives false.
    /// </summary>
    private bool IsProfileSelected()
    {
      if ( this.selectedProfile != -1 )
        return true;
      System.Windows.Forms.MessageBox.Show( "You don't have a profile selected!", "No Profile Selected!" );
      return false;
    }

    /// <summary>
    /// Lists every top-level file in KeymapPresets without its extension; load and delete add
    /// ".inp" back when building the path.
    /// </summary>
    private void RegeneratePresetListBox()
    {
      this.LB_Presets.Items.Clear();
      if ( !System.IO.Directory.Exists("KeymapPresets") )
        return;
      var presets = System.IO.Directory.GetFiles( "KeymapPresets" );
      for ( int i = 0; i < presets.Length; i++)
      {
        this.LB_Presets.Items.Add( System.IO.Path.GetFileNameWithoutExtension( presets[ i ] ) );
      }
    }

    private void LB_Presets_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.selectedPreset = this.LB_Presets.SelectedIndex;
    }

    private System.Windows.Forms.ListBox LB_Profiles;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label Text_SelectedProfile;
    private System.Windows.Forms.Label Text_CurrentCopied;
    private System.Windows.Forms.Button Button_Copy;
    private System.Windows.Forms.Button Button_Paste;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox IF_ProfileName;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label Text_ProfileDescription;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.ListBox LB_Presets;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox IF_NewPresetName;
    private System.Windows.Forms.Button Button_SavePreset;
    private System.Windows.Forms.Button Button_LoadPreset;
    private System.Windows.Forms.Button Button_DeletePreset;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.ToolTip toolTip1;
  }
}
