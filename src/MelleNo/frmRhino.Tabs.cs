/*
 * Edits one rhino, formrhino, by binding its fields and those of the selected immobilisation or
 * genetic sample straight to the controls, so edits change those objects rather than the database.
 * It also loads the rhino's sightings, calves, tracking points and marker readings into grids, and
 * keeps its photographs and documents as files in per-ID folders beside the executable. The family
 * tree is drawn by piping PlantUML text through an external java process. Removed immobilisations
 * and samples that already have an ID are only collected in deletedImmobilisations and
 * samplestodelete here. setupbindings needs the mother and sire lists loaded first, and
 * getreadings needs samples loaded first.
 */
using Newtonsoft.Json;
using RhinoDatabase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MelleNo
{
    public partial class frmRhino : Form
    {
        /// <summary>
        /// Loaded from tblImmobilisationType the first time an immobilisation is shown, then reused
        /// for every later selection on this form.
        /// </summary>
        private DataTable immobilisationTypes;

        #region "Setup"
        /// <summary>
        /// Editing is allowed only when the user has logged in: otherwise text boxes are read-only
        /// and the choices and the buttons that change data are disabled.
        /// </summary>
        private void userstate()
        {
            // Login state is read on each call, so calling userstate again after it changes
            // updates the whole form.
            bool edit = GlobalVars.Current.loggedin;
            setediting(this, edit);
            // These buttons are set one by one because setediting only touches text boxes, combo
            // boxes, check boxes and checked list boxes; buttons left out of this list stay
            // enabled.
            foreach (Control c in new Control[] { btnUpdate, btnClear, btnClearFather, btnCalf, btnAddSighting, btnDrawImage, btnEdit, btnDeleteImage,
                btnUpload, btnDelete, btnAddForm, btnDeleteFile, btnAdd, btnDeleteInt, btnGetTrackingData, btnAddGeneticData, btnAddGeneticSample,
                btnDeleteGeneticSample, btnDeleteGeneticDocument })
                c.Enabled = edit;
            // A menu item is not in any Controls collection, so the recursive walk in setediting
            // never reaches it.
            deleteToolStripMenuItem.Enabled = edit;
        }

        /// <summary>
        /// Walks the whole control tree below parent. txtID is read-only even when editing is
        /// allowed.
        /// </summary>
        private void setediting(Control parent, bool edit)
        {
            foreach (Control c in parent.Controls)
            {
                // Text boxes are made read-only rather than disabled, so their text can still be
                // selected and copied.
                if (c is TextBox)
                    ((TextBox)c).ReadOnly = !edit || c == txtID;
                else if (c is ComboBox || c is CheckBox || c is CheckedListBox)
                    c.Enabled = edit;
                // Recurses into every child, so boxes inside panels, group boxes and tab pages are
                // reached too.
                setediting(c, edit);
            }
        }

        /// <summary>
        /// Binds a control to a field of source: text boxes by Text, combo boxes by SelectedValue,
        /// check boxes by Checked. Dates show and are read in GlobalVars.Current.dateformat, numbers
        /// in the current culture; an empty box clears a field that may be empty, and text that
        /// cannot be read leaves the field as it was.
        /// </summary>
        private void bind(Control c, object source, string field)
        {
            // Any other kind of control, such as a label, is bound by Text.
            string property = c is ComboBox ? "SelectedValue" : c is CheckBox ? "Checked" : "Text";
            // Formatting is enabled so the Format and Parse handlers below run; without handlers
            // the default conversion applies.
            Binding b = new Binding(property, source, field, true);
            // field must be the exact, case-sensitive name of a public property of source's
            // runtime type, or prop is null and the next line throws.
            System.Reflection.PropertyInfo prop = source.GetType().GetProperty(field);
            // For a Nullable field such as DateTime?, type becomes DateTime while
            // prop.PropertyType stays DateTime?; that difference later marks the field as one that
            // may be empty.
            Type type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (c is ComboBox)
                b.Parse += (s, e) => e.Value = e.Value == null || e.Value is DBNull ? prop.GetValue(source) : e.Value;
            // String fields need no handlers; only non-string fields bound by Text are formatted
            // and parsed here.
            if (property == "Text" && type != typeof(string))
            {
                // Dates use the program's date format; other values go through Convert.ToString,
                // so a null field shows as an empty box.
                b.Format += (s, e) => e.Value = e.Value is DateTime ? ((DateTime)e.Value).ToString(GlobalVars.Current.dateformat) : Convert.ToString(e.Value);
                b.Parse += (s, e) =>
                {
                    string text = Convert.ToString(e.Value).Trim();
                    // The field's value is read at parse time, so writing it back on a failed
                    // parse leaves the field unchanged.
                    object old = prop.GetValue(source);
                    DateTime date;
                    double number;
                    // Example: an empty box on a DateTime? field gives null and clears it; on a
                    // plain double or int field the old value is kept, since such a field cannot
                    // be empty.
                    if (text == "")
                        e.Value = type != prop.PropertyType ? null : old;
                    else if (type == typeof(DateTime))
                        e.Value = DateTime.TryParseExact(text, GlobalVars.Current.dateformat, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date : old;
                    else
                        e.Value = double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number) ? Convert.ChangeType(number, type) : old;
                };
            }
            // The binding is added only after its handlers are attached, so the value shown when
            // it is added is already formatted.
            c.DataBindings.Add(b);
        }

        /// <summary>
        /// Removes a control's bindings. Mono leaves a removed binding listening to its control
        /// (writing into the object it was bound to), so each is stopped first.
        /// </summary>
        private static void unbind(Control c)
        {
            foreach (Binding old in c.DataBindings) old.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            c.DataBindings.Clear();
        }

        /// <summary>
        /// Binds every field of the rhino to its control.
        /// </summary>
        private void setupbindings()
        {
            // A blank choice stands for no mother (-1) and no sire (0), so a cleared choice is an item of the list.
            foreach (var (combo, none) in new[] { (cbMother, -1), (cbSire, 0) })
            {
                // The combo's DataSource must already be a DataTable with RhinoID and RhinoName
                // columns, or this cast fails.
                DataTable rhinos = (DataTable)combo.DataSource;
                DataRow blank = rhinos.NewRow();
                blank["RhinoID"] = none;
                blank["RhinoName"] = "";
                // The blank row goes first in the list. Each call adds another blank row, so this
                // runs once for each loaded list.
                rhinos.Rows.InsertAt(blank, 0);
            }
            // Each pair names a cRhino property exactly as GetProperty needs it; the control's
            // kind decides whether Text, SelectedValue or Checked carries the value.
            var fields = new (Control, string)[]
            {
                (txtID, "ID"), (txtName, "name"), (cbSex, "sex"), (txtDateOfBirth, "dateofbirth"), (cbSection, "section"), (txtArea, "area"),
                (cbMother, "mothersid"), (cbSire, "sireid"), (cbInPopulation, "inpopulation"), (cbIgnoreInPopEstimate, "ignoreinpopestimate"), (txtNotes, "notes"),
                (cbClean, "clean"), (txtNotchNo, "notchno"), (txtNotchDate, "notchdate"), (txtNotchDDS, "notchdds"), (txtNotchDDE, "notchdde"), (txtNotchArea, "notcharea"),
                (txtTransmitterFreq, "transmitterfreq"), (txtAntTrans, "anttransponder"), (txtPosTrans, "postransponder"), (txtNeckTrans, "necktransponder"),
                (cbAtMothersFoot, "atmothersfoot"), (txtCalfName, "calfname"),
                (txtIntroductionDate, "introductiondate"), (txtSourcePopulation, "sourcepopulation"), (txtBodyCondition, "bodycondition"),
                (txtIntroductionDDS, "introductiondds"), (txtIntroductionDDE, "introductiondde"), (txtIntroductionArea, "introductionarea"),
                (txtCaptureDate, "capturedate"), (txtCaptureDDS, "capturedds"), (txtCaptureDDE, "capturedde"), (txtCaptureArea, "capturearea"),
                (txtDestination, "destination"), (cbSuccessfullTranslocation, "successfulltranslocation"), (txtCaptureNotes, "capturecomments"),
                (txtDateOfDeath, "dateofdeath"), (txtDateCarcassFound, "datecarcassfound"), (cbTimeSinceDeath, "timesincedeath"), (txtMortalityDDS, "mortalitydds"),
                (txtMortalityDDE, "mortalitydde"), (txtMortalityArea, "mortalityarea"), (txtCauseOfDeath, "causeofdeath"), (txtHowCarcassFound, "howcarcassfound"),
                (cbPMConducted, "pmconducted"), (cbPresumedDead, "presumeddead"), (txtMortalityNotes, "mortalitynotes"), (txtHitchins, "ageatdeathhitchins"), (txtGoddard, "ageatdeathgoddard"),
                (cbSkullCollected, "skullcollected"), (txtSkullWhyNot, "skullwhynot"), (cbHornsCollected, "hornscollected"), (txtHornsWhyNot, "hornswhynot"),
                (txtSkullDestination, "skulldestination"), (txtSkullTagNo, "skulltagno"),
                (txtAntHornDestination, "anthorndestination"), (txtAntHornTagNo, "anthorntagno"), (txtAntHornMass, "anthornmass"), (txtAntHornLength, "anthornlength"), (txtAntHornBasalCircum, "anthornbasalcircum"),
                (txtPosHornDestination, "poshorndestination"), (txtPosHornTagNo, "poshorntagno"), (txtPosHornMass, "poshornmass"), (txtPosHornLength, "poshornlength"), (txtPosHornBasalCircum, "poshornbasalcircum"),
                (cbOwnership, "ownership"), (txtOwnershipConferred, "dateownershipconferred"), (txtEarthRangerID, "earthrangerid")
            };
            // Every control is bound to the same formrhino object, so all edits land in that one
            // object.
            foreach (var (control, field) in fields)
                bind(control, formrhino, field);
        }

        /// <summary>
        /// The grids only display data; changes go through other forms, opened by double-clicking a
        /// row or by the buttons.
        /// </summary>
        private void setupdatagrids()
        {
            foreach (DataGridView grid in new[] { dgSightings, dgCalves, dgvTrackingData, dgvGeneticData })
            {
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.MultiSelect = false;
                // Full-row, single selection makes CurrentRow the one row that the sighting menu
                // items act on.
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            }
        }

        /// <summary>
        /// Loads the rhino's sightings and its calves (the rhinos whose mother it is: who each is).
        /// </summary>
        public void getdata()
        {
            // sightings and calves are kept in fields because the PDF hard copy uses them as
            // loaded here.
            sightings = data.getsightings(formrhino.ID);
            dgSightings.DataSource = sightings;
            // The whole rhino table is read and filtered in memory on the mother's ID. Rows keep
            // the order the query returns because the view's sort is empty, and ToTable keeps just
            // these five columns, with duplicates allowed.
            calves = new DataView(data.returnDataTable("tblRhino", "ORDER BY DateOfBirth"), "MothersID = " + formrhino.ID, "", DataViewRowState.CurrentRows)
                .ToTable(false, "RhinoID", "RhinoName", "Sex", "DateOfBirth", "InPopulation");
            dgCalves.DataSource = calves;
        }

        /// <summary>
        /// Each rhino keeps its files in a folder of its own, named by its ID, beside the exe.
        /// </summary>
        private string rhinofolder(string folder)
        {
            // Example: with folder "images" and ID 12 the path is the executable's directory, then
            // images, then 12.
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), folder, formrhino.ID.ToString());
        }

        private string documentfolder(bool genetics)
        {
            return rhinofolder(genetics ? "geneticdocuments" : "documents");
        }

        /// <summary>
        /// Lists the rhino's documents, or with genetics its genetics documents.
        /// </summary>
        private void getdocuments(bool genetics)
        {
            // The box is cleared first, so a rhino with no folder shows an empty list.
            ListBox box = genetics ? lbGeneticDocuments : lbFiles;
            box.Items.Clear();
            // Only file names are listed; opendocument and deletedocument join the selected name
            // back onto the same folder.
            if (Directory.Exists(documentfolder(genetics)))
                box.Items.AddRange(Directory.GetFiles(documentfolder(genetics)).Select(Path.GetFileName).OrderBy(f => f).ToArray());
        }

        private void setupTrackingData()
        {
            // btnGetTrackingData takes the first row's Date as its start, and btnMap passes this
            // same table to the map, so both see what was loaded here.
            trackingDataTable = data.getTrackingData(formrhino.ID);
            dgvTrackingData.DataSource = trackingDataTable;
        }

        private void setupGeneticData()
        {
            samples = data.getsamples(formrhino.ID);
            // Any pending sample deletions are dropped whenever the samples are loaded again.
            samplestodelete = new List<cGeneticSample>();
            // DisplayMember is set before DataSource, so the list shows sample numbers from the
            // start.
            lbGeneticSamples.DisplayMember = "uniqueSampleNumber";
            lbGeneticSamples.DataSource = samples;
            // Readings come last because getreadings matches against the samples just loaded.
            getreadings();
        }

        /// <summary>
        /// Shows the marker readings in genetics.db of the rhino's samples: those imported for this
        /// rhino and those whose sample ID is one of its sample numbers.
        /// </summary>
        private void getreadings()
        {
            // The store is opened only to run one query and is closed before filtering, which
            // works on the in-memory table.
            cGeneticData store = new cGeneticData(null);
            // The LEFT JOIN keeps readings that have no tblSample row; their RhinoID is null, so
            // they can match only by sample number.
            DataTable readings = store.queryTable("SELECT r.SampleID, r.MarkerID, r.Allele1, r.Allele2, s.RhinoID FROM tblMarkerReading r LEFT JOIN tblSample s ON s.SampleID = r.SampleID ORDER BY r.SampleID, r.MarkerID");
            store.close();
            List<string> numbers = samples.Select(s => s.uniqueSampleNumber).ToList();
            var mine = readings.AsEnumerable().Where(r => (!r.IsNull("RhinoID") && Convert.ToDouble(r["RhinoID"]) == formrhino.ID) || numbers.Contains(r["SampleID"].ToString()));
            // CopyToDataTable throws on an empty sequence, so with no matches an empty clone is
            // shown, which keeps the grid's columns.
            dgvGeneticData.DataSource = mine.Any() ? mine.CopyToDataTable() : readings.Clone();
        }

        /// <summary>
        /// A value hash of an object (its fields as JSON), so an edited copy and a fresh copy from
        /// the database can be compared.
        /// </summary>
        private string GetObjectHash(object value)
        {
            // Two objects hash alike only when their JSON is identical, so every serialised member
            // must be equal. The result is the 32-byte digest as a 44-character Base64 string.
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value))));
        }

        private string GetHash(List<cImmobilisation> list)
        {
            // The list is serialised in order, so the same immobilisations in a different order
            // give a different hash.
            return GetObjectHash(list);
        }

        private void frmRhino_Load(object sender, EventArgs e)
        {
            // Only the photographs are loaded when the form loads.
            getimages();
        }
        #endregion

        #region "Checks"
        /// <summary>
        /// Validating handler for decimal boxes; it checks the sender only.
        /// </summary>
        private void decimal_Validating(object sender, CancelEventArgs e)
        {
            checknumber((TextBox)sender, e, Validator.ValidateDecimalFields);
        }

        /// <summary>
        /// Validating handler for whole-number boxes; it checks the sender only.
        /// </summary>
        private void integer_Validating(object sender, CancelEventArgs e)
        {
            checknumber((TextBox)sender, e, Validator.ValidateIntegerFields);
        }

        /// <summary>
        /// An empty box is allowed (it clears the field); anything else must be a number.
        /// </summary>
        private void checknumber(TextBox box, CancelEventArgs e, Func<TextBox[], bool> valid)
        {
            // The validators take an array, so the single box is wrapped in one.
            if (box.Text.Trim() != "" && !valid(new[] { box }))
            {
                MessageBox.Show(this, "\"" + box.Text + "\" is not a valid number.", "Number");
                // Cancelling keeps focus in the box until its text is a number or is cleared, so
                // bind's Parse never sees the bad text.
                e.Cancel = true;
            }
        }
        #endregion

        #region "General, calves and family tree"
        private void btnClearFather_Click(object sender, EventArgs e)
        {
            // 0 is the value of the blank sire row inserted in setupbindings, so the combo shows
            // blank.
            cbSire.SelectedValue = 0;
            // The field is written as well, so the object holds 0 whatever the binding does with
            // the combo's value.
            formrhino.sireid = 0;
        }

        private void btnCalf_Click(object sender, EventArgs e)
        {
            // The calf takes this rhino as mother and its section, is born today, and is marked in
            // the population and at its mother's foot.
            cRhino calf = new cRhino { name = "Calf of " + formrhino.name, sex = "Unknown", section = formrhino.section, mothersid = (int)formrhino.ID,
                dateofbirth = DateTime.Today, inpopulation = true, atmothersfoot = true, clean = true };
            // The calf is written to the database at once, before any form is shown for it.
            data.rhinoDataOperation(calf, OP_TYPE.INSERT, true, rhinotype);
            // Reloading puts the new calf in the calves grid.
            getdata();
            // The calf's form opens on the rhino that returnRhino(-1) returns, with this form
            // passed in and as its owner.
            new frmRhino((int)data.returnRhino(-1).ID, this, rhinotype).Show(this);
        }

        private void dgCalves_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // boundrow gives null for header clicks (index -1) and rows not backed by a
            // DataRowView.
            DataRow row = boundrow(dgCalves, e.RowIndex);
            if (row != null)
                new frmRhino(Convert.ToInt32(row["RhinoID"]), this, rhinotype).Show(this);
        }

        private void btnFamilyTree_Click(object sender, EventArgs e)
        {
            Image tree = familytree(data.getFamilyTree((int)formrhino.ID, rhinotype));
            // The window's client area starts at the image's size; Zoom keeps the tree's
            // proportions when the window is resized.
            Form show = new Form { Text = "Family tree of " + formrhino.name, ClientSize = tree.Size };
            show.Controls.Add(new PictureBox { Image = tree, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
            show.Show(this);
        }

        /// <summary>
        /// Draws PlantUML text as a PNG with Debian's plantuml jar. That version (1.2020) has no
        /// node colours in WBS diagrams ("*[#5AA3B1] name" is a syntax error there), so a node's
        /// colour is given to its name as a text background instead; and it draws a legend at the
        /// bottom over the tree, so the legend goes above it.
        /// </summary>
        private static Image familytree(string plantuml)
        {
            // Each line such as "**[#5AA3B1] Name" becomes "** <back:#5AA3B1>Name</back>".
            // Multiline mode anchors on every line, and \r? stops a trailing carriage return from
            // ending up inside the tag.
            plantuml = Regex.Replace(plantuml, @"^(\*+)\[(#\w+)\] (.*?)\r?$", "$1 <back:$2>$3</back>", RegexOptions.Multiline).Replace("legend left", "legend top left");
            // -pipe makes plantuml read the diagram from standard input and write the PNG to
            // standard output; both paths are fixed.
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/java", "-jar /usr/share/plantuml/plantuml.jar -pipe -tpng -charset UTF-8")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process java = Process.Start(info))
            {
                java.StandardInput.Write(plantuml);
                // Closing input tells plantuml the diagram is complete; until then it would wait
                // for more.
                java.StandardInput.Close();
                MemoryStream png = new MemoryStream();
                // All output is read before WaitForExit, so a large PNG cannot fill the pipe and
                // stall both processes.
                java.StandardOutput.BaseStream.CopyTo(png);
                // If java writes no PNG, Image.FromStream below throws on the empty stream.
                java.WaitForExit();
                // A copy, as setupimage makes: Mono does not paint the stream's image itself.
                return new Bitmap(Image.FromStream(png));
            }
        }

        private void btnHardCopy_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = formrhino.name + ".pdf" };
            // The printer is given the rhino and the sightings and calves tables as getdata last
            // loaded them, so getdata must have run before this.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                new cPDFPrinter(formrhino, sightings, calves, rhinotype, dialog.FileName);
        }
        #endregion

        #region "Images"
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // The path is built from the rhino's name under rhinoimages, not from the per-ID
            // images folder that getimages reads.
            Process.Start(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "rhinoimages", formrhino.name + ".jpg"));
        }

        /// <summary>
        /// The rhino's photographs are the files in its images folder; each may have its notes in a
        /// text file of the same name with .txt added.
        /// </summary>
        private void getimages()
        {
            string folder = rhinofolder("images");
            // Every file except .txt notes counts as a photograph. A missing folder gives an empty
            // list.
            imagelist = Directory.Exists(folder) ? Directory.GetFiles(folder).Where(f => !f.EndsWith(".txt")).OrderBy(f => f).ToArray() : new string[0];
            // Keeps the index in range after the list changes: with 5 images left and selectedpic
            // 5 it becomes 4; with none, Min gives -1 and Max makes it 0.
            selectedpic = Math.Max(0, Math.Min(selectedpic, imagelist.Length - 1));
            showimage();
        }

        private void showimage()
        {
            // The picture box lets go of the old bitmap before it is disposed, so it never paints
            // a disposed image.
            pbImage.Image = null;
            currentimage?.Dispose();
            currentimage = null;
            txtImageNotes.Text = "";
            lblPic.Text = "No images";
            // With no images the form is left showing the cleared state above.
            if (imagelist.Length == 0)
                return;
            // A copy is shown, so the file is not kept locked.
            using (Image img = Image.FromFile(imagelist[selectedpic]))
                currentimage = new Bitmap(img);
            pbImage.Image = currentimage;
            lblPic.Text = "Image " + (selectedpic + 1) + " of " + imagelist.Length;
            // Notes are optional; without a .txt file the box stays empty.
            if (File.Exists(imagelist[selectedpic] + ".txt"))
                txtImageNotes.Text = File.ReadAllText(imagelist[selectedpic] + ".txt");
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Stops at the first image.
            if (selectedpic > 0)
            {
                selectedpic--;
                showimage();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Stops at the last image.
            if (selectedpic < imagelist.Length - 1)
            {
                selectedpic++;
                showimage();
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (ofPictures.ShowDialog(this) == DialogResult.OK)
            {
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(rhinofolder("images"));
                foreach (string file in ofPictures.FileNames)
                    File.Copy(file, Path.Combine(rhinofolder("images"), Path.GetFileName(file)), true);
                getimages();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (imagelist.Length > 0 && MessageBox.Show(this, "Are you sure you want to delete this image?", "Delete Image", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // File.Delete does not throw when the notes file is missing, so both deletes run
                // even for an image without notes.
                File.Delete(imagelist[selectedpic]);
                File.Delete(imagelist[selectedpic] + ".txt");
                // Reloading re-clamps selectedpic, so the image after the deleted one, or the new
                // last one, is shown.
                getimages();
            }
        }

        private void txtImageNotes_Leave(object sender, EventArgs e)
        {
            // Notes are written when the box loses focus, only if it was changed and an image is
            // shown, to the selected image's .txt file.
            if (txtImageNotes.Modified && imagelist.Length > 0)
                File.WriteAllText(imagelist[selectedpic] + ".txt", txtImageNotes.Text);
        }
        #endregion

        #region "Documents"
        private void btnAddForm_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog { Title = "Add a document to " + formrhino.name };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                Directory.CreateDirectory(documentfolder(false));
                // A document of the same name is overwritten without asking.
                File.Copy(dialog.FileName, Path.Combine(documentfolder(false), Path.GetFileName(dialog.FileName)), true);
                getdocuments(false);
            }
        }

        private void opendocument(bool genetics)
        {
            object selected = (genetics ? lbGeneticDocuments : lbFiles).SelectedItem;
            if (selected != null)
                Process.Start(Path.Combine(documentfolder(genetics), selected.ToString()));
        }

        private void deletedocument(bool genetics)
        {
            object selected = (genetics ? lbGeneticDocuments : lbFiles).SelectedItem;
            if (selected != null && MessageBox.Show(this, "Delete " + selected + "?", "Delete Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                File.Delete(Path.Combine(documentfolder(genetics), selected.ToString()));
                getdocuments(genetics);
            }
        }

        private void btnOpenFile_Click(object sender, EventArgs e) { opendocument(false); }
        private void btnDeleteFile_Click(object sender, EventArgs e) { deletedocument(false); }
        private void btnOpenGeneticDocument_Click(object sender, EventArgs e) { opendocument(true); }
        private void btnDeleteGeneticDocument_Click(object sender, EventArgs e) { deletedocument(true); }
        #endregion

        #region "Sightings"
        private static DataRow boundrow(DataGridView grid, int index)
        {
            // DataBoundItem is a DataRowView when the grid is bound to a DataTable, as these grids
            // are; anything else gives null.
            return index < 0 ? null : (grid.Rows[index].DataBoundItem as DataRowView)?.Row;
        }

        private DataRow selectedsighting()
        {
            // With no current row, nothing is selected and callers do nothing.
            return dgSightings.CurrentRow == null ? null : boundrow(dgSightings, dgSightings.CurrentRow.Index);
        }

        private void dgSightings_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataRow row = boundrow(dgSightings, e.RowIndex);
            if (row != null)
                new frmSighting(Convert.ToInt16(row["SightingID"]), this, rhinotype).Show(this);
        }

        private void btnAddSighting_Click(object sender, EventArgs e)
        {
            // The sighting form opens in insert mode, with this form passed in.
            new frmSighting(OP_TYPE.INSERT, rhinotype, this).Show(this);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads both the sightings and the calves grids.
            getdata();
        }

        private void viewOnMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRow row = selectedsighting();
            if (row != null)
                new frmMapNew(Convert.ToDouble(row["Latitude"]), Convert.ToDouble(row["Longitude"]), false).Show(this);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRow row = selectedsighting();
            // The sighting itself is deleted, so it disappears from every rhino seen in it, not
            // just this one.
            if (row != null && MessageBox.Show(this, "Delete this sighting (for every rhino seen in it)?", "Delete Sighting", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Only the ID is set; deleteSighting is given nothing else.
                data.deleteSighting(new cSighting { id = Convert.ToInt32(row["SightingID"]) });
                getdata();
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = formrhino.name + " sightings.pdf" };
            // The PDF is built from a fresh query of this rhino's sightings, not from the grid's
            // table.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                new cPDFPrinter(data.returnRhinoSightings(formrhino.ID), "Sightings of " + formrhino.name, data.getrhinoIDs(GlobalVars.Current.reserve, rhinotype), dialog.FileName);
        }

        private void btnMap_Click(object sender, EventArgs e)
        {
            // A missing introduction coordinate becomes 0.
            double[] releasesite = { formrhino.introductiondds ?? 0, formrhino.introductiondde ?? 0 };
            // Sightings are queried afresh, while the tracking points are the table
            // setupTrackingData last loaded.
            new frmMapNew(data.getsightings(formrhino.ID), trackingDataTable, formrhino.name, releasesite).Show(this);
        }
        #endregion

        #region "Immobilisations"
        /// <summary>
        /// Shows the selected immobilisation: each field bound to it, and every action type checked
        /// when the immobilisation has that action.
        /// </summary>
        private void lbImmobilisations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // formImmobilisation is shared with clbActions_ItemCheck and btnDeleteInt, which act
            // on whichever immobilisation is selected.
            formImmobilisation = lbImmobilisations.SelectedItem as cImmobilisation;
            // The panel and delete button hide when nothing is selected, such as after the last
            // immobilisation is removed.
            pImmobilisation.Visible = btnDeleteInt.Visible = formImmobilisation != null;
            if (formImmobilisation == null)
                return;
            var fields = new (Control, string)[]
            {
                (txtImmobilisationDate, "date"), (txtDDS, "dds"), (txtDDE, "dde"), (txtVGL, "vglSampleNo"), (txtSampleCode, "sampleCode"), (txtCost, "cost"),
                (txtAnterior, "antTransponder"), (txtPosterior, "postTransponder"), (txtNeck, "neckTransponder"),
                (txtDateOn, "transmitterOn"), (txtDateOff, "transmitterOff"), (cbTransType, "transmitterType"), (txtFreq, "transmitterFrequency"),
                (txtDHAntLength, "dhAntLength"), (txtDHAntMass, "dhAntMass"), (txtDHAntBS, "dhAntBasalCircum"), (txtAntTag, "dhAntTag"),
                (txtDHPostLength, "dhPostLength"), (txtDHPostMass, "dhPostMass"), (txtDHPostBS, "dhPostBasalCircum"), (txtPostTag, "dhPostTag"), (txtDHDestination, "dhDestination"),
                (txtAntLength, "rhinoAntLength"), (txtAntBS, "rhinoAntBasalCircum"), (txtPostLength, "rhinoPostLength"), (txtPostBS, "rhinoPostBasalCircum"),
                (txtImmobilisationNotes, "immobilisationNotes")
            };
            foreach (var (control, field) in fields)
            {
                // Each control is still bound to the previously selected immobilisation; that
                // binding is removed first, so edits go only to the new one.
                unbind(control);
                bind(control, formImmobilisation, field);
            }
            if (immobilisationTypes == null)
                immobilisationTypes = data.returnDataTable("tblImmobilisationType", "ORDER BY ImmobilisationTypeID");
            clbActions.Items.Clear();
            // The action list is rebuilt for each selection; an action is checked when the
            // immobilisation has a selected action of the same type ID.
            foreach (cImmobilisationAction action in data.getImmobilisationActions(immobilisationTypes, 0))
                clbActions.Items.Add(action, formImmobilisation.immobilisationActions.Any(a => a.immobilisationTypeID == action.immobilisationTypeID && a.immobilisationActionSelected));
        }

        private void clbActions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so NewValue, not the item's current
            // state, holds the user's choice.
            formImmobilisation?.updateAction((cImmobilisationAction)clbActions.Items[e.Index], e.NewValue == CheckState.Checked);
        }

        private void showimmobilisations()
        {
            // Clearing DataSource first makes the list box reread the list; assigning the same
            // list again would not show added or removed items.
            lbImmobilisations.DataSource = null;
            lbImmobilisations.DataSource = immobilisations;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A new immobilisation goes at the top and is selected, so its fields show at once.
            immobilisations.Insert(0, new cImmobilisation((int)formrhino.ID, 0));
            showimmobilisations();
            lbImmobilisations.SelectedIndex = 0;
        }

        private void btnDeleteInt_Click(object sender, EventArgs e)
        {
            if (formImmobilisation == null)
                return;
            // Only immobilisations that already have an ID are kept for deletion; a new, unsaved
            // one is simply dropped.
            if (formImmobilisation.immobilisationID != 0)
                deletedImmobilisations.Add(formImmobilisation);
            immobilisations.Remove(formImmobilisation);
            showimmobilisations();
        }
        #endregion

        #region "EarthRanger"
        /// <summary>
        /// Imports the rhino's points from EarthRanger, from the day of its newest stored point (or
        /// its introduction or birth) up to today.
        /// </summary>
        private void btnGetTrackingData_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(formrhino.earthrangerid))
            {
                MessageBox.Show(this, "Enter the rhino's EarthRanger ID first.", "Tracking Data");
                return;
            }
            // Start date: the first stored point's Date, else the introduction date, else the date
            // of birth, else today.
            DateTime start = trackingDataTable.Rows.Count > 0 ? (DateTime)trackingDataTable.Rows[0]["Date"] : formrhino.introductiondate ?? formrhino.dateofbirth ?? DateTime.Today;
            data.importTrackingData(formrhino.ID, formrhino.earthrangerid, rhinotype, start, DateTime.Today);
            // Reloads the table so the grid and the next import start from the new points.
            setupTrackingData();
        }

        private void btnExportTrackingData_Click(object sender, EventArgs e)
        {
            // DateTime.MinValue sets no lower date limit, so the export runs from the earliest
            // point up to today.
            new cTrackingExporter(DateTime.MinValue, DateTime.Today, true);
        }
        #endregion

        #region "Genetics"
        private void lbGeneticSamples_SelectedIndexChanged(object sender, EventArgs e)
        {
            cGeneticSample sample = lbGeneticSamples.SelectedItem as cGeneticSample;
            // Each box is unbound and emptied; with no sample selected the boxes stay empty and
            // unbound.
            foreach (var (control, field) in new (Control, string)[] { (txtSampleNumber, "uniqueSampleNumber"), (txtSampleDate, "sampleDate"), (txtSampleSource, "sampleSource") })
            {
                unbind(control);
                control.Text = "";
                if (sample != null)
                    bind(control, sample, field);
            }
        }

        private void txtSampleNumber_Validated(object sender, EventArgs e)
        {
            // ResetItem makes the list box redraw the item, so an edited sample number shows in
            // the list.
            if (lbGeneticSamples.SelectedIndex >= 0)
                samples.ResetItem(lbGeneticSamples.SelectedIndex);
        }

        private void btnAddGeneticSample_Click(object sender, EventArgs e)
        {
            samples.Add(new cGeneticSample { sampleDate = DateTime.Today });
            // The new sample is last in the list; selecting it binds its fields for editing.
            lbGeneticSamples.SelectedIndex = samples.Count - 1;
        }

        private void btnDeleteGeneticSample_Click(object sender, EventArgs e)
        {
            cGeneticSample sample = lbGeneticSamples.SelectedItem as cGeneticSample;
            if (sample == null)
                return;
            // Only samples that already have an ID are kept for deletion; a new one is just
            // removed from the list.
            if (sample.id != 0)
                samplestodelete.Add(sample);
            samples.Remove(sample);
        }

        /// <summary>
        /// Imports a sheet of marker readings into genetics.db, matching its rhino names against
        /// the rhinos of the current reserve and species.
        /// </summary>
        private void btnAddGeneticData_Click(object sender, EventArgs e)
        {
            // The importer is given the IDs of the rhinos of the current reserve and species,
            // which its sheet names are matched against.
            cGeneticData genetics = new cGeneticData(data.getrhinoIDs(GlobalVars.Current.reserve, rhinotype));
            DataTable sheet = genetics.getData();
            // An empty sheet skips the import entirely.
            if (sheet.Rows.Count > 0)
            {
                List<cMarker> markers = genetics.checkMarkers(sheet);
                // Markers and samples are checked first; the import then uses the marker list
                // checkMarkers returned.
                genetics.checkSamples(sheet);
                genetics.importSamples(sheet, markers);
            }
            // The store is closed whether or not anything was imported.
            genetics.close();
            // Readings are shown again, so newly imported ones for this rhino's samples appear.
            getreadings();
        }
        #endregion
    }
}
