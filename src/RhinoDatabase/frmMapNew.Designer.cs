namespace RhinoDatabase
{
    partial class frmMapNew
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMapNew));
            map = new DevExpress.XtraMap.MapControl();
            sfMap = new System.Windows.Forms.SaveFileDialog();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            pOptions = new System.Windows.Forms.Panel();
            cbReleaseSite = new System.Windows.Forms.CheckBox();
            cbTrackingPoints = new System.Windows.Forms.CheckBox();
            cbCallouts = new System.Windows.Forms.CheckBox();
            label2 = new System.Windows.Forms.Label();
            pCommands = new System.Windows.Forms.Panel();
            Commands = new System.Windows.Forms.Label();
            btnGetData = new System.Windows.Forms.Button();
            btnExport = new System.Windows.Forms.Button();
            lblTitle = new System.Windows.Forms.Label();
            pDateOptions = new System.Windows.Forms.Panel();
            label8 = new System.Windows.Forms.Label();
            cbQuickSelect = new System.Windows.Forms.ComboBox();
            cbAllDates = new System.Windows.Forms.CheckBox();
            panel1 = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            dtpUntil = new System.Windows.Forms.DateTimePicker();
            dtpFrom = new System.Windows.Forms.DateTimePicker();
            label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)map).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            pOptions.SuspendLayout();
            pCommands.SuspendLayout();
            pDateOptions.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // map
            // 
            map.Dock = System.Windows.Forms.DockStyle.Fill;
            map.EnableAnimation = false;
            map.Location = new System.Drawing.Point(0, 0);
            map.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            map.MaxZoomLevel = 18D;
            map.MinZoomLevel = 2D;
            map.Name = "map";
            map.PrintOptions.PrintNavigationPanel = true;
            map.Size = new System.Drawing.Size(1612, 1055);
            map.TabIndex = 1;
            map.ZoomLevel = 2D;
            map.MapItemDoubleClick += map_MapItemDoubleClick;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(pOptions);
            splitContainer1.Panel1.Controls.Add(pCommands);
            splitContainer1.Panel1.Controls.Add(lblTitle);
            splitContainer1.Panel1.Controls.Add(pDateOptions);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(map);
            splitContainer1.Size = new System.Drawing.Size(1924, 1055);
            splitContainer1.SplitterDistance = 307;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 2;
            // 
            // pOptions
            // 
            pOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pOptions.Controls.Add(cbReleaseSite);
            pOptions.Controls.Add(cbTrackingPoints);
            pOptions.Controls.Add(cbCallouts);
            pOptions.Controls.Add(label2);
            pOptions.Location = new System.Drawing.Point(9, 295);
            pOptions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            pOptions.Name = "pOptions";
            pOptions.Size = new System.Drawing.Size(291, 132);
            pOptions.TabIndex = 13;
            // 
            // cbReleaseSite
            // 
            cbReleaseSite.AutoSize = true;
            cbReleaseSite.Location = new System.Drawing.Point(8, 102);
            cbReleaseSite.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cbReleaseSite.Name = "cbReleaseSite";
            cbReleaseSite.Size = new System.Drawing.Size(143, 20);
            cbReleaseSite.TabIndex = 12;
            cbReleaseSite.Text = "Show Release Site";
            cbReleaseSite.UseVisualStyleBackColor = true;
            cbReleaseSite.CheckedChanged += cbReleaseSite_CheckedChanged;
            // 
            // cbTrackingPoints
            // 
            cbTrackingPoints.AutoSize = true;
            cbTrackingPoints.Location = new System.Drawing.Point(8, 46);
            cbTrackingPoints.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cbTrackingPoints.Name = "cbTrackingPoints";
            cbTrackingPoints.Size = new System.Drawing.Size(150, 20);
            cbTrackingPoints.TabIndex = 11;
            cbTrackingPoints.Text = "Show Tracking Data";
            cbTrackingPoints.UseVisualStyleBackColor = true;
            cbTrackingPoints.CheckedChanged += cbTrackingPoints_CheckedChanged;
            // 
            // cbCallouts
            // 
            cbCallouts.AutoSize = true;
            cbCallouts.Location = new System.Drawing.Point(8, 74);
            cbCallouts.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cbCallouts.Name = "cbCallouts";
            cbCallouts.Size = new System.Drawing.Size(113, 20);
            cbCallouts.TabIndex = 10;
            cbCallouts.Text = "Show Callouts";
            cbCallouts.UseVisualStyleBackColor = true;
            cbCallouts.CheckedChanged += cbCallouts_CheckedChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(4, 12);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(53, 16);
            label2.TabIndex = 9;
            label2.Text = "Options";
            // 
            // pCommands
            // 
            pCommands.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pCommands.Controls.Add(Commands);
            pCommands.Controls.Add(btnGetData);
            pCommands.Controls.Add(btnExport);
            pCommands.Location = new System.Drawing.Point(9, 436);
            pCommands.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            pCommands.Name = "pCommands";
            pCommands.Size = new System.Drawing.Size(291, 113);
            pCommands.TabIndex = 12;
            // 
            // Commands
            // 
            Commands.AutoSize = true;
            Commands.Location = new System.Drawing.Point(4, 12);
            Commands.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Commands.Name = "Commands";
            Commands.Size = new System.Drawing.Size(76, 16);
            Commands.TabIndex = 9;
            Commands.Text = "Commands";
            // 
            // btnGetData
            // 
            btnGetData.Location = new System.Drawing.Point(12, 54);
            btnGetData.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnGetData.Name = "btnGetData";
            btnGetData.Size = new System.Drawing.Size(140, 38);
            btnGetData.TabIndex = 5;
            btnGetData.Text = "Set Date Range";
            btnGetData.UseVisualStyleBackColor = true;
            btnGetData.Click += btnGetData_Click;
            // 
            // btnExport
            // 
            btnExport.Enabled = false;
            btnExport.Location = new System.Drawing.Point(157, 54);
            btnExport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(125, 38);
            btnExport.TabIndex = 8;
            btnExport.Text = "Export";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Location = new System.Drawing.Point(5, 11);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(184, 16);
            lblTitle.TabIndex = 12;
            lblTitle.Text = "Invididual Rhino Sightings for: ";
            // 
            // pDateOptions
            // 
            pDateOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pDateOptions.Controls.Add(label8);
            pDateOptions.Controls.Add(cbQuickSelect);
            pDateOptions.Controls.Add(cbAllDates);
            pDateOptions.Controls.Add(panel1);
            pDateOptions.Controls.Add(label6);
            pDateOptions.Location = new System.Drawing.Point(9, 41);
            pDateOptions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            pDateOptions.Name = "pDateOptions";
            pDateOptions.Size = new System.Drawing.Size(291, 230);
            pDateOptions.TabIndex = 12;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(4, 174);
            label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(82, 16);
            label8.TabIndex = 11;
            label8.Text = "Quick Select";
            // 
            // cbQuickSelect
            // 
            cbQuickSelect.FormattingEnabled = true;
            cbQuickSelect.Location = new System.Drawing.Point(97, 170);
            cbQuickSelect.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cbQuickSelect.Name = "cbQuickSelect";
            cbQuickSelect.Size = new System.Drawing.Size(176, 24);
            cbQuickSelect.TabIndex = 10;
            cbQuickSelect.SelectedIndexChanged += cbQuickSelect_SelectedIndexChanged;
            // 
            // cbAllDates
            // 
            cbAllDates.AutoSize = true;
            cbAllDates.Location = new System.Drawing.Point(7, 203);
            cbAllDates.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            cbAllDates.Name = "cbAllDates";
            cbAllDates.Size = new System.Drawing.Size(83, 20);
            cbAllDates.TabIndex = 9;
            cbAllDates.Text = "All Dates";
            cbAllDates.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(dtpUntil);
            panel1.Controls.Add(dtpFrom);
            panel1.Location = new System.Drawing.Point(4, 36);
            panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(265, 128);
            panel1.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(3, 71);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(36, 16);
            label5.TabIndex = 3;
            label5.Text = "Until:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 15);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(41, 16);
            label4.TabIndex = 2;
            label4.Text = "From:";
            // 
            // dtpUntil
            // 
            dtpUntil.Location = new System.Drawing.Point(3, 91);
            dtpUntil.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            dtpUntil.Name = "dtpUntil";
            dtpUntil.Size = new System.Drawing.Size(251, 22);
            dtpUntil.TabIndex = 1;
            // 
            // dtpFrom
            // 
            dtpFrom.Location = new System.Drawing.Point(3, 34);
            dtpFrom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            dtpFrom.Name = "dtpFrom";
            dtpFrom.Size = new System.Drawing.Size(251, 22);
            dtpFrom.TabIndex = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(0, 7);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(80, 16);
            label6.TabIndex = 3;
            label6.Text = "Date Range";
            // 
            // frmMapNew
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1924, 1055);
            Controls.Add(splitContainer1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            Name = "frmMapNew";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Map";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)map).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            pOptions.ResumeLayout(false);
            pOptions.PerformLayout();
            pCommands.ResumeLayout(false);
            pCommands.PerformLayout();
            pDateOptions.ResumeLayout(false);
            pDateOptions.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraMap.MapControl map;
        private System.Windows.Forms.SaveFileDialog sfMap;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pDateOptions;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbQuickSelect;
        private System.Windows.Forms.CheckBox cbAllDates;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpUntil;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pOptions;
        private System.Windows.Forms.CheckBox cbTrackingPoints;
        private System.Windows.Forms.CheckBox cbCallouts;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pCommands;
        private System.Windows.Forms.Label Commands;
        private System.Windows.Forms.Button btnGetData;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.CheckBox cbReleaseSite;
    }
}
