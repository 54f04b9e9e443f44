/*
 * Exercises the sighting screens end to end against a fresh database created in the constructor.
 * It covers frmSighting through its boxes and grid, frmDataImport and frmColumnMapping for files,
 * frmEvents, frmSearchNotches, frmSightingsExport and KMLWriter. The helpers imitate input: Type
 * sets text one character at a time and then writes the bindings, Pick enters a grid combo cell
 * and commits a choice, and DeleteByRowMenu right-clicks a row header. WhenShown and Opens catch
 * forms that a click or a constructor opens. Results are checked through database queries, the
 * forms' fields or files written beside the database or executable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleNo;
using RhinoDatabase;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>
    /// Sightings through their screens: frmSighting's add, edit, delete and validation, the two
    /// file imports, the column mapping, events, the notch search and the sightings export.
    /// </summary>
    public class SightingsTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own fresh
        /// database through this field.
        /// </summary>
        readonly cDatabase db;

        /// <summary>
        /// TestDb.Fresh returns the database location the connection uses. rhinotype is set to
        /// Black to match the species every helper and form call passes.
        /// </summary>
        public SightingsTests() { db = new cDatabase(TestDb.Fresh()); GlobalVars.Current.rhinotype = "Black"; }

        /// <summary>
        /// Inserts a rhino in section 1 with the given sex and birth date, fetches it back with -1,
        /// and writes any notch by a second UPDATE. Returns the new ID.
        /// </summary>
        int AddRhino(string name, string sex, DateTime born, short? notch = null)
        {
            db.rhinoDataOperation(new cRhino { name = name, sex = sex, section = 1, dateofbirth = born, inpopulation = true }, OP_TYPE.INSERT, false, "Black");
            cRhino r = db.returnRhino(-1);
            if (notch.HasValue) { r.notchno = notch; db.rhinoDataOperation(r, OP_TYPE.UPDATE, true, "Black"); }
            return (int)r.ID;
        }

        static T Get<T>(object form, string name) => TestDb.Get<T>(form, name);
        static object Call(object form, string name, params object[] args) => TestDb.Call(form, name, args);
        /// <summary>
        /// Calls a handler by name with a null sender and empty EventArgs, as a click would.
        /// </summary>
        static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

        /// <summary>Types into one of the form's boxes, as a user does.</summary>
        static void Type(Form form, string box, string text)
        {
            TextBox t = Get<TextBox>(form, box);
            // Text is set one prefix at a time, for example "2024" as 2, 20, 202, 2024, so every
            // TextChanged the form reacts to fires as in real typing.
            for (int i = 1; i <= text.Length; i++) t.Text = text.Substring(0, i);
            // WriteValue pushes the final text into the bound object at once, rather than waiting
            // for the box to be validated.
            foreach (Binding b in t.DataBindings) b.WriteValue();
        }

        /// <summary>
        /// Fills the header boxes, setting group size to the number of rhinos given. It then adds
        /// the rhinos to the form's current sighting, rebinds dg1 so the grid shows them, and
        /// returns that sighting.
        /// </summary>
        static cSighting Fill(frmSighting form, string date, string location, string dds, string dde, params cRhinoSighting[] rhinos)
        {
            foreach (var (box, text) in new[] { ("txtDate", date), ("txtLocation", location), ("txtDDS", dds), ("txtDDE", dde), ("txtGroupSize", rhinos.Length.ToString()) })
                Type(form, box, text);
            // Mono's grid cannot take new rows on a bound list, so the rhinos go in while it is unbound.
            cSighting s = Get<cSighting>(form, "formsighting");
            Get<DataGridView>(form, "dg1").DataSource = null;
            foreach (var r in rhinos) s.addrhino(r);
            Get<DataGridView>(form, "dg1").DataSource = s.rhinosatsighting;
            return s;
        }

        /// <summary>
        /// A rhino seen as age E with condition score 3. The sex given may differ from the stored
        /// one, which the validation test relies on.
        /// </summary>
        static cRhinoSighting Seen(int id, string sex) => new cRhinoSighting { rhinoid = id, sex = sex, age = "E", conditionscore = "3" };

        /// <summary>Runs action on the first shown form of type T once a modal loop has opened it.</summary>
        static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A WinForms timer ticks on the UI thread, so it still fires inside the modal loop
            // while the caller is blocked. It polls every 50 ms and stops at the first visible
            // match, so the action runs once.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null) { timer.Stop(); timer.Dispose(); action(form); }
            };
            timer.Start();
        }

        /// <summary>The form of type T that the action opens.</summary>
        static T Opens<T>(Action action) where T : Form
        {
            // Forms already open before the action are excluded, so Single fails if the action
            // opens no form of type T or more than one.
            var before = Application.OpenForms.OfType<T>().ToList();
            action();
            return Application.OpenForms.OfType<T>().Except(before).Single();
        }

        /// <summary>Deletes a grid's row as a user does: a right click on its header opens the row menu, whose Delete is clicked.</summary>
        static void DeleteByRowMenu(Form form, DataGridView grid, int row)
        {
            // Column -1 is the row header, and its centre is the point that is right-clicked.
            System.Drawing.Rectangle header = grid.GetCellDisplayRectangle(-1, row, false);
            // OnMouseClick is invoked directly, with the point relative to the grid, because no
            // real mouse event arrives.
            Call(grid, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, header.X + header.Width / 2, header.Y + header.Height / 2, 0));
            Assert.True(Get<ContextMenuStrip>(form, "cmDelete").Visible);
            Get<ToolStripMenuItem>(form, "deleteItem").PerformClick();
        }

        /// <summary>
        /// One message per failing sighting, read as strings.
        /// </summary>
        static List<string> Errors(frmSighting form) => Get<ListBox>(form, "lbValidation").Items.Cast<string>().ToList();

        [Fact]
        public void SightingsAreAddedDeletedSavedAndEdited()
        {
            int alpha = AddRhino("Alpha", "Male", new DateTime(2012, 1, 1)), beta = AddRhino("Beta", "Female", new DateTime(2013, 1, 1));
            int gamma = AddRhino("Gamma", "Female", new DateTime(2014, 1, 1));
            // INSERT mode starts with an empty sighting. Each btnNewSighting starts another, so
            // three are filled before the last one is deleted.
            var form = new frmSighting(OP_TYPE.INSERT, "Black");
            form.Show();
            Fill(form, "2024-03-01", "North dam", "-25.1", "31.4", Seen(alpha, "Male"), Seen(beta, "Female"), Seen(gamma, "Female"));
            Click(form, "btnNewSighting_Click");
            Fill(form, "2024-03-02", "South gate", "-25.2", "31.5", Seen(beta, "Female"));
            Click(form, "btnNewSighting_Click");
            Fill(form, "2024-03-03", "Dropped", "-25.3", "31.6", Seen(alpha, "Male"));

            // Delete removes the sighting currently being edited, the third, leaving two in the
            // list.
            Click(form, "btnDeleteSighting_Click");
            Assert.Equal(2, Get<ListBox>(form, "lbSightings").Items.Count);
            Click(form, "btnUpdate_Click");
            Assert.True(form.IsDisposed);

            // qryRhinoSightingAll gives one row per rhino at a sighting, so three rhinos at North
            // dam and one at South gate make four rows.
            DataTable saved = db.returnDataTable("qryRhinoSightingAll", "ORDER BY SightingDate, RhinoName");
            Assert.Equal(new[] { "North dam Alpha", "North dam Beta", "North dam Gamma", "South gate Beta" }, saved.Rows.Cast<DataRow>().Select(r => r["SightingLocation"] + " " + r["RhinoName"]));

            // Edit: the stored sighting opens with its rhinos; one is taken off through the row menu,
            // one by the Delete key.
            short id = (short)saved.Rows[0].Field<int>("SightingID");
            // The first row by date belongs to North dam, so its SightingID names that sighting;
            // the constructor taking a short opens a stored sighting for editing.
            var edit = new frmSighting(id, "Black");
            edit.Show();
            Assert.Equal("North dam", Get<TextBox>(edit, "txtLocation").Text);
            Type(edit, "txtLocation", "North dam 2");
            // Group size drops to 1 because two of the three rhinos are removed below.
            Type(edit, "txtGroupSize", "1");
            var grid = Get<DataGridView>(edit, "dg1");
            // Row indices are looked up by rhinoid each time, since a deletion shifts the rows
            // after it. The ?. skips the grid's new row, which has no bound item.
            Func<int, int> row = rhino => grid.Rows.Cast<DataGridViewRow>().First(r => ((cRhinoSighting)r.DataBoundItem)?.rhinoid == rhino).Index;
            DeleteByRowMenu(edit, grid, row(beta));
            grid.Rows[row(gamma)].Selected = true;
            // The Delete key removes the selected row, the second way of taking a rhino off.
            Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Click(edit, "btnUpdate_Click");
            cSighting back = db.returnSightings(id).Single();
            // Only Alpha remains, with the new location and group size 1.
            Assert.Equal(("North dam 2", 1, alpha), (back.location, back.groupsize, back.rhinosatsighting.Single().rhinoid));
        }
        /// <summary>A user's pick in the grid's combo cell at row, column: the cell is entered, then an item chosen.</summary>
        static void Pick(DataGridView grid, int row, int column, string text)
        {
            // Setting CurrentCell and pumping messages lets the grid enter the cell before
            // BeginEdit creates its combo editing control.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            Application.DoEvents();
            grid.BeginEdit(true);
            var combo = (ComboBox)grid.EditingControl;
            // The item is found by its displayed text, so "Alpha" picks the rhino's entry whatever
            // its underlying value. If nothing matches, FindIndex gives -1, which clears the
            // selection.
            combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(i => combo.GetItemText(i) == text);
            // SelectionChangeCommitted is raised by hand because setting SelectedIndex in code
            // does not raise it; only a user's pick does.
            Call(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        [Fact]
        public void RhinoPickedByNameInTheGridsNewRowIsSaved()
        {
            int alpha = AddRhino("Alpha", "Male", new DateTime(2012, 1, 1));
            AddRhino("Beta", "Female", new DateTime(2013, 1, 1));
            var form = new frmSighting(OP_TYPE.INSERT, "Black");
            form.Show();
            foreach (var (box, text) in new[] { ("txtDate", "2024-04-01"), ("txtLocation", "Grid pan"), ("txtDDS", "-25.1"), ("txtDDE", "31.4"), ("txtGroupSize", "1") })
                Type(form, box, text);
            var grid = Get<DataGridView>(form, "dg1");
            // Two rows begun and deleted one after another by the Delete key leave a grid that
            // takes a new rhino.
            Pick(grid, grid.NewRowIndex, 2, "Alpha");
            // The new row index has moved on after the first pick, so this pick begins a second
            // row and leaves two partly filled rows, 0 and 1.
            Pick(grid, grid.NewRowIndex, 4, "Female");
            // Row 1 is deleted before row 0 so the second index still points at a real row after
            // the first deletion.
            foreach (int blank in new[] { 1, 0 })
            {
                grid.Rows[blank].Selected = true;
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            }
            // Both deletions empty the sighting's own rhino list as well as the grid.
            Assert.Empty(Get<cSighting>(form, "formsighting").rhinosatsighting);
            Pick(grid, grid.NewRowIndex, 2, "Alpha");
            // The row the pick began is remembered so the remaining cells go into that same row.
            int row = grid.CurrentCell.RowIndex;
            Pick(grid, row, 4, "Male");
            Pick(grid, row, 5, "E");
            Pick(grid, row, 6, "3");
            // Moving back to the name cell ends the edit of the last cell, and the name cell then
            // shows Alpha.
            grid.CurrentCell = grid.Rows[row].Cells[2];
            Assert.Equal("Alpha", grid.Rows[row].Cells[2].FormattedValue);
            Click(form, "btnUpdate_Click");
            Assert.True(form.IsDisposed);
            DataRow saved = db.returnDataTable("qryRhinoSightingAll", "").Rows.Cast<DataRow>().Single();
            // The single saved row carries the grid's choices: Alpha's ID, Male and age E.
            Assert.Equal(("Grid pan", alpha, "Male", "E"), (saved["SightingLocation"], saved["RhinoID"], saved["Sex"], saved["Age"]));
        }

        // dd/MM/yyyy is typed as the culture writes it (05.03.2024 in German).
        [Fact]
        public void DateIsTypedInTheDateFormatAndABadOneIsFlagged() => TestDb.InGermanCulture(() =>
        {
            GlobalVars.Current.dateformat = "dd/MM/yyyy";
            using (var form = new frmSighting(OP_TYPE.INSERT, "Black"))
            {
                form.Show();
                Type(form, "txtDate", "05.03.2024");
                Assert.Equal(new DateTime(2024, 3, 5), Get<cSighting>(form, "formsighting").date);
                Click(form, "btnNewSighting_Click");
                // Month 13 cannot be parsed, so the new sighting's date stays null and validation
                // fails.
                Type(form, "txtDate", "2024-13-45");
                Assert.Null(Get<cSighting>(form, "formsighting").date);
                Assert.False((bool)Call(form, "validatesightings"));
                // Selecting a validation message shows its sighting with the faulty boxes pink;
                // index 1 is the message for the second sighting.
                Get<ListBox>(form, "lbValidation").SelectedIndex = 1;
                Assert.Equal(System.Drawing.Color.Pink, Get<TextBox>(form, "txtDate").BackColor);
                // Going back to the first sighting shows its date in the dotted form it was typed
                // in.
                Get<ListBox>(form, "lbSightings").SelectedIndex = 0;
                Assert.Equal("05.03.2024", Get<TextBox>(form, "txtDate").Text);
            }
        });

        [Fact]
        public void ValidationFlagsEachRuleAndPassesAGoodSighting()
        {
            int alpha = AddRhino("Alpha", "Male", new DateTime(2012, 1, 1)), calf = AddRhino("Calf", "Female", new DateTime(2023, 6, 1));
            // bad lacks a date, a location and coordinates, states a group of 2 for one rhino, and
            // gives a sex other than the stored Male. That makes six errors, though the message
            // text names only the sex.
            var bad = new cSighting { groupsize = 2 };
            bad.addrhino(Seen(alpha, "Female"));
            // early is dated 2020, before the calf's birth in June 2023, so the calf was not yet
            // in the population.
            var early = new cSighting { date = new DateTime(2020, 1, 1), location = "Dam", dds = -25.1, dde = 31.4, groupsize = 1 };
            early.addrhino(Seen(calf, "Female"));
            var good = new cSighting { date = new DateTime(2024, 1, 1), location = "Dam", dds = -25.1, dde = 31.4, groupsize = 1 };
            good.addrhino(Seen(alpha, "Male"));
            // A list of sightings can be handed to the form directly, as the file imports do.
            using (var form = new frmSighting(new List<cSighting> { bad, early, good }, "test", "Black"))
            {
                form.Show();
                Assert.False((bool)Call(form, "validatesightings"));
                // Messages number sightings from 1 and list only failing ones, so good adds none.
                Assert.Equal(new[] { "Sighting : 1 has 6 error/s : Incorrect Sex; ", "Sighting : 2 has 1 error/s : Not In Population at time of sighting; " }, Errors(form));
                // Choosing an error shows its sighting with the faulty boxes marked.
                Get<ListBox>(form, "lbValidation").SelectedIndex = 0;
                Assert.Equal(bad, Get<cSighting>(form, "formsighting"));
                Assert.All(new[] { "txtDate", "txtLocation", "txtDDS", "txtDDE", "txtGroupSize" }, b => Assert.Equal(System.Drawing.Color.Pink, Get<TextBox>(form, b).BackColor));

                // Removing the two failing sightings from the form's own list leaves good, which
                // then passes.
                var list = Get<List<cSighting>>(form, "sightinglist");
                list.Remove(bad);
                list.Remove(early);
                Assert.True((bool)Call(form, "validatesightings"));
            }
        }

        [Fact]
        public void StoredSightingIsFoundAsDuplicateButNotWhenItIsEdited()
        {
            int alpha = AddRhino("Alpha", "Male", new DateTime(2012, 1, 1));
            var stored = new cSighting { date = new DateTime(2024, 5, 6), location = "Dam", dds = -25.123456, dde = 31.654321, groupsize = 1 };
            stored.addrhino(Seen(alpha, "Male"));
            // Written straight through updateSightings so that a matching sighting is already
            // stored.
            db.updateSightings(new List<cSighting> { stored }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");

            // The date and coordinates are the same but the location differs, and it still counts
            // as a duplicate, so location is not part of the match.
            var again = new cSighting { date = new DateTime(2024, 5, 6), location = "Pan", dds = -25.123456, dde = 31.654321, groupsize = 1 };
            again.addrhino(Seen(alpha, "Male"));
            using (var form = new frmSighting(new List<cSighting> { again }, "test", "Black"))
            {
                // Validation runs here without the form being shown.
                Assert.False((bool)Call(form, "validatesightings"));
                Assert.Equal("Sighting : 1 has 1 error/s : Sighting on this date with these coordinates is already in the database; ", Errors(form).Single());
            }
            // Opened for editing by its own ID, the stored sighting is not treated as a duplicate
            // of itself.
            using (var form = new frmSighting((short)stored.id, "Black"))
            {
                form.Show();
                Assert.True((bool)Call(form, "validatesightings"));
            }
        }

        [Fact]
        public void TabAndRawFileImportsFillTheImportFormWithMatchedRhinos()
        {
            // Alpha is 200 days old and Beta five years old. With importagesex on, their age and
            // sex come from the rhino records, giving B and E, instead of the file's Unknown and
            // A.
            int alpha = AddRhino("Alpha", "Male", DateTime.Today.AddDays(-200)), beta = AddRhino("Beta", "Female", DateTime.Today.AddYears(-5));
            GlobalVars.Current.importagesex = true;
            string dir = Path.GetDirectoryName(GlobalVars.Current.databaselocation);
            string tab = Path.Combine(dir, "sightings.txt");
            // The names differ in case from the stored ones yet still match. The two rows with
            // SightingID 1 form one sighting holding two rhinos.
            File.WriteAllLines(tab, new[]
            {
                "SightingID\tDate\tDDE\tDDS\tLocationName\tSource\tComment\tRhinoName\tSex\tAge\tConditionScore",
                "1\t2024-03-01\t31.4\t-25.1\tDam\tRanger\t\talpha\tUnknown\tA\t3",
                "1\t2024-03-01\t31.4\t-25.1\tDam\tRanger\t\tBETA\tUnknown\tA\t3",
                "2\t2024-03-02\t31.5\t-25.2\tRidge\tRanger\t\tZed\tMale\tC\t3",
            });
            using (var form = new frmSighting(db.sightingsfromtext(tab), "Tab file", "Black"))
            {
                form.Show();
                var list = Get<List<cSighting>>(form, "sightinglist");
                Assert.Equal(2, Get<ListBox>(form, "lbSightings").Items.Count);
                Assert.Equal(new[] { (alpha, "Male", "B"), (beta, "Female", "E") }, list[0].rhinosatsighting.Select(r => (r.rhinoid, r.sex, r.age)));
                // Zed matches no rhino, so its rhinoid stays 0 and the name from the file is kept
                // in importid.
                Assert.Equal((0, "Zed"), (list[1].rhinosatsighting[0].rhinoid, list[1].rhinosatsighting[0].importid));
            }

            // A raw file goes through frmDataImport, whose Import opens the same form.
            GlobalVars.Current.importagesex = false;
            // With importagesex off, the file's own sex and age are kept, so Beta comes through
            // with age D.
            string csv = Path.Combine(dir, "sightings.csv");
            File.WriteAllLines(csv, new[]
            {
                "SightingID,SightingDate,Latitude,Longitude,LocationName,Source,Comment,RhinoName,Sex,Age,ConditionScore",
                "7,05/03/2024,-25.3,31.6,Pan,Drone,,Beta,Female,D,4",
                "8,,-25.3,31.6,Pan,Drone,,Alpha,Male,D,4",
                "9,,-25.4,31.7,Vlei,Drone,,Beta,Female,D,4",
            });
            // cDataReader turns the CSV into a DataTable for frmDataImport.
            var import = new frmDataImport(new cDataReader().returnData(csv));
            import.Show();
            // The first Import finds the two rows without a date invalid, so it shows only those
            // rows instead of opening the sighting form.
            Click(import, "btnImport_Click");
            Assert.Equal("No of invalid sightings: 2", Get<Label>(import, "lblTotal").Text);
            // The invalid rows alone are shown; the user corrects one in the grid, which leaves the
            // list, and deletes the other from its row menu.
            var rows = Get<DataGridView>(import, "dgvImport");
            // Editing the date of grid row 1 revalidates that row: the count drops to one and the
            // corrected row leaves the grid.
            rows.CurrentCell = rows.Rows[1].Cells["SightingDate"];
            rows.BeginEdit(true);
            rows.EditingControl.Text = "06/03/2024";
            rows.EndEdit();
            Application.DoEvents();
            Assert.Equal(("No of invalid sightings: 1", 1), (Get<Label>(import, "lblTotal").Text, rows.Rows.Count));
            // Deleting the last invalid row through its menu brings the count to zero.
            DeleteByRowMenu(import, rows, 0);
            Assert.Equal("No of invalid sightings: 0", Get<Label>(import, "lblTotal").Text);
            // With nothing invalid left, Import closes frmDataImport and opens frmSighting with
            // the rows. Pan comes first, and its 05/03/2024 is read as 5 March.
            using (var form = Opens<frmSighting>(() => Click(import, "btnImport_Click")))
            {
                Assert.True(import.IsDisposed);
                var imported = Get<List<cSighting>>(form, "sightinglist");
                Assert.Equal(new[] { "Pan", "Vlei" }, imported.Select(i => i.location));
                cSighting s = imported[0];
                // The file's Latitude of -25.3 ends up in dds.
                Assert.Equal((new DateTime(2024, 3, 5), -25.3, "Pan"), (s.date.Value, s.dds, s.location));
                Assert.Equal((beta, "Female", "D"), (s.rhinosatsighting[0].rhinoid, s.rhinosatsighting[0].sex, s.rhinosatsighting[0].age));
            }
        }

        [Fact]
        public void ColumnMappingFillsAMissingColumnFromTheChosenFileColumn()
        {
            // The table has Lat instead of Latitude, plus an unknown Extra column, so
            // frmDataImport asks for a mapping.
            var table = new DataTable();
            foreach (string c in new[] { "SightingID", "SightingDate", "Lat", "Longitude", "LocationName", "Source", "Comment", "RhinoName", "Sex", "Age", "ConditionScore", "Extra" })
                table.Columns.Add(c, typeof(string));
            table.Rows.Add("1", "2024-03-05", "-28.1", "32.1", "Dam", "Ranger", "", "Alpha", "Male", "E", "3", "x");

            // before records the combo's selection at the moment the mapping form appears, so the
            // test can check it starts at BLANK.
            object before = null;
            // This is set up before the constructor runs, since frmDataImport shows the mapping
            // form modally during construction.
            WhenShown<frmColumnMapping>(f =>
            {
                var cb = (ComboBox)f.Controls.Find("cbLatitude", true).Single();
                before = cb.SelectedItem;
                cb.SelectedItem = "Lat";
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            });
            using (new frmDataImport(table))
            {
                Assert.Equal("BLANK", before);
                // After mapping, Lat's value sits in a new Latitude column, Lat and Extra are
                // gone, and a Valid column marks the row valid.
                Assert.Equal(("-28.1", false, false, true), (table.Rows[0]["Latitude"], table.Columns.Contains("Lat"), table.Columns.Contains("Extra"), table.Rows[0].Field<bool>("Valid")));
            }

            // Cancel leaves the column blank.
            table.Columns.Remove("Latitude");
            // The table is put back as it was so the mapping form appears again.
            table.Columns.Remove("Valid");
            table.Columns.Add("Lat", typeof(string));
            // Cancel still adds Latitude, but with no value.
            WhenShown<frmColumnMapping>(f => ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick());
            using (new frmDataImport(table))
                Assert.Equal(DBNull.Value, table.Rows[0]["Latitude"]);
        }

        [Fact]
        public void EventsListTheSpeciesEventsAndReloadAfterARhinoIsSaved()
        {
            int id = AddRhino("Eve", "Female", new DateTime(2010, 2, 3));
            cRhino r = db.returnRhino(id);
            // The introduction and death dates add two events beside the birth.
            r.introductiondate = new DateTime(2011, 1, 1);
            r.dateofdeath = new DateTime(2020, 1, 1);
            db.rhinoDataOperation(r, OP_TYPE.UPDATE, true, "Black");
            using (var form = new frmEvents("Black"))
            {
                form.Show();
                var grid = Get<DataGridView>(form, "dgEvents");
                Func<string[]> shown = () => grid.Rows.Cast<DataGridViewRow>().Select(g => g.Cells["Event Type"].Value + " " + g.Cells["Year"].Value).ToArray();
                // Events are listed newest year first.
                Assert.Equal(new[] { "Mortality 2020", "Introduction 2011", "Birth 2010" }, shown());

                r.notchdate = new DateTime(2015, 5, 5);
                db.rhinoDataOperation(r, OP_TYPE.UPDATE, true, "Black");
                // displaydata reloads the grid from the database, which picks up the notching
                // event. Then openevent on row 0, the mortality, opens the rhino on its mortality
                // tab.
                form.displaydata();
                Assert.Equal(new[] { "Mortality 2020", "Notching 2015", "Introduction 2011", "Birth 2010" }, shown());

                // Opening the mortality shows the rhino on its mortality tab.
                using (var rhino = Opens<frmRhino>(() => Call(form, "openevent", 0)))
                    Assert.Equal("tpMortality", Get<TabControl>(rhino, "tcMain").SelectedTab.Name);
            }
        }

        [Fact]
        public void NotchSearchesWriteTheMatchingRhinos()
        {
            // Under the notch sums, 142 has all of 42's notches plus 100, and 40 lacks the 2
            // notch.
            int n42 = AddRhino("Fortytwo", "Female", new DateTime(2010, 1, 1), 42);
            AddRhino("Onefortytwo", "Male", new DateTime(2010, 1, 1), 142);
            AddRhino("Forty", "Male", new DateTime(2010, 1, 1), 40);
            // Results go to temp.html beside the executable. found takes the text of each link
            // line between the first > and the next <, which is the rhino name.
            string page = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "temp.html");
            Func<string[]> found = () => File.ReadAllLines(page).Where(l => l.StartsWith("<a ")).Select(l => l.Split('>')[1].Split('<')[0]).ToArray();
            using (var form = new frmSearchNotches("Black"))
            {
                form.Show();
                Get<TextBox>(form, "txtNotchNumber").Text = "42";
                Get<RadioButton>(form, "rbExact").Checked = true;
                // Exact matches notch 42 only.
                Click(form, "btnSearch_Click");
                Assert.Equal(new[] { "Fortytwo" }, found());
                // Each link points back to temp.html with the rhino ID as its anchor.
                Assert.Contains("temp.html#" + n42 + "'", File.ReadAllText(page));

                Get<RadioButton>(form, "rbMatching").Checked = true;
                Click(form, "btnSearch_Click");
                // Matching finds every rhino having all of 42's notches, here 42 and 142. Their
                // order is not fixed, hence the sort.
                Assert.Equal(new[] { "Fortytwo", "Onefortytwo" }, found().OrderBy(x => x));

                // Custom: the 40 notch required, the 2 notch absent, males only.
                Get<RadioButton>(form, "rbCustom").Checked = true;
                Get<CheckBox>(form, "cb40").CheckState = CheckState.Checked;
                Get<CheckBox>(form, "cb2").CheckState = CheckState.Unchecked;
                Get<RadioButton>(form, "rbMale").Checked = true;
                // Forty is the only male with the 40 notch and without the 2; Onefortytwo has the
                // 2.
                Click(form, "btnSearch_Click");
                Assert.Equal(new[] { "Forty" }, found());

                // A result link opens the rhino.
                using (var rhino = Opens<frmRhino>(() => Call(form, "wbRhino_Navigating", null, new WebBrowserNavigatingEventArgs(new Uri("file:///x/temp.html#" + n42), ""))))
                    Assert.Equal("Fortytwo", rhino.Text.Replace("Viewing Information for ", ""));
            }
            // The results page is removed after the test.
            File.Delete(page);
        }

        [Fact]
        public void SightingsExportWritesXlsxAndKmlThatReadBack()
        {
            int alpha = AddRhino("Alpha", "Male", new DateTime(2012, 1, 1));
            // The comma in the location checks that the text survives the xlsx round trip whole.
            var s = new cSighting { date = new DateTime(2024, 5, 6), location = "Dam, north", dds = -25.5, dde = 31.25, groupsize = 1 };
            s.addrhino(Seen(alpha, "Male"));
            db.updateSightings(new List<cSighting> { s }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");
            string dir = Path.GetDirectoryName(GlobalVars.Current.databaselocation);
            using (var form = new frmSightingsExport())
            {
                form.Show();
                var rhinos = Get<CheckedListBox>(form, "clbRhinos");
                // The rhino's list entry is found by its Value, the rhino ID, and ticked.
                rhinos.SetItemChecked(rhinos.Items.Cast<frmSightingsExport.MyListBoxItem>().ToList().FindIndex(i => i.Value == alpha), true);
                Get<CheckBox>(form, "cbAllDates").Checked = true;
                // With all dates, Get data loads the one stored row into currentSightings.
                Click(form, "btnGetData_Click");
                Assert.Equal("Total Data Rows: 1", Get<Label>(form, "lblTotal").Text);
                var table = Get<DataTable>(form, "currentSightings");
                Call(form, "exportToExcel", Path.Combine(dir, "out.xlsx"));
                // The KML is written from the same table: Longitude and Latitude give the point,
                // and RhinoName and SightingDate give the name.
                KMLWriter.ExportDataTableToKml(table, Path.Combine(dir, "out.kml"), "Longitude", "Latitude", "RhinoName", "SightingDate", false);
            }
            DataTable back = new cDataReader().returnData(Path.Combine(dir, "out.xlsx"));
            Assert.Equal(("Dam, north", "Alpha", "-25.5", "31.25"), (back.Rows[0]["SightingLocation"], back.Rows[0]["RhinoName"], back.Rows[0]["Latitude"], back.Rows[0]["Longitude"]));
            var kml = System.Xml.Linq.XDocument.Load(Path.Combine(dir, "out.kml"));
            System.Xml.Linq.XNamespace k = "http://www.opengis.net/kml/2.2";
            var mark = kml.Descendants(k + "Placemark").Single();
            // A placemark is named "rhino - yyyy-MM-dd". KML orders coordinates as longitude,
            // latitude, altitude, hence 31.25,-25.5,0.
            Assert.Equal(("Alpha - 2024-05-06", "31.25,-25.5,0"), (mark.Element(k + "name").Value, mark.Descendants(k + "coordinates").Single().Value));
        }

        [Fact]
        public void KmlExportTakesARowWithoutADateAndAColumnCalledName()
        {
            var table = new DataTable();
            table.Columns.Add("RhinoName");
            table.Columns.Add("SightingDate", typeof(DateTime));
            table.Columns.Add("Latitude", typeof(double));
            table.Columns.Add("Longitude", typeof(double));
            // A row with no date is named by the rhino name alone.
            table.Rows.Add("Alpha", DBNull.Value, -25.5, 31.25);
            table.Rows.Add("Beta", new DateTime(2024, 5, 6), -25.6, 31.3);
            string kml = Path.Combine(Path.GetDirectoryName(GlobalVars.Current.databaselocation), "out.kml");
            System.Xml.Linq.XNamespace k = "http://www.opengis.net/kml/2.2";
            Func<IEnumerable<string>> names = () => System.Xml.Linq.XDocument.Load(kml).Descendants(k + "Placemark").Select(m => m.Element(k + "name").Value);

            KMLWriter.ExportDataTableToKml(table, kml, "Longitude", "Latitude", "RhinoName", "SightingDate", false);
            Assert.Equal(new[] { "Alpha", "Beta - 2024-05-06" }, names());

            // A column of the table's own called "name" names its placemark.
            table.Columns.Add("name");
            table.Rows[0]["name"] = "Dam";
            table.Rows[1]["name"] = "Ridge";
            // Once the table has its own name column, that column names each placemark instead of
            // rhino and date.
            KMLWriter.ExportDataTableToKml(table, kml, "Longitude", "Latitude", "RhinoName", "SightingDate", false);
            Assert.Equal(new[] { "Dam", "Ridge" }, names());
        }
    }
}
