namespace UFC_GUI
{
    partial class Mainform
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }            
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
            this.ComLink_button = new System.Windows.Forms.Button();
            this.SelCom_comboBox = new System.Windows.Forms.ComboBox();
            this.ComSel_groupBox = new System.Windows.Forms.GroupBox();
            this.PortStatus_button = new System.Windows.Forms.Button();
            this.SaveAllData_checkBox = new System.Windows.Forms.CheckBox();
            this.MeterConfig_groupBox = new System.Windows.Forms.GroupBox();
            this.ClearVolume_button = new System.Windows.Forms.Button();
            this.ReadSensor_button = new System.Windows.Forms.Button();
            this.InquireVer_button = new System.Windows.Forms.Button();
            this.ModeSwitch_button = new System.Windows.Forms.Button();
            this.Reset_button = new System.Windows.Forms.Button();
            this.ReadWithOutID_button = new System.Windows.Forms.Button();
            this.Ver_textBox = new System.Windows.Forms.TextBox();
            this.SensorMode_comboBox = new System.Windows.Forms.ComboBox();
            this.ReadConfig_button = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.Set_StartFlow_button = new System.Windows.Forms.Button();
            this.StartFlow_textBox = new System.Windows.Forms.TextBox();
            this.SetFrequecy_button = new System.Windows.Forms.Button();
            this.Frequency_comboBox = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Data_groupBox = new System.Windows.Forms.GroupBox();            
            this.Status_button = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Status_textBox = new System.Windows.Forms.TextBox();
            this.Temp_label = new System.Windows.Forms.Label();
            this.Flow_label = new System.Windows.Forms.Label();
            this.Flow_textBox = new System.Windows.Forms.TextBox();
            this.Tmp_textBox = new System.Windows.Forms.TextBox();
            this.Volume_label = new System.Windows.Forms.Label();
            this.Volume_textBox = new System.Windows.Forms.TextBox();
            this.DevID_label = new System.Windows.Forms.Label();
            this.DevID_textBox = new System.Windows.Forms.TextBox();
            this.Config_groupBox = new System.Windows.Forms.GroupBox();
            this.ResetConfig_button = new System.Windows.Forms.Button();
            this.ComSel_groupBox.SuspendLayout();
            this.MeterConfig_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.Data_groupBox.SuspendLayout();
            this.Config_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ComLink_button
            // 
            this.ComLink_button.Location = new System.Drawing.Point(88, 12);
            this.ComLink_button.Name = "ComLink_button";
            this.ComLink_button.Size = new System.Drawing.Size(82, 25);
            this.ComLink_button.TabIndex = 0;
            this.ComLink_button.Text = "Connect";
            this.ComLink_button.UseVisualStyleBackColor = true;
            this.ComLink_button.Click += new System.EventHandler(this.ComLink_button_Click);
            // 
            // SelCom_comboBox
            // 
            this.SelCom_comboBox.FormattingEnabled = true;
            this.SelCom_comboBox.Location = new System.Drawing.Point(7, 15);
            this.SelCom_comboBox.Name = "SelCom_comboBox";
            this.SelCom_comboBox.Size = new System.Drawing.Size(74, 20);
            this.SelCom_comboBox.TabIndex = 3;
            // 
            // ComSel_groupBox
            // 
            this.ComSel_groupBox.Controls.Add(this.PortStatus_button);
            this.ComSel_groupBox.Controls.Add(this.SaveAllData_checkBox);
            this.ComSel_groupBox.Controls.Add(this.ComLink_button);
            this.ComSel_groupBox.Controls.Add(this.SelCom_comboBox);
            this.ComSel_groupBox.Location = new System.Drawing.Point(12, 113);
            this.ComSel_groupBox.Name = "ComSel_groupBox";
            this.ComSel_groupBox.Size = new System.Drawing.Size(298, 43);
            this.ComSel_groupBox.TabIndex = 4;
            this.ComSel_groupBox.TabStop = false;
            this.ComSel_groupBox.Text = "Com Port";
            // 
            // PortStatus_button
            // 
            this.PortStatus_button.BackColor = System.Drawing.Color.Red;
            this.PortStatus_button.Enabled = false;
            this.PortStatus_button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.PortStatus_button.Location = new System.Drawing.Point(176, 19);
            this.PortStatus_button.Name = "PortStatus_button";
            this.PortStatus_button.Size = new System.Drawing.Size(20, 16);
            this.PortStatus_button.TabIndex = 13;
            this.PortStatus_button.UseVisualStyleBackColor = false;
            // 
            // SaveAllData_checkBox
            // 
            this.SaveAllData_checkBox.AutoSize = true;
            this.SaveAllData_checkBox.Location = new System.Drawing.Point(210, 21);
            this.SaveAllData_checkBox.Name = "SaveAllData_checkBox";
            this.SaveAllData_checkBox.Size = new System.Drawing.Size(78, 16);
            this.SaveAllData_checkBox.TabIndex = 4;
            this.SaveAllData_checkBox.Text = "Data Save";
            this.SaveAllData_checkBox.UseVisualStyleBackColor = true;
            // 
            // MeterConfig_groupBox
            // 
            this.MeterConfig_groupBox.Controls.Add(this.ClearVolume_button);
            this.MeterConfig_groupBox.Controls.Add(this.ReadSensor_button);
            this.MeterConfig_groupBox.Controls.Add(this.InquireVer_button);
            this.MeterConfig_groupBox.Controls.Add(this.ModeSwitch_button);
            this.MeterConfig_groupBox.Controls.Add(this.Reset_button);
            this.MeterConfig_groupBox.Controls.Add(this.ReadWithOutID_button);
            this.MeterConfig_groupBox.Controls.Add(this.Ver_textBox);
            this.MeterConfig_groupBox.Controls.Add(this.SensorMode_comboBox);
            this.MeterConfig_groupBox.Location = new System.Drawing.Point(12, 161);
            this.MeterConfig_groupBox.Name = "MeterConfig_groupBox";
            this.MeterConfig_groupBox.Size = new System.Drawing.Size(298, 146);
            this.MeterConfig_groupBox.TabIndex = 5;
            this.MeterConfig_groupBox.TabStop = false;
            this.MeterConfig_groupBox.Text = "Control";            
            // 
            // ClearVolume_button
            // 
            this.ClearVolume_button.Enabled = false;
            this.ClearVolume_button.Location = new System.Drawing.Point(6, 19);
            this.ClearVolume_button.Name = "ClearVolume_button";
            this.ClearVolume_button.Size = new System.Drawing.Size(132, 27);
            this.ClearVolume_button.TabIndex = 0;
            this.ClearVolume_button.Text = "Clear Volume";
            this.ClearVolume_button.UseVisualStyleBackColor = true;
            this.ClearVolume_button.Click += new System.EventHandler(this.ClearVolume_button_Click);
            // 
            // ReadSensor_button
            // 
            this.ReadSensor_button.Enabled = false;
            this.ReadSensor_button.Location = new System.Drawing.Point(7, 52);
            this.ReadSensor_button.Name = "ReadSensor_button";
            this.ReadSensor_button.Size = new System.Drawing.Size(132, 26);
            this.ReadSensor_button.TabIndex = 1;
            this.ReadSensor_button.Text = "Read Data(Include ID)";
            this.ReadSensor_button.UseVisualStyleBackColor = true;
            this.ReadSensor_button.Click += new System.EventHandler(this.ReadSensor_button_Click);
            // 
            // InquireVer_button
            // 
            this.InquireVer_button.Enabled = false;
            this.InquireVer_button.Location = new System.Drawing.Point(7, 114);
            this.InquireVer_button.Name = "InquireVer_button";
            this.InquireVer_button.Size = new System.Drawing.Size(131, 26);
            this.InquireVer_button.TabIndex = 13;
            this.InquireVer_button.Text = "Read Software Ver";
            this.InquireVer_button.UseVisualStyleBackColor = true;
            this.InquireVer_button.Click += new System.EventHandler(this.InquireVer_button_Click);
            // 
            // ModeSwitch_button
            // 
            this.ModeSwitch_button.Enabled = false;
            this.ModeSwitch_button.Location = new System.Drawing.Point(7, 82);
            this.ModeSwitch_button.Name = "ModeSwitch_button";
            this.ModeSwitch_button.Size = new System.Drawing.Size(133, 26);
            this.ModeSwitch_button.TabIndex = 2;
            this.ModeSwitch_button.Text = "Change Mode";
            this.ModeSwitch_button.UseVisualStyleBackColor = true;
            this.ModeSwitch_button.Click += new System.EventHandler(this.ModeSwitch_button_Click);
            // 
            // Reset_button
            // 
            this.Reset_button.Enabled = false;
            this.Reset_button.Location = new System.Drawing.Point(151, 20);
            this.Reset_button.Name = "Reset_button";
            this.Reset_button.Size = new System.Drawing.Size(131, 26);
            this.Reset_button.TabIndex = 11;
            this.Reset_button.Text = "Reset";
            this.Reset_button.UseVisualStyleBackColor = true;
            this.Reset_button.Click += new System.EventHandler(this.Reset_button_Click);
            // 
            // ReadWithOutID_button
            // 
            this.ReadWithOutID_button.Enabled = false;
            this.ReadWithOutID_button.Location = new System.Drawing.Point(150, 52);
            this.ReadWithOutID_button.Name = "ReadWithOutID_button";
            this.ReadWithOutID_button.Size = new System.Drawing.Size(131, 26);
            this.ReadWithOutID_button.TabIndex = 12;
            this.ReadWithOutID_button.Text = "Read Data(Withoud ID)";
            this.ReadWithOutID_button.UseVisualStyleBackColor = true;
            this.ReadWithOutID_button.Click += new System.EventHandler(this.ReadWithOutID_button_Click);
            // 
            // Ver_textBox
            // 
            this.Ver_textBox.Enabled = false;
            this.Ver_textBox.Location = new System.Drawing.Point(150, 118);
            this.Ver_textBox.Name = "Ver_textBox";
            this.Ver_textBox.Size = new System.Drawing.Size(131, 21);
            this.Ver_textBox.TabIndex = 2;
            // 
            // SensorMode_comboBox
            // 
            this.SensorMode_comboBox.Enabled = false;
            this.SensorMode_comboBox.FormattingEnabled = true;
            this.SensorMode_comboBox.Items.AddRange(new object[] {
            "00:Active Mode(Default)",
            "01:Passive Mode"});
            this.SensorMode_comboBox.Location = new System.Drawing.Point(151, 86);
            this.SensorMode_comboBox.Name = "SensorMode_comboBox";
            this.SensorMode_comboBox.Size = new System.Drawing.Size(131, 20);
            this.SensorMode_comboBox.TabIndex = 4;
            this.SensorMode_comboBox.SelectedIndexChanged += new System.EventHandler(this.SensorMode_comboBox_SelectedIndexChanged);
            // 
            // ReadConfig_button
            // 
            this.ReadConfig_button.Location = new System.Drawing.Point(315, 15);
            this.ReadConfig_button.Name = "ReadConfig_button";
            this.ReadConfig_button.Size = new System.Drawing.Size(131, 26);
            this.ReadConfig_button.TabIndex = 14;
            this.ReadConfig_button.Text = "Read Config";
            this.ReadConfig_button.UseVisualStyleBackColor = true;
            this.ReadConfig_button.Click += new System.EventHandler(this.ReadConfig_button_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(213, 58);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(23, 12);
            this.label9.TabIndex = 28;
            this.label9.Text = "l/h";
            // 
            // Set_StartFlow_button
            // 
            this.Set_StartFlow_button.Location = new System.Drawing.Point(7, 51);
            this.Set_StartFlow_button.Name = "Set_StartFlow_button";
            this.Set_StartFlow_button.Size = new System.Drawing.Size(130, 26);
            this.Set_StartFlow_button.TabIndex = 18;
            this.Set_StartFlow_button.Text = "Set StartFlow";
            this.Set_StartFlow_button.UseVisualStyleBackColor = true;
            this.Set_StartFlow_button.Click += new System.EventHandler(this.Set_StartFlow_button_Click);
            // 
            // StartFlow_textBox
            // 
            this.StartFlow_textBox.Location = new System.Drawing.Point(151, 51);
            this.StartFlow_textBox.Name = "StartFlow_textBox";
            this.StartFlow_textBox.Size = new System.Drawing.Size(56, 21);
            this.StartFlow_textBox.TabIndex = 16;
            this.StartFlow_textBox.Text = "5.0 ";
            this.StartFlow_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SetFrequecy_button
            // 
            this.SetFrequecy_button.Location = new System.Drawing.Point(7, 19);
            this.SetFrequecy_button.Name = "SetFrequecy_button";
            this.SetFrequecy_button.Size = new System.Drawing.Size(131, 26);
            this.SetFrequecy_button.TabIndex = 14;
            this.SetFrequecy_button.Text = "Set Frequency";
            this.SetFrequecy_button.UseVisualStyleBackColor = true;
            this.SetFrequecy_button.Click += new System.EventHandler(this.SetFrequecy_button_Click);
            // 
            // Frequency_comboBox
            // 
            this.Frequency_comboBox.FormattingEnabled = true;
            this.Frequency_comboBox.Items.AddRange(new object[] {
            "1HZ",
            "2HZ",
            "4HZ"});
            this.Frequency_comboBox.Location = new System.Drawing.Point(151, 19);
            this.Frequency_comboBox.Name = "Frequency_comboBox";
            this.Frequency_comboBox.Size = new System.Drawing.Size(56, 20);
            this.Frequency_comboBox.TabIndex = 15;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(71, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(348, 105);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // Data_groupBox
            // 
            this.Data_groupBox.Controls.Add(this.Status_button);
            this.Data_groupBox.Controls.Add(this.label1);
            this.Data_groupBox.Controls.Add(this.Status_textBox);
            this.Data_groupBox.Controls.Add(this.Temp_label);
            this.Data_groupBox.Controls.Add(this.Flow_label);
            this.Data_groupBox.Controls.Add(this.Flow_textBox);
            this.Data_groupBox.Controls.Add(this.Tmp_textBox);
            this.Data_groupBox.Controls.Add(this.Volume_label);
            this.Data_groupBox.Controls.Add(this.Volume_textBox);
            this.Data_groupBox.Controls.Add(this.DevID_label);
            this.Data_groupBox.Controls.Add(this.DevID_textBox);
            this.Data_groupBox.Location = new System.Drawing.Point(316, 113);
            this.Data_groupBox.Name = "Data_groupBox";
            this.Data_groupBox.Size = new System.Drawing.Size(180, 194);
            this.Data_groupBox.TabIndex = 7;
            this.Data_groupBox.TabStop = false;
            this.Data_groupBox.Text = "Data";
            // 
            // Status_button
            // 
            this.Status_button.BackColor = System.Drawing.Color.Red;
            this.Status_button.Enabled = false;
            this.Status_button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Status_button.Location = new System.Drawing.Point(140, 168);
            this.Status_button.Name = "Status_button";
            this.Status_button.Size = new System.Drawing.Size(20, 16);
            this.Status_button.TabIndex = 12;
            this.Status_button.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 169);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "Stuatus:";
            // 
            // Status_textBox
            // 
            this.Status_textBox.Location = new System.Drawing.Point(70, 166);
            this.Status_textBox.Name = "Status_textBox";
            this.Status_textBox.Size = new System.Drawing.Size(64, 21);
            this.Status_textBox.TabIndex = 10;
            // 
            // Temp_label
            // 
            this.Temp_label.AutoSize = true;
            this.Temp_label.Location = new System.Drawing.Point(9, 54);
            this.Temp_label.Name = "Temp_label";
            this.Temp_label.Size = new System.Drawing.Size(35, 12);
            this.Temp_label.TabIndex = 9;
            this.Temp_label.Text = "Temp:";
            // 
            // Flow_label
            // 
            this.Flow_label.AutoSize = true;
            this.Flow_label.Location = new System.Drawing.Point(9, 108);
            this.Flow_label.Name = "Flow_label";
            this.Flow_label.Size = new System.Drawing.Size(35, 12);
            this.Flow_label.TabIndex = 7;
            this.Flow_label.Text = "Flow:";
            // 
            // Flow_textBox
            // 
            this.Flow_textBox.Location = new System.Drawing.Point(70, 105);
            this.Flow_textBox.Name = "Flow_textBox";
            this.Flow_textBox.Size = new System.Drawing.Size(90, 21);
            this.Flow_textBox.TabIndex = 6;
            // 
            // Tmp_textBox
            // 
            this.Tmp_textBox.Location = new System.Drawing.Point(70, 51);
            this.Tmp_textBox.Name = "Tmp_textBox";
            this.Tmp_textBox.Size = new System.Drawing.Size(90, 21);
            this.Tmp_textBox.TabIndex = 8;
            // 
            // Volume_label
            // 
            this.Volume_label.AutoSize = true;
            this.Volume_label.Location = new System.Drawing.Point(9, 81);
            this.Volume_label.Name = "Volume_label";
            this.Volume_label.Size = new System.Drawing.Size(47, 12);
            this.Volume_label.TabIndex = 5;
            this.Volume_label.Text = "Volume:";
            // 
            // Volume_textBox
            // 
            this.Volume_textBox.Location = new System.Drawing.Point(70, 78);
            this.Volume_textBox.Name = "Volume_textBox";
            this.Volume_textBox.Size = new System.Drawing.Size(90, 21);
            this.Volume_textBox.TabIndex = 4;
            // 
            // DevID_label
            // 
            this.DevID_label.AutoSize = true;
            this.DevID_label.Location = new System.Drawing.Point(9, 27);
            this.DevID_label.Name = "DevID_label";
            this.DevID_label.Size = new System.Drawing.Size(47, 12);
            this.DevID_label.TabIndex = 1;
            this.DevID_label.Text = "Dev ID:";
            // 
            // DevID_textBox
            // 
            this.DevID_textBox.Location = new System.Drawing.Point(70, 24);
            this.DevID_textBox.Name = "DevID_textBox";
            this.DevID_textBox.Size = new System.Drawing.Size(90, 21);
            this.DevID_textBox.TabIndex = 0;
            // 
            // Config_groupBox
            // 
            this.Config_groupBox.Controls.Add(this.ResetConfig_button);
            this.Config_groupBox.Controls.Add(this.StartFlow_textBox);
            this.Config_groupBox.Controls.Add(this.label9);
            this.Config_groupBox.Controls.Add(this.ReadConfig_button);
            this.Config_groupBox.Controls.Add(this.Set_StartFlow_button);
            this.Config_groupBox.Controls.Add(this.SetFrequecy_button);
            this.Config_groupBox.Controls.Add(this.Frequency_comboBox);
            this.Config_groupBox.Enabled = false;
            this.Config_groupBox.Location = new System.Drawing.Point(12, 313);
            this.Config_groupBox.Name = "Config_groupBox";
            this.Config_groupBox.Size = new System.Drawing.Size(484, 87);
            this.Config_groupBox.TabIndex = 30;
            this.Config_groupBox.TabStop = false;
            this.Config_groupBox.Text = "Configure";
            // 
            // ResetConfig_button
            // 
            this.ResetConfig_button.Location = new System.Drawing.Point(315, 51);
            this.ResetConfig_button.Name = "ResetConfig_button";
            this.ResetConfig_button.Size = new System.Drawing.Size(131, 26);
            this.ResetConfig_button.TabIndex = 34;
            this.ResetConfig_button.Text = "Reset Config";
            this.ResetConfig_button.UseVisualStyleBackColor = true;
            this.ResetConfig_button.Click += new System.EventHandler(this.ResetConfig_button_Click);
            // 
            // Mainform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.ClientSize = new System.Drawing.Size(503, 405);
            this.Controls.Add(this.Config_groupBox);
            this.Controls.Add(this.Data_groupBox);           
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.MeterConfig_groupBox);
            this.Controls.Add(this.ComSel_groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Mainform";
            this.Text = "PridaTec.3";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Mainform_FormClosing);
            this.ComSel_groupBox.ResumeLayout(false);
            this.ComSel_groupBox.PerformLayout();
            this.MeterConfig_groupBox.ResumeLayout(false);
            this.MeterConfig_groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.Data_groupBox.ResumeLayout(false);
            this.Data_groupBox.PerformLayout();
            this.Config_groupBox.ResumeLayout(false);
            this.Config_groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button ComLink_button;
        private System.Windows.Forms.ComboBox SelCom_comboBox;
        private System.Windows.Forms.GroupBox ComSel_groupBox;
        private System.Windows.Forms.CheckBox SaveAllData_checkBox;
        private System.Windows.Forms.GroupBox MeterConfig_groupBox;
        private System.Windows.Forms.ComboBox SensorMode_comboBox;
        private System.Windows.Forms.Button ModeSwitch_button;
        private System.Windows.Forms.Button ClearVolume_button;
        private System.Windows.Forms.Button ReadSensor_button;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox Data_groupBox;
        private System.Windows.Forms.TextBox Ver_textBox;
        private System.Windows.Forms.Label DevID_label;
        private System.Windows.Forms.TextBox DevID_textBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Status_textBox;
        private System.Windows.Forms.Label Temp_label;
        private System.Windows.Forms.TextBox Tmp_textBox;
        private System.Windows.Forms.Label Flow_label;
        private System.Windows.Forms.TextBox Flow_textBox;
        private System.Windows.Forms.Label Volume_label;
        private System.Windows.Forms.TextBox Volume_textBox;
        private System.Windows.Forms.Button Status_button;
        private System.Windows.Forms.Button PortStatus_button;
        private System.Windows.Forms.Button Reset_button;
        private System.Windows.Forms.Button ReadWithOutID_button;
        private System.Windows.Forms.Button InquireVer_button;
        private System.Windows.Forms.Button Set_StartFlow_button;
        private System.Windows.Forms.TextBox StartFlow_textBox;
        private System.Windows.Forms.ComboBox Frequency_comboBox;
        private System.Windows.Forms.Button SetFrequecy_button;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button ReadConfig_button;
        private System.Windows.Forms.GroupBox Config_groupBox;
        private System.Windows.Forms.Button ResetConfig_button;
       
    }
}
