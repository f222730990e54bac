namespace Damage
{
    partial class Settings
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.windowMode = new System.Windows.Forms.CheckBox();
            this.resolutionLabel = new System.Windows.Forms.Label();
            this.resolution = new System.Windows.Forms.ComboBox();
            this.weatherEffects = new System.Windows.Forms.CheckBox();
            this.nickLabel = new System.Windows.Forms.Label();
            this.nick = new System.Windows.Forms.TextBox();
            this.idNameLabel = new System.Windows.Forms.Label();
            this.idName = new System.Windows.Forms.TextBox();
            this.serialLabel = new System.Windows.Forms.Label();
            this.serial = new System.Windows.Forms.TextBox();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // windowMode
            // 
            this.windowMode.AutoSize = true;
            this.windowMode.Location = new System.Drawing.Point(16, 16);
            this.windowMode.Margin = new System.Windows.Forms.Padding(4);
            this.windowMode.Name = "windowMode";
            this.windowMode.Size = new System.Drawing.Size(130, 21);
            this.windowMode.TabIndex = 0;
            this.windowMode.Text = "&Window mode";
            this.windowMode.UseVisualStyleBackColor = true;
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.AutoSize = true;
            this.resolutionLabel.Location = new System.Drawing.Point(16, 52);
            this.resolutionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(150, 17);
            this.resolutionLabel.TabIndex = 1;
            this.resolutionLabel.Text = "&Fullscreen resolution:";
            // 
            // resolution
            // 
            this.resolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resolution.Items.AddRange(new object[] {
            "1280x720",
            "1920x1080",
            "1600x900",
            "1366x768",
            "1024x768"});
            this.resolution.Location = new System.Drawing.Point(184, 48);
            this.resolution.Margin = new System.Windows.Forms.Padding(4);
            this.resolution.Name = "resolution";
            this.resolution.Size = new System.Drawing.Size(200, 24);
            this.resolution.TabIndex = 2;
            // 
            // weatherEffects
            // 
            this.weatherEffects.AutoSize = true;
            this.weatherEffects.Location = new System.Drawing.Point(16, 84);
            this.weatherEffects.Margin = new System.Windows.Forms.Padding(4);
            this.weatherEffects.Name = "weatherEffects";
            this.weatherEffects.Size = new System.Drawing.Size(135, 21);
            this.weatherEffects.TabIndex = 3;
            this.weatherEffects.Text = "W&eather effects";
            this.weatherEffects.UseVisualStyleBackColor = true;
            // 
            // nickLabel
            // 
            this.nickLabel.AutoSize = true;
            this.nickLabel.Location = new System.Drawing.Point(16, 120);
            this.nickLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.nickLabel.Name = "nickLabel";
            this.nickLabel.Size = new System.Drawing.Size(39, 17);
            this.nickLabel.TabIndex = 4;
            this.nickLabel.Text = "&Nick:";
            // 
            // nick
            // 
            this.nick.Location = new System.Drawing.Point(184, 116);
            this.nick.Margin = new System.Windows.Forms.Padding(4);
            this.nick.Name = "nick";
            this.nick.Size = new System.Drawing.Size(200, 22);
            this.nick.TabIndex = 5;
            // 
            // idNameLabel
            // 
            this.idNameLabel.AutoSize = true;
            this.idNameLabel.Location = new System.Drawing.Point(16, 154);
            this.idNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.idNameLabel.Name = "idNameLabel";
            this.idNameLabel.Size = new System.Drawing.Size(120, 17);
            this.idNameLabel.TabIndex = 6;
            this.idNameLabel.Text = "&Registration key:";
            // 
            // idName
            // 
            this.idName.Location = new System.Drawing.Point(184, 150);
            this.idName.Margin = new System.Windows.Forms.Padding(4);
            this.idName.Name = "idName";
            this.idName.Size = new System.Drawing.Size(200, 22);
            this.idName.TabIndex = 7;
            // 
            // serialLabel
            // 
            this.serialLabel.AutoSize = true;
            this.serialLabel.Location = new System.Drawing.Point(16, 188);
            this.serialLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.serialLabel.Name = "serialLabel";
            this.serialLabel.Size = new System.Drawing.Size(48, 17);
            this.serialLabel.TabIndex = 8;
            this.serialLabel.Text = "Serial:";
            // 
            // serial
            // 
            this.serial.Location = new System.Drawing.Point(184, 184);
            this.serial.Margin = new System.Windows.Forms.Padding(4);
            this.serial.Name = "serial";
            this.serial.ReadOnly = true;
            this.serial.Size = new System.Drawing.Size(200, 22);
            this.serial.TabIndex = 9;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(128, 228);
            this.ok.Margin = new System.Windows.Forms.Padding(4);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(124, 33);
            this.ok.TabIndex = 10;
            this.ok.Text = "&OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(260, 228);
            this.cancel.Margin = new System.Windows.Forms.Padding(4);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(124, 33);
            this.cancel.TabIndex = 11;
            this.cancel.Text = "&Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // Settings
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(400, 274);
            this.Controls.Add(this.windowMode);
            this.Controls.Add(this.resolutionLabel);
            this.Controls.Add(this.resolution);
            this.Controls.Add(this.weatherEffects);
            this.Controls.Add(this.nickLabel);
            this.Controls.Add(this.nick);
            this.Controls.Add(this.idNameLabel);
            this.Controls.Add(this.idName);
            this.Controls.Add(this.serialLabel);
            this.Controls.Add(this.serial);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.Settings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox windowMode;
        private System.Windows.Forms.Label resolutionLabel;
        private System.Windows.Forms.ComboBox resolution;
        private System.Windows.Forms.CheckBox weatherEffects;
        private System.Windows.Forms.Label nickLabel;
        private System.Windows.Forms.TextBox nick;
        private System.Windows.Forms.Label idNameLabel;
        private System.Windows.Forms.TextBox idName;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.TextBox serial;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button cancel;
    }
}
