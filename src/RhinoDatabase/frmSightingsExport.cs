/*
 * Lets the user pick rhinos and a date range, query their sightings into a grid, and export that
 * grid to Excel, shapefile or KML. Checked rhino IDs are kept in globallyCheckedValues, updated by
 * the ItemCheck handler, so checks survive when the name filter rebuilds the list. Get Data turns
 * that set and the date controls into a WHERE clause and stores the trimmed result in
 * currentSightings. Export reads only currentSightings, and its button is enabled only after a
 * query returns rows, so Get Data must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RhinoDatabase
{
    public partial class frmSightingsExport : Form
    {
        /// <summary>
        /// Built in the constructor before setupRhinos, which needs it to load the rhino list.
        /// </summary>
        private MelleNo.cDatabase data;
        /// <summary>
        /// Result of the last query, with some columns dropped and the coordinate columns renamed;
        /// the grid binds to it and every export format reads it.
        /// </summary>
        private DataTable currentSightings;
        /// <summary>
        /// RhinoIDs the user has checked, including rhinos currently hidden by the name filter; a
        /// set, so adding an ID twice has no effect.
        /// </summary>
        private HashSet<int> globallyCheckedValues = new HashSet<int>();
        /// <summary>
        /// Master copy of all named rhinos; the filter always rebuilds the visible list from this,
        /// never from the current list contents.
        /// </summary>
        private List<MyListBoxItem> allRhinoslist; // Backup of all items

        public frmSightingsExport()
        {
            InitializeComponent();

            // Get today’s date
            DateTime today = DateTime.Today;

            // First day of current month
            DateTime firstOfCurrentMonth = new DateTime(today.Year, today.Month, 1);

            // Last month calculations
            DateTime firstOfLastMonth = firstOfCurrentMonth.AddMonths(-1);
            // The day before the first of this month is the last day of last month whatever its
            // length; if today is in March, the default range is 1 to 28 or 29 February.
            DateTime lastDayOfLastMonth = firstOfCurrentMonth.AddDays(-1);

            // Set defaults
            dtpFrom.Value = firstOfLastMonth;
            dtpUntil.Value = lastDayOfLastMonth;

            data = new MelleNo.cDatabase(MelleNo.GlobalVars.Current.databaselocation);
            setupRhinos();
            cbQuickSelect.Items.AddRange(new string[] {
                "Last 30 Days",
                "Last 90 Days",
                "Last Year",
                "Last Complete Month",
                "Last Complete 3 Months",
                "Last Complete Year",
                "Last Complete 3 Years"
            });
        }

        /// <summary>
        /// Loads rhinos for the current reserve and type, skipping rows with an empty name, and
        /// fills both the master list and the visible list.
        /// </summary>
        private void setupRhinos()
        {
            var allrhinos = data.getrhinoIDs(MelleNo.GlobalVars.Current.reserve, MelleNo.GlobalVars.Current.rhinotype);
            clbRhinos.DisplayMember = "Text";  // Which property to show
            clbRhinos.ValueMember = "Value";   // Hidden value to retrieve (e.g., ID)
            allRhinoslist = new List<MyListBoxItem>();
            foreach (DataRow row in allrhinos.Rows)
            {
                if (row["RhinoName"].ToString() != "")
                {
                    MyListBoxItem item = new MyListBoxItem();
                    item.Text = row["RhinoName"].ToString();
                    item.Value = Convert.ToInt32(row["RhinoID"]);
                    allRhinoslist.Add(item);
                }
            }
            clbRhinos.Items.AddRange(allRhinoslist.ToArray());
        }

        /// <summary>
        /// Builds and runs the sightings query from the checked rhinos and the date controls, then
        /// rebinds the grid and the row count.
        /// </summary>
        private void btnGetData_Click(object sender, EventArgs e)
        {
            string selectedIDs = "";

            // IDs are joined with a trailing comma that is trimmed later; the set {3, 7} becomes
            // "3,7," and then "IN (3,7)". They are integers, so no quoting is needed.
            foreach (var item in globallyCheckedValues)
            {
                selectedIDs += item + ",";
            }
            // With nothing checked, the grid is bound to an empty table, so Export ends up
            // disabled and the count reads zero before the prompt.
            if (selectedIDs == "")
            {
                currentSightings = new DataTable();
                BindingSource bind = new BindingSource();
                bind.DataSource = currentSightings;
                dgvSightings.DataSource = bind;
                if (currentSightings.Rows.Count > 0)
                {
                    btnExport.Enabled = true;
                }
                else
                {
                    btnExport.Enabled = false;
                }
                lblTotal.Text = "Total Data Rows: 0";
                MessageBox.Show("Please select at least one rhino to display sighting data for");
                return;
            }
            // Single quotes are doubled so the type can sit inside a quoted SQL literal; a null
            // type becomes an empty string.
            string rhinoType = (Convert.ToString(MelleNo.GlobalVars.Current.rhinotype) ?? "").Replace("'", "''");
            string filter = "";
            if(cbAllDates.Checked)
            {
                filter = "WHERE RhinoID IN (" + selectedIDs.TrimEnd(',') + ") AND RhinoType = '" + rhinoType + "'";
            }
            else
            {
                // Dates go in as date-only literals between # signs, and both bounds are inclusive
                // through >= and <=.
                filter = "WHERE RhinoID IN (" + selectedIDs.TrimEnd(',') + ") AND SightingDate >= #" + dtpFrom.Value.ToString("yyyy-MM-dd") + "# AND SightingDate <= #" + dtpUntil.Value.ToString("yyyy-MM-dd") + "# AND RhinoType = '" + rhinoType + "'";
            }
            currentSightings = data.returnDataTable("qryRhinoSightingAll", filter);
            // Dropping columns here removes them from both the grid and every export.
            if (currentSightings.Columns.Contains("RhinoID"))
            {
                currentSightings.Columns.Remove("RhinoID");
            }
            if (currentSightings.Columns.Contains("Edited"))
            {
                currentSightings.Columns.Remove("Edited");
            }
            if (currentSightings.Columns.Contains("RhinoType"))
            {
                currentSightings.Columns.Remove("RhinoType");
            }
            // The query result must contain SightingDDS and SightingDDE; the shapefile and KML
            // exports look the coordinates up by the new Latitude and Longitude names.
            currentSightings.Columns["SightingDDS"].ColumnName = "Latitude";
            currentSightings.Columns["SightingDDE"].ColumnName = "Longitude";
            
            BindingSource bs = new BindingSource();
            bs.DataSource = currentSightings;
            dgvSightings.DataSource = bs;

            // Export stays off when a query returns nothing, so an empty file can't be written.
            if(currentSightings.Rows.Count > 0)
            {
                btnExport.Enabled = true;
            }
            else
            {
                btnExport.Enabled = false;
            }
            lblTotal.Text = "Total Data Rows: " + currentSightings.Rows.Count.ToString();
        }

        /// <summary>
        /// SetItemChecked raises ItemCheck, so the set is updated too; only rhinos visible under
        /// the current filter get checked.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbRhinos.Items.Count; i++)
            {
                clbRhinos.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Unchecks the visible items, then clears the set so rhinos hidden by the filter are
        /// deselected as well.
        /// </summary>
        private void btnNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbRhinos.Items.Count; i++)
            {
                clbRhinos.SetItemChecked(i, false);
            }
            globallyCheckedValues.Clear();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The offered formats are Excel, shapefile and KML, with xlsx added when the user
            // types no extension.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = "Excel Workbook (*.xlsx)|*.xlsx|ESRI Shapefile (*.shp)|*.shp|KML File (*.kml)|*.kml",
                DefaultExt = "xlsx", // Default extension
                AddExtension = true
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // This is the full selected path
                string savePath = saveFileDialog.FileName;

                // Get the chosen format based on the selected extension
                string ext = Path.GetExtension(savePath).ToLower();

                // The format comes from the extension of the chosen path, compared in lower case,
                // not from the selected filter entry.
                switch (ext)
                {
                    case ".xlsx":
                        try
                        {
                            exportToExcel(savePath);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        break;
                    case ".shp":
                        try
                        {
                            // The projection file is written beside the shapefile only after the
                            // shapefile call returns. ArgumentException messages are shown as they
                            // are; any other failure shows a message about the file being open.
                            ShapeFileExporter.ExportDataTableToShapefile(currentSightings, savePath, "Longitude", "Latitude");
                            ShapeFileExporter.WriteProjectionFile(savePath);
                        }
                        catch (ArgumentException ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        catch(Exception)
                        {
                            MessageBox.Show("Unable to write to shapefile. Make sure its not already open in a GIS applicaton");
                        }
                        break;
                    case ".kml":
                        try
                        {
                            // RhinoName and SightingDate are passed as the names of columns that
                            // must exist in currentSightings.
                            KMLWriter.ExportDataTableToKml(currentSightings, savePath, "Longitude", "Latitude", "RhinoName", "SightingDate", false);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Unable to write to kml file. Make sure its not already open");
                        }
                        break;
                    default:
                        MessageBox.Show("Unsupported file type.");
                        break;
                }
            }
        }
        /// <summary>
        /// ToString returns Text, which is the string the CheckedListBox shows for each item.
        /// </summary>
        public class MyListBoxItem
        {
            public string Text { get; set; }
            public int Value { get; set; }

            // This defines how the item looks in ListBox
            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Rebuilds the visible list from the master copy using a case-insensitive substring match;
        /// empty text shows every rhino. Clearing the items does not raise ItemCheck, so hidden
        /// rhinos stay in the set, and checks are reapplied from it.
        /// </summary>
        private void txtRhinoFilter_TextChanged(object sender, EventArgs e)
        {
            string filter = txtRhinoFilter.Text.ToLower();

            var filteredItems = allRhinoslist
                .Where(item => item.Text.ToLower().Contains(filter))
                .ToArray();

            // Suppresses repainting while the list is cleared and refilled.
            clbRhinos.BeginUpdate();
            clbRhinos.Items.Clear();
            foreach (var item in filteredItems)
            {
                int index = clbRhinos.Items.Add(item);
                if (globallyCheckedValues.Contains(item.Value))
                    clbRhinos.SetItemChecked(index, true);
            }
            clbRhinos.EndUpdate();
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue, not the item's current
        /// state, tells whether to add or remove the ID.
        /// </summary>
        private void clbRhinos_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (clbRhinos.Items[e.Index] is MyListBoxItem item)
            {
                if (e.NewValue == CheckState.Checked)
                    globallyCheckedValues.Add(item.Value);
                else
                    globallyCheckedValues.Remove(item.Value);
            }
        }
        /// <summary>
        /// ClosedXML writes the whole table as a sheet named RhinoSightings; the using block
        /// disposes the workbook after saving.
        /// </summary>
        private void exportToExcel(String filename)
        {
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                wb.Worksheets.Add(currentSightings, "RhinoSightings");
                wb.SaveAs(filename);
            }
        }

        /// <summary>
        /// Sets the date pickers to a preset range and unchecks All Dates so the range applies; no
        /// query runs until Get Data is pressed.
        /// </summary>
        private void cbQuickSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            var today = DateTime.Today;
            DateTime from, until;

            switch (cbQuickSelect.SelectedItem as string)
            {
                case "Last 30 Days":
                    from = today.AddDays(-30);
                    until = today;
                    break;

                case "Last 90 Days":
                    from = today.AddDays(-90);
                    until = today;
                    break;

                case "Last Year":
                    // A fixed 365 days, not a calendar year.
                    from = today.AddDays(-365);
                    until = today;
                    break;

                case "Last Complete Month":
                    DateTime firstOfCurrentMonth = new DateTime(today.Year, today.Month, 1);
                    until = firstOfCurrentMonth.AddDays(-1);
                    from = new DateTime(until.Year, until.Month, 1);
                    break;

                case "Last Complete 3 Months":
                    DateTime firstOfCurrentMonth3 = new DateTime(today.Year, today.Month, 1);
                    DateTime lastDayOfLastMonth = firstOfCurrentMonth3.AddDays(-1);
                    // If today is in May, the last day of last month is 30 April, the first of
                    // April minus two months is 1 February, so the range is 1 February to 30
                    // April.
                    DateTime firstOfThreeMonthsAgo = new DateTime(lastDayOfLastMonth.Year, lastDayOfLastMonth.Month, 1).AddMonths(-2);
                    from = firstOfThreeMonthsAgo;
                    until = lastDayOfLastMonth;
                    break;

                case "Last Complete Year":
                    from = new DateTime(today.Year - 1, 1, 1);
                    until = new DateTime(today.Year - 1, 12, 31);
                    break;

                case "Last Complete 3 Years":
                    // In year Y this spans 1 January of Y-3 to 31 December of Y-1, three full
                    // calendar years.
                    from = new DateTime(today.Year - 3, 1, 1);
                    until = new DateTime(today.Year - 1, 12, 31);
                    break;
                default:
                    // A null or unknown selection leaves the dates and the All Dates box
                    // unchanged.
                    return;
            }

            cbAllDates.Checked = false;
            dtpFrom.Value = from;
            dtpUntil.Value = until;
        }
    }
}
