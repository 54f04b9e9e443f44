namespace MelleNo
{
    partial class frmMain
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.pTop = new System.Windows.Forms.Panel();
            this.lblSpecies = new System.Windows.Forms.Label();
            this.cbSpecies = new System.Windows.Forms.ComboBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblUntil = new System.Windows.Forms.Label();
            this.dtpUntil = new System.Windows.Forms.DateTimePicker();
            this.dgvRhinos = new System.Windows.Forms.DataGridView();
            this.mnuRhinos = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddRhino = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenRhino = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteRhino = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSightings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddSightings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportRaw = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportER = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportSightings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMapSightings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNotchSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStatusReports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBulkReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuKey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOutOfSection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuERSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSections = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteSpecies = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCustomViews = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.pTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRhinos)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRhinos,
            this.mnuSightings,
            this.mnuReports,
            this.mnuAdmin});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // mnuRhinos
            // 
            this.mnuRhinos.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddRhino,
            this.mnuOpenRhino,
            this.mnuDeleteRhino});
            this.mnuRhinos.Name = "mnuRhinos";
            this.mnuRhinos.Text = "Rhinos";
            // 
            // mnuAddRhino
            // 
            this.mnuAddRhino.Name = "mnuAddRhino";
            this.mnuAddRhino.Text = "Add rhino";
            this.mnuAddRhino.Click += new System.EventHandler(this.mnuAddRhino_Click);
            // 
            // mnuOpenRhino
            // 
            this.mnuOpenRhino.Name = "mnuOpenRhino";
            this.mnuOpenRhino.Text = "Open rhino";
            this.mnuOpenRhino.Click += new System.EventHandler(this.mnuOpenRhino_Click);
            // 
            // mnuDeleteRhino
            // 
            this.mnuDeleteRhino.Name = "mnuDeleteRhino";
            this.mnuDeleteRhino.Text = "Delete rhino";
            this.mnuDeleteRhino.Click += new System.EventHandler(this.mnuDeleteRhino_Click);
            // 
            // mnuSightings
            // 
            this.mnuSightings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddSightings,
            this.mnuImportText,
            this.mnuImportRaw,
            this.mnuImportER,
            this.mnuExportSightings,
            this.mnuMapSightings,
            this.mnuNotchSearch,
            this.mnuEvents});
            this.mnuSightings.Name = "mnuSightings";
            this.mnuSightings.Text = "Sightings";
            // 
            // mnuAddSightings
            // 
            this.mnuAddSightings.Name = "mnuAddSightings";
            this.mnuAddSightings.Text = "Add sightings";
            this.mnuAddSightings.Click += new System.EventHandler(this.mnuAddSightings_Click);
            // 
            // mnuImportText
            // 
            this.mnuImportText.Name = "mnuImportText";
            this.mnuImportText.Text = "Import tab-delimited file...";
            this.mnuImportText.Click += new System.EventHandler(this.mnuImportText_Click);
            // 
            // mnuImportRaw
            // 
            this.mnuImportRaw.Name = "mnuImportRaw";
            this.mnuImportRaw.Text = "Import raw data file...";
            this.mnuImportRaw.Click += new System.EventHandler(this.mnuImportRaw_Click);
            // 
            // mnuImportER
            // 
            this.mnuImportER.Name = "mnuImportER";
            this.mnuImportER.Text = "Import from EarthRanger";
            this.mnuImportER.Click += new System.EventHandler(this.mnuImportER_Click);
            // 
            // mnuExportSightings
            // 
            this.mnuExportSightings.Name = "mnuExportSightings";
            this.mnuExportSightings.Text = "Export sightings...";
            this.mnuExportSightings.Click += new System.EventHandler(this.mnuExportSightings_Click);
            // 
            // mnuMapSightings
            // 
            this.mnuMapSightings.Name = "mnuMapSightings";
            this.mnuMapSightings.Text = "Map of sightings";
            this.mnuMapSightings.Click += new System.EventHandler(this.mnuMapSightings_Click);
            // 
            // mnuNotchSearch
            // 
            this.mnuNotchSearch.Name = "mnuNotchSearch";
            this.mnuNotchSearch.Text = "Notch search";
            this.mnuNotchSearch.Click += new System.EventHandler(this.mnuNotchSearch_Click);
            // 
            // mnuEvents
            // 
            this.mnuEvents.Name = "mnuEvents";
            this.mnuEvents.Text = "Events";
            this.mnuEvents.Click += new System.EventHandler(this.mnuEvents_Click);
            // 
            // mnuReports
            // 
            this.mnuReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStatusReports,
            this.mnuBulkReport,
            this.mnuKey,
            this.mnuOutOfSection});
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.Text = "Reports";
            // 
            // mnuStatusReports
            // 
            this.mnuStatusReports.Name = "mnuStatusReports";
            this.mnuStatusReports.Text = "Status reports...";
            this.mnuStatusReports.Click += new System.EventHandler(this.mnuStatusReports_Click);
            // 
            // mnuBulkReport
            // 
            this.mnuBulkReport.Name = "mnuBulkReport";
            this.mnuBulkReport.Text = "Bulk report";
            this.mnuBulkReport.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuBulkReport_DropDownItemClicked);
            // 
            // mnuKey
            // 
            this.mnuKey.Name = "mnuKey";
            this.mnuKey.Text = "Identification key";
            this.mnuKey.Click += new System.EventHandler(this.mnuKey_Click);
            // 
            // mnuOutOfSection
            // 
            this.mnuOutOfSection.Name = "mnuOutOfSection";
            this.mnuOutOfSection.Text = "Out-of-section sightings...";
            this.mnuOutOfSection.Click += new System.EventHandler(this.mnuOutOfSection_Click);
            // 
            // mnuAdmin
            // 
            this.mnuAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuERSettings,
            this.mnuSections,
            this.mnuDeleteSpecies,
            this.mnuCustomViews});
            this.mnuAdmin.Name = "mnuAdmin";
            this.mnuAdmin.Text = "Administration";
            // 
            // mnuERSettings
            // 
            this.mnuERSettings.Name = "mnuERSettings";
            this.mnuERSettings.Text = "EarthRanger settings";
            this.mnuERSettings.Click += new System.EventHandler(this.mnuERSettings_Click);
            // 
            // mnuSections
            // 
            this.mnuSections.Name = "mnuSections";
            this.mnuSections.Text = "Sections";
            this.mnuSections.Click += new System.EventHandler(this.mnuSections_Click);
            // 
            // mnuDeleteSpecies
            // 
            this.mnuDeleteSpecies.Name = "mnuDeleteSpecies";
            this.mnuDeleteSpecies.Text = "Delete species";
            this.mnuDeleteSpecies.Click += new System.EventHandler(this.mnuDeleteSpecies_Click);
            // 
            // mnuCustomViews
            // 
            this.mnuCustomViews.Name = "mnuCustomViews";
            this.mnuCustomViews.Text = "Custom views";
            this.mnuCustomViews.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuCustomViews_DropDownItemClicked);
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.lblSpecies);
            this.pTop.Controls.Add(this.cbSpecies);
            this.pTop.Controls.Add(this.lblFrom);
            this.pTop.Controls.Add(this.dtpFrom);
            this.pTop.Controls.Add(this.lblUntil);
            this.pTop.Controls.Add(this.dtpUntil);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 24);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(800, 34);
            this.pTop.TabIndex = 1;
            // 
            // lblSpecies
            // 
            this.lblSpecies.AutoSize = true;
            this.lblSpecies.Location = new System.Drawing.Point(8, 10);
            this.lblSpecies.Name = "lblSpecies";
            this.lblSpecies.Size = new System.Drawing.Size(55, 21);
            this.lblSpecies.Text = "Species:";
            // 
            // cbSpecies
            // 
            this.cbSpecies.Location = new System.Drawing.Point(69, 6);
            this.cbSpecies.Name = "cbSpecies";
            this.cbSpecies.Size = new System.Drawing.Size(90, 21);
            this.cbSpecies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpecies.Items.AddRange(new object[] {
            "Black",
            "White"});
            this.cbSpecies.SelectedIndexChanged += new System.EventHandler(this.cbSpecies_SelectedIndexChanged);
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(165, 10);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(105, 21);
            this.lblFrom.Text = "Sightings from:";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Location = new System.Drawing.Point(276, 6);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(110, 21);
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // lblUntil
            // 
            this.lblUntil.AutoSize = true;
            this.lblUntil.Location = new System.Drawing.Point(392, 10);
            this.lblUntil.Name = "lblUntil";
            this.lblUntil.Size = new System.Drawing.Size(40, 21);
            this.lblUntil.Text = "until:";
            // 
            // dtpUntil
            // 
            this.dtpUntil.Location = new System.Drawing.Point(438, 6);
            this.dtpUntil.Name = "dtpUntil";
            this.dtpUntil.Size = new System.Drawing.Size(110, 21);
            this.dtpUntil.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // dgvRhinos
            // 
            this.dgvRhinos.AllowUserToAddRows = false;
            this.dgvRhinos.AllowUserToDeleteRows = false;
            this.dgvRhinos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRhinos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRhinos.Location = new System.Drawing.Point(0, 58);
            this.dgvRhinos.MultiSelect = false;
            this.dgvRhinos.Name = "dgvRhinos";
            this.dgvRhinos.ReadOnly = true;
            this.dgvRhinos.RowHeadersVisible = false;
            this.dgvRhinos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRhinos.Size = new System.Drawing.Size(800, 542);
            this.dgvRhinos.TabIndex = 2;
            this.dgvRhinos.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRhinos_CellDoubleClick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.dgvRhinos);
            this.Controls.Add(this.pTop);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "Rhino Database";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRhinos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Label lblSpecies;
        private System.Windows.Forms.ComboBox cbSpecies;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label lblUntil;
        private System.Windows.Forms.DateTimePicker dtpUntil;
        private System.Windows.Forms.DataGridView dgvRhinos;
        private System.Windows.Forms.ToolStripMenuItem mnuRhinos;
        private System.Windows.Forms.ToolStripMenuItem mnuAddRhino;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenRhino;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteRhino;
        private System.Windows.Forms.ToolStripMenuItem mnuSightings;
        private System.Windows.Forms.ToolStripMenuItem mnuAddSightings;
        private System.Windows.Forms.ToolStripMenuItem mnuImportText;
        private System.Windows.Forms.ToolStripMenuItem mnuImportRaw;
        private System.Windows.Forms.ToolStripMenuItem mnuImportER;
        private System.Windows.Forms.ToolStripMenuItem mnuExportSightings;
        private System.Windows.Forms.ToolStripMenuItem mnuMapSightings;
        private System.Windows.Forms.ToolStripMenuItem mnuNotchSearch;
        private System.Windows.Forms.ToolStripMenuItem mnuEvents;
        private System.Windows.Forms.ToolStripMenuItem mnuReports;
        private System.Windows.Forms.ToolStripMenuItem mnuStatusReports;
        private System.Windows.Forms.ToolStripMenuItem mnuBulkReport;
        private System.Windows.Forms.ToolStripMenuItem mnuKey;
        private System.Windows.Forms.ToolStripMenuItem mnuOutOfSection;
        private System.Windows.Forms.ToolStripMenuItem mnuAdmin;
        private System.Windows.Forms.ToolStripMenuItem mnuERSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuSections;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteSpecies;
        private System.Windows.Forms.ToolStripMenuItem mnuCustomViews;
    }
}
