namespace RhinoDatabase
{
    partial class frmDataImport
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
            this.scDataImport = new System.Windows.Forms.SplitContainer();
            this.dgvImport = new System.Windows.Forms.DataGridView();
            this.lblTotal = new System.Windows.Forms.Label();
            this.rbInvalid = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.btnImport = new System.Windows.Forms.Button();
            this.cmDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.scDataImport)).BeginInit();
            this.scDataImport.Panel1.SuspendLayout();
            this.scDataImport.Panel2.SuspendLayout();
            this.scDataImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImport)).BeginInit();
            this.cmDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // scDataImport
            // 
            this.scDataImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scDataImport.Location = new System.Drawing.Point(0, 0);
            this.scDataImport.Name = "scDataImport";
            this.scDataImport.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scDataImport.Panel1
            // 
            this.scDataImport.Panel1.Controls.Add(this.dgvImport);
            // 
            // scDataImport.Panel2
            // 
            this.scDataImport.Panel2.Controls.Add(this.lblTotal);
            this.scDataImport.Panel2.Controls.Add(this.rbInvalid);
            this.scDataImport.Panel2.Controls.Add(this.rbAll);
            this.scDataImport.Panel2.Controls.Add(this.btnImport);
            this.scDataImport.Size = new System.Drawing.Size(1151, 670);
            this.scDataImport.SplitterDistance = 590;
            this.scDataImport.TabIndex = 0;
            // 
            // dgvImport
            // 
            this.dgvImport.AllowUserToAddRows = false;
            this.dgvImport.AllowUserToDeleteRows = false;
            this.dgvImport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvImport.Location = new System.Drawing.Point(0, 0);
            this.dgvImport.Name = "dgvImport";
            this.dgvImport.RowTemplate.Height = 24;
            this.dgvImport.Size = new System.Drawing.Size(1151, 590);
            this.dgvImport.TabIndex = 0;
            this.dgvImport.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvImport_CellMouseClick);
            this.dgvImport.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvImport_CellValueChanged);
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(13, 42);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(143, 16);
            this.lblTotal.TabIndex = 4;
            this.lblTotal.Text = "No of invalid sightings: ";
            // 
            // rbInvalid
            // 
            this.rbInvalid.AutoSize = true;
            this.rbInvalid.Location = new System.Drawing.Point(189, 10);
            this.rbInvalid.Name = "rbInvalid";
            this.rbInvalid.Size = new System.Drawing.Size(154, 20);
            this.rbInvalid.TabIndex = 3;
            this.rbInvalid.TabStop = true;
            this.rbInvalid.Text = "View Invalid Sightings";
            this.rbInvalid.UseVisualStyleBackColor = true;
            this.rbInvalid.CheckedChanged += new System.EventHandler(this.rbInvalid_CheckedChanged);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(12, 10);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(130, 20);
            this.rbAll.TabIndex = 2;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "View All Sightings";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(1057, 31);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(82, 27);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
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
            // frmDataImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1151, 670);
            this.Controls.Add(this.scDataImport);
            this.Name = "frmDataImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Import";
            this.scDataImport.Panel1.ResumeLayout(false);
            this.scDataImport.Panel2.ResumeLayout(false);
            this.scDataImport.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scDataImport)).EndInit();
            this.scDataImport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImport)).EndInit();
            this.cmDelete.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer scDataImport;
        private System.Windows.Forms.DataGridView dgvImport;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.RadioButton rbInvalid;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.ContextMenuStrip cmDelete;
        private System.Windows.Forms.ToolStripMenuItem deleteItem;
        private System.Windows.Forms.Label lblTotal;
    }
}
