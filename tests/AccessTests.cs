/*
 * Runs cDatabase end to end on a fresh copy of the database file for each test. Rhinos, sightings,
 * immobilisations, genetic samples, family trees, custom views, species deletion and the version
 * upgrade are written through its methods and read back through its query methods. xUnit builds a
 * new AccessTests for every test, so each test gets its own file from TestDb.Fresh and its own
 * cDatabase, and nothing carries over between tests. The helpers AddRhino, Update and Sighting
 * build the records the tests share. Two tests edit the file directly through SQLiteCommand to set
 * NULL fields or an older schema before calling cDatabase again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using MelleNo;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>cDatabase on a fresh copy of the shipped rhino.mdb, through the Access stand-in.</summary>
    public class AccessTests
    {
        /// <summary>
        /// Path of this test's copy; also used to open raw SQLite connections on the same file and
        /// to build a path that does not exist.
        /// </summary>
        readonly string file;
        readonly cDatabase db;

        public AccessTests() { file = TestDb.Fresh(); db = new cDatabase(file); }

        /// <summary>
        /// Inserts a rhino in section 1 and returns its ID, taking returnRhino(-1) as the rhino
        /// just inserted. A mother above 0 sets mothersid and atmothersfoot and is passed as true
        /// in the third argument; the default -1 means no mother. ID is read as a double, hence the
        /// cast to int.
        /// </summary>
        int AddRhino(string name, string sex, string species = "Black", DateTime? born = null, bool inpop = true, int mother = -1)
        {
            var r = new cRhino { name = name, sex = sex, section = 1, dateofbirth = born, inpopulation = inpop, mothersid = mother, atmothersfoot = mother > 0 };
            db.rhinoDataOperation(r, OP_TYPE.INSERT, mother > 0, species);
            return (int)db.returnRhino(-1).ID;
        }

        /// <summary>
        /// Starts from the stored rhino rather than a blank cRhino, applies the change and writes
        /// it back with an UPDATE, always passing true as the third argument.
        /// </summary>
        void Update(int id, Action<cRhino> change, string species = "Black")
        {
            cRhino r = db.returnRhino(id);
            change(r);
            db.rhinoDataOperation(r, OP_TYPE.UPDATE, true, species);
        }

        /// <summary>
        /// Builds an unsaved sighting with one cRhinoSighting per ID, each an adult Female with
        /// condition score 3.5 whatever the rhino's own sex; groupsize is the number of IDs. The
        /// comment holds single quotes, and the sighting test checks it comes back unchanged.
        /// </summary>
        static cSighting Sighting(DateTime date, double dds, double dde, params int[] rhinos)
        {
            var s = new cSighting { date = date, dds = dds, dde = dde, location = "Top dam", groupsize = rhinos.Length, source = "Ranger", comment = "at 'the' dam" };
            foreach (int id in rhinos) s.addrhino(new cRhinoSighting { rhinoid = id, sex = "Female", age = "A", conditionscore = "3.5" });
            return s;
        }

        [Fact]
        public void RhinoIsAddedChangedReadAndDeleted()
        {
            int mum = AddRhino("Ma'Tana", "Female", born: new DateTime(2010, 3, 4));
            cRhino r = db.returnRhino(mum);
            Assert.Equal(("Ma'Tana", "Female", 1, new DateTime(2010, 3, 4), true), (r.name, r.sex, r.section, r.dateofbirth.Value, r.inpopulation));

            Update(mum, x => { x.notchno = 12; x.clean = true; x.presumeddead = true; x.capturedds = -25.5; x.sireid = 3; x.earthrangerid = "er-1"; x.notchdate = new DateTime(2015, 1, 2); });
            r = db.returnRhino(mum);
            Assert.Equal((12, true, true, -25.5, 3, "er-1", new DateTime(2015, 1, 2)), (r.notchno.Value, r.clean, r.presumeddead, r.capturedds.Value, r.sireid, r.earthrangerid, r.notchdate.Value));
            // The filter is written in Access syntax (a #…# date literal and False). The notch
            // date set above equals the bound, and the query must match only this rhino.
            Assert.Single(db.returnDataTable("tblRhino", "WHERE NotchDate <= #2015-01-02# AND SystemRhino =False AND RhinoType='Black'").Rows);

            int calf = AddRhino("Calf", "Male", born: new DateTime(2016, 1, 1), mother: mum);
            Assert.Equal((mum, true), (db.returnRhino(calf).mothersid, db.returnRhino(calf).atmothersfoot));
            // After the mother is deleted, returnRhino on her ID gives a rhino with ID 0. The calf
            // stays, with MothersID expected to be NULL rather than pointing at the removed row.
            db.rhinoDataOperation(db.returnRhino(mum), OP_TYPE.DELETE, false, "Black");
            Assert.Equal(0.0, db.returnRhino(mum).ID);
            Assert.Single(db.returnDataTable("tblRhino", "WHERE RhinoID = " + calf + " AND MothersID IS NULL").Rows);

            // A cDatabase on a path that does not exist fails on its first query with a "Could not
            // find file" message. The File.Exists check shows the query did not create the file.
            var missing = new cDatabase(file + ".none");
            Assert.Contains("Could not find file", Assert.ThrowsAny<Exception>(() => missing.returnDataTable("tblRhino", "")).Message);
            Assert.False(System.IO.File.Exists(file + ".none"));
        }

        [Fact]
        public void SightingWithTwoRhinosIsSavedReadAndChanged()
        {
            int a = AddRhino("Alpha", "Female"), b = AddRhino("Bravo", "Male");
            cSighting s = Sighting(new DateTime(2021, 5, 6), -25.25, 31.5, a, b);
            db.updateSightings(new List<cSighting> { s }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");

            // After the insert, s.id holds the new sighting's ID, which returnSightings takes as a
            // short.
            cSighting back = db.returnSightings((short)s.id).Single();
            Assert.Equal((new DateTime(2021, 5, 6), -25.25, 31.5, 2, "at 'the' dam"), (back.date.Value, back.dds, back.dde, back.groupsize, back.comment));
            // Both rhinos read back as Female because Sighting records every rhino that way.
            Assert.Equal(new[] { (a, "Female", "A", "3.5"), (b, "Female", "A", "3.5") },
                back.rhinosatsighting.Select(x => (x.rhinoid, x.sex, x.age, x.conditionscore)).OrderBy(x => x.rhinoid));
            // The double overload lists one rhino's sightings, with the other rhino's name under
            // "Seen With" and Latitude as a float; -25.25 is exact in a float, so the comparison
            // holds. The species overload joins the names with " , " and gives Year as text.
            DataTable mine = db.getsightings((double)a);
            Assert.Equal(("Bravo", -25.25f), (mine.Rows[0]["Seen With"], mine.Rows[0].Field<float>("Latitude")));
            DataRow all = db.getsightings("Black").Rows.Cast<DataRow>().Single();
            Assert.Equal(("Alpha , Bravo", "2021"), (all["SeenWith"], all["Year"]));
            // The connection field, read by reflection, must be closed again once these queries
            // have run.
            Assert.Equal(ConnectionState.Closed, TestDb.Get<System.Data.Common.DbConnection>(db, "connection").State);

            // To drop a rhino from a stored sighting, it is removed from rhinosatsighting and also
            // handed to adddeletedsighting. The assertions below expect rhino a to keep its old
            // values and b to be replaced by the new entry.
            cRhinoSighting gone = back.rhinosatsighting.Single(x => x.rhinoid == b);
            back.rhinosatsighting.Remove(gone);
            back.adddeletedsighting(gone);
            back.location = "Low dam";
            // A rhino added to a stored sighting keeps its condition score.
            back.addrhino(new cRhinoSighting { rhinoid = b, sightingid = (int)back.id, sex = "Male", age = "B", conditionscore = "2" });
            db.updateSightings(new List<cSighting> { back }, new List<cSighting>(), OP_TYPE.UPDATE, "", null, "Black");
            cSighting again = db.returnRhinoSightings(a).Single();
            Assert.Equal("Low dam", again.location);
            Assert.Equal(new[] { (a, "A", "3.5"), (b, "B", "2") }, again.rhinosatsighting.Select(x => (x.rhinoid, x.age, x.conditionscore)).OrderBy(x => x.rhinoid));
        }

        [Fact]
        public void ShortRhinoListFollowsSexAndPopulation()
        {
            // Shared data for shortrhinoList: a male in the population, a female outside it, and a
            // White male that the Black lists must never show.
            int m = AddRhino("Male in", "Male"), f = AddRhino("Female out", "Female", inpop: false);
            AddRhino("White one", "Male", "White");
            Update(m, x => x.notchno = 7);
            string Names(string sex, bool all) => string.Join(",", db.shortrhinoList(1, sex, "Black", all).Select(x => x.name).OrderBy(x => x));

            // The sex argument is lower case ("all", "male", "female"). The last argument true
            // includes rhinos outside the population; with false the female drops out, so "female"
            // gives an empty string.
            Assert.Equal("Female out,Male in", Names("all", true));
            Assert.Equal("Male in", Names("male", true));
            Assert.Equal("Female out", Names("female", true));
            Assert.Equal("Male in", Names("all", false));
            Assert.Equal("", Names("female", false));
            cRhino male = db.shortrhinoList(1, "male", "Black", false).Single();
            // Rows from shortrhinoList carry notchno and the section's name; section 1 is named
            // Main Section in the fresh copy.
            Assert.Equal((7, "Main Section"), (male.notchno.Value, male.sectionname));
        }

        [Fact]
        public void EventsListEachDatedEvent()
        {
            int id = AddRhino("Event", "Female", born: new DateTime(2005, 6, 7));
            Update(id, x =>
            {
                x.introductiondate = new DateTime(2006, 1, 1); x.introductiondds = -25.1; x.introductiondde = 31.1;
                x.notchdate = new DateTime(2007, 1, 1); x.capturedate = new DateTime(2008, 1, 1); x.dateofdeath = new DateTime(2009, 1, 1);
            });
            // Each dated field gives one row: birth, introduction, notching, capture (listed as
            // Removal) and death (listed as Mortality). Sorting the "type year" strings makes the
            // check independent of row order.
            DataTable events = db.getevents("Black");
            Assert.Equal(new[] { "Birth 2005", "Introduction 2006", "Mortality 2009", "Notching 2007", "Removal 2008" },
                events.Rows.Cast<DataRow>().Select(r => r["Event Type"] + " " + r["Year"]).OrderBy(x => x));
            // Only the Introduction row carries the introduction coordinates; Latitude here is a
            // double, unlike the float from getsightings.
            Assert.Equal(-25.1, events.Rows.Cast<DataRow>().Single(r => (string)r["Event Type"] == "Introduction")["Latitude"]);
            // getevents filters by species, so with no White rhinos the list is empty.
            Assert.Empty(db.getevents("White").Rows);
        }

        [Fact]
        public void PopulationAndDuplicateChecksReadTheSavedRows()
        {
            int alive = AddRhino("Alive", "Female", born: new DateTime(2010, 1, 1)), dead = AddRhino("Dead", "Male", born: new DateTime(2010, 1, 1));
            Update(dead, x => x.dateofdeath = new DateTime(2015, 1, 1));
            int removed = AddRhino("Removed", "Male");
            Update(removed, x => x.capturedate = new DateTime(2015, 1, 1));
            // Clean is a rhino already present in the fresh copy and is found by name; getrhinoIDs
            // gives its ID as an int.
            int clean = db.getrhinoIDs(1, "Black").Rows.Cast<DataRow>().First(r => (string)r["RhinoName"] == "Clean").Field<int>("RhinoID");
            DataTable pop = db.rhinoPop();
            var day = new DateTime(2016, 1, 1);
            // Expected in order: Alive in 2016 true; Alive in 2009, before its 2010 birth, false;
            // Dead after its 2015 death false; Removed after its 2015 capture false; Clean true;
            // unknown ID 9999 false. The same rhinoPop table is passed to every check.
            Assert.Equal(new[] { true, false, false, false, true, false },
                new[] { db.checkifrhinoinpopulationNew(alive, day, pop), db.checkifrhinoinpopulationNew(alive, new DateTime(2009, 1, 1), pop),
                        db.checkifrhinoinpopulationNew(dead, day, pop), db.checkifrhinoinpopulationNew(removed, day, pop),
                        db.checkifrhinoinpopulationNew(clean, day, pop), db.checkifrhinoinpopulationNew(9999, day, pop) });

            db.updateSightings(new List<cSighting> { Sighting(day, -25.123456, 31.654321, alive) }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");
            // The dupe table is read after the insert, so it includes the new sighting. A
            // duplicate is expected only for the same day, the same six-decimal coordinates and
            // the same rhino; another rhino or the next day gives false.
            DataTable dupes = db.sightingDupeCheckDataTable();
            Assert.True(db.sightingDupeCheckNew(day, -25.123456, 31.654321, 1, Sighting(day, 0, 0, alive), dupes));
            Assert.False(db.sightingDupeCheckNew(day, -25.123456, 31.654321, 1, Sighting(day, 0, 0, dead), dupes));
            Assert.False(db.sightingDupeCheckNew(day.AddDays(1), -25.123456, 31.654321, 1, Sighting(day, 0, 0, alive), dupes));
        }

        [Fact]
        public void ImmobilisationsWithActionsAreSavedReloadedAndDeleted()
        {
            int id = AddRhino("Immo", "Male");
            var imm = new cImmobilisation { rhinoID = id, date = new DateTime(2020, 2, 3), dds = -25.5, dde = 31.25, cost = "1200", immobilisationNotes = "ok" };
            imm.addAction(new cImmobilisationAction { immobilisationTypeID = 2, immobilisationActionSelected = true });
            imm.addAction(new cImmobilisationAction { immobilisationTypeID = 4, immobilisationActionSelected = true });
            db.updateImmobilisations(new List<cImmobilisation> { imm }, new List<cImmobilisation>());

            cImmobilisation back = db.getImmobilsationPerRhino(id).Single();
            // Two actions were saved, yet nine come back: the reload lists every immobilisation
            // type and marks only the saved ones as selected. Types 2 and 4 are Dehorning and
            // Notching, as the ID order in the version test shows.
            Assert.Equal((new DateTime(2020, 2, 3), -25.5, 31.25, "1200", 9), (back.date.Value, back.dds, back.dde, back.cost, back.immobilisationActions.Count));
            Assert.Equal(new[] { "Dehorning", "Notching" }, back.immobilisationActions.Where(a => a.immobilisationActionSelected).Select(a => a.name));

            // updateAction with false deselects Notching. Saving the same object again leaves only
            // Dehorning selected.
            back.updateAction(back.immobilisationActions.Single(a => a.name == "Notching"), false);
            db.updateImmobilisations(new List<cImmobilisation> { back }, new List<cImmobilisation>());
            Assert.Equal("Dehorning", db.getImmobilsationPerRhino(id).Single().immobilisationActions.Single(a => a.immobilisationActionSelected).name);

            // Passing the immobilisation in the second list deletes it, and its rows in
            // tblImmobilisationAction are expected to go with it.
            db.updateImmobilisations(new List<cImmobilisation>(), new List<cImmobilisation> { back });
            Assert.Empty(db.getImmobilsationPerRhino(id));
            Assert.Empty(db.returnDataTable("tblImmobilisationAction", "WHERE ImmobilisationID = " + back.immobilisationID).Rows);
        }

        [Fact]
        public void GeneticSamplesAreAddedEditedAndDeleted()
        {
            int id = AddRhino("Gene", "Female");
            // S-2 has no sampleDate and must read back as null. The sequence comparison below also
            // expects getsamples to return the samples in insert order.
            var samples = new BindingList<cGeneticSample>
            {
                new cGeneticSample { uniqueSampleNumber = "S-1", sampleSource = "Blood", sampleDate = new DateTime(2019, 7, 8) },
                new cGeneticSample { uniqueSampleNumber = "S-2", sampleSource = "Hair" }
            };
            db.updateGenetics(samples, new List<cGeneticSample>(), id);
            BindingList<cGeneticSample> back = db.getsamples(id);
            Assert.Equal(new[] { ("S-1", "Blood", (DateTime?)new DateTime(2019, 7, 8)), ("S-2", "Hair", null) },
                back.Select(s => (s.uniqueSampleNumber, s.sampleSource, s.sampleDate)));

            back[0].sampleSource = "Tissue";
            // The first list is saved (the edited S-1) and the second is deleted (S-2), leaving
            // one sample.
            db.updateGenetics(new BindingList<cGeneticSample> { back[0] }, new List<cGeneticSample> { back[1] }, id);
            Assert.Equal(("S-1", "Tissue"), db.getsamples(id).Select(s => (s.uniqueSampleNumber, s.sampleSource)).Single());
        }

        [Fact]
        public void FamilyTreeNestsDaughtersUnderTheirMother()
        {
            int gran = AddRhino("Gran", "Female"), mum = AddRhino("Mum", "Female", mother: gran);
            int son = AddRhino("Son", "Male", mother: mum);
            int calf = AddRhino("Calf", "Female", mother: mum);
            string tree = db.getFamilyTree(calf, "Black");
            // The tree is PlantUML WBS text (@startwbs). Depth is the number of asterisks, females
            // get #A492F0 and males #5AA3B1, and the rhino asked for is in bold. Gran, two
            // generations up, is the root even though the tree was asked for the calf. Line ends
            // follow Environment.NewLine.
            Assert.Contains("*[#A492F0] Gran\r\n**[#A492F0] Mum\r\n***[#5AA3B1] Son\r\n***[#A492F0] **Calf**".Replace("\r\n", Environment.NewLine), tree);
            Assert.StartsWith("@startwbs", tree);

            // A rhino with no recorded sex or name (NULL, as Access leaves a blank field) is left uncoloured.
            using (var c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                new SQLiteCommand("UPDATE tblRhino SET Sex = NULL, RhinoName = NULL WHERE RhinoID = " + son, c).ExecuteNonQuery();
            }
            // With Sex and RhinoName NULL, the son's line keeps its depth but has neither colour
            // nor name.
            Assert.Contains("**[#A492F0] Mum\r\n*** \r\n***[#A492F0] **Calf**".Replace("\r\n", Environment.NewLine), db.getFamilyTree(calf, "Black"));
        }

        [Fact]
        public void CustomViewsAreListedAndASpeciesIsDeleted()
        {
            // qryRhinoSightingAll already exists as a view in the fresh copy, so listCustomViews
            // includes it.
            Assert.Contains("qryRhinoSightingAll", db.listCustomViews().Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]));

            int black = AddRhino("Black one", "Male"), white = AddRhino("White one", "Female", "White"), white2 = AddRhino("White two", "Male", "White");
            // The shared sighting has one Black and one White rhino; the alone sighting has only a
            // White one.
            cSighting shared = Sighting(new DateTime(2020, 1, 1), -25, 31, black, white), alone = Sighting(new DateTime(2020, 1, 2), -25, 31, white2);
            db.updateSightings(new List<cSighting> { shared, alone }, new List<cSighting>(), OP_TYPE.INSERT, "", null, "Black");
            db.updateImmobilisations(new List<cImmobilisation> { new cImmobilisation { rhinoID = white, date = new DateTime(2020, 1, 1) } }, new List<cImmobilisation>());
            // A password set before the deletion must survive it.
            db.setpassword("hash", 1);

            // Deleting White must remove the White rhinos, strip the White rhino from the shared
            // sighting, drop the alone sighting once no rhino is left in it, and empty
            // tblImmobilisation, while leaving tblReserve untouched.
            db.deleteRhinoSpecies("White");
            Assert.Empty(db.returnDataTable("tblRhino", "WHERE RhinoType = 'White'").Rows);
            Assert.Equal(black, db.returnSightings((short)shared.id).Single().rhinosatsighting.Single().rhinoid);
            Assert.Empty(db.returnSightings((short)alone.id));
            Assert.Empty(db.returnDataTable("tblImmobilisation", "").Rows);
            Assert.Equal("hash", db.returnDataTable("tblReserve", "WHERE ReserveID = 1").Rows[0]["Password"]);
        }

        [Fact]
        public void TrackingAndGeneticsStoresGetTheirTablesWhenFirstOpened()
        {
            int id = AddRhino("Tracked", "Male");
            // The tracking folder is relative to the working directory and may remain from an
            // earlier run. Deleting it means getTrackingData starts with no store and must return
            // an empty table with the six listed columns.
            if (System.IO.Directory.Exists("trackingdata/" + id)) System.IO.Directory.Delete("trackingdata/" + id, true);
            DataTable points = db.getTrackingData(id);
            Assert.Equal((0, "DateTime,Collar ID,Observation ID,Lat,Lon,Date"), (points.Rows.Count, string.Join(",", points.Columns.Cast<DataColumn>().Select(c => c.ColumnName))));
            var genetics = new cGeneticData(null);
            // The LIMIT 0 query returns no rows; it only proves that the three tables and the four
            // selected columns exist.
            Assert.Equal(4, genetics.queryTable("SELECT s.RhinoID, m.Position, r.Allele1, r.Allele2 FROM tblSample s, tblMarker m, tblMarkerReading r LIMIT 0").Columns.Count);
            genetics.close();
        }

        /// <summary>
        /// Runs twice: once with tblVersion set to 1.3, and once with no tblVersion at all.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CheckversionBringsAnOldDatabaseTo16(bool withVersionTable)
        {
            int rhino = AddRhino("Old", "Male");
            using (var c = new SQLiteConnection("Data Source=" + file))
            {
                c.Open();
                // Rolls the file back to an older schema. It drops the views and the
                // immobilisation type and action tables, removes the newer columns, adds back the
                // old ImmobilisationType text column, and inserts two rows in it for the rhino.
                new SQLiteCommand(@"PRAGMA writable_schema = ON; DROP VIEW qryRhinoSightingAll; DROP VIEW qryMales; DROP VIEW qryImmobilisationsAll;
                    DROP TABLE tblImmobilisationAction; DROP TABLE tblImmobilisationType;
                    ALTER TABLE tblRhino DROP COLUMN EarthRangerID; ALTER TABLE tblRhino DROP COLUMN PresumedDead; ALTER TABLE tblRhino DROP COLUMN SireID;
                    ALTER TABLE tblReserve DROP COLUMN EcologicalCarryingCapacityRW; ALTER TABLE tblImmobilisation DROP COLUMN Cost;
                    ALTER TABLE tblImmobilisation ADD COLUMN ImmobilisationType TEXT(50);
                    INSERT INTO tblImmobilisation (RhinoID, ImmobilisationType) VALUES (" + rhino + ", 'Dehorning'), (" + rhino + ", 'Transponding');"
                    + (withVersionTable ? "UPDATE tblVersion SET Version = '1.3';" : "DROP TABLE tblVersion;"), c).ExecuteNonQuery();
            }
            cDatabase old = db;

            // TestDb.AnswerMessageBoxes returns 3 for the upgrade here and 0 when the database is
            // already current.
            Assert.Equal(3, TestDb.AnswerMessageBoxes(old.checkversion));

            Assert.Equal("1.6", old.returnDataTable("tblVersion", "").Rows[0]["Version"]);
            Assert.True(new[] { "EarthRangerID", "PresumedDead", "SireID" }.All(old.returnDataTable("tblRhino", "").Columns.Contains));
            Assert.True(old.returnDataTable("tblReserve", "").Columns.Contains("EcologicalCarryingCapacityRW"));
            // The nine types are recreated in ID order. The old text "Transponding" must map to
            // the Transponder action and "Dehorning" to Dehorning, as the next assertion checks.
            Assert.Equal(new[] { "Capture", "Dehorning", "Genetic Sample", "Notching", "Tracking Device", "Transponder", "Veterinary", "Horn Infusion", "Other" },
                old.returnDataTable("tblImmobilisationType", "ORDER BY ImmobilisationTypeID").Rows.Cast<DataRow>().Select(r => (string)r[1]));
            Assert.Equal(new[] { "Dehorning", "Transponder" }, old.getImmobilsationPerRhino(rhino).Select(i => i.immobilisationActions.Single(a => a.immobilisationActionSelected).name).OrderBy(x => x));
            DataTable imm = old.returnDataTable("qryImmobilisationsAll", "");
            // qryImmobilisationsAll is rebuilt with Cost and without the old ImmobilisationType
            // column, and still shows both migrated rows.
            Assert.Equal((2, false, true), (imm.Rows.Count, imm.Columns.Contains("ImmobilisationType"), imm.Columns.Contains("Cost")));
            Assert.Contains("qryMales", old.listCustomViews().Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]));
            // qryRhinoSightingAll is back and can be queried; this rhino has no sightings, so it
            // gives no rows.
            Assert.Empty(old.returnDataTable("qryRhinoSightingAll", "WHERE RhinoID = " + rhino).Rows);

            // A second run changes nothing: no message boxes, and still nine types rather than
            // eighteen.
            Assert.Equal(0, TestDb.AnswerMessageBoxes(old.checkversion));
            Assert.Equal(9, old.returnDataTable("tblImmobilisationType", "").Rows.Count);
        }
    }
}
