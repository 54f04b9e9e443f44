/*
 * Drives frmRhino as a user would, with each test following the same path. Start resets the
 * database through TestDb and opens cDatabase on it. AddRhino inserts the records, Open shows the
 * form, and Enter or direct calls to the form's private click handlers stand in for typing and
 * clicking. The result is then read back from the database, the form's fields or the files written
 * beside the executable. Start must run first in every test, because the other helpers read the
 * GlobalVars it sets: loggedin, databaselocation and dateformat.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using MelleNo;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>
    /// The rhino record screen frmRhino on a copy of the shipped database, its notch drawing,
    /// family tree and genetics.
    /// </summary>
    public class RhinoTests
    {
        /// <summary>
        /// Every test calls this first. TestDb.Fresh runs before cDatabase is built so the
        /// connection uses the databaselocation left in GlobalVars. loggedin is set true because
        /// without it the form opens read-only, as EditingNeedsALogin shows.
        /// </summary>
        static cDatabase Start()
        {
            TestDb.Fresh();
            GlobalVars.Current.loggedin = true;
            return new cDatabase(GlobalVars.Current.databaselocation);
        }

        /// <summary>
        /// Inserts a female born 5 March 2010 in section 1, in the population, and returns her ID.
        /// A notch number is not part of the insert; it is written by a second UPDATE on the record
        /// fetched back.
        /// </summary>
        static int AddRhino(cDatabase data, string name, short? notch = null)
        {
            data.rhinoDataOperation(new cRhino { name = name, sex = "Female", section = 1, dateofbirth = new DateTime(2010, 3, 5), inpopulation = true }, OP_TYPE.INSERT, false, "Black");
            // The new rhino is read back by passing -1, and its ID is taken from that record. The
            // helper therefore relies on -1 giving the row just inserted.
            cRhino rhino = data.returnRhino(-1);
            if (notch != null)
            {
                rhino.notchno = notch;
                data.rhinoDataOperation(rhino, OP_TYPE.UPDATE, true, "Black");
            }
            return (int)rhino.ID;
        }

        /// <summary>
        /// Show raises the form's Load, so its controls are filled before a test reads them. The
        /// species is always passed as Black, matching the inserts.
        /// </summary>
        static frmRhino Open(int id)
        {
            var form = new frmRhino(id, "Black");
            form.Show();
            return form;
        }

        // Types into a bound control and leaves it, as a user would.
        static void Enter(frmRhino form, string control, object value)
        {
            Control c = TestDb.Get<Control>(form, control);
            // Controls take their values once their tab page has been shown.
            TestDb.Get<TabControl>(form, "tcMain").SelectedTab = c.Parent as TabPage ?? c.Parent.Parent as TabPage;
            // ComboBoxes are set through SelectedValue so that a rhino ID or the stored sex string
            // can be passed. Every other control takes its Text, so value must then be a string or
            // the cast throws.
            if (c is ComboBox) ((ComboBox)c).SelectedValue = value; else c.Text = (string)value;
            // Leaving the box validates it, which is when its bindings write (Mono's removed
            // bindings too).
            typeof(Control).GetMethod("OnValidating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { new System.ComponentModel.CancelEventArgs() });
        }

        /// <summary>
        /// Formats a date the way the form shows it. In a .NET custom format "/" is the culture's
        /// date separator, so under German culture "dd/MM/yyyy" turns 5 March 2010 into 05.03.2010.
        /// </summary>
        static string Date(int y, int m, int d) => new DateTime(y, m, d).ToString(GlobalVars.Current.dateformat);

        /// <summary>
        /// True when the GetObjectHash of the form's working copy formrhino differs from that of
        /// the stored record, for example after Enter has changed the name and before Update has
        /// written it.
        /// </summary>
        static bool Unsaved(frmRhino form, cDatabase data, int id) =>
            (string)TestDb.Call(form, "GetObjectHash", TestDb.Get<cRhino>(form, "formrhino")) != (string)TestDb.Call(form, "GetObjectHash", data.returnRhino(id));

        // In a culture that writes dd/MM/yyyy as 05.03.2010, a date is read as it is shown.
        [Fact]
        public void FieldsAreShownChangedSavedAndReadBack() => TestDb.InGermanCulture(() =>
        {
            var data = Start();
            GlobalVars.Current.dateformat = "dd/MM/yyyy";
            int mother = AddRhino(data, "Mama");
            int id = AddRhino(data, "Tana");
            var form = Open(id);
            Assert.Equal("Tana", TestDb.Get<TextBox>(form, "txtName").Text);
            Assert.Equal(Date(2010, 3, 5), TestDb.Get<TextBox>(form, "txtDateOfBirth").Text);
            Assert.Equal("Female", TestDb.Get<ComboBox>(form, "cbSex").SelectedValue);
            // A rhino just opened matches its stored record, so nothing counts as unsaved yet.
            Assert.False(Unsaved(form, data, id));

            Enter(form, "txtName", "Tana II");
            Enter(form, "txtNotchNo", "347");
            Enter(form, "txtIntroductionDate", Date(2012, 7, 1));
            Enter(form, "txtIntroductionDDS", "-28.25");
            // An unparsable notch date does not block the save; it is stored as null, as the
            // notchdate assertion below checks.
            Enter(form, "txtNotchDate", "not a date");
            Enter(form, "cbMother", mother);
            Assert.True(Unsaved(form, data, id));
            TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty);
            // A successful update closes the form, so it is disposed.
            Assert.True(form.IsDisposed);

            cRhino saved = data.returnRhino(id);
            Assert.Equal("Tana II", saved.name);
            Assert.Equal(347, saved.notchno);
            Assert.Equal(new DateTime(2012, 7, 1), saved.introductiondate);
            Assert.Equal(-28.25, saved.introductiondds);
            Assert.Null(saved.notchdate);
            Assert.Equal(mother, saved.mothersid);

            // Nothing changed: Close closes at once, without asking to save.
            form = Open(id);
            Assert.False(Unsaved(form, data, id));
            TestDb.Call(form, "btnClose_Click", null, EventArgs.Empty);
            Assert.True(form.IsDisposed);

            // Clearing the mother stores none.
            form = Open(id);
            // Clear empties the mother selection; after Update the stored mothersid is 0, not
            // null.
            TestDb.Call(form, "btnClear_Click", null, EventArgs.Empty);
            TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty);
            Assert.Equal(0, data.returnRhino(id).mothersid);
        });

        [Fact]
        public void EditingNeedsALogin()
        {
            var data = Start();
            int id = AddRhino(data, "Locked");
            // Logging out only after AddRhino leaves the insert unaffected. The form is opened
            // afterwards, so it sees loggedin false and shows read-only boxes, a disabled sex box
            // and a disabled Update button.
            GlobalVars.Current.loggedin = false;
            var form = Open(id);
            Assert.True(TestDb.Get<TextBox>(form, "txtName").ReadOnly);
            Assert.False(TestDb.Get<ComboBox>(form, "cbSex").Enabled);
            Assert.False(TestDb.Get<Button>(form, "btnUpdate").Enabled);
            form.Close();
        }

        [Fact]
        public void ImmobilisationWithTwoActionsIsSaved()
        {
            var data = Start();
            int id = AddRhino(data, "Kito");
            var form = Open(id);
            // The immobilisation tab is shown first so its controls are created and bound before
            // Add is clicked.
            TestDb.Get<TabControl>(form, "tcMain").SelectedTab = TestDb.Get<TabPage>(form, "tpImmobilisation");
            // With no immobilisation yet the edit panel is hidden; Add creates a record and shows
            // the panel for it.
            Assert.False(TestDb.Get<Panel>(form, "pImmobilisation").Visible);
            TestDb.Call(form, "btnAdd_Click", null, EventArgs.Empty);
            Assert.True(TestDb.Get<Panel>(form, "pImmobilisation").Visible);
            Enter(form, "txtImmobilisationDate", Date(2020, 9, 14));
            Enter(form, "txtDDS", "-28.5");
            var actions = TestDb.Get<CheckedListBox>(form, "clbActions");
            // The checklist holds nine action types. Items 0 and 2 are ticked, so the saved record
            // must mark exactly those two, in list order.
            Assert.Equal(9, actions.Items.Count);
            actions.SetItemChecked(0, true);
            actions.SetItemChecked(2, true);
            // The hash of the form's immobilisation list differs from that of the stored list,
            // which shows unsaved edits exist before Update.
            Assert.NotEqual(TestDb.Call(form, "GetHash", TestDb.Get<List<cImmobilisation>>(form, "immobilisations")),
                            TestDb.Call(form, "GetHash", data.getImmobilsationPerRhino(id)));
            TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty);

            cImmobilisation saved = Assert.Single(data.getImmobilsationPerRhino(id));
            Assert.Equal(new DateTime(2020, 9, 14), saved.date);
            Assert.Equal(-28.5, saved.dds);
            // Only actions flagged immobilisationActionSelected are kept, and their names must
            // equal the text of the two ticked items.
            var types = saved.immobilisationActions.Where(a => a.immobilisationActionSelected).Select(a => a.name).ToList();
            Assert.Equal(new[] { actions.Items[0].ToString(), actions.Items[2].ToString() }, types);
        }

        // Each immobilisation shown takes the edits alone: the one shown before keeps its date.
        [Fact]
        public void EditingAnImmobilisationLeavesThePreviousOneAsItWas()
        {
            var data = Start();
            int id = AddRhino(data, "Kito");
            var form = Open(id);
            TestDb.Get<TabControl>(form, "tcMain").SelectedTab = TestDb.Get<TabPage>(form, "tpImmobilisation");
            TestDb.Call(form, "btnAdd_Click", null, EventArgs.Empty);
            Enter(form, "txtImmobilisationDate", Date(2020, 9, 14));
            // A second Add moves the edit boxes onto the new record, so the date typed next must
            // land on it alone.
            TestDb.Call(form, "btnAdd_Click", null, EventArgs.Empty);
            Enter(form, "txtImmobilisationDate", Date(2021, 1, 2));
            var list = TestDb.Get<List<cImmobilisation>>(form, "immobilisations");
            // The newest record comes first in the form's list, so the dates read 2021 then 2020.
            Assert.Equal(new DateTime?[] { new DateTime(2021, 1, 2), new DateTime(2020, 9, 14) }, list.Select(i => i.date).ToArray());
        }

        [Fact]
        public void FamilyTreeOfAMotherWithTwoCalves()
        {
            var data = Start();
            int id = AddRhino(data, "Mum");
            var form = Open(id);
            // Each click adds a calf of this rhino, so after two clicks the calves grid holds two
            // rows.
            TestDb.Call(form, "btnCalf_Click", null, EventArgs.Empty);
            TestDb.Call(form, "btnCalf_Click", null, EventArgs.Empty);
            Assert.Equal(2, TestDb.Get<DataGridView>(form, "dgCalves").Rows.Count);

            // The tree text has one line per rhino. The mother is a first-level bold line with a
            // colour tag, and each calf is a second-level line, here two with the same name.
            string tree = data.getFamilyTree(id, "Black");
            Assert.Contains("*[#A492F0] **Mum**", tree);
            // TrimEnd lets a line ending in a carriage return or trailing spaces still count.
            Assert.Equal(2, tree.Split('\n').Count(l => l.TrimEnd() == "** Calf of Mum"));

            TestDb.Call(form, "btnFamilyTree_Click", null, EventArgs.Empty);
            // The tree window is an owned form holding a single PictureBox with a Bitmap. The
            // check below samples every fourth pixel in row order: index i maps to x = 4i mod
            // width and y = 4i div width, so i runs to a quarter of the pixel count.
            var picture = (Bitmap)form.OwnedForms.SelectMany(f => f.Controls.OfType<PictureBox>()).Single().Image;
            // The mother's name on the female colour.
            Assert.Contains(Enumerable.Range(0, picture.Width * picture.Height / 4).Select(i => picture.GetPixel(i * 4 % picture.Width, i * 4 / picture.Width)),
                c => c.ToArgb() == Color.FromArgb(0xA4, 0x92, 0xF0).ToArgb());
            form.Close();
        }

        [Fact]
        public void NotchImageIsDrawnSavedAndShown()
        {
            var data = Start();
            // A random suffix keeps the image file name unique, since images are stored by rhino
            // name beside the executable and would otherwise remain from an earlier run that
            // stopped before deleting them.
            string name = "Notchy" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var form = Open(AddRhino(data, name, 347));
            TestDb.Call(form, "btnDrawImage_Click", null, EventArgs.Empty);
            // Draw image opens frmCreateNotches as an owned form, and its Save writes the notch
            // drawing for notch 347.
            var notches = form.OwnedForms.OfType<frmCreateNotches>().Single();
            TestDb.Call(notches, "btnSave_Click", null, EventArgs.Empty);

            // The drawing is saved as rhinoimages/<name>.jpg in the executable's folder.
            string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "rhinoimages", name + ".jpg");
            using (var image = new Bitmap(file))
            {
                // 347 = 200 + 100 + 40 + 4 + 2 + 1: the 200 notch is cut (white), the 20 is not (grey).
                Assert.True(image.GetPixel(63, 160).R > 200);
                Assert.True(image.GetPixel(74, 107).R < 180);
            }
            // After the save, the rhino form shows the image in pbRhino.
            Assert.NotNull(TestDb.Get<PictureBox>(form, "pbRhino").Image);
            form.Close();
            // The image is removed so later runs start without it.
            File.Delete(file);
        }

        [Fact]
        public void RenameStoppedForAMissingDateOfBirthLeavesTheImage()
        {
            var data = Start();
            string name = "Pic" + Guid.NewGuid().ToString("N").Substring(0, 6);
            int id = AddRhino(data, name);
            var form = Open(id);
            string dir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "rhinoimages");
            // An image under the old name is put in place first, so a rename would have a file to
            // move.
            Directory.CreateDirectory(dir);
            using (var image = new Bitmap(4, 4)) image.Save(Path.Combine(dir, name + ".jpg"));
            Enter(form, "txtName", name + "b");
            // A blank date of birth stops the save. Even with every question answered Yes, the
            // image keeps its old name and the stored name stays unchanged, as the two assertions
            // below check.
            Enter(form, "txtDateOfBirth", "");
            // Every question is answered Yes, the image move too.
            TestDb.AnswerMessageBoxes(() => TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty), yes: true);
            Assert.Equal((true, false), (File.Exists(Path.Combine(dir, name + ".jpg")), File.Exists(Path.Combine(dir, name + "b.jpg"))));
            Assert.Equal(name, data.returnRhino(id).name);
            File.Delete(Path.Combine(dir, name + ".jpg"));
        }

        // A sheet of SampleID, RhinoName and two allele columns for each of three markers.
        static DataTable Sheet(string dir, params object[][] rows)
        {
            // Each sheet goes to a new GUID-named workbook in dir. It is then read back through
            // Sylvan's ExcelDataReader into a DataTable, the form in which the import receives it.
            string file = Path.Combine(dir, Guid.NewGuid() + ".xlsx");
            using (var book = new XLWorkbook())
            {
                var sheet = book.AddWorksheet("Genetics");
                string[] head = { "SampleID", "RhinoName", "M1", "M1b", "M2", "M2b", "M3", "M3b" };
                // ClosedXML rows and columns are 1-based: row 1 holds the headers and data starts
                // at row 2.
                for (int c = 0; c < head.Length; c++) sheet.Cell(1, c + 1).Value = head[c];
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++) sheet.Cell(r + 2, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                book.SaveAs(file);
            }
            var table = new DataTable();
            using (var reader = Sylvan.Data.Excel.ExcelDataReader.Create(file)) table.Load(reader);
            return table;
        }

        // What btnAddGeneticData runs once its file dialog has given the sheet.
        static void Import(cDatabase data, DataTable sheet)
        {
            // cGeneticData is given the IDs of the reserve's Black rhinos. checkMarkers must run
            // before importSamples because it returns the marker list that importSamples uses, and
            // close ends the session.
            var genetics = new cGeneticData(data.getrhinoIDs(GlobalVars.Current.reserve, "Black"));
            List<cMarker> markers = genetics.checkMarkers(sheet);
            genetics.checkSamples(sheet);
            genetics.importSamples(sheet, markers);
            genetics.close();
        }

        [Fact]
        public void GeneticDataIsImportedAndShown()
        {
            var data = Start();
            string dir = Path.GetDirectoryName(GlobalVars.Current.databaselocation);
            string cwd = Directory.GetCurrentDirectory();
            // The import runs with the database's folder as the current directory. The previous
            // directory is restored in finally, so later tests see the usual one.
            Directory.SetCurrentDirectory(dir);
            try
            {
                int id = AddRhino(data, "Gene");
                Import(data, Sheet(dir, new object[] { "S1", "Gene", 101, 103, 200, 202, 5, 7 },
                                        new object[] { "S2", "Gene", 101, 101, 204, 206, "", 9 },
                                        new object[] { "S3", "Nobody", 1, 2, 3, 4, 5, 6 }));
                // The same markers again, and S1 with new readings.
                Import(data, Sheet(dir, new object[] { "S1", "Gene", 111, 113, 210, 212, 15, 17 }));

                var store = new cGeneticData(null);
                // Importing the same three markers twice leaves one row each. S3 is not stored
                // because no rhino is called Nobody.
                Assert.Equal(new[] { "M1", "M2", "M3" }, store.queryTable("SELECT MarkerID FROM tblMarker ORDER BY MarkerID").AsEnumerable().Select(r => r[0].ToString()));
                Assert.Equal(new[] { "S1", "S2" }, store.queryTable("SELECT SampleID FROM tblSample ORDER BY SampleID").AsEnumerable().Select(r => r[0].ToString()));
                // The second import replaced S1's readings: the first alleles are 111, 210 and 15
                // rather than 101, 200 and 5.
                Assert.Equal(new[] { "111", "210", "15" }, store.queryTable("SELECT Allele1 FROM tblMarkerReading WHERE SampleID = 'S1' ORDER BY MarkerID").AsEnumerable().Select(r => r[0].ToString()));
                // S2's empty first allele for M3 is stored as NULL.
                Assert.True(store.queryTable("SELECT Allele1 FROM tblMarkerReading WHERE SampleID = 'S2' AND MarkerID = 'M3'").Rows[0].IsNull(0));
                store.close();

                var form = Open(id);
                // The grid shows six rows, matching two samples over three markers.
                Assert.Equal(6, TestDb.Get<DataGridView>(form, "dgvGeneticData").Rows.Count);
                form.Close();
            }
            finally { Directory.SetCurrentDirectory(cwd); }
        }

        [Fact]
        public void GeneticSamplesAreAddedEditedAndDeleted()
        {
            var data = Start();
            int id = AddRhino(data, "Sampled");
            var form = Open(id);
            // Each pass adds a blank sample, and the boxes filled next edit that new sample.
            foreach (string number in new[] { "GS-1", "GS-2" })
            {
                TestDb.Call(form, "btnAddGeneticSample_Click", null, EventArgs.Empty);
                Enter(form, "txtSampleNumber", number);
                Enter(form, "txtSampleDate", Date(2019, 5, 2));
                Enter(form, "txtSampleSource", "Ear notch");
            }
            TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty);
            var samples = data.getsamples(id);
            Assert.Equal(new[] { "GS-1", "GS-2" }, samples.Select(s => s.uniqueSampleNumber));
            Assert.All(samples, s => Assert.Equal(new DateTime(2019, 5, 2), s.sampleDate));

            // The second sample edited alone: the first keeps its own source.
            form = Open(id);
            // Selecting index 1 loads the second sample into the boxes, so only that sample takes
            // the new source.
            TestDb.Get<ListBox>(form, "lbGeneticSamples").SelectedIndex = 1;
            Enter(form, "txtSampleSource", "Blood");
            TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { ("GS-1", "Ear notch"), ("GS-2", "Blood") }, data.getsamples(id).Select(s => (s.uniqueSampleNumber, s.sampleSource)));

            form = Open(id);
            TestDb.Get<ListBox>(form, "lbGeneticSamples").SelectedIndex = 1;
            // Delete only drops the selected sample from the form; it leaves the database when
            // Update runs.
            TestDb.Call(form, "btnDeleteGeneticSample_Click", null, EventArgs.Empty);
            TestDb.Call(form, "btnUpdate_Click", null, EventArgs.Empty);
            Assert.Equal("GS-1", Assert.Single(data.getsamples(id)).uniqueSampleNumber);
        }
    }
}
