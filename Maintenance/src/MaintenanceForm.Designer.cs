namespace Maintenance
{
    partial class MaintenanceForm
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
            this.btnRepair = new System.Windows.Forms.Button();
            this.btnShowLogs = new System.Windows.Forms.Button();
            this.btnShowUpdate = new System.Windows.Forms.Button();
            this.btnClearCache = new System.Windows.Forms.Button();
            this.btnClearUserData = new System.Windows.Forms.Button();
            this.btnClearMachineData = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnUserSettings = new System.Windows.Forms.Button();
            this.btnMachineSettings = new System.Windows.Forms.Button();
            this.btnFindMachineSettings = new System.Windows.Forms.Button();
            this.btnFindUserSettings = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnSetProxy = new System.Windows.Forms.Button();
            this.btnClearInternet = new System.Windows.Forms.Button();
            this.btnFindInternet = new System.Windows.Forms.Button();
            this.btnInternet = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRepair
            // 
            this.btnRepair.Location = new System.Drawing.Point(23, 19);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(121, 23);
            this.btnRepair.TabIndex = 0;
            this.btnRepair.Text = "Full repair";
            this.btnRepair.UseVisualStyleBackColor = true;
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // btnShowLogs
            // 
            this.btnShowLogs.Location = new System.Drawing.Point(15, 19);
            this.btnShowLogs.Name = "btnShowLogs";
            this.btnShowLogs.Size = new System.Drawing.Size(121, 23);
            this.btnShowLogs.TabIndex = 1;
            this.btnShowLogs.Text = "Show logs";
            this.btnShowLogs.UseVisualStyleBackColor = true;
            this.btnShowLogs.Click += new System.EventHandler(this.btnShowLogs_Click);
            // 
            // btnShowUpdate
            // 
            this.btnShowUpdate.Location = new System.Drawing.Point(15, 48);
            this.btnShowUpdate.Name = "btnShowUpdate";
            this.btnShowUpdate.Size = new System.Drawing.Size(121, 23);
            this.btnShowUpdate.TabIndex = 2;
            this.btnShowUpdate.Text = "Updater log";
            this.btnShowUpdate.UseVisualStyleBackColor = true;
            this.btnShowUpdate.Click += new System.EventHandler(this.btnShowUpdate_Click);
            // 
            // btnClearCache
            // 
            this.btnClearCache.Location = new System.Drawing.Point(23, 48);
            this.btnClearCache.Name = "btnClearCache";
            this.btnClearCache.Size = new System.Drawing.Size(121, 23);
            this.btnClearCache.TabIndex = 3;
            this.btnClearCache.Text = "Clear resource cache";
            this.btnClearCache.UseVisualStyleBackColor = true;
            this.btnClearCache.Click += new System.EventHandler(this.btnClearCache_Click);
            // 
            // btnClearUserData
            // 
            this.btnClearUserData.Location = new System.Drawing.Point(15, 48);
            this.btnClearUserData.Name = "btnClearUserData";
            this.btnClearUserData.Size = new System.Drawing.Size(121, 23);
            this.btnClearUserData.TabIndex = 5;
            this.btnClearUserData.Text = "Clear user settings";
            this.btnClearUserData.UseVisualStyleBackColor = true;
            this.btnClearUserData.Click += new System.EventHandler(this.btnClearUserData_Click);
            // 
            // btnClearMachineData
            // 
            this.btnClearMachineData.Location = new System.Drawing.Point(142, 48);
            this.btnClearMachineData.Name = "btnClearMachineData";
            this.btnClearMachineData.Size = new System.Drawing.Size(121, 23);
            this.btnClearMachineData.TabIndex = 6;
            this.btnClearMachineData.Text = "Clear machine settings";
            this.btnClearMachineData.UseVisualStyleBackColor = true;
            this.btnClearMachineData.Click += new System.EventHandler(this.btnClearMachineData_Click);
            // 
            // btnUserSettings
            // 
            this.btnUserSettings.Location = new System.Drawing.Point(15, 19);
            this.btnUserSettings.Name = "btnUserSettings";
            this.btnUserSettings.Size = new System.Drawing.Size(121, 23);
            this.btnUserSettings.TabIndex = 7;
            this.btnUserSettings.Text = "User settings";
            this.btnUserSettings.UseVisualStyleBackColor = true;
            this.btnUserSettings.Click += new System.EventHandler(this.btnUserSettings_Click);
            // 
            // btnMachineSettings
            // 
            this.btnMachineSettings.Location = new System.Drawing.Point(142, 19);
            this.btnMachineSettings.Name = "btnMachineSettings";
            this.btnMachineSettings.Size = new System.Drawing.Size(121, 23);
            this.btnMachineSettings.TabIndex = 8;
            this.btnMachineSettings.Text = "Machine settings";
            this.btnMachineSettings.UseVisualStyleBackColor = true;
            this.btnMachineSettings.Click += new System.EventHandler(this.btnMachineSettings_Click);
            // 
            // btnFindMachineSettings
            // 
            this.btnFindMachineSettings.Location = new System.Drawing.Point(142, 77);
            this.btnFindMachineSettings.Name = "btnFindMachineSettings";
            this.btnFindMachineSettings.Size = new System.Drawing.Size(121, 23);
            this.btnFindMachineSettings.TabIndex = 10;
            this.btnFindMachineSettings.Text = "Find machine settings";
            this.btnFindMachineSettings.UseVisualStyleBackColor = true;
            this.btnFindMachineSettings.Click += new System.EventHandler(this.btnFindMachineSettings_Click);
            // 
            // btnFindUserSettings
            // 
            this.btnFindUserSettings.Location = new System.Drawing.Point(15, 77);
            this.btnFindUserSettings.Name = "btnFindUserSettings";
            this.btnFindUserSettings.Size = new System.Drawing.Size(121, 23);
            this.btnFindUserSettings.TabIndex = 9;
            this.btnFindUserSettings.Text = "Find user settings";
            this.btnFindUserSettings.UseVisualStyleBackColor = true;
            this.btnFindUserSettings.Click += new System.EventHandler(this.btnFindUserSettings_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnTest);
            this.groupBox1.Controls.Add(this.btnSetProxy);
            this.groupBox1.Controls.Add(this.btnClearInternet);
            this.groupBox1.Controls.Add(this.btnFindInternet);
            this.groupBox1.Controls.Add(this.btnInternet);
            this.groupBox1.Controls.Add(this.btnUserSettings);
            this.groupBox1.Controls.Add(this.btnClearMachineData);
            this.groupBox1.Controls.Add(this.btnFindMachineSettings);
            this.groupBox1.Controls.Add(this.btnFindUserSettings);
            this.groupBox1.Controls.Add(this.btnMachineSettings);
            this.groupBox1.Controls.Add(this.btnClearUserData);
            this.groupBox1.Location = new System.Drawing.Point(12, 122);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 176);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Configuration";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(269, 135);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(121, 23);
            this.btnTest.TabIndex = 15;
            this.btnTest.Text = "Test connect";
            this.btnTest.UseVisualStyleBackColor = true;
            // 
            // btnSetProxy
            // 
            this.btnSetProxy.Location = new System.Drawing.Point(269, 106);
            this.btnSetProxy.Name = "btnSetProxy";
            this.btnSetProxy.Size = new System.Drawing.Size(121, 23);
            this.btnSetProxy.TabIndex = 14;
            this.btnSetProxy.Text = "Set proxy";
            this.btnSetProxy.UseVisualStyleBackColor = true;
            // 
            // btnClearInternet
            // 
            this.btnClearInternet.Location = new System.Drawing.Point(269, 48);
            this.btnClearInternet.Name = "btnClearInternet";
            this.btnClearInternet.Size = new System.Drawing.Size(121, 23);
            this.btnClearInternet.TabIndex = 11;
            this.btnClearInternet.Text = "Clear internet settings";
            this.btnClearInternet.UseVisualStyleBackColor = true;
            // 
            // btnFindInternet
            // 
            this.btnFindInternet.Location = new System.Drawing.Point(269, 77);
            this.btnFindInternet.Name = "btnFindInternet";
            this.btnFindInternet.Size = new System.Drawing.Size(121, 23);
            this.btnFindInternet.TabIndex = 13;
            this.btnFindInternet.Text = "Find internet settings";
            this.btnFindInternet.UseVisualStyleBackColor = true;
            // 
            // btnInternet
            // 
            this.btnInternet.Location = new System.Drawing.Point(269, 19);
            this.btnInternet.Name = "btnInternet";
            this.btnInternet.Size = new System.Drawing.Size(121, 23);
            this.btnInternet.TabIndex = 12;
            this.btnInternet.Text = "Internet settings";
            this.btnInternet.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnShowLogs);
            this.groupBox2.Controls.Add(this.btnShowUpdate);
            this.groupBox2.Location = new System.Drawing.Point(12, 304);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(402, 87);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Log files";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnRepair);
            this.groupBox3.Controls.Add(this.btnClearCache);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(402, 100);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Repair options";
            // 
            // MaintenanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 402);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaintenanceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Maintenance 1.5";
            this.Load += new System.EventHandler(this.MaintenanceForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnRepair;
        private System.Windows.Forms.Button btnShowLogs;
        private System.Windows.Forms.Button btnShowUpdate;
        private System.Windows.Forms.Button btnClearCache;
        private System.Windows.Forms.Button btnClearUserData;
        private System.Windows.Forms.Button btnClearMachineData;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnUserSettings;
        private System.Windows.Forms.Button btnMachineSettings;
        private System.Windows.Forms.Button btnFindMachineSettings;
        private System.Windows.Forms.Button btnFindUserSettings;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnSetProxy;
        private System.Windows.Forms.Button btnClearInternet;
        private System.Windows.Forms.Button btnFindInternet;
        private System.Windows.Forms.Button btnInternet;
        private System.Windows.Forms.Button btnTest;
    }
}
