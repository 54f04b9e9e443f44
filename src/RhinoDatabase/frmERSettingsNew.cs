/*
 * Loads the EarthRanger import settings for one rhino type from a JSON file into a Windows Forms
 * dialog that edits up to two report definitions. The constructor that takes a type stores it and
 * calls readSettings. readSettings chooses the file and title, then either resets the form or
 * fills the URL, the token and each report's controls from the "reports" array. Each report is
 * read in its own try block, so a failure in report 1 does not stop report 2 from being read.
 * setupBlankLists gives default selections to any dropdown the file left unset. The change
 * handlers keep the panels, the subject group controls and the animal-count label in step with the
 * checkboxes and dropdowns.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace RhinoDatabase
{
    public partial class frmERSettingsNew : Form
    {

        /// <summary>
        /// Compared with "black" to choose the TormeTro file and title; any other value, null
        /// included, selects the white rhino file.
        /// </summary>
        private string rhinoType;
        /// <summary>
        /// Set by readSettings before the file is opened, then used to build the path under the
        /// ersettings folder and in the report 1 error message.
        /// </summary>
        private string filename;
        private System.Windows.Forms.CheckBox cbReport1Enabled;
        private System.Windows.Forms.CheckBox cbReport2Enabled;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pReport2;
        private System.Windows.Forms.Panel pReport1;
        private System.Windows.Forms.TextBox txtAgeField1;
        private System.Windows.Forms.TextBox txtSexField1;
        private System.Windows.Forms.TextBox txtConditionField1;
        private System.Windows.Forms.TextBox txtRhinoFieldName1;
        private System.Windows.Forms.TextBox txtAnimalNo1;
        private System.Windows.Forms.TextBox txtFilterCondition1;
        private System.Windows.Forms.TextBox txtFilterField1;
        private System.Windows.Forms.TextBox txtSubjectGroupID1;
        private System.Windows.Forms.TextBox txtCommentField1;
        private System.Windows.Forms.TextBox txtLocationField1;
        private System.Windows.Forms.TextBox txtSourceField1;
        private System.Windows.Forms.TextBox txtSchemaID1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cbReportType1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cbFilter1;
        private System.Windows.Forms.Label lblSubjectGroupID1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbRhinoNameType1;
        private System.Windows.Forms.Label lblReportType;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.TextBox txtERURL;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pFilter1;
        private System.Windows.Forms.Panel pField1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblReportType2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtAgeField2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtSexField2;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtConditionField2;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtRhinoFieldName2;
        private System.Windows.Forms.TextBox txtAnimalNo2;
        private System.Windows.Forms.Panel pFilter2;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtFilterField2;
        private System.Windows.Forms.TextBox txtFilterCondition2;
        private System.Windows.Forms.TextBox txtSubjectGroupID2;
        private System.Windows.Forms.TextBox txtCommentField2;
        private System.Windows.Forms.TextBox txtLocationField2;
        private System.Windows.Forms.TextBox txtSourceField2;
        private System.Windows.Forms.TextBox txtSchemaID2;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cbReportType2;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cbFilter2;
        private System.Windows.Forms.Label lblSubjectGroupID2;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cbRhinoNameType2;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.ComponentModel.IContainer components = null;
        public frmERSettingsNew()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so every control exists before
        /// readSettings writes to it; the parameterless constructor alone reads no settings.
        /// </summary>
        public frmERSettingsNew(string rhinotype) : this()
        {
            this.rhinoType = rhinotype;
            this.readSettings();
        }

        private void frmERSettingsNew_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The path is built from the process's current working directory, not the executable's
        /// folder, so the file found depends on where the program was started. Each lookup walks
        /// the JObject by key; a missing key yields null, and the next index or ToString on it
        /// throws.
        /// </summary>
        private void readSettings(){

            if(rhinoType == "black"){
                filename = "er_tormetro.json";
                lblTitle.Text = "Configuring EarthRanger Import Settings for TormeTro";
            }else{
                filename = "er_whiterhino.json";
                lblTitle.Text = "Configuring EarthRanger Import Settings for White Rhino";
            }

            //ensure the file exists - if not we'll just setup a blank form
            if (!File.Exists(Directory.GetCurrentDirectory() + "\\ersettings\\" + filename))
            {
                // Only the checkboxes, panels and lists are reset here; the URL and token boxes
                // are not written when the file is absent.
                this.setupBlankForm();

            }
            else{
                // The nested using blocks dispose the reader and the stream once both reports have
                // been handled, including when a report's catch has run.
                using (StreamReader r = File.OpenText(Directory.GetCurrentDirectory() + "\\ersettings\\" + filename))
                {
                    using(Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(r)){
                        // The cast requires the file's root to be a JSON object; a root array or
                        // malformed JSON throws here, outside both try blocks, so the exception
                        // leaves readSettings and the constructor.
                        var o = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JToken.ReadFrom(reader);

                        // The URL and token are read outside the per-report try blocks, so a
                        // missing erURL or erToken key is not caught in this method either.
                        txtERURL.Text = o["erURL"].ToString();
                        txtToken.Text = o["erToken"].ToString();

                        // Any missing key in report 1 ends the rest of this block. Fields read
                        // before the failure keep their values, the lists left unset get the blank
                        // form's defaults, and the user is told.
                        try{
                            //report 1
                            txtSchemaID1.Text = o["reports"][0]["schemaID"].ToString();
                            // Set only after schemaID has been read, so a report 1 entry without
                            // schemaID leaves the checkbox in whatever state it already had.
                            cbReport1Enabled.Checked = true;
                            txtSourceField1.Text = o["reports"][0]["sourceField"].ToString();
                            txtLocationField1.Text = o["reports"][0]["locationField"].ToString();
                            txtCommentField1.Text = o["reports"][0]["commentField"].ToString();
                            // Only the exact string "text" selects index 0; any other value is
                            // treated as subject-group naming and then requires a subjectGroup
                            // key.
                            if (o["reports"][0]["rhinoNameType"].ToString() == "text"){
                                cbRhinoNameType1.SelectedIndex = 0;

                            }else{
                                cbRhinoNameType1.SelectedIndex = 1;
                                txtSubjectGroupID1.Text = o["reports"][0]["subjectGroup"].ToString();
                            }

                            //filter information
                            if(o["reports"][0]["filter"].ToString() == "1"){
                                // Index 0 means the filter is on and index 1 off. For example,
                                // "filter": 1 or "filter": "1" both stringify to "1" and select
                                // index 0, and cbFilter1_SelectedIndexChanged shows pFilter1 for
                                // that index.
                                cbFilter1.SelectedIndex = 0;
                                txtFilterField1.Text = o["reports"][0]["filterField"].ToString();
                                txtFilterCondition1.Text = o["reports"][0]["filterCondition"].ToString();

                            }else{
                                // Any other filter value, such as "0" or true, turns filtering off
                                // and skips both filter keys, so the filter text boxes keep their
                                // previous contents.
                                cbFilter1.SelectedIndex = 1;

                            }

                            //report type
                            if(o["reports"][0]["type"].ToString() == "field"){
                                // A "field" report reads five keys from fieldSettings;
                                // numberOfAnimals goes into txtAnimalNo1, the same box that holds
                                // the array title for array reports.
                                cbReportType1.SelectedIndex = 0;
                                txtAnimalNo1.Text = o["reports"][0]["fieldSettings"]["numberOfAnimals"].ToString();
                                txtRhinoFieldName1.Text = o["reports"][0]["fieldSettings"]["nameField"].ToString();
                                txtConditionField1.Text = o["reports"][0]["fieldSettings"]["conditionField"].ToString();
                                txtSexField1.Text = o["reports"][0]["fieldSettings"]["sexField"].ToString();
                                txtAgeField1.Text = o["reports"][0]["fieldSettings"]["ageField"].ToString();
                            }else{
                                cbReportType1.SelectedIndex = 1;
                                // Any type other than "field" is treated as an array report, so a
                                // misspelled type is read from arraySettings and fails if that
                                // object is absent.
                                txtAnimalNo1.Text = o["reports"][0]["arraySettings"]["arrayTitle"].ToString();
                                txtRhinoFieldName1.Text = o["reports"][0]["arraySettings"]["nameField"].ToString();
                                txtConditionField1.Text = o["reports"][0]["arraySettings"]["conditionField"].ToString();
                                txtSexField1.Text = o["reports"][0]["arraySettings"]["sexField"].ToString();
                                txtAgeField1.Text = o["reports"][0]["arraySettings"]["ageField"].ToString();
                            }
                        }catch(Exception){
                            // Unlike the report 2 catch, this one does not clear cbReport1Enabled,
                            // so a report 1 whose schemaID was read stays checked.
                            setupBlankLists(cbRhinoNameType1, cbFilter1, cbReportType1);
                            MessageBox.Show("Report 1 of " + filename + " could not be read completely", "Error");
                        }
                        //report 2
                        try{
                            //report 2
                            txtSchemaID2.Text = o["reports"][1]["schemaID"].ToString();
                            // Checked before the remaining keys are read; the catch below clears
                            // it again if any later key is missing.
                            cbReport2Enabled.Checked = true;
                            txtSourceField2.Text = o["reports"][1]["sourceField"].ToString();
                            txtLocationField2.Text = o["reports"][1]["locationField"].ToString();
                            txtCommentField2.Text = o["reports"][1]["commentField"].ToString();
                            // Same mapping as report 1: "text" selects index 0, and anything else
                            // selects index 1 and requires a subjectGroup key.
                            if (o["reports"][1]["rhinoNameType"].ToString() == "text"){
                                cbRhinoNameType2.SelectedIndex = 0;

                            }else{
                                cbRhinoNameType2.SelectedIndex = 1;
                                txtSubjectGroupID2.Text = o["reports"][1]["subjectGroup"].ToString();
                            }

                            //filter information
                            if(o["reports"][1]["filter"].ToString() == "1"){
                                // As for report 1, index 0 means filtering is on and requires
                                // filterField and filterCondition.
                                cbFilter2.SelectedIndex = 0;
                                txtFilterField2.Text = o["reports"][1]["filterField"].ToString();
                                txtFilterCondition2.Text = o["reports"][1]["filterCondition"].ToString();

                            }else{
                                cbFilter2.SelectedIndex = 1;

                            }

                            //report type
                            if(o["reports"][1]["type"].ToString() == "field"){
                                // Index 0 is a field report; the array branch below puts its array
                                // title into the same txtAnimalNo2 box.
                                cbReportType2.SelectedIndex = 0;
                                txtAnimalNo2.Text = o["reports"][1]["fieldSettings"]["numberOfAnimals"].ToString();
                                txtRhinoFieldName2.Text = o["reports"][1]["fieldSettings"]["nameField"].ToString();
                                txtConditionField2.Text = o["reports"][1]["fieldSettings"]["conditionField"].ToString();
                                txtSexField2.Text = o["reports"][1]["fieldSettings"]["sexField"].ToString();
                                txtAgeField2.Text = o["reports"][1]["fieldSettings"]["ageField"].ToString();
                            }else{
                                cbReportType2.SelectedIndex = 1;
                                txtAnimalNo2.Text = o["reports"][1]["arraySettings"]["arrayTitle"].ToString();
                                txtRhinoFieldName2.Text = o["reports"][1]["arraySettings"]["nameField"].ToString();
                                txtConditionField2.Text = o["reports"][1]["arraySettings"]["conditionField"].ToString();
                                txtSexField2.Text = o["reports"][1]["arraySettings"]["sexField"].ToString();
                                txtAgeField2.Text = o["reports"][1]["arraySettings"]["ageField"].ToString();
                            }
                        }catch(Exception){

                            // A file with only one report entry ends up here, because indexing
                            // past the end of a JArray throws. If report 2 fails partway, any
                            // fields it already filled stay in the hidden panel. The lists left
                            // unset get the blank form's defaults, so the report can be enabled
                            // and saved.
                            cbReport2Enabled.Checked = false;
                            // Hidden directly as well as by unchecking, because if the checkbox
                            // was already unchecked, no CheckedChanged event is raised to hide the
                            // panel.
                            pReport2.Visible = false;
                            setupBlankLists(cbRhinoNameType2, cbFilter2, cbReportType2);
                        }

                    }      

                }

            }

        }

        /// <summary>
        /// The defaults for both reports are: name type text, filter off (index 1) and report type
        /// field. Report 1 starts enabled; report 2 starts disabled and hidden. These defaults
        /// apply in full only when no settings file exists; a report that cannot be read fully
        /// gets them only in the lists it left unset.
        /// </summary>
        private void setupBlankForm(){

            // The panels are set explicitly rather than left to the CheckedChanged handlers, which
            // run only when Checked actually changes value.
            cbReport1Enabled.Checked = true;
            pReport1.Visible = true;
            cbReport2Enabled.Checked = false;
            pReport2.Visible = false;
            // With no file read, these calls set all three lists of each report unless an index
            // was already selected.
            setupBlankLists(cbRhinoNameType1, cbFilter1, cbReportType1);
            setupBlankLists(cbRhinoNameType2, cbFilter2, cbReportType2);

        }

        /// <summary>
        /// Gives a report's lists that are still unset the blank form's defaults: name type text,
        /// filter off (index 1) and report type field.
        /// </summary>
        private void setupBlankLists(ComboBox rhinoNameType, ComboBox filter, ComboBox reportType){
            // SelectedIndex is -1 when nothing is selected, and only that case is overwritten, so
            // values taken from the file survive. For example, if report 1 fails at its filter key
            // after name type index 1 was read, it keeps index 1 and gets filter 1 and report type
            // 0, if those were still unset.
            if(rhinoNameType.SelectedIndex < 0) rhinoNameType.SelectedIndex = 0;
            // Index 1 is the filter-off entry, so an unreadable filter setting defaults to no
            // filtering.
            if(filter.SelectedIndex < 0) filter.SelectedIndex = 1;
            if(reportType.SelectedIndex < 0) reportType.SelectedIndex = 0;
        }

        /// <summary>
        /// Mirrors the report 1 checkbox onto its panel, so unchecking hides the report's fields
        /// without clearing them.
        /// </summary>
        private void cbReport1Enabled_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReport1Enabled.Checked)
                pReport1.Visible = true;
            else
                pReport1.Visible = false;
        }

        /// <summary>
        /// Mirrors the report 2 checkbox onto its panel; readSettings also hides this panel
        /// directly when report 2 cannot be read.
        /// </summary>
        private void cbReport2Enabled_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReport2Enabled.Checked)
                pReport2.Visible = true;
            else
                pReport2.Visible = false;
        }

        /// <summary>
        /// Index 0 (name as text) hides the subject group controls; any other index, including -1
        /// when nothing is selected, shows them.
        /// </summary>
        private void cbRhinoNameType1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(cbRhinoNameType1.SelectedIndex == 0){
                lblSubjectGroupID1.Visible = false;
                txtSubjectGroupID1.Visible = false;
            }else{
                lblSubjectGroupID1.Visible = true;
                txtSubjectGroupID1.Visible = true;
            }
        }

        /// <summary>
        /// Index 1 hides the filter panel; index 0 and an unset list (-1) both show it.
        /// </summary>
        private void cbFilter1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbFilter1.SelectedIndex == 1)
                pFilter1.Visible = false;
            else
                pFilter1.Visible = true;
        }

        /// <summary>
        /// Relabels the shared txtAnimalNo1 box: index 0 (field report) asks for the number of
        /// animals, and any other index, including -1, asks for an array title.
        /// </summary>
        private void cbReportType1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbReportType1.SelectedIndex == 0)
                lblReportType.Text = "No Of Animals:";
            else
                lblReportType.Text = "Array Title:";
        }
    }
}
