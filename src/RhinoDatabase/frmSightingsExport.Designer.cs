using System.Windows.Forms;

namespace RhinoDatabase
{
    partial class frmSightingsExport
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
            splitContainer1 = new SplitContainer();
            lblTotal = new Label();
            panel5 = new Panel();
            Commands = new Label();
            btnGetData = new Button();
            btnExport = new Button();
            panel4 = new Panel();
            label6 = new Label();
            txtRhinoFilter = new TextBox();
            label3 = new Label();
            panel2 = new Panel();
            clbRhinos = new CheckedListBox();
            btnAll = new Button();
            btnNone = new Button();
            panel3 = new Panel();
            label8 = new Label();
            cbQuickSelect = new ComboBox();
            cbAllDates = new CheckBox();
            panel1 = new Panel();
            label5 = new Label();
            label4 = new Label();
            dtpUntil = new DateTimePicker();
            dtpFrom = new DateTimePicker();
            label2 = new Label();
            label1 = new Label();
            dgvSightings = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel5.SuspendLayout();
            panel4.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvSightings).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Margin = new Padding(3, 2, 3, 2);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(lblTotal);
            splitContainer1.Panel1.Controls.Add(panel5);
            splitContainer1.Panel1.Controls.Add(panel4);
            splitContainer1.Panel1.Controls.Add(panel3);
            splitContainer1.Panel1.Controls.Add(label1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(dgvSightings);
            splitContainer1.Size = new System.Drawing.Size(1902, 1033);
            splitContainer1.SplitterDistance = 300;
            splitContainer1.TabIndex = 0;
            // 
            // lblTotal
            // 
            lblTotal.AutoSize = true;
            lblTotal.Location = new System.Drawing.Point(9, 1044);
            lblTotal.Margin = new Padding(4, 0, 4, 0);
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new System.Drawing.Size(120, 16);
            lblTotal.TabIndex = 11;
            lblTotal.Text = "Total Data Rows: 0";
            // 
            // panel5
            // 
            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.Controls.Add(Commands);
            panel5.Controls.Add(btnGetData);
            panel5.Controls.Add(btnExport);
            panel5.Location = new System.Drawing.Point(9, 854);
            panel5.Margin = new Padding(4);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(291, 113);
            panel5.TabIndex = 1;
            // 
            // Commands
            // 
            Commands.AutoSize = true;
            Commands.Location = new System.Drawing.Point(4, 12);
            Commands.Margin = new Padding(4, 0, 4, 0);
            Commands.Name = "Commands";
            Commands.Size = new System.Drawing.Size(76, 16);
            Commands.TabIndex = 9;
            Commands.Text = "Commands";
            // 
            // btnGetData
            // 
            btnGetData.Location = new System.Drawing.Point(8, 40);
            btnGetData.Margin = new Padding(3, 2, 3, 2);
            btnGetData.Name = "btnGetData";
            btnGetData.Size = new System.Drawing.Size(119, 38);
            btnGetData.TabIndex = 5;
            btnGetData.Text = "Get Data";
            btnGetData.UseVisualStyleBackColor = true;
            btnGetData.Click += btnGetData_Click;
            // 
            // btnExport
            // 
            btnExport.Enabled = false;
            btnExport.Location = new System.Drawing.Point(150, 40);
            btnExport.Margin = new Padding(3, 2, 3, 2);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(125, 38);
            btnExport.TabIndex = 8;
            btnExport.Text = "Export";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += btnExport_Click;
            // 
            // panel4
            // 
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Controls.Add(label6);
            panel4.Controls.Add(txtRhinoFilter);
            panel4.Controls.Add(label3);
            panel4.Controls.Add(panel2);
            panel4.Controls.Add(btnAll);
            panel4.Controls.Add(btnNone);
            panel4.Location = new System.Drawing.Point(9, 284);
            panel4.Margin = new Padding(4);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(291, 562);
            panel4.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(13, 39);
            label6.Margin = new Padding(4, 0, 4, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(36, 16);
            label6.TabIndex = 9;
            label6.Text = "Filter";
            // 
            // txtRhinoFilter
            // 
            txtRhinoFilter.Location = new System.Drawing.Point(96, 36);
            txtRhinoFilter.Margin = new Padding(4);
            txtRhinoFilter.Name = "txtRhinoFilter";
            txtRhinoFilter.Size = new System.Drawing.Size(177, 22);
            txtRhinoFilter.TabIndex = 8;
            txtRhinoFilter.TextChanged += txtRhinoFilter_TextChanged;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(4, 9);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(90, 16);
            label3.TabIndex = 4;
            label3.Text = "Select Rhinos";
            // 
            // panel2
            // 
            panel2.Controls.Add(clbRhinos);
            panel2.Location = new System.Drawing.Point(12, 66);
            panel2.Margin = new Padding(3, 2, 3, 2);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(263, 462);
            panel2.TabIndex = 2;
            // 
            // clbRhinos
            // 
            clbRhinos.CheckOnClick = true;
            clbRhinos.Dock = DockStyle.Fill;
            clbRhinos.FormattingEnabled = true;
            clbRhinos.IntegralHeight = false;
            clbRhinos.Location = new System.Drawing.Point(0, 0);
            clbRhinos.Margin = new Padding(3, 2, 3, 2);
            clbRhinos.Name = "clbRhinos";
            clbRhinos.Size = new System.Drawing.Size(263, 462);
            clbRhinos.TabIndex = 0;
            clbRhinos.ItemCheck += clbRhinos_ItemCheck;
            // 
            // btnAll
            // 
            btnAll.Location = new System.Drawing.Point(12, 532);
            btnAll.Margin = new Padding(3, 2, 3, 2);
            btnAll.Name = "btnAll";
            btnAll.Size = new System.Drawing.Size(103, 23);
            btnAll.TabIndex = 6;
            btnAll.Text = "Select All";
            btnAll.UseVisualStyleBackColor = true;
            btnAll.Click += btnAll_Click;
            // 
            // btnNone
            // 
            btnNone.Location = new System.Drawing.Point(176, 532);
            btnNone.Margin = new Padding(3, 2, 3, 2);
            btnNone.Name = "btnNone";
            btnNone.Size = new System.Drawing.Size(99, 23);
            btnNone.TabIndex = 7;
            btnNone.Text = "Select None";
            btnNone.UseVisualStyleBackColor = true;
            btnNone.Click += btnNone_Click;
            // 
            // panel3
            // 
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Controls.Add(label8);
            panel3.Controls.Add(cbQuickSelect);
            panel3.Controls.Add(cbAllDates);
            panel3.Controls.Add(panel1);
            panel3.Controls.Add(label2);
            panel3.Location = new System.Drawing.Point(9, 39);
            panel3.Margin = new Padding(4);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(291, 237);
            panel3.TabIndex = 10;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(4, 178);
            label8.Margin = new Padding(4, 0, 4, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(82, 16);
            label8.TabIndex = 13;
            label8.Text = "Quick Select";
            // 
            // cbQuickSelect
            // 
            cbQuickSelect.FormattingEnabled = true;
            cbQuickSelect.Location = new System.Drawing.Point(97, 175);
            cbQuickSelect.Margin = new Padding(4);
            cbQuickSelect.Name = "cbQuickSelect";
            cbQuickSelect.Size = new System.Drawing.Size(176, 24);
            cbQuickSelect.TabIndex = 12;
            cbQuickSelect.SelectedIndexChanged += cbQuickSelect_SelectedIndexChanged;
            // 
            // cbAllDates
            // 
            cbAllDates.AutoSize = true;
            cbAllDates.Location = new System.Drawing.Point(8, 210);
            cbAllDates.Margin = new Padding(4);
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
            panel1.Location = new System.Drawing.Point(4, 34);
            panel1.Margin = new Padding(3, 2, 3, 2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(279, 128);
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
            dtpUntil.Margin = new Padding(3, 2, 3, 2);
            dtpUntil.Name = "dtpUntil";
            dtpUntil.Size = new System.Drawing.Size(267, 22);
            dtpUntil.TabIndex = 1;
            // 
            // dtpFrom
            // 
            dtpFrom.Location = new System.Drawing.Point(3, 34);
            dtpFrom.Margin = new Padding(3, 2, 3, 2);
            dtpFrom.Name = "dtpFrom";
            dtpFrom.Size = new System.Drawing.Size(267, 22);
            dtpFrom.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(0, 7);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 16);
            label2.TabIndex = 3;
            label2.Text = "Date Range";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(53, 11);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(177, 16);
            label1.TabIndex = 0;
            label1.Text = "Sighting Export Data Options";
            // 
            // dgvSightings
            // 
            dgvSightings.AllowUserToAddRows = false;
            dgvSightings.AllowUserToDeleteRows = false;
            dgvSightings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSightings.Dock = DockStyle.Fill;
            dgvSightings.EditMode = DataGridViewEditMode.EditProgrammatically;
            dgvSightings.Location = new System.Drawing.Point(0, 0);
            dgvSightings.Margin = new Padding(4);
            dgvSightings.Name = "dgvSightings";
            dgvSightings.RowHeadersWidth = 51;
            dgvSightings.Size = new System.Drawing.Size(1598, 1033);
            dgvSightings.TabIndex = 0;
            // 
            // frmSightingsExport
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1902, 1033);
            Controls.Add(splitContainer1);
            Margin = new Padding(3, 2, 3, 2);
            Name = "frmSightingsExport";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Custom Sightings Data Export";
            WindowState = FormWindowState.Maximized;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel2.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvSightings).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private SplitContainer splitContainer1;
        private DataGridView dgvSightings;
        private Panel panel1;
        private Label label1;
        private Button btnGetData;
        private Label label3;
        private Label label2;
        private Panel panel2;
        private CheckedListBox clbRhinos;
        private Label label5;
        private Label label4;
        private DateTimePicker dtpUntil;
        private DateTimePicker dtpFrom;
        private Button btnNone;
        private Button btnAll;
        private Button btnExport;
        private CheckBox cbAllDates;
        private Panel panel4;
        private Panel panel3;
        private Panel panel5;
        private Label Commands;
        private Label lblTotal;
        private Label label6;
        private TextBox txtRhinoFilter;
        private Label label8;
        private ComboBox cbQuickSelect;
    }
}
