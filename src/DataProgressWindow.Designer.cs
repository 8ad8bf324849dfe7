namespace NaviSetPull
{
    partial class DataProgressWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataProgressWindow));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.startButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.setXMLCheckBox = new System.Windows.Forms.CheckBox();
            this.updateButton = new System.Windows.Forms.Button();
            this.modeSelectComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 40);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(241, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(219, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Click Start when you are ready. Cancel if not.";
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(12, 69);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(117, 23);
            this.startButton.TabIndex = 2;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(136, 69);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(117, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // setXMLCheckBox
            // 
            this.setXMLCheckBox.AutoSize = true;
            this.setXMLCheckBox.Location = new System.Drawing.Point(12, 132);
            this.setXMLCheckBox.Name = "setXMLCheckBox";
            this.setXMLCheckBox.Size = new System.Drawing.Size(132, 17);
            this.setXMLCheckBox.TabIndex = 4;
            this.setXMLCheckBox.Text = "Also create Set XML...";
            this.setXMLCheckBox.UseVisualStyleBackColor = true;
            // 
            // updateButton
            // 
            this.updateButton.BackColor = System.Drawing.Color.Yellow;
            this.updateButton.Location = new System.Drawing.Point(150, 126);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(103, 23);
            this.updateButton.TabIndex = 5;
            this.updateButton.Text = "Update Available";
            this.updateButton.UseVisualStyleBackColor = false;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // modeSelectComboBox
            // 
            this.modeSelectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeSelectComboBox.FormattingEnabled = true;
            this.modeSelectComboBox.Items.AddRange(new object[] {
            "Export Sets by Timeline Tasks",
            "Export Sets as Listed"});
            this.modeSelectComboBox.Location = new System.Drawing.Point(12, 99);
            this.modeSelectComboBox.Name = "modeSelectComboBox";
            this.modeSelectComboBox.Size = new System.Drawing.Size(241, 21);
            this.modeSelectComboBox.TabIndex = 6;
            // 
            // DataProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(265, 161);
            this.Controls.Add(this.modeSelectComboBox);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.setXMLCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataProgressWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button cancelButton;
        public System.Windows.Forms.CheckBox setXMLCheckBox;
        private System.Windows.Forms.Button updateButton;
        public System.Windows.Forms.ComboBox modeSelectComboBox;
    }
}
