/*
 * Shows the rhinos of one species in the current reserve and opens the program's other screens and
 * jobs from its menu. On load it opens the database, checks its version, loads plugins, settles
 * the log-in state and then selects a species. Selecting a species stores it in
 * GlobalVars.Current.rhinotype and fills the grid, and every later handler reads it back through
 * the species property, so they all act on the species shown. Handlers that change records refresh
 * the grid with listrhinos afterwards. The From and Until pickers bound the EarthRanger import and
 * the out-of-section report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RhinoDatabase;

namespace MelleNo
{
    /// <summary>
    /// The main window: the reserve's rhinos of the chosen species, and the menu from which the
    /// other screens and jobs are opened.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set in frmMain_Load, before any menu or grid event can use it; every handler goes
        /// through this one connection.
        /// </summary>
        private cDatabase data;

        public frmMain()
        {
            InitializeComponent();
            // The bulk report's sighting periods, in the order cPDFPrinter numbers them.
            foreach (string period in new[] { "1 month", "2 months", "3 months", "4 months", "6 months", "12 months" })
                mnuBulkReport.DropDownItems.Add(period);
        }

        /// <summary>
        /// Reads the shared global rather than cbSpecies, so it follows the combo only once
        /// cbSpecies_SelectedIndexChanged has stored the choice.
        /// </summary>
        private string species
        {
            get { return GlobalVars.Current.rhinotype; }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The database opens first because the password check, the custom view list and the
            // rhino list all read from it.
            data = new cDatabase(GlobalVars.Current.databaselocation);
            data.checkversion();
            // Plugins are looked for under the current working directory, which need not be the
            // program's own folder.
            PluginLoader.LoadPlugins(Directory.GetCurrentDirectory() + "\\plugins");
            // The user logs in before editing when the reserve has a stored password.
            if (string.IsNullOrEmpty(frmPassword.storedhash(data)))
                GlobalVars.Current.loggedin = true;
            else
                new frmPassword(false).ShowDialog(this);
            // Without a log-in nothing that changes records can be chosen, as in frmRhino.
            foreach (ToolStripItem item in new ToolStripItem[] { mnuAddRhino, mnuDeleteRhino, mnuAddSightings, mnuImportText, mnuImportRaw,
                mnuImportER, mnuSections, mnuDeleteSpecies })
                item.Enabled = GlobalVars.Current.loggedin;
            // Each custom view's name becomes a menu entry whose text
            // mnuCustomViews_DropDownItemClicked later uses as the table to read and save.
            foreach (DataRow view in data.listCustomViews().Rows)
                mnuCustomViews.DropDownItems.Add(view["TABLE_NAME"].ToString());
            // Selecting the species lists its rhinos.
            cbSpecies.SelectedIndex = Math.Max(0, cbSpecies.Items.IndexOf(species));
        }

        /// <summary>
        /// Fires when frmMain_Load sets the index and on every later choice; a stored species not
        /// in the list gives IndexOf -1, which Math.Max raises to 0, so "Black" is chosen.
        /// </summary>
        private void cbSpecies_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's text becomes the shared species read by the species property and by the
            // screens opened from here.
            GlobalVars.Current.rhinotype = cbSpecies.Text;
            listrhinos();
        }

        private void listrhinos()
        {
            // The anonymous type names the grid's columns; openrhino, deleterhino and
            // mnuDeleteRhino_Click look cells up by "ID" and "Name", so renaming those properties
            // breaks them.
            dgvRhinos.DataSource = data.shortrhinoList(GlobalVars.Current.reserve, "all", species, true)
                .Select(r => new { r.ID, Name = r.name, Sex = r.sex, Notch = r.notchno, Section = r.sectionname, InPopulation = r.inpopulation })
                .ToList();
        }

        private void openrhino()
        {
            // An empty grid has no current row, and then nothing opens.
            if (dgvRhinos.CurrentRow != null)
                new frmRhino(Convert.ToInt32(dgvRhinos.CurrentRow.Cells["ID"].Value), species).Show();
        }

        private void dgvRhinos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, so double-clicking a column header does not
            // open a rhino.
            if (e.RowIndex >= 0)
                openrhino();
        }

        private void mnuOpenRhino_Click(object sender, EventArgs e)
        {
            openrhino();
        }

        // A new rhino goes into the reserve's first section; the newest rhino is the one added.
        private void mnuAddRhino_Click(object sender, EventArgs e)
        {
            cRhino rhino = new cRhino();
            rhino.name = "New Rhino";
            rhino.inpopulation = true;
            // FirstOrDefault gives 0 when the reserve has no section row, and the rhino is then
            // stored with section 0.
            rhino.section = data.returnDataTable("tblSection", "").AsEnumerable()
                .Where(s => Convert.ToInt32(s["ReserveID"]) == GlobalVars.Current.reserve)
                .Select(s => Convert.ToInt32(s["SectionID"])).FirstOrDefault();
            // The insert comes before listrhinos so the refreshed grid already holds the new
            // rhino.
            data.rhinoDataOperation(rhino, OP_TYPE.INSERT, false, species);
            listrhinos();
            new frmRhino((int)data.returnRhino(-1).ID, species).Show();
        }

        private void mnuDeleteRhino_Click(object sender, EventArgs e)
        {
            // The question is asked only with a row selected, which deleterhino needs because it
            // reads CurrentRow without a check.
            if (dgvRhinos.CurrentRow != null && MessageBox.Show("Delete " + dgvRhinos.CurrentRow.Cells["Name"].Value + " and its sightings?",
                "Delete rhino", MessageBoxButtons.YesNo) == DialogResult.Yes)
                deleterhino();
        }

        private void deleterhino()
        {
            // Only the ID is filled in; that is the sole value taken from the grid for the delete.
            data.rhinoDataOperation(new cRhino { ID = Convert.ToInt32(dgvRhinos.CurrentRow.Cells["ID"].Value) }, OP_TYPE.DELETE, false, species);
            listrhinos();
        }

        private void mnuAddSightings_Click(object sender, EventArgs e)
        {
            new frmSighting(OP_TYPE.INSERT, species).Show();
        }

        private string openfile(string filter)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = filter;
            // Returns null on cancel, and each caller tests for null before importing.
            return ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : null;
        }

        private void mnuImportText_Click(object sender, EventArgs e)
        {
            string file = openfile("Tab-delimited files|*.txt;*.tab;*.tsv|All files|*.*");
            if (file != null)
                new frmSighting(data.sightingsfromtext(file), "Import from tab-delimited file", species).Show();
        }

        private void mnuImportRaw_Click(object sender, EventArgs e)
        {
            string file = openfile("Data files|*.csv;*.tsv;*.txt;*.xlsx;*.xls");
            if (file != null)
                new frmDataImport(new cDataReader().returnData(file)).Show();
        }

        private void mnuImportER_Click(object sender, EventArgs e)
        {
            // Only the pickers' dates are passed, with the time of day dropped from both ends.
            new frmSighting(data.sightinsfromER(dtpFrom.Value.Date, dtpUntil.Value.Date, species), "EarthRanger", species).Show();
        }

        private void mnuExportSightings_Click(object sender, EventArgs e)
        {
            new frmSightingsExport().Show();
        }

        private void mnuMapSightings_Click(object sender, EventArgs e)
        {
            new frmMapNew(data.getsightings(species), species + " rhino sightings").Show();
        }

        private void mnuNotchSearch_Click(object sender, EventArgs e)
        {
            new frmSearchNotches(species).Show();
        }

        private void mnuEvents_Click(object sender, EventArgs e)
        {
            new frmEvents(species).Show();
        }

        private void mnuStatusReports_Click(object sender, EventArgs e)
        {
            new frmReport(species).Show();
        }

        private void mnuBulkReport_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked entry's position picks the period, e.g. "1 month" is 0 and "12 months"
            // is 5, so the list in the constructor must keep that order.
            new cPDFPrinter(data.getbulkreportrhinos(GlobalVars.Current.reserve, species), GlobalVars.Current.reservename,
                data.getrhinoIDs(GlobalVars.Current.reserve, species), species, mnuBulkReport.DropDownItems.IndexOf(e.ClickedItem));
        }

        // The key shows the rhinos of the reserve's population.
        private void mnuKey_Click(object sender, EventArgs e)
        {
            DataView rhinos = data.returnDataTable("qryRhinosInReserve", "").DefaultView;
            // Single quotes in the species are doubled so the name cannot end the RowFilter's
            // string literal early.
            rhinos.RowFilter = "ReserveID = " + GlobalVars.Current.reserve.ToString() + " AND InPopulation = True AND RhinoType = '" + species.Replace("'", "''") + "'";
            new cPDFPrinter(rhinos.ToTable(), GlobalVars.Current.reservename, species);
        }

        // Every sighting of the species' rhinos in the chosen dates, each with its rhinos' sections.
        private void mnuOutOfSection_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PDF file|*.pdf";
            if (sfd.ShowDialog() == DialogResult.OK)
                outofsection(sfd.FileName);
        }

        private void outofsection(string file)
        {
            DataTable rhinoIDs = data.getrhinoIDs(GlobalVars.Current.reserve, species);
            // A sighting shared by several of the rhinos is returned once per rhino; grouping by
            // id keeps just the first copy, and both date bounds are inclusive.
            List<cSighting> sightings = rhinoIDs.AsEnumerable()
                .SelectMany(r => data.returnRhinoSightings(r.Field<int>("RhinoID")))
                .Where(s => s.date >= dtpFrom.Value.Date && s.date <= dtpUntil.Value.Date)
                .GroupBy(s => s.id).Select(g => g.First()).ToList();
            new cPDFPrinter(sightings, "Out of section sightings", rhinoIDs, species, file);
        }

        private void mnuERSettings_Click(object sender, EventArgs e)
        {
            // The settings screen receives the species in lower case, e.g. "black".
            new frmERSettingsNew(species.ToLower()).Show();
        }

        private void mnuSections_Click(object sender, EventArgs e)
        {
            new frmSections().Show();
        }

        private void mnuDeleteSpecies_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete every " + species + " rhino and its records?", "Delete species", MessageBoxButtons.YesNo) == DialogResult.Yes)
                deletespecies();
        }

        private void deletespecies()
        {
            // The grid is refreshed afterwards, so it then lists no rhinos of the deleted species.
            data.deleteRhinoSpecies(species);
            listrhinos();
        }

        private void mnuCustomViews_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Tab-delimited file|*.txt|CSV file|*.csv";
            // The view's name is offered as the file name.
            sfd.FileName = e.ClickedItem.Text;
            if (sfd.ShowDialog() == DialogResult.OK)
                saveview(e.ClickedItem.Text, sfd.FileName);
        }

        // The file's extension chooses the format: .csv for CSV, anything else tab-delimited.
        private void saveview(string view, string file)
        {
            DataTable table = data.returnDataTable(view, "");
            // ToLower makes ".CSV" choose the CSV writer too.
            if (Path.GetExtension(file).ToLower() == ".csv")
                CSVWriter.ExportDataTableToCsv(table, file);
            else
                data.dataTableToTab(file, table);
        }
    }
}
