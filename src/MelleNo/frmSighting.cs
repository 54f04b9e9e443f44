using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Windows.Forms;
using System.IO;
using ArcViewShapeFileDLL;
using System.Data;

namespace MelleNo
{
    public partial class frmSighting : Form
    {

        #region Variables
        private cSighting formsighting;
        private cDatabase data;
        private OP_TYPE formop;
        private List<cSighting> sightinglist;
        /// <summary>
        /// Stored sightings removed in this form. They are handed to updateSightings so they are
        /// deleted on save.
        /// </summary>
        private List<cSighting> deletesightinglist;
        private BindingSource bs = new BindingSource();
        private DataTable rhinoIDs;
        /// <summary>
        /// One entry per sighting with errors, in the same order as lbValidation.Items.
        /// </summary>
        private List<cError> errors;
        private List<Point> points;
        private ShapeFiles myshape;
        private PolyGon myReserve; 
        private List<PolyGon> polygons;
        private frmRhino passedform;
        private string rhinotype;
        private bool formpassed = false;
        private string source = "";
        private bool refreshinglist = false;
        private bool newrhinopending = false;
        #endregion


        #region formLoad
        /// <summary>
        /// This is the code that creates a new form if importing new sightings.
        /// </summary>
        public frmSighting(List<cSighting> importsightings, string importsource, string rhinospecies) : this(OP_TYPE.IMPORT, rhinospecies)
        {

            // The chained constructor has already added one blank sighting. This list replaces it,
            // and the Load event then binds lbSightings to the imported list.
            sightinglist = importsightings;
            lblSource.Text = "SOURCE: " + importsource;
            source = importsource;
            btnValidate.Visible = true;
        }

        /// <summary>
        /// This is the code that creates a new form if inserting new sightings.
        /// </summary>
        /// <param name="op"></param>
        public frmSighting(OP_TYPE op, string rhinospecies)
        {

            InitializeComponent();
            rowheaderclicks(dg1, dg1_CellMouseClick);
            // The Delete key on a selected rhino row removes it as the row menu does (Mono's grid
            // would remove it without UserDeletingRow and leave its new row broken).
            dg1.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete && dg1.SelectedRows.Count > 0 && !dg1.SelectedRows[0].IsNewRow) { deleteItem_Click(s, e); e.Handled = true; } };

            //establish the rhinotype based on the form type
            rhinotype = rhinospecies;

            //Set the op type
            bs = new BindingSource();
            formop = op;

            //Setup the text for the from based on whether it is an update or new sighing entry
            if (op == OP_TYPE.INSERT)
            {
                lblMain.Text = "Add New " + rhinospecies + " Rhino Sightings";
                btnExport.Visible = false;
            }
                

            if (op == OP_TYPE.UPDATE)
            {
                lblMain.Text = "Edit " + rhinospecies + " Rhino Sighting";
                pButtons.Visible = false;
                btnExport.Visible = false;
            }

            //Setup the form based on whether it is an import form or not
            if (op == OP_TYPE.IMPORT)
            {
                lblMain.Text = "Import " + rhinospecies + " Rhino Sightings";
                lblSource.Visible = true;
                btnUpdate.Text = "Import Sightings";
                btnExport.Visible = true;
                btnPDFOutput.Visible = true;
            }


            //Initialize the list variables
            sightinglist = new List<cSighting>();
            deletesightinglist = new List<cSighting>();
            
            data = new cDatabase(GlobalVars.Current.databaselocation);

            // rhinoIDs must be loaded before Load runs, because setupdatagrid binds the Rhino
            // combo column to it.
            getrhinoids();
            newSighting();

        }

        /// <summary>
        /// This is the code that creates a new form if inserting new sightings.
        /// </summary>
        /// <param name="op"></param>
        public frmSighting(OP_TYPE op, string rhinospecies, frmRhino parentform) : this(OP_TYPE.INSERT, rhinospecies) 
        {
            passedform = parentform;
            formpassed = true;
        }

        /// <summary>
        /// This is the code that creates a new form if updating
        /// </summary>
        /// <param name="sighting"></param>
        public frmSighting(short sighting, string rhinospecies) : this(OP_TYPE.UPDATE, rhinospecies)
        {
            // This replaces the blank sighting that the chained constructor added with the stored
            // sighting being edited.
            sightinglist = data.returnSightings(sighting);
        }

        public frmSighting(short sighting, frmRhino parentform, string rhinospecies) : this(OP_TYPE.UPDATE, rhinospecies)
        {
            sightinglist = data.returnSightings(sighting);
            passedform = parentform;
            formpassed = true;
        }

        private void frmSighting_Load(object sender, EventArgs e)
        {
            setupdatagrid();

            lbSightings.DataSource = sightinglist;
            setupform();

            if (formop == OP_TYPE.IMPORT)
            {
                // The imported name column is shown only on imports, so unmatched names can be
                // compared with the chosen rhino.
                dg1.Columns["importColumn"].Visible = true;
                // Imported names are matched to known rhinos before the grid is first seen.
                checkimportrhinos();
            }

            // The date hint label shows the configured date format in place of the designer text.
            label8.Text = GlobalVars.Current.dateformat;

        }

        #endregion

        #region ListEvents

        private void lbSightings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mono's list box selects its item again when the list is refreshed below, which
            // raises this event again inside the refresh.
            if (refreshinglist)
                return;
            // The list is refreshed below and would otherwise scroll, so the top row is saved and
            // restored.
            int topindex = lbSightings.TopIndex;
            
            //This whites out the form in case of a previous selection for error handling
            whiteform();

            //Creates and obtains the form sighting. Grabs the current Index Value
            formsighting = (cSighting) lbSightings.SelectedItem;

            //and refreshes the bindings
            refreshbindings();

            //This is a weird way to do it, but it forces a rebind on all objects
            refreshinglist = true;
            int selected = lbSightings.SelectedIndex;
            ((CurrencyManager)lbSightings.BindingContext[sightinglist]).Refresh();
            // Mono's refresh also drops the selection.
            lbSightings.SelectedIndex = selected;
            refreshinglist = false;

            //This code repositions the listbox selected item to the top so you remain in context
            lbSightings.TopIndex = topindex;

        }

        #endregion


        #region Databinding and Validation
        /// <summary>
        /// This is the procedure to rebind the objects to match the selected sighting
        /// </summary>
        private void refreshbindings()
        {

            try
            {

                //Clear all the controls relating to sightings
                // Mono leaves a removed binding listening to its text box, so it is stopped first.
                foreach (Control box in new Control[] { txtDate, txtDDS, txtDDE, txtLocation, txtGroupSize, txtSource, txtComment })
                    foreach (Binding old in box.DataBindings) old.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                txtDate.DataBindings.Clear();
                txtDDS.DataBindings.Clear();
                txtDDE.DataBindings.Clear();
                txtLocation.DataBindings.Clear();
                txtGroupSize.DataBindings.Clear();
                txtSource.DataBindings.Clear();
                txtComment.DataBindings.Clear();

                //Add the controls to the text box and the selected sighting
                txtComment.DataBindings.Add("Text", formsighting, "comment");
                txtDDS.DataBindings.Add("Text", formsighting, "dds");
                txtDDE.DataBindings.Add("Text", formsighting, "dde");

                //Format the date appropriately: shown and read in the settings' dateformat; text
                //that is no date leaves the sighting without one, which the validation flags
                Binding date = new Binding("Text", formsighting, "date", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
                date.Format += (s, e) => e.Value = e.Value is DateTime ? ((DateTime)e.Value).ToString(GlobalVars.Current.dateformat) : e.Value;
                date.Parse += (s, e) => e.Value = DateTime.TryParseExact(Convert.ToString(e.Value), GlobalVars.Current.dateformat,
                    System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out DateTime d) ? (DateTime?)d : null;
                txtDate.DataBindings.Add(date);
                txtLocation.DataBindings.Add("Text", formsighting, "location");
                txtGroupSize.DataBindings.Add("Text", formsighting, "groupsize");
                txtSource.DataBindings.Add("Text", formsighting, "source");

                //This binds the data grid to the data set
                dg1.DataSource = formsighting.rhinosatsighting;

            }
            catch
            {


            }

        }

        /// <summary>
        /// This creates the datagrid so that the combobox can bind to a list of names
        /// while passing in the ID to the list of rhinosighting objects.
        /// </summary>
        private void setupdatagrid()
        {
            //This sets the datagrid properties
            dg1.AutoGenerateColumns = false;
            dg1.AllowUserToAddRows = true;
            dg1.MultiSelect = false;
            dg1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dg1.EditMode = DataGridViewEditMode.EditOnEnter;

            //This sets the source of the rhino names
            bs.DataSource = rhinoIDs;

            //Create the rhino column. It will look for the ID column to pass in
            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();
            col.DataSource = bs;
            col.DisplayMember = "RhinoName";
            // The cell stores the RhinoID and displays the RhinoName from rhinoIDs.
            col.ValueMember = "RhinoID";
            col.DataPropertyName = "rhinoid";
            col.HeaderText = "Rhino";
            col.Width = 150;

            
            //Create the import rhino column. This will only be visible during imports
            DataGridViewTextBoxColumn importcol = new DataGridViewTextBoxColumn();
            importcol.DataPropertyName = "importID";
            importcol.HeaderText = "Imported Rhino Name";
            importcol.Name = "importColumn";
            importcol.Width = 150;

            //This one is hidden, it is only required to determine if the rhino was present
            //in the initial checks
            DataGridViewTextBoxColumn sightingcol = new DataGridViewTextBoxColumn();
            sightingcol.DataPropertyName = "sightingid";
            sightingcol.HeaderText = "SightingID";
            sightingcol.Name = "SightingID";

            //This one is hidden, it is only required to attach the ID to the record
            DataGridViewTextBoxColumn idcol = new DataGridViewTextBoxColumn();
            idcol.DataPropertyName = "id";
            idcol.Name = "ID";
            idcol.HeaderText = "RhinoSightingID";

            //Create the sex column
            DataGridViewComboBoxColumn sex = new DataGridViewComboBoxColumn();
            // Combo values must match the stored strings exactly, otherwise the grid raises a
            // DataError for that cell.
            sex.Items.Add("Male");
            sex.Items.Add("Female");
            sex.Items.Add("Unknown");
            sex.DataPropertyName = "sex";
            sex.HeaderText = "Sex";
            sex.Width = 80;

            //Create the age column
            DataGridViewComboBoxColumn age = new DataGridViewComboBoxColumn();
            age.Items.Add("A");
            age.Items.Add("B");
            age.Items.Add("C");
            age.Items.Add("D");
            age.Items.Add("E");
            age.Items.Add("F");
            age.Items.Add("Unknown");
            age.DataPropertyName = "age";
            age.HeaderText = "Age";
            age.Width = 80;

            //Create the condition column
            DataGridViewComboBoxColumn condition = new DataGridViewComboBoxColumn();
            condition.Items.Add("1");
            condition.Items.Add("1.5");
            condition.Items.Add("2");
            condition.Items.Add("2.5");
            condition.Items.Add("3");
            condition.Items.Add("3.5");
            condition.Items.Add("4");
            condition.Items.Add("4.5");
            condition.Items.Add("5");
            condition.Items.Add("Unknown");
            condition.DataPropertyName = "conditionscore";
            condition.HeaderText = "Condition";
            condition.Width = 80;

            //Add all teh objects to the columns.
            dg1.Columns.Add(idcol);
            dg1.Columns["ID"].Visible = false;
            dg1.Columns.Add(sightingcol);
            dg1.Columns["SightingID"].Visible = false;
            dg1.Columns.Add(col);
            dg1.Columns.Add(importcol);
            dg1.Columns["importColumn"].Visible = false;
            dg1.Columns.Add(sex);
            dg1.Columns.Add(age);
            dg1.Columns.Add(condition);

        }

        /// <summary>
        /// This is an event to capture the index of the row. It seems to work better by capturing the event (AddNewRow), capturing
        /// the row, and then performaing the action.
        /// </summary>
        private void dg1_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Mono's grid binds its new row to rhinos it adds itself (often two), leaves no new row
            // below, and can then commit nothing in it. Once it is done, the sighting is given one
            // new rhino instead and the grid is bound again.
            if (dg1.Rows.Count == formsighting.rhinosatsighting.Count)
            {
                int column = dg1.CurrentCell == null ? 2 : dg1.CurrentCell.ColumnIndex;
                newrhinopending = true;
                BeginInvoke((Action)(() => newrhinorow(column)));
                return;
            }

            //This sets the ID column corresponding to the current record. It uses the index value to assist
            dg1.Rows[dg1.Rows.Count - 2].Cells[1].Value = Convert.ToInt32(formsighting.id);

        }

        /// <summary>
        /// Replaces the blank rhinos Mono's grid added for its new row with one for this sighting,
        /// binds the grid again (which ends Mono's new row, leaving an empty one below) and puts the
        /// cursor on that rhino's row.
        /// </summary>
        private void newrhinorow(int column)
        {
            if (!newrhinopending)
                return;
            newrhinopending = false;
            var rhinos = formsighting.rhinosatsighting;
            rebindrhinos(() =>
            {
                for (int i = rhinos.Count - 1; i >= 0 && rhinos[i].id == 0 && rhinos[i].rhinoid == 0 && rhinos[i].importid == null && rhinos[i].sex == null && rhinos[i].age == null && rhinos[i].conditionscore == null; i--)
                    rhinos.RemoveAt(i);
                formsighting.addrhino(new cRhinoSighting { sightingid = Convert.ToInt32(formsighting.id) });
            });
            dg1.CurrentCell = dg1.Rows[rhinos.Count - 1].Cells[column];
            dg1.BeginEdit(true);
        }

        /// <summary>
        /// Changes the sighting's rhinos with the grid unbound and binds it again: Mono's grid,
        /// bound, moves its cursor into its new row and adds rhinos for it there.
        /// </summary>
        private void rebindrhinos(Action change)
        {
            // Mono's grid may still be entering its new row: unbinding would commit it (adding
            // rhinos to rows it is removing), so the new row is left first, and Mono's own flag for
            // it, which only that commit clears, is cleared before the grid offers a new row again.
            dg1.AllowUserToAddRows = false;
            dg1.DataSource = null;
            change();
            dg1.DataSource = formsighting.rhinosatsighting;
            typeof(DataGridView).GetField("new_row_editing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(dg1, false);
            dg1.AllowUserToAddRows = true;
            // Binding puts the cursor on a row of its own, in an edit that would keep it there.
            dg1.CancelEdit();
        }

        /// <summary>
        /// The Rhino column shows the rhino's name. Mono's combo cell shows the stored RhinoID
        /// itself, so the name is looked up in rhinoIDs.
        /// </summary>
        private void dg1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dg1.Columns[e.ColumnIndex].DataPropertyName == "rhinoid" && e.Value is int)
            {
                int rhinoid = (int)e.Value;
                var rhinos = from row in rhinoIDs.AsEnumerable() where row.Field<int>("RhinoID") == rhinoid select row;
                foreach (DataRow row in rhinos)
                {
                    e.Value = row.Field<string>("RhinoName");
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// The Rhino combo opens on the row's rhino (Mono's opens on the last one picked, or none),
        /// and a rhino picked in it is committed at once.
        /// </summary>
        private void dg1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox rhinocombo = e.Control as ComboBox;
            if (rhinocombo == null)
                return;
            rhinocombo.SelectionChangeCommitted -= rhinocombo_SelectionChangeCommitted;
            if (dg1.Columns[dg1.CurrentCell.ColumnIndex].DataPropertyName == "rhinoid")
            {
                cRhinoSighting rhino = dg1.CurrentRow.DataBoundItem as cRhinoSighting;
                if (rhino != null && !rhino.rhinoid.Equals(rhinocombo.SelectedValue) && (rhino.rhinoid != 0 || rhinocombo.SelectedValue is int))
                    rhinocombo.SelectedValue = rhino.rhinoid;
                rhinocombo.SelectionChangeCommitted += rhinocombo_SelectionChangeCommitted;
                // A cell that cannot commit the name it shows (Mono's) has its failed commits
                // handled in dg1_DataError.
                dg1.DataError -= dg1_DataError;
                if (!rhinocellcommits())
                    dg1.DataError += dg1_DataError;
            }
        }

        /// <summary>
        /// Whether the Rhino cell being edited can turn the name it shows back into a RhinoID.
        /// Mono's combo cell cannot (it reads the name as a number), so there the form stores the
        /// picked RhinoID on the row's rhino itself and ends the edit without the cell's commit.
        /// </summary>
        private bool rhinocellcommits()
        {
            try
            {
                dg1.CurrentCell.ParseFormattedValue(dg1.CurrentCell.EditedFormattedValue, dg1.CurrentCell.InheritedStyle, null, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void rhinocombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (rhinocellcommits())
            {
                dg1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            else if (((ComboBox)sender).SelectedValue is int)
            {
                ((cRhinoSighting)dg1.CurrentRow.DataBoundItem).rhinoid = (int)((ComboBox)sender).SelectedValue;
                dg1.CancelEdit();
                dg1.InvalidateCell(dg1.CurrentCell);
            }
        }

        /// <summary>
        /// A Rhino edit that Mono cannot commit (nothing was picked in it) is ended before the
        /// click is handled, or the click would only end it.
        /// </summary>
        private void dg1_MouseDown(object sender, MouseEventArgs e)
        {
            if (dg1.IsCurrentCellInEditMode && dg1.Columns[dg1.CurrentCell.ColumnIndex].DataPropertyName == "rhinoid" && !rhinocellcommits())
                dg1.CancelEdit();
        }

        /// <summary>
        /// Leaving a Rhino edit by key: Mono's failed commit would keep the cursor in the cell for
        /// good, so the edit (with nothing picked in it) is ended instead.
        /// </summary>
        private void dg1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (dg1.Columns[e.ColumnIndex].DataPropertyName == "rhinoid" && (e.Context & DataGridViewDataErrorContexts.Commit) != 0 && dg1.IsCurrentCellInEditMode)
                dg1.CancelEdit();
        }

        /// <summary>
        /// This captures the delete rhino record from a sighting. It stores the ID in delete record list
        /// </summary>
        private void dg1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            try
            {


                // IDs below 1 belong to rows that were never stored, so there is nothing to remove
                // from the database. Stored rows are queued on the sighting for deletion when it
                // is saved.
                if (Convert.ToInt32(dg1.SelectedRows[0].Cells[0].Value) < 1)
                {

                }
                else
                {
                    formsighting.adddeletedsighting(new cRhinoSighting(Convert.ToInt32(dg1.SelectedRows[0].Cells[0].Value)));
                }
            }
            catch
            {

            }
        }
        #endregion

        #region buttons
        private void btnClose_Click(object sender, EventArgs e)
        {

            Close();

        }

        //This is the button to create a new sighting. It resets the error formatting, creates a new sighting and binds it
        //to the air, then selects the "top" of the list which is the new sighting. Finally, SetupForm makes sure
        //All objects are visible
        private void btnNewSighting_Click(object sender, EventArgs e)
        {

            newSighting();
        }

        //This is the delete button to, well, delete they current sighting. It addes it to the list of sightings to delete
        //and removes the selected record. It then rebinds the listbox and causes the form to be repopulated.
        private void btnDeleteSighting_Click(object sender, EventArgs e)
        {
            lbValidation.Visible = false;
            lblErrors.Visible = false;

            // Only sightings that are already stored (id 1 or more) are queued for deletion.
            // Unsaved ones are simply dropped from the list.
            if (formsighting.id >= 1)
            {

                deletesightinglist.Add(formsighting);
            }

            int deletedindex = lbSightings.SelectedIndex;
            
            sightinglist.RemoveAt(lbSightings.SelectedIndex);
            ((CurrencyManager)lbSightings.BindingContext[sightinglist]).Refresh();

            if (lbSightings.Items.Count < 1)
            {


            }
            else
            {
                try
                {
                    // Selecting the same index moves to the next sighting. If the last item was
                    // removed, that index no longer exists and the catch steps back one.
                    lbSightings.SelectedIndex = deletedindex;
                    lbSightings_SelectedIndexChanged(this, null);
                }
                catch
                {

                    lbSightings.SelectedIndex = deletedindex - 1;
                    lbSightings_SelectedIndexChanged(this, null);
                }

                formsighting = (cSighting)lbSightings.SelectedItem;
                refreshbindings();
            }

            setupform();

            
        }

        /// <summary>
        /// This procedure is used to hide all rows in the form in case there is no selected item per
        /// the additional of a sighting or deletion of the last sighting.
        /// </summary>
        private void setupform()
        {
            // With no sightings, the grid and detail panel are hidden and delete is disabled, so
            // nothing acts on a missing current sighting.
            if (lbSightings.Items.Count == 0)
            {
                dg1.Visible = false;
                pbSighting.Visible = false;
                btnDeleteSighting.Enabled = false;  //to prevent an error where the last item is deleted
        }
            else
            {
                dg1.Visible = true;
                pbSighting.Visible = true;
                btnDeleteSighting.Enabled = true;
            }

        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            //if the validation passes, then run the updatevalidation, close the form and update if the
            //form was used to call this form
            if (validatesightings() == true)
            {
                data.updateSightings(sightinglist, deletesightinglist, formop, source, rhinoIDs, rhinotype);
                // Close comes before the parent reload, and the parent is only reloaded when one
                // was passed in.
                Close();
                if (formpassed == true)
                {
                    passedform.getdata();
                }
            }
        }

        private void btnPDFOutput_Click(object sender, EventArgs e)
        {

            new cPDFPrinter(rhinotype, sightinglist, "TormeTro Sightings Return", rhinoIDs);
        }

        private bool validatesightings()
        {
            //Checks for a duplicate sighting
            DataTable sightings = data.sightingDupeCheckDataTable();
            // Both tables are read once here and passed to the check for each sighting, so there
            // is no query per sighting.
            DataTable rhinopop = data.rhinoPop();


            bool shapefileerror = false;
            whiteform();

            //This creates a new list of error boxes
            lbValidation.Items.Clear();

            errors = new List<cError>();

            int sightingnumber = 1;

            //Checks for import rhinos
            if (formop == OP_TYPE.IMPORT)
            {
                // Rhinos are matched again, so names corrected since the last pass are picked up
                // before checking.
                checkimportrhinos();
            }

            //checks for a shapefile and then checks the values
            if (GlobalVars.Current.validshapefile == true && File.Exists(GlobalVars.Current.shapefileloc))
            {
                try
                {
                    polygons = new List<PolyGon>();
                    myshape = new ShapeFiles();
                    myshape.OpenShape(GlobalVars.Current.shapefileloc, ShapeFiles.eNew.Normal, ShapeFiles.eShapeType.eAllShapes);

                    // Each shapefile record becomes one polygon. A sighting passes the boundary
                    // check if it falls inside any of them.
                    for (int a = 0; a < myshape.RecordCount; a++)
                    {

                        points = new List<Point>();

                        // Vertices is indexed from 1 in this library, so the loop runs from 1 to
                        // Count inclusive.
                        for (int v = 1; v <= myshape.Vertices.Count; v++)
                        {
                            Point temppoint = new Point();
                            temppoint.X = myshape.Vertices[v].X_Cord;
                            temppoint.Y = myshape.Vertices[v].Y_Cord;
                            points.Add(temppoint);
                        }

                        myReserve = new PolyGon(points);
                        polygons.Add(myReserve);
                        myshape.MoveNext();
                    }
                }
                catch (Exception)
                {
                    // After a read failure the boundary check is skipped for every sighting in
                    // this pass, rather than every sighting being flagged.
                    shapefileerror = true;
                    System.Windows.Forms.MessageBox.Show("There is an error with your shapefile. Please ensure it is not corrupt in a GIS package.", "Validate By Shapefile");
                }
                
            }

            foreach (cSighting tempsighting in sightinglist)
            {
                //This creates a new error boxes instance and flags that there are no errors initially
                cError thiserror = new cError();
                bool sightinghaserrors = false;
                int errornumber = 0;

                //relative date flags
                if (tempsighting.date == null)
                {
                    sightinghaserrors = true;
                    errornumber = errornumber + 1;
                    thiserror.addboxerror("date");
                }

                if (tempsighting.location == "" || tempsighting.location == null)
                {
                    sightinghaserrors = true;
                    errornumber = errornumber + 1;
                    thiserror.addboxerror("location");
                }

                // A coordinate of 0 counts as missing. The form asks for -99 when there is no
                // data.
                if (tempsighting.dde == 0)
                {
                    sightinghaserrors = true;
                    errornumber = errornumber + 1;
                    thiserror.addboxerror("dde");
                }

                if (tempsighting.dds == 0)
                {
                    sightinghaserrors = true;
                    errornumber = errornumber + 1;
                    thiserror.addboxerror("dds");
                }
                    

                //Allow grace if this is a file without a shape file
                if (GlobalVars.Current.validshapefile == true && shapefileerror == false)
                {
                    if (File.Exists(GlobalVars.Current.shapefileloc))
                    {
                        // -99 means "no data", so the boundary check is skipped. DDE is passed as
                        // x (longitude) and DDS as y (latitude), matching the Lon and Lat labels.
                        if (tempsighting.dde != -99 && tempsighting.dds != -99)
                        {
                            
                            //This portion adds the relevant error boxes
                            bool withinreserve = false;
                            foreach (PolyGon polygon in polygons)
                            {
                                if (polygon.FindPoint(tempsighting.dde, tempsighting.dds) == true)
                                {
                                    withinreserve = true;
                                }
                            }

                            if (withinreserve == false)
                            {
                                errornumber = errornumber + 1;
                                thiserror.addboxerror("dde");
                                thiserror.addboxerror("dds");
                                thiserror.adderrorreason("Sighting outside of park");
                                sightinghaserrors = true;
                            }
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Unable to locate shapefile. Validation by shapefile disabled. Please check settings.", "Validate By Shapefile");
                        shapefileerror = true;
                    }
                }

                // The group size must equal the number of rhino rows. When there are no rhino rows
                // this check always fails, so the sighting is flagged even though the cell marks
                // below add no error count.
                if (tempsighting.groupsize == 0 || tempsighting.groupsize != tempsighting.rhinosatsighting.Count())
                {
                    sightinghaserrors = true;
                    errornumber = errornumber + 1;
                    thiserror.addboxerror("groupsize");
                }

                //This is a check for duplicate sightings
                if (formop != OP_TYPE.UPDATE)
                {
                    //performs a sighting dupe check
                    if (sightinghaserrors == false)
                    {
                        if (tempsighting.dde != -99 && tempsighting.dds != -99)
                        {
                            if (data.sightingDupeCheckNew(tempsighting.date, tempsighting.dds, tempsighting.dde, tempsighting.groupsize, tempsighting, sightings))
                            {
                                sightinghaserrors = true;
                                errornumber = errornumber + 1;
                                thiserror.addboxerror("date");
                                thiserror.addboxerror("dde");
                                thiserror.addboxerror("dds");
                                thiserror.addboxerror("groupsize");                           
                                thiserror.adderrorreason("Sighting on this date with these coordinates is already in the database");
                            }

                        }

                    }


                }


                if (tempsighting.rhinosatsighting.Count == 0)
                {
                    thiserror.addcell(1, 1);
                    thiserror.addcell(1, 2);
                    thiserror.addcell(1, 3);
                }

                int rhinogridrow = 1;

                //This sets up all the error handling logic for the rhino grid
                foreach (cRhinoSighting tempsight in tempsighting.rhinosatsighting)
                {

                    if (tempsight.rhinoid != 0)
                    {

                        //checks the rhino is the correct sex
                        var rhinos = from row in rhinoIDs.AsEnumerable() where row.Field<int>("RhinoID") == tempsight.rhinoid select row;

                        foreach (DataRow rhinorow in rhinos)
                        {
                            
                            // Rows marked SystemRhino are excluded from the sex comparison.
                            if (rhinorow.Field<bool>("SystemRhino") == true)
                            {

                            }
                            else {

                                if (rhinorow.Field<string>("Sex") != tempsight.sex)
                                {
                                    sightinghaserrors = true;
                                    thiserror.adderrorreason("Incorrect Sex");
                                    errornumber = errornumber + 1;
                                    thiserror.addcell(rhinogridrow, 3);
                                }

                            }
                        }


                    }

                    //Rhino pop check
                    if (tempsighting.date != null && tempsight.rhinoid != 0)
                    {
                        if (data.checkifrhinoinpopulationNew(tempsight.rhinoid, (DateTime)tempsighting.date, rhinopop) == false)
                        {
                            sightinghaserrors = true;
                            errornumber = errornumber + 1;
                            thiserror.adderrorreason("Not In Population at time of sighting");
                            thiserror.addcell(rhinogridrow, 1);

                        }
                    }


                    if (tempsight.rhinoid == 0)
                    {
                        sightinghaserrors = true;
                        errornumber = errornumber + 1;
                        thiserror.addcell(rhinogridrow, 1);
                    }

                    if (tempsight.sex == null)
                    {
                        sightinghaserrors = true;
                        errornumber = errornumber + 1;
                        thiserror.addcell(rhinogridrow, 3);
                    }

                    if (tempsight.age == null)
                    {
                        sightinghaserrors = true;
                        errornumber = errornumber + 1;
                        thiserror.addcell(rhinogridrow, 4);
                    }
                    
                    rhinogridrow = rhinogridrow + 1;  //This is ensures the error box can handle each rhinorow

                }

                //Updates the error list
                if (sightinghaserrors == true)
                {

                    // errorid keeps the 1-based sighting number so
                    // lbValidation_SelectedIndexChanged can select the matching sighting.
                    thiserror.errorid = sightingnumber;
                    errors.Add(thiserror);

                    string errorstring = "Sighting : " + sightingnumber.ToString() + " has " + errornumber.ToString() + " error/s : ";

                    foreach (string tempstring in thiserror.errorreason)
                    {
                        errorstring = errorstring + tempstring + "; ";
                    }

                    lbValidation.Items.Add(errorstring);
                }
                sightingnumber = sightingnumber + 1;
            }

            if (errors.Count == 0)
            {
                lbValidation.Visible = false;
                lblErrors.Visible = true;
                lblErrors.Text = "No Errors";
                return true;
            }
            else
            {
                lbValidation.Visible = true;
                lblErrors.Text = "Error List";
                lblErrors.Visible = true;
                return false;
            }
        }

        #endregion

        #region Errors
        private void lbValidation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbValidation.SelectedIndex < 0)
            {

            }
            else
            {
                // errors and lbValidation.Items are filled together and only for sightings that
                // have errors, so the same index points to the same entry in both.
                cError selectederror = errors[lbValidation.SelectedIndex];


                // errorid is the 1-based position of the sighting in sightinglist. Changing the
                // selection fires lbSightings_SelectedIndexChanged, which whites out the form and
                // rebinds it, so the pink highlighting has to come after this line.
                lbSightings.SelectedIndex = selectederror.errorid - 1;

                //the below is all error handling

                foreach (string errorstring in selectederror.boxerrors)
                {

                    if (errorstring.ToUpper() == "DATE")
                        txtDate.BackColor = System.Drawing.Color.Pink;

                    if (errorstring.ToUpper() == "LOCATION")
                        txtLocation.BackColor = System.Drawing.Color.Pink;

                    if (errorstring.ToUpper() == "DDS")
                        txtDDS.BackColor = System.Drawing.Color.Pink;

                    if (errorstring.ToUpper() == "DDE")
                        txtDDE.BackColor = System.Drawing.Color.Pink;

                    if (errorstring.ToUpper() == "GROUPSIZE")
                        txtGroupSize.BackColor = System.Drawing.Color.Pink;
                }

                foreach (int[] ids in selectederror.cell)
                {
                    // The grid row is the 1-based row number minus one. The column is the error's
                    // column number plus one, because the hidden ID and SightingID columns come
                    // first. For example, (2, 3) colours Rows[1].Cells[4], the Sex cell of the
                    // second rhino.
                    dg1.Rows[ids[0] - 1].Cells[ids[1] + 1].Style.BackColor = System.Drawing.Color.Pink;
                }
            }
      }

        private void whiteform()
        {

            // Every grid cell and the five checked text boxes are reset. The comment and source
            // boxes are never highlighted.
            for (int row = 0; row <= dg1.Rows.Count - 1; row++)
            {
                for (int column = 0; column <= dg1.Columns.Count - 1; column++)
                {
                    dg1.Rows[row].Cells[column].Style.BackColor = System.Drawing.Color.White;
                }
            }

            txtDate.BackColor = System.Drawing.Color.White;
            txtLocation.BackColor = System.Drawing.Color.White;
            txtDDS.BackColor = System.Drawing.Color.White;
            txtDDE.BackColor = System.Drawing.Color.White;
            txtGroupSize.BackColor = System.Drawing.Color.White;

        }

        /// <summary>
        /// Gets all the rhinoIDs that are required to match a rhinoID to a grid cell
        /// </summary>
        private void getrhinoids()
        {

            // The list of rhinos is limited to the current reserve and this form's species.
            rhinoIDs = data.getrhinoIDs(GlobalVars.Current.reserve, rhinotype);

        }

        private void checkimportrhinos()
        {
            getrhinoids();
            foreach (cSighting tempsighting in sightinglist)
            {
                foreach (cRhinoSighting rhinosighting in tempsighting.rhinosatsighting)
                {
                    if (rhinosighting.rhinoid == 0)
                    {
                        // A null import name is turned into an empty string so ToUpper does not
                        // throw during the match.
                        if (rhinosighting.importid == null)
                        {
                            rhinosighting.importid = "";
                        }
                        // Only rows that are still unmatched (rhinoid 0) are looked up, by a
                        // case-insensitive match on the name. If several names match, the last one
                        // wins.
                        var rhinos = from row in rhinoIDs.AsEnumerable() where (row.Field<string>("RhinoName").ToUpper() == rhinosighting.importid.ToUpper()) select row;


                        foreach (DataRow row in rhinos)
                        {
                            rhinosighting.rhinoid = row.Field<int>("RhinoID");

                            if (GlobalVars.Current.importagesex == true)
                            {
                                rhinosighting.sex = row.Field<string>("Sex");
                                try
                                {
                                    TimeSpan t = DateTime.Now.Subtract(row.Field<DateTime>("DateOfBirth"));

                                    // Age is counted in years up to today, not up to the sighting
                                    // date, and rounded to two decimals so it falls inside one of
                                    // the getagecat ranges. For example, 200 days gives 200 / 365
                                    // = 0.5479, which rounds to 0.55, so "B".
                                    rhinosighting.age = getagecat(Math.Round((t.TotalDays / 365), 2));
                                }
                                catch (Exception)
                                {
                                    // A DateOfBirth that cannot be read as a DateTime, such as
                                    // DBNull, makes Field<DateTime> throw, and the age then
                                    // defaults to "F".
                                    rhinosighting.age = "F";

                                }

                            }
                        }

                    }
                }
            }
        }


        #endregion

        private void btnValidate_Click(object sender, EventArgs e)
        {
            validatesightings();
        }

        private void dg1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Only a right click on a row header (column index -1) opens the delete menu. The row
            // is selected first so deleteItem_Click removes that row.
            if (e.RowIndex >= 0 && e.ColumnIndex == -1 && e.Button == MouseButtons.Right)
            {
                dg1 = sender as DataGridView;
                dg1.Rows[e.RowIndex].Selected = true; //this makes sure the row is selected
                System.Drawing.Rectangle rect = dg1.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                cmDelete.Show(sender as Control, rect.Left + e.X, rect.Top + e.Y);
            }
        }

        /// <summary>
        /// Mono's grid raises CellMouseClick for cells and column headers only, so there a click on
        /// a row header is passed to the grid's CellMouseClick handler here, as .NET raises it.
        /// </summary>
        internal static void rowheaderclicks(DataGridView grid, DataGridViewCellMouseEventHandler handler)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            grid.MouseClick += (s, e) =>
            {
                DataGridView.HitTestInfo hit = grid.HitTest(e.X, e.Y);
                if (hit.Type != DataGridViewHitTestType.RowHeader)
                    return;
                System.Drawing.Rectangle rect = grid.GetCellDisplayRectangle(-1, hit.RowIndex, true);
                handler(grid, new DataGridViewCellMouseEventArgs(-1, hit.RowIndex, e.X - rect.Left, e.Y - rect.Top, e));
            };
        }

        private void deleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A stored rhino row is queued for deletion and the row's rhino is taken off the
                // sighting, with the grid unbound. No row is left selected, so the Delete key that
                // came here deletes no other.
                dg1_UserDeletingRow(dg1, null);
                cRhinoSighting rhino = (cRhinoSighting)dg1.SelectedRows[0].DataBoundItem;
                rebindrhinos(() => formsighting.rhinosatsighting.Remove(rhino));
                dg1.ClearSelection();
            }
            catch{}
        }

        private void btnMap_Click(object sender, EventArgs e)
        {

            var newform = new RhinoDatabase.frmMapNew(formsighting.dds, formsighting.dde, false);
            newform.Show();
        }

        private void newSighting()
        {

            lbValidation.Visible = false;
            lblErrors.Visible = false;
            bool enabled = false;
            // Only the first sighting is bound directly here. Later ones are bound through
            // lbSightings_SelectedIndexChanged when the selection moves to the new last item.
            if (lbSightings.Items.Count == 0)
                enabled = true;

            sightinglist.Add(new cSighting());
            ((CurrencyManager)lbSightings.BindingContext[sightinglist]).Refresh();
            lbSightings.SelectedIndex = lbSightings.Items.Count - 1;

            setupform();

            if (enabled == true)
            {
                formsighting = (cSighting)lbSightings.SelectedItem;
                refreshbindings();
            }

            txtDate.Select();

        }

        /// <summary>
        /// The bounds leave gaps of 0.01 that a value rounded to two decimals never falls into.
        /// Anything above 14 years, or below zero, drops through to "F".
        /// </summary>
        private string getagecat(double age)
        {
            if (age >= 0 && age <= 0.25)
                return "A";
            if (age >= 0.26 && age <= 1)
                return "B";
            if (age >= 1.01 && age <= 2)
                return "C";
            if (age >= 2.01 && age <= 3.5)
                return "D";
            if (age >= 3.51 && age <= 7)
                return "E";
            if (age >= 7.01 && age <= 14)
                return "F";
            return "F";

        }

        private void btnFromMap_Click(object sender, EventArgs e)
        {
            RhinoDatabase.frmMapSelector getlatlong = new RhinoDatabase.frmMapSelector(this);
            getlatlong.ShowDialog();
        }

        public void setLocation(double DDS, double DDE)
        {
            txtDDS.Text = System.Convert.ToString(Math.Round(DDS, 5));
            txtDDE.Text = System.Convert.ToString(Math.Round(DDE, 5));
            // Coordinates are kept to five decimals, so -24.123456789 becomes -24.12346. Both the
            // text box and the sighting are set.
            formsighting.dds = Math.Round(DDS, 5);
            formsighting.dde = Math.Round(DDE, 5);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            var result = sfExport.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The species is this form's rhinotype. Json.NET writes the UTC timestamp in ISO
                // 8601 form.
                var exportData = new Dictionary<string, object>
                {
                    ["status"] = "success",
                    ["timestamp"] = DateTime.UtcNow,
                    ["species"] = rhinotype,
                    ["data"] = sightinglist
                };
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(exportData, Newtonsoft.Json.Formatting.Indented);
                // Any existing file with the chosen name is overwritten.
                File.WriteAllText(sfExport.FileName, json);
            }
        }

        
    }
}
