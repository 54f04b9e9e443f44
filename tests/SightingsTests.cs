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
        readonly cDatabase db;

        public SightingsTests() { db = new cDatabase(TestDb.Fresh()); GlobalVars.Current.rhinotype = "Black"; }

        int AddRhino(string name, string sex, DateTime born, short? notch = null)
        {
            db.rhinoDataOperation(new cRhino { name = name, sex = sex, section = 1, dateofbirth = born, inpopulation = true }, OP_TYPE.INSERT, false, "Black");
            cRhino r = db.returnRhino(-1);
            if (notch.HasValue) { r.notchno = notch; db.rhinoDataOperation(r, OP_TYPE.UPDATE, true, "Black"); }
            return (int)r.ID;
        }

        static T Get<T>(object form, string name) => TestDb.Get<T>(form, name);
        static object Call(object form, string name, params object[] args) => TestDb.Call(form, name, args);
        static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

        /// <summary>Types the sighting's fields into the form's boxes, as a user does.</summary>
        static cSighting Fill(frmSighting form, string date, string location, string dds, string dde, params cRhinoSighting[] rhinos)
        {
            foreach (var (box, text) in new[] { ("txtDate", date), ("txtLocation", location), ("txtDDS", dds), ("txtDDE", dde), ("txtGroupSize", rhinos.Length.ToString()) })
            {
                TextBox t = Get<TextBox>(form, box);
                t.Text = text;
                foreach (Binding b in t.DataBindings) b.WriteValue();
            }
            // Mono's grid cannot take new rows on a bound list, so the rhinos go in while it is unbound.
            cSighting s = Get<cSighting>(form, "formsighting");
            Get<DataGridView>(form, "dg1").DataSource = null;
            foreach (var r in rhinos) s.addrhino(r);
            Get<DataGridView>(form, "dg1").DataSource = s.rhinosatsighting;
            return s;
        }

        static cRhinoSighting Seen(int id, string sex) => new cRhinoSighting { rhinoid = id, sex = sex, age = "E", conditionscore = "3" };

        /// <summary>Runs action on the first shown form of type T once a modal loop has opened it.</summary>
        static void WhenShown<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null) { timer.Stop(); timer.Dispose(); action(form); }
            };
            timer.Start();
        }

        static List<string> Errors(frmSighting form) => Get<ListBox>(form, "lbValidation").Items.Cast<string>().ToList();

        [Fact]
        public void SightingsAreAddedDeletedSavedAndEdited()
        {
            int alpha = AddRhino("Alpha", "Male", new DateTime(2012, 1, 1)), beta = AddRhino("Beta", "Female", new DateTime(2013, 1, 1));
            var form = new frmSighting(OP_TYPE.INSERT, "Black");
            form.Show();
            Fill(form, "2024-03-01", "North dam", "-25.1", "31.4", Seen(alpha, "Male"), Seen(beta, "Female"));
            Click(form, "btnNewSighting_Click");
            Fill(form, "2024-03-02", "South gate", "-25.2", "31.5", Seen(beta, "Female"));
            Click(form, "btnNewSighting_Click");
            Fill(form, "2024-03-03", "Dropped", "-25.3", "31.6", Seen(alpha, "Male"));

            Click(form, "btnDeleteSighting_Click");
            Assert.Equal(2, Get<ListBox>(form, "lbSightings").Items.Count);
            Click(form, "btnUpdate_Click");
            Assert.True(form.IsDisposed);

            DataTable saved = db.returnDataTable("qryRhinoSightingAll", "ORDER BY SightingDate, RhinoName");
            Assert.Equal(new[] { "North dam Alpha", "North dam Beta", "South gate Beta" }, saved.Rows.Cast<DataRow>().Select(r => r["SightingLocation"] + " " + r["RhinoName"]));

            // Edit: the stored sighting opens with its rhinos; a rhino row added in the grid is saved with it.
            short id = (short)saved.Rows[2].Field<int>("SightingID");
            var edit = new frmSighting(id, "Black");
            edit.Show();
            cSighting s = Get<cSighting>(edit, "formsighting");
            Assert.Equal(("South gate", 1), (s.location, s.rhinosatsighting.Count));
            s.location = "South gate 2";
            s.rhinosatsighting[0].age = "F";
            Click(edit, "btnUpdate_Click");
            cSighting back = db.returnSightings(id).Single();
            Assert.Equal(("South gate 2", "F"), (back.location, back.rhinosatsighting.Single().age));
        }
    }
}
