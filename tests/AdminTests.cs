/*
 * Drives admin screens through their private handlers, called by reflection with TestDb.Call. The
 * handlers covered are frmSections saving a renamed section, and frmMain deleting a species and
 * saving a custom view as a tab-separated file and as a CSV file. Each test starts from
 * TestDb.Fresh. A cDatabase opened on GlobalVars.Current.databaselocation then reads back what the
 * form wrote, so that path must point at the fresh copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleNo;
using Xunit;

namespace MelleNo.Tests
{
    public class AdminTests
    {
        [Fact]
        public void SectionRenamedAndSaved()
        {
            TestDb.Fresh();
            using (var form = new frmSections())
            {
                // The form's sections table is edited in place, and btnSave_Click is expected to
                // write the change to tblSection.
                var sections = TestDb.Get<DataTable>(form, "sections");
                sections.Rows[0]["SectionName"] = "North Block";
                TestDb.Call(form, "btnSave_Click", null, EventArgs.Empty);
            }
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            Assert.Contains("North Block", data.returnDataTable("tblSection", "").AsEnumerable().Select(r => r.Field<string>("SectionName")));
        }

        static int AddRhino(cDatabase data, string name, string species)
        {
            // Inserts a rhino in section 1 with no sex or birth date and returns the newest ID
            // through returnRhino(-1).
            data.rhinoDataOperation(new cRhino { name = name, section = 1, inpopulation = true }, OP_TYPE.INSERT, false, species);
            return (int)data.returnRhino(-1).ID;
        }

        static void AddSighting(cDatabase data, params int[] rhinos)
        {
            var sighting = new cSighting { date = new DateTime(2025, 3, 1), location = "Dam", groupsize = rhinos.Length };
            // Rhinos are added straight to rhinosatsighting rather than through addrhino; the
            // sighting is saved with Black as the species argument.
            foreach (int id in rhinos) sighting.rhinosatsighting.Add(new cRhinoSighting { rhinoid = id, sex = "Male", age = "A" });
            data.updateSightings(new List<cSighting> { sighting }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");
        }

        [Fact]
        public void DeletingSpeciesKeepsSharedSightings()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            int black = AddRhino(data, "Inky", "Black"), white = AddRhino(data, "Snowy", "White");
            AddSighting(data, black);
            AddSighting(data, black, white);
            using (var main = new frmMain())
            {
                main.Show();
                // deletespecies is called with no arguments on the shown form. The asserts expect
                // Black to be deleted: the Inky-only sighting goes, and the shared one keeps just
                // Snowy.
                TestDb.Call(main, "deletespecies");
            }
            Assert.Empty(data.returnDataTable("tblRhino", "WHERE RhinoType = 'Black'").Rows);
            var left = data.returnDataTable("tblRhinoSighting", "");
            Assert.Equal(white, Assert.Single(left.Rows.Cast<DataRow>()).Field<int>("RhinoID"));
            Assert.Single(data.returnDataTable("tblSighting", "").Rows);
        }

        [Fact]
        public void CustomViewSavedAsTabAndCsv()
        {
            string dir = Path.GetDirectoryName(TestDb.Fresh());
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            // The comma in the name is there to test quoting: the tab file keeps it as it is, and
            // the CSV is expected to wrap it in double quotes.
            AddRhino(data, "Comma, Rhino", "Black");
            var views = data.listCustomViews().AsEnumerable().Select(r => r.Field<string>("TABLE_NAME")).ToList();
            Assert.Contains("qryRhinoNames", views);
            using (var main = new frmMain())
            {
                main.Show();
                Assert.Contains("qryRhinoNames", TestDb.Get<ToolStripMenuItem>(main, "mnuCustomViews").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // The same view is saved twice. The .txt file is read back with tabToDataTable,
                // and the .csv file is checked as raw text.
                TestDb.Call(main, "saveview", "qryRhinoNames", Path.Combine(dir, "names.txt"));
                TestDb.Call(main, "saveview", "qryRhinoNames", Path.Combine(dir, "names.csv"));
            }
            Assert.Contains("Comma, Rhino", data.tabToDataTable(Path.Combine(dir, "names.txt")).AsEnumerable().SelectMany(r => r.ItemArray).Select(v => v.ToString()));
            Assert.Contains("\"Comma, Rhino\"", File.ReadAllText(Path.Combine(dir, "names.csv")));
        }
    }
}
