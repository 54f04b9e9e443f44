namespace MelleNo
{
    partial class frmSighting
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSighting));
            this.label1 = new System.Windows.Forms.Label();
            this.lbSightings = new System.Windows.Forms.ListBox();
            this.txtDDS = new System.Windows.Forms.TextBox();
            this.pbSighting = new System.Windows.Forms.Panel();
            this.btnFromMap = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnMap = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.txtDDE = new System.Windows.Forms.TextBox();
            this.txtGroupSize = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dg1 = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnDeleteSighting = new System.Windows.Forms.Button();
            this.btnNewSighting = new System.Windows.Forms.Button();
            this.lblErrors = new System.Windows.Forms.Label();
            this.lbValidation = new System.Windows.Forms.ListBox();
            this.lblMain = new System.Windows.Forms.Label();
            this.pButtons = new System.Windows.Forms.Panel();
            this.lblSource = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.cmDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExport = new System.Windows.Forms.Button();
            this.sfExport = new System.Windows.Forms.SaveFileDialog();
            this.btnPDFOutput = new System.Windows.Forms.Button();
            this.pbSighting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg1)).BeginInit();
            this.pButtons.SuspendLayout();
            this.cmDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(28, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "List of Sightings";
            // 
            // lbSightings
            // 
            this.lbSightings.FormattingEnabled = true;
            this.lbSightings.Location = new System.Drawing.Point(31, 88);
            this.lbSightings.Name = "lbSightings";
            this.lbSightings.Size = new System.Drawing.Size(137, 342);
            this.lbSightings.TabIndex = 1;
            this.lbSightings.SelectedIndexChanged += new System.EventHandler(this.lbSightings_SelectedIndexChanged);
            // 
            // txtDDS
            // 
            this.txtDDS.Location = new System.Drawing.Point(212, 25);
            this.txtDDS.Name = "txtDDS";
            this.txtDDS.Size = new System.Drawing.Size(74, 20);
            this.txtDDS.TabIndex = 3;
            // 
            // pbSighting
            // 
            this.pbSighting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSighting.Controls.Add(this.btnFromMap);
            this.pbSighting.Controls.Add(this.label9);
            this.pbSighting.Controls.Add(this.btnMap);
            this.pbSighting.Controls.Add(this.label10);
            this.pbSighting.Controls.Add(this.txtComment);
            this.pbSighting.Controls.Add(this.label8);
            this.pbSighting.Controls.Add(this.label6);
            this.pbSighting.Controls.Add(this.txtLocation);
            this.pbSighting.Controls.Add(this.label7);
            this.pbSighting.Controls.Add(this.txtDate);
            this.pbSighting.Controls.Add(this.label4);
            this.pbSighting.Controls.Add(this.label5);
            this.pbSighting.Controls.Add(this.label3);
            this.pbSighting.Controls.Add(this.txtDDS);
            this.pbSighting.Controls.Add(this.lblLocation);
            this.pbSighting.Controls.Add(this.txtSource);
            this.pbSighting.Controls.Add(this.txtDDE);
            this.pbSighting.Controls.Add(this.txtGroupSize);
            this.pbSighting.Location = new System.Drawing.Point(174, 88);
            this.pbSighting.Name = "pbSighting";
            this.pbSighting.Size = new System.Drawing.Size(606, 98);
            this.pbSighting.TabIndex = 3;
            // 
            // btnFromMap
            // 
            this.btnFromMap.Image = ((System.Drawing.Image)(resources.GetObject("btnFromMap.Image")));
            this.btnFromMap.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFromMap.Location = new System.Drawing.Point(368, 22);
            this.btnFromMap.Margin = new System.Windows.Forms.Padding(2);
            this.btnFromMap.Name = "btnFromMap";
            this.btnFromMap.Size = new System.Drawing.Size(24, 24);
            this.btnFromMap.TabIndex = 41;
            this.btnFromMap.UseVisualStyleBackColor = true;
            this.btnFromMap.Click += new System.EventHandler(this.btnFromMap_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Gray;
            this.label9.Location = new System.Drawing.Point(237, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(109, 13);
            this.label9.TabIndex = 40;
            this.label9.Text = "* Use -99 for No Data";
            // 
            // btnMap
            // 
            this.btnMap.Location = new System.Drawing.Point(506, 48);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new System.Drawing.Size(87, 23);
            this.btnMap.TabIndex = 39;
            this.btnMap.Text = "Show On Map";
            this.btnMap.UseVisualStyleBackColor = true;
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 76);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Comment";
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(86, 73);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(507, 20);
            this.txtComment.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Gray;
            this.label8.Location = new System.Drawing.Point(13, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "(dd/MM/yyyy)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(393, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Group Size";
            // 
            // txtLocation
            // 
            this.txtLocation.Location = new System.Drawing.Point(96, 25);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(110, 20);
            this.txtLocation.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(289, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Lon";
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(16, 25);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(74, 20);
            this.txtDate.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(476, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Source";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(209, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Lat";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(93, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Location";
            // 
            // lblLocation
            // 
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(13, 9);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(30, 13);
            this.lblLocation.TabIndex = 3;
            this.lblLocation.Text = "Date";
            // 
            // txtSource
            // 
            this.txtSource.Location = new System.Drawing.Point(473, 25);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(125, 20);
            this.txtSource.TabIndex = 6;
            // 
            // txtDDE
            // 
            this.txtDDE.Location = new System.Drawing.Point(292, 25);
            this.txtDDE.Name = "txtDDE";
            this.txtDDE.Size = new System.Drawing.Size(74, 20);
            this.txtDDE.TabIndex = 4;
            // 
            // txtGroupSize
            // 
            this.txtGroupSize.Location = new System.Drawing.Point(396, 25);
            this.txtGroupSize.Name = "txtGroupSize";
            this.txtGroupSize.Size = new System.Drawing.Size(74, 20);
            this.txtGroupSize.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label2.Location = new System.Drawing.Point(178, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Sighting Information";
            // 
            // dg1
            // 
            this.dg1.AllowUserToResizeColumns = false;
            this.dg1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg1.Location = new System.Drawing.Point(174, 205);
            this.dg1.Name = "dg1";
            this.dg1.RowHeadersWidth = 45;
            this.dg1.Size = new System.Drawing.Size(606, 225);
            this.dg1.TabIndex = 8;
            this.dg1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg1_CellMouseClick);
            this.dg1.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dg1_UserAddedRow);
            this.dg1.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dg1_UserDeletingRow);
            this.dg1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dg1_CellFormatting);
            this.dg1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dg1_EditingControlShowing);
            this.dg1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dg1_MouseDown);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(14, 540);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(705, 540);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 12;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnDeleteSighting
            // 
            this.btnDeleteSighting.Location = new System.Drawing.Point(3, 3);
            this.btnDeleteSighting.Name = "btnDeleteSighting";
            this.btnDeleteSighting.Size = new System.Drawing.Size(137, 23);
            this.btnDeleteSighting.TabIndex = 9;
            this.btnDeleteSighting.Text = "Delete Current Sighting";
            this.btnDeleteSighting.UseVisualStyleBackColor = true;
            this.btnDeleteSighting.Click += new System.EventHandler(this.btnDeleteSighting_Click);
            // 
            // btnNewSighting
            // 
            this.btnNewSighting.Location = new System.Drawing.Point(3, 32);
            this.btnNewSighting.Name = "btnNewSighting";
            this.btnNewSighting.Size = new System.Drawing.Size(137, 23);
            this.btnNewSighting.TabIndex = 10;
            this.btnNewSighting.Text = "New Sighting";
            this.btnNewSighting.UseVisualStyleBackColor = true;
            this.btnNewSighting.Click += new System.EventHandler(this.btnNewSighting_Click);
            // 
            // lblErrors
            // 
            this.lblErrors.AutoSize = true;
            this.lblErrors.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblErrors.Location = new System.Drawing.Point(174, 436);
            this.lblErrors.Name = "lblErrors";
            this.lblErrors.Size = new System.Drawing.Size(66, 15);
            this.lblErrors.TabIndex = 12;
            this.lblErrors.Text = "Error List";
            this.lblErrors.Visible = false;
            // 
            // lbValidation
            // 
            this.lbValidation.FormattingEnabled = true;
            this.lbValidation.Location = new System.Drawing.Point(177, 455);
            this.lbValidation.Name = "lbValidation";
            this.lbValidation.Size = new System.Drawing.Size(604, 82);
            this.lbValidation.TabIndex = 15;
            this.lbValidation.Visible = false;
            this.lbValidation.SelectedIndexChanged += new System.EventHandler(this.lbValidation_SelectedIndexChanged);
            // 
            // lblMain
            // 
            this.lblMain.AutoSize = true;
            this.lblMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblMain.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblMain.Location = new System.Drawing.Point(28, 9);
            this.lblMain.Name = "lblMain";
            this.lblMain.Size = new System.Drawing.Size(84, 36);
            this.lblMain.TabIndex = 35;
            this.lblMain.Text = "Main";
            // 
            // pButtons
            // 
            this.pButtons.Controls.Add(this.btnDeleteSighting);
            this.pButtons.Controls.Add(this.btnNewSighting);
            this.pButtons.Location = new System.Drawing.Point(31, 436);
            this.pButtons.Name = "pButtons";
            this.pButtons.Size = new System.Drawing.Size(141, 67);
            this.pButtons.TabIndex = 36;
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSource.Location = new System.Drawing.Point(174, 42);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(76, 17);
            this.lblSource.TabIndex = 37;
            this.lblSource.Text = "lblSource";
            this.lblSource.Visible = false;
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(669, 432);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(111, 23);
            this.btnValidate.TabIndex = 38;
            this.btnValidate.Text = "Validate Import";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Visible = false;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // cmDelete
            // 
            this.cmDelete.ImageScalingSize = new System.Drawing.Size(18, 18);
            this.cmDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteItem});
            this.cmDelete.Name = "cmDelete";
            this.cmDelete.Size = new System.Drawing.Size(108, 26);
            // 
            // deleteItem
            // 
            this.deleteItem.Name = "deleteItem";
            this.deleteItem.Size = new System.Drawing.Size(107, 22);
            this.deleteItem.Text = "Delete";
            this.deleteItem.Click += new System.EventHandler(this.deleteItem_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(596, 540);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(106, 23);
            this.btnExport.TabIndex = 39;
            this.btnExport.Text = "Save Sightings";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPDFOutput
            // 
            this.btnPDFOutput.Location = new System.Drawing.Point(487, 540);
            this.btnPDFOutput.Name = "btnPDFOutput";
            this.btnPDFOutput.Size = new System.Drawing.Size(106, 23);
            this.btnPDFOutput.TabIndex = 40;
            this.btnPDFOutput.Text = "PDF Output";
            this.btnPDFOutput.UseVisualStyleBackColor = true;
            this.btnPDFOutput.Visible = false;
            this.btnPDFOutput.Click += new System.EventHandler(this.btnPDFOutput_Click);
            // 
            // sfExport
            // 
            this.sfExport.Filter = "Rhino Sightings *.rhinosightings|*.rhinosightings";
            // 
            // frmSighting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.btnPDFOutput);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.lblMain);
            this.Controls.Add(this.lbValidation);
            this.Controls.Add(this.lblErrors);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dg1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbSighting);
            this.Controls.Add(this.lbSightings);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSighting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rhino Sightings";
            this.Load += new System.EventHandler(this.frmSighting_Load);
            this.pbSighting.ResumeLayout(false);
            this.pbSighting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg1)).EndInit();
            this.pButtons.ResumeLayout(false);
            this.cmDelete.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbSightings;
        private System.Windows.Forms.TextBox txtDDS;
        private System.Windows.Forms.Panel pbSighting;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtGroupSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDDE;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridView dg1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnDeleteSighting;
        private System.Windows.Forms.Button btnNewSighting;
        private System.Windows.Forms.Label lblErrors;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.ListBox lbValidation;
        private System.Windows.Forms.Label lblMain;
        private System.Windows.Forms.Panel pButtons;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.ContextMenuStrip cmDelete;
        private System.Windows.Forms.ToolStripMenuItem deleteItem;
        private System.Windows.Forms.Button btnMap;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnFromMap;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SaveFileDialog sfExport;
        private System.Windows.Forms.Button btnPDFOutput;
    }
}
