using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MelleNo;
namespace RhinoDatabase
{
    public partial class frmDataImport : Form
    {
        DataTable importedSightings;
        bool _allCorrect;
       


        public frmDataImport()
        {
            InitializeComponent();
            frmSighting.rowheaderclicks(dgvImport, dgvImport_CellMouseClick);
        }

        /// <summary>
        /// Changes the caller's table in place: it adds any missing required columns, drops every
        /// other column and adds a Valid column, so the caller's DataTable ends up in this shape.
        /// </summary>
        public frmDataImport(DataTable sightingsToImport):this()
        {
            this.importedSightings = sightingsToImport;

            //get columns we need
            List<string> reqcolumns = new List<string>(new[] { "SightingID","SightingDate","Latitude","Longitude","LocationName","Source","Comment","RhinoName","Sex","Age","ConditionScore"});

            List<string> missingcols = new List<string>();
            List<string> availablecols = new List<string>();


            DataColumnCollection columns = importedSightings.Columns;
            foreach(DataColumn column in columns)
            {
                availablecols.Add(column.ColumnName);
            }
            foreach (string column in reqcolumns)
            {
                if (!columns.Contains(column))
                {
                    missingcols.Add(column);
                    // The missing column is added as an empty string column before the dialog
                    // opens, so the mapping copy below has a target cell in every row.
                    importedSightings.Columns.Add(column, typeof(string));
                }
            }
            
            //get missing columns from ui box -> allow user to drag and drop as column mapping 
            if (missingcols.Count > 0)
            {
               frmColumnMapping frmColumnMapping = new frmColumnMapping(reqcolumns, missingcols, availablecols);
                frmColumnMapping.Enabled = true;
               if(frmColumnMapping.ShowDialog() == DialogResult.OK)
                {
                    _allCorrect = true;
                    //update the datatable as a whole from the mapping
                    List<Tuple<string, string>> mappedcols = frmColumnMapping.getMapping();
                    foreach(DataRow row in importedSightings.Rows)
                    {
                        foreach(Tuple<string,string> map in mappedcols)
                        {
                            // "BLANK" means no source was chosen, so the required column stays
                            // empty and those rows fail validation if the column is required.
                            if(map.Item2 != "BLANK")
                            {
                                // Copies the value from the chosen source column. Most source
                                // columns are removed below, so this copy must happen first.
                                row[map.Item1] = row[map.Item2];
                            }
                        }
                    }

                }
                else
                {
                    _allCorrect = false;
                }
            }
            
            //add a valid field
            importedSightings.Columns.Add("Valid",typeof(Boolean));
            // Valid is added to the kept list so the removal loop keeps it and the reorder places
            // it last.
            reqcolumns.Add("Valid");
            foreach(DataRow row in importedSightings.Rows)
            {

                row["Valid"] = true;
            }

            //remove extra columns
            for(int i = importedSightings.Columns.Count - 1; i >= 0; i--)
            {

                // The loop runs from the end because RemoveAt shifts the indexes of every later
                // column.
                DataColumn column = importedSightings.Columns[i];
                if (!reqcolumns.Contains(column.ColumnName))
                {    
                    importedSightings.Columns.RemoveAt(i);
                }
            }


            // reorder the columns to match the original
            for (int i = 0; i < reqcolumns.Count; i++)
            {
                string reqcol = reqcolumns[i];
                if (importedSightings.Columns.Contains(reqcol))
                    importedSightings.Columns[reqcol].SetOrdinal(i);
            }

            //Set the DataGridView

            BindingSource bindingSource = new BindingSource();
            bindingSource.DataSource = importedSightings;
            this.dgvImport.DataSource = bindingSource;

            // validate the data
            validateData();
            //sets the view to all - this will call the dataview rowfilter
            rbAll.Checked = true;
            //hide the valid column in the datagrid view
            foreach(DataGridViewColumn c in dgvImport.Columns)
            {
                // Grid columns exist only after the DataSource is set. The column is hidden but
                // still usable in the "Valid = false" filter.
                if(c.Name == "Valid")
                {
                    c.Visible = false;
                }
            }
            
            
            if(!_allCorrect)
            {
                this.Hide();
            }

        }

        /// <summary>
        /// Marks each row's Valid flag and refreshes the invalid count. Returns false if any row
        /// lacks a SightingID, a parsable SightingDate or a RhinoName.
        /// </summary>
        private bool validateData()
        {
            //date patterns
            string[] patterns = { "yyyy-MM-dd", "dd/MM/yyyy"};
            CultureInfo provider = CultureInfo.InvariantCulture;

            DateTime sightingDate;
            bool isvalid = true;

            foreach (DataRow row in importedSightings.Rows)
            {
                // Reading a field of a deleted row throws, so deleted rows are skipped.
                if (row.RowState != DataRowState.Deleted)
                {
                    // we only validate the fields required for the sightings table
                    bool rowvalid = true;
                    //sightingID
                    if ((row["SightingID"] == DBNull.Value || row["SightingID"] == "") || row["SightingID"] == null)
                    {
                        isvalid = false;
                        rowvalid = false;

                    }
                    //sightingdate - required
                    if (!DateTime.TryParseExact(row["SightingDate"].ToString(), patterns, provider, DateTimeStyles.None,out sightingDate)){
                        isvalid = false;
                        rowvalid = false;
                    }

                    // we will not test if this is an accurate date in the context of the system as we should be allowing users to enter older data 


                    double lat;
                    double lon;
                    try
                    {              
                        double.TryParse(row["Latitude"].ToString(), out lat);
                    }
                    catch (Exception)
                    {
                        isvalid = false;
                        rowvalid = false;
                    }

                    try
                    {
                        double.TryParse(row["Longitude"].ToString(),out lon);
                    }
                    catch (Exception)
                    {
                        isvalid = false;
                        rowvalid = false;
                    }
                    // rhinoname is required
                    if ((row["RhinoName"] == DBNull.Value || row["RhinoName"] == "") || row["RhinoName"] == null)
                    {
                        isvalid = false;
                        rowvalid = false;
                    }
                    //set row to invalid
                    row["Valid"] = rowvalid;
                }
            }
            //update the total of invalid sightings when validation is done
            int invalidCount = importedSightings.AsEnumerable().Count(row => row.Field<bool>("Valid") == false);
            lblTotal.Text = "No of invalid sightings: " + invalidCount; 
            return isvalid;
        }

        private void rbAll_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAll.Checked)
            {

                DataView dv = importedSightings.DefaultView;
                dv.RowFilter = "";
                
            }
        }

        private void rbInvalid_CheckedChanged(object sender, EventArgs e)
        {
            if (rbInvalid.Checked)
            {
                DataView dv = importedSightings.DefaultView;
                dv.RowFilter = "Valid = false";
                
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            //re-validate the data as the user may have changed it
           
            bool isvalid = validateData();
            if (isvalid)
            {
                //updates the records with the changes
                importedSightings.AcceptChanges();
                cDatabase conn = new cDatabase(GlobalVars.Current.databaselocation);
               List<cSighting> sightingstoimport = conn.sightingsfromDataTable(importedSightings);
                frmSighting frmSightings = new frmSighting(sightingstoimport,"Import from raw data",GlobalVars.Current.rhinotype);
                frmSightings.Show();
                this.Close();
                
                

            }
            else
            {
                //show the user the invalid data
                rbInvalid.Checked = true;
                
            }
        }

        //allow them to delete a row from the datatable with right click
        private void dgvImport_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Column index -1 is the row header, so only a right-click on a row header opens the
            // menu.
            if (e.RowIndex >= 0 && e.ColumnIndex == -1 && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                dgvImport = sender as DataGridView;
                dgvImport.Rows[e.RowIndex].Selected = true;
                // e.X and e.Y are relative to the clicked cell, so the header rectangle's corner
                // is added to place the menu in grid coordinates.
                Rectangle rect = dgvImport.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                cmDelete.Show(sender as Control, rect.Left + e.X, rect.Top + e.Y);
            }
        }

        private void deleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The row's DataRow is marked deleted (Mono's grid removes only its own row).
                // AcceptChanges drops it from the table so it is neither counted nor imported.
                ((DataRowView)dgvImport.SelectedRows[0].DataBoundItem).Row.Delete();
                importedSightings.AcceptChanges();
                validateData();
            } catch
            {
                
            }

        }

        private void dgvImport_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Revalidated once the grid has ended the edit: a corrected row leaves the invalid
            // view, which the grid cannot take while it is still ending the edit in that row.
            BeginInvoke((Action)(() => validateData()));
            
        }
    }
}
