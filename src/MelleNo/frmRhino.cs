/*
 * Shows and edits one rhino record held in a cDatabase. The main constructor opens the database,
 * loads the rhino by ID, fills the fixed-choice and query-backed combo boxes, then runs the
 * binding, grid, data, document, tracking and genetic setup before loading the rhino's
 * immobilisations. The other constructors first chain to it, then record which parent form opened
 * this one, or pick a starting tab and immobilisation. The rhino's picture is a JPEG named after
 * the rhino in a rhinoimages folder beside the executable, and setupimage reloads it and shows or
 * hides the picture buttons. Closing compares hashes of the in-memory rhino and immobilisations
 * with fresh database reads to decide whether to offer saving.
 */
using NetTopologySuite.IO;
using NetTopologySuite.Utilities;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MelleNo
{
    public partial class frmRhino : Form
    {
        #region "Variables "
        cImmobilisation formImmobilisation;
        /// <summary>
        /// Created empty in the main constructor, before the user state, combo boxes and bindings
        /// are set up.
        /// </summary>
        List<cImmobilisation> deletedImmobilisations;
        /// <summary>
        /// Loaded per rhino at the end of the main constructor and used directly as the list box's
        /// data source; btnClose_Click hashes this same list against a fresh database read to
        /// detect unsaved immobilisation edits.
        /// </summary>
        List<cImmobilisation> immobilisations;
        /// <summary>
        /// Set only by the constructor that receives a parent frmRhino, together with passedform.
        /// </summary>
        bool formpassed = false;
        /// <summary>
        /// Set only by the constructor that receives an frmEvents parent, together with
        /// passedevents.
        /// </summary>
        bool eventspassed = false;
        /// <summary>
        /// The rhino being edited, loaded in the main constructor; its name also builds the image
        /// file path, so renaming it changes which picture setupimage finds.
        /// </summary>
        cRhino formrhino;
        /// <summary>
        /// Opened in the main constructor from the globally configured database location; the
        /// rhino, section, mother, sire and immobilisation queries all go through it.
        /// </summary>
        cDatabase data;//Variable to Connect to Database
        int selectedpic = 0; //Variable to track which Image in Index is in the array
        string[] imagelist; //Array of Strings to Store Image Locations
        Image currentimage; //Variable to hold Scaled/Cropped Image
        double dds = 0, dde = 0; //Double Variable to Hold the DDS and DDE
        frmRhino passedform;
        frmEvents passedevents;
        private BindingList<cGeneticSample> samples;
        private List<cGeneticSample> samplestodelete;
        /// <summary>
        /// Species of the rhino, used quoted in the mother and sire queries and passed on to the
        /// notch drawing form.
        /// </summary>
        private string rhinotype;
        private System.Data.DataTable sightings;
        private System.Data.DataTable calves;

        private System.Data.DataTable trackingDataTable;
        #endregion

        #region "Controls"
        private System.ComponentModel.IContainer components = null;
        private PictureBox pbRhino;
        private TextBox txtID;
        private TextBox txtName;
        private TextBox txtArea;
        private TextBox txtNotchNo;
        private TextBox txtDateOfDeath;
        private TextBox txtDateOfBirth;
        private ComboBox cbSex;
        private Button btnUpdate;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private CheckBox cbInPopulation;
        private CheckBox cbClean;
        private TextBox txtNotes;
        private Label label10;
        private ComboBox cbSection;
        private Label label11;
        private ComboBox cbMother;
        private Label label12;
        private Button btnClear;
        private Button btnDeleteImage;
        private Button btnDrawImage;
        private TextBox txtNotchDate;
        private Label label14;
        private TabControl tcMain;
        private TabPage tpSightings;
        private TabPage tpGeneral;
        private TabPage tpIdentification;
        private TabPage tpCalfHistory;
        private TabPage tpIntroduction;
        private TabPage tpRemoval;
        private TabPage tpMortality;
        private Label lblMain;
        private Button btnClose;
        private Panel panel1;
        private CheckBox cbAtMothersFoot;
        private Label label16;
        private Label label15;
        private Panel panel2;
        private TextBox txtNeckTrans;
        private Label label21;
        private TextBox txtPosTrans;
        private Label label20;
        private TextBox txtAntTrans;
        private Label label19;
        private TextBox txtTransmitterFreq;
        private Label label18;
        private Label label17;
        private Label label22;
        private Label label25;
        private TextBox txtBodyCondition;
        private Label label24;
        private TextBox txtSourcePopulation;
        private Label label23;
        private TextBox txtIntroductionDate;
        private Label label30;
        private CheckBox cbSuccessfullTranslocation;
        private Label label32;
        private TextBox txtCaptureNotes;
        private Label label29;
        private TextBox txtDestination;
        private Label label28;
        private TextBox txtCaptureDDE;
        private Label label27;
        private TextBox txtCaptureDDS;
        private Label label26;
        private TextBox txtCaptureDate;
        private Label label41;
        private CheckBox cbPMConducted;
        private Label label37;
        private TextBox txtMortalityNotes;
        private Panel panel3;
        private Label label55;
        private Label label54;
        private Panel panel6;
        private Label label49;
        private TextBox txtPosHornBasalCircum;
        private Label label50;
        private TextBox txtPosHornLength;
        private Label label51;
        private TextBox txtPosHornMass;
        private Label label52;
        private TextBox txtPosHornTagNo;
        private Label label53;
        private TextBox txtPosHornDestination;
        private Label label40;
        private Panel panel5;
        private Label label48;
        private TextBox txtAntHornBasalCircum;
        private Label label47;
        private TextBox txtAntHornLength;
        private Label label46;
        private TextBox txtAntHornMass;
        private Label label45;
        private TextBox txtAntHornTagNo;
        private Label label44;
        private TextBox txtAntHornDestination;
        private Panel panel4;
        private Label label43;
        private TextBox txtSkullTagNo;
        private Label label42;
        private TextBox txtSkullDestination;
        private Label label39;
        private TextBox txtHornsWhyNot;
        private Label label38;
        private TextBox txtSkullWhyNot;
        private CheckBox cbHornsCollected;
        private CheckBox cbSkullCollected;
        private Label label36;
        private TextBox txtHowCarcassFound;
        private TextBox txtCauseOfDeath;
        private Label label35;
        private Label label34;
        private Label label31;
        private TextBox txtDateCarcassFound;
        private Label label33;
        private ComboBox cbTimeSinceDeath;
        private DataGridView dgSightings;
        private Label label56;
        private Label label57;
        private DataGridView dgCalves;
        private Label label58;
        private Button btnCalf;
        private Button btnRefresh;
        private Button btnEdit;
        private Label label61;
        private TextBox txtIntroductionArea;
        private Label label60;
        private TextBox txtIntroductionDDE;
        private Label label59;
        private TextBox txtIntroductionDDS;
        private Label label62;
        private TextBox txtCaptureArea;
        private Label label65;
        private TextBox txtMortalityArea;
        private Label label64;
        private TextBox txtMortalityDDE;
        private Label label63;
        private TextBox txtMortalityDDS;
        private Label label66;
        private Button btnAddSighting;
        private Label label69;
        private TextBox txtNotchArea;
        private Label label68;
        private TextBox txtNotchDDE;
        private Label label67;
        private TextBox txtNotchDDS;
        private TextBox txtCalfName;
        private Label label70;
        private TabPage tbImages;
        private PictureBox pbImage;
        private Button btnNext;
        private Button btnPrev;
        private Label label72;
        private TextBox txtImageNotes;
        private Label lblPic;
        private Button btnDelete;
        private Button btnUpload;
        private Label label71;
        private OpenFileDialog ofPictures;
        private Label label73;
        private CheckBox cbIgnoreInPopEstimate;
        private TabPage tpBREP;
        private ComboBox cbOwnership;
        private TextBox txtOwnershipConferred;
        private Label label74;
        private Label label75;
        private Label label76;
        private Button btnExport;
        private Button btnMap;
        private ContextMenuStrip cmMenu;
        private ToolStripMenuItem viewOnMapToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private Label label78;
        private Button btnHardCopy;
        private TabPage tpDocuments;
        private Button btnDeleteFile;
        private Button btnOpenFile;
        private Button btnAddForm;
        private Label label155;
        private ListBox lbFiles;
        private Panel panel7;
        private Label label80;
        private TextBox txtGoddard;
        private Label label81;
        private TextBox txtHitchins;
        private Label label79;
        private TabPage tpImmobilisation;
        private Panel pImmobilisation;
        private Button btnAdd;
        private Button btnDeleteInt;
        private ListBox lbImmobilisations;
        private Label lblListInterations;
        private Label lbl100;
        private TextBox txtImmobilisationDate;
        private Label label82;
        private Label label84;
        private Label label89;
        private TextBox txtSampleCode;
        private Label label88;
        private TextBox txtVGL;
        private Label label87;
        private Label label86;
        private TextBox txtDDE;
        private Label label85;
        private TextBox txtDDS;
        private Label label93;
        private TextBox txtDHDestination;
        private Label label91;
        private TextBox txtPosterior;
        private Label label92;
        private TextBox txtAnterior;
        private Label label90;
        private Label label102;
        private Label label101;
        private Label label98;
        private TextBox txtDHPostBS;
        private Label label99;
        private TextBox txtDHPostMass;
        private Label label100;
        private TextBox txtDHPostLength;
        private Label label97;
        private TextBox txtDHAntBS;
        private Label label95;
        private TextBox txtDHAntMass;
        private Label label96;
        private TextBox txtDHAntLength;
        private Label label94;
        private Label label114;
        private TextBox txtPostTag;
        private Label label113;
        private TextBox txtAntTag;
        private Label label104;
        private Label label105;
        private Label label106;
        private TextBox txtPostBS;
        private Label label108;
        private TextBox txtPostLength;
        private Label label109;
        private TextBox txtAntBS;
        private Label label111;
        private TextBox txtAntLength;
        private Label label112;
        private Label label103;
        private TextBox txtNeck;
        private Label label121;
        private Label label122;
        private TextBox txtDateOff;
        private Label label117;
        private TextBox txtFreq;
        private ComboBox cbTransType;
        private Label label118;
        private Label label119;
        private Label label120;
        private TextBox txtDateOn;
        private Label label115;
        private Label label116;
        private Label label13;
        private TextBox txtImmobilisationNotes;
        private Label label77;
        private TextBox txtCost;
        private TabPage tpEarthRanger;
        private DataGridView dgvTrackingData;
        private Label lblERID;
        private TextBox txtEarthRangerID;
        private Button btnGetTrackingData;
        private Button btnFamilyTree;
        private CheckedListBox clbActions;
        private Label label107;
        private Button btnExportTrackingData;
        private CheckBox cbPresumedDead;
        private TabPage tpGenetics;
        private ListBox lbGeneticDocuments;
        private DataGridView dgvGeneticData;
        private ListBox lbGeneticSamples;
        private Label label123;
        private Label label110;
        private Label label83;
        private Button btnAddGeneticData;
        private Button btnDeleteGeneticDocument;
        private Button btnOpenGeneticDocument;
        private Button btnDeleteGeneticSample;
        private Label label124;
        private ComboBox cbSire;
        private Button btnClearFather;
        #endregion


        #region "Form Initialisation"
        /// <summary>
        /// Builds only the designer controls; none of the rhino loading done by the other
        /// constructors runs, so formrhino and data stay null.
        /// </summary>
        public frmRhino()
        {
            InitializeComponent();
        }
        //Initialisation of main Rhino Screen opened from the list of Rhino's
        public frmRhino(int rhinoID, string rhinospecies)
        {
            this.rhinotype = rhinospecies;
            InitializeComponent();
            // Ensure immobilisation panel is hidden by default
            this.pImmobilisation.Visible = false;
            this.btnDeleteInt.Visible = false;

            this.deletedImmobilisations = new List<cImmobilisation>();
            userstate();
            this.rhinotype = rhinospecies;
            // Removing the BREP tab on non-BREP sites shifts the index of every tab that followed
            // it down by one, which matters for the constructor that selects a tab by index.
            if(!GlobalVars.Current.brepsite)
            {
                tcMain.TabPages.Remove(tpBREP);
            }
            // Every later step in this constructor depends on this connection and on the rhino
            // loaded next.
            data = new cDatabase(GlobalVars.Current.databaselocation);
            formrhino = data.returnRhino(rhinoID); //Finds selected Rhino in Database

            // Runs before the bindings, so the picture and its Delete and Edit buttons already
            // match formrhino.name when the form appears.
            setupimage();

            // DisplayMember and ValueMember are both "data", so the selected value is the text
            // itself, for example "Female", rather than an index.
            DataStore[] sexitems = new DataStore[]
            {
                new DataStore("Male"),
                new DataStore("Female"),
                new DataStore("Unknown")
            };
            cbSex.DataSource = sexitems;
            cbSex.DisplayMember = "data";
            cbSex.ValueMember = "data";

            // The same "data" member setup applies, so choosing the blank first entry yields an
            // empty string as the ownership value.
            DataStore[] ownershipsitems = new DataStore[]
            {
                new DataStore(""),              // blank - None
                new DataStore("EKZNW"),         // fixed value "EKZNW"
                new DataStore(GlobalVars.Current.reservename)  // variable reserveName
            };
            cbOwnership.DataSource = ownershipsitems;
            cbOwnership.DisplayMember = "data";
            cbOwnership.ValueMember = "data";

            // Entries run from shortest to longest time since death; ">6 Month" is the only
            // open-ended upper choice.
            DataStore[] timeitems = new DataStore[]
            {
                new DataStore("<24 Hours"),
                new DataStore("<1 Week"),
                new DataStore("<1 Month"),
                new DataStore("<3 Month"),
                new DataStore("<6 Month"),
                new DataStore(">6 Month"),
            };
            cbTimeSinceDeath.DataSource = timeitems;
            cbTimeSinceDeath.DisplayMember = "data";
            cbTimeSinceDeath.ValueMember = "data";

            //For combobox of Sections
            DataTable sections = data.returnDataTable("qrySection","WHERE ReserveID = " + GlobalVars.Current.reserve);
            cbSection.DataSource = sections;
            cbSection.DisplayMember = "SectionName";
            cbSection.ValueMember = "SectionID";
            
            // Doubles each single quote so the species stays inside the quoted SQL literal below,
            // for example a'b becomes a''b; a null species becomes an empty string.
            string safeRhinotype = (rhinotype ?? "").Replace("'", "''");
            //for combobox of mother
            DataTable rhinosit = data.returnDataTable("qryFemales", "WHERE ReserveID = " + GlobalVars.Current.reserve + " AND Rhinotype='"+safeRhinotype+"'");
            cbMother.DataSource = rhinosit;
            cbMother.DisplayMember = "RhinoName";
            cbMother.ValueMember = "RhinoID";
            
            //For combobox of Father
            DataTable males = data.returnDataTable("qryMales", "WHERE ReserveID = " + GlobalVars.Current.reserve + " AND Rhinotype='" + safeRhinotype + "'");
            cbSire.DataSource = males;
            cbSire.DisplayMember = "RhinoName";
            cbSire.ValueMember = "RhinoID";
            // Called only after every data-backed combo box has its DataSource, DisplayMember and
            // ValueMember set.
            setupbindings();
            setupdatagrids();

            getdata();
            // getdocuments is called once with each value of its flag.
            getdocuments(false);
            getdocuments(true);

            setupTrackingData();
            setupGeneticData();
            
            // Both the window title and the heading label show the loaded rhino's name.
            this.Text = "Viewing Information for " + formrhino.name;
            lblMain.Text = formrhino.name;
            
            DataStore[] transitems = new DataStore[]
            {
                new DataStore("Foot Collar"),
                new DataStore("Horn Transmitter")
            };
            cbTransType.DataSource = transitems;
            cbTransType.DisplayMember = "data";
            cbTransType.ValueMember = "data";

            // The list box is bound to this list object itself, which the close check later
            // compares with a fresh read.
            immobilisations = data.getImmobilsationPerRhino(formrhino.ID);
            lbImmobilisations.DataSource = immobilisations;

        }
        //Also opens the rhino selected, but records that it was opened via a different form so information is sent back to the parent form (i.e. list of rhinos, or kinship etc)
        public frmRhino(int rhinoID, frmRhino parentform, string rhinospecies) : this(rhinoID, rhinospecies)
        {
            // The chained main constructor has already loaded everything by the time these fields
            // are set.
            formpassed = true;
            passedform = parentform;
            this.rhinotype = rhinospecies;
        }
        //Also opens the selected rhino, but records that it was opened via the events screen (for rhinos at sites, or nests)
        public frmRhino(short rhinoID, short tabindex, frmEvents parentevents, string rhinospecies) : this(rhinoID, rhinospecies)
        {
            // The short ID is widened to int by the chained call, and tabindex is applied only
            // after the BREP tab may have been removed, so it counts only the tabs that remain.
            eventspassed = true;
            passedevents = parentevents;
            tcMain.SelectedIndex = tabindex;
        }
        //Opens the selected rhino on the immobilisation tab with the given immobilisation selected
        public frmRhino(int rhinoID, string rhinospecies, int immobilisationID) : this(rhinoID, rhinospecies)
        {
            this.rhinotype = rhinospecies;
            // Finds the tab by its Name rather than by position, so it stays correct whether or
            // not the BREP tab was removed; if no tab matches, the selection is left unchanged.
            TabPage immobilisationPage = tcMain.TabPages.Cast<TabPage>().FirstOrDefault(tp => tp.Name == "tpImmobilisation");
            if (immobilisationPage != null)
            {
                tcMain.SelectedTab = immobilisationPage;
            }
            // Selects the first list item whose immobilisationID matches; if none matches, the
            // list keeps its default selection.
            foreach (object item in lbImmobilisations.Items)
            {
                cImmobilisation immobilisation = item as cImmobilisation;
                if (immobilisation != null && immobilisation.immobilisationID == immobilisationID)
                {
                    lbImmobilisations.SelectedItem = item;
                    break;
                }
            }
        }
        #endregion
        #region "Form Controls"
        /// <summary>
        /// Saves without any prompt; closing from here does not pass through the unsaved-change
        /// check in btnClose_Click.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            //Saves the changes and closes the form
            savechanges();
            this.Close();
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Both the combo box and the rhino object are set to -1, the value this form uses for
            // no mother.
            cbMother.SelectedValue = -1;
            formrhino.mothersid = -1;
        }
        private void btnDeleteImage_Click(object sender, EventArgs e)
        {
            string message = "Delete Image";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            // Yes is the default button, so pressing Enter confirms the deletion.
            DialogResult result = MessageBox.Show(this, "Are you Sure You Want to Delete the Current Image", message, buttons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                // Nothing happens when no picture file exists for the current name.
                if (File.Exists(Directory.GetParent(Application.ExecutablePath) + "\\rhinoimages\\" + formrhino.name + ".jpg"))
                {
                    // The picture box is cleared before the file is deleted; setupimage then finds
                    // no file and hides the Delete and Edit buttons.
                    pbRhino.Image = null;
                    File.Delete(Directory.GetParent(Application.ExecutablePath) + "\\rhinoimages\\" + formrhino.name +".jpg");
                    setupimage();
                }
            }
        }
        /// <summary>
        /// Looks for &lt;executable folder&gt;\rhinoimages\&lt;name&gt;.jpg, so a rhino named Zulu
        /// maps to rhinoimages\Zulu.jpg; when the file exists it shows the picture and the Delete
        /// and Edit buttons, otherwise it clears the picture and hides them.
        /// </summary>
        public void setupimage() //if the rhino name is changed, makes it easier to display the corresponding image
        {
            if (File.Exists(Directory.GetParent(Application.ExecutablePath) + "\\rhinoimages\\" + formrhino.name + ".jpg"))
            {
                btnDeleteImage.Visible = true;
                btnEdit.Visible = true;
                // The file is read fully into memory first, so the file itself is not held open
                // and can later be deleted or replaced.
                Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(Directory.GetParent(Application.ExecutablePath) + "\\rhinoimages\\" + formrhino.name + ".jpg")));
                // The picture is copied onto a separate Bitmap so the original image can be
                // disposed, and the previously shown image is disposed before it is replaced.
                Bitmap loBMP = new Bitmap(img);
                using (Graphics g = Graphics.FromImage(loBMP))
                    g.DrawImage(img, new Rectangle(0, 0, loBMP.Width, loBMP.Height));
                img.Dispose();
                pbRhino.Image?.Dispose();
                pbRhino.Image = loBMP;
                
            }
            else
            {
                pbRhino.Image = null;
                btnDeleteImage.Visible = false;
                btnEdit.Visible = false;
            }
        }
        private void btnDrawImage_Click(object sender, EventArgs e)
        {
            // Convert.ToInt16 throws if the notch number does not fit in a short; this form is
            // passed along and the notch screen is shown owned by it but not modally.
            frmCreateNotches top = new frmCreateNotches(formrhino.name, Convert.ToInt16(formrhino.notchno), this, rhinotype);
            top.Show(this);
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hashes the rhino as it is now in memory, including any edits from the bound
            // controls.
            var rhinoHash = GetObjectHash(formrhino);
            // Compares the in-memory rhino with a fresh copy read from the database, so any edit
            // made since loading, including one made indirectly by another screen through this
            // form, counts as an unsaved change.
            var dataRhinoHash = GetObjectHash(data.returnRhino(Convert.ToInt32(formrhino.ID)));
            var immobilisationsHash = GetHash(immobilisations);
            var dataImmobilisationsHash =  GetHash(data.getImmobilsationPerRhino(formrhino.ID));
            // The "Changed" flags are true when the hashes differ, meaning there are unsaved
            // changes. Both the rhino and its immobilisation list are checked; a change to either
            // one raises the prompt.
            bool isImmobilChanged = immobilisationsHash != dataImmobilisationsHash;
            bool isRhinoChanged = rhinoHash != dataRhinoHash;
            // Any difference between either pair of hashes counts as a change; when nothing
            // differs, the form closes without a prompt.
            bool isChanged = isImmobilChanged | isRhinoChanged;

            if (isChanged)
            {
                // Only Yes and No are offered, so either answer closes the form; Yes saves first,
                // while No discards the unsaved edits.
                DialogResult result = MessageBox.Show("You have made changes to this rhino. Do you want to save them?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if(result == DialogResult.Yes)
                {
                    savechanges();
                    this.Close();
                }
                else if(result == DialogResult.No)
                {
                    this.Close();
                }
            }
            else { this.Close(); }
        }

        #endregion
    }
}
