/*
 * Runs the EarthRanger sighting import, the tracking import and the EarthRanger settings form
 * against a local EarthRangerServer, one server per test, on a loopback port the system picks. The
 * constructor starts the server and makes a fresh temp folder the working directory. Settings then
 * copies a shipped settings file beside the running exe, with the server's URL and a chosen token,
 * and remembers what it overwrote. Dispose must run after every test: it restores the working
 * directory and the overwritten files, removes an emptied ersettings folder and the temp folder,
 * and stops the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using EarthRangerStandIn;
using MelleNo;
using Newtonsoft.Json.Linq;
using RhinoDatabase;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>
    /// The EarthRanger imports against the stand-in server on a free loopback port, with the
    /// stand-in's shipped data file. The imports read their settings beside the running exe (the
    /// test runner), so each test writes them there and puts back what was there afterwards; the
    /// working directory is a fresh folder.
    /// </summary>
    public class EarthRangerTests : IDisposable
    {
        /// <summary>
        /// Second argument to importTrackingData; the refused and the accepted tracking imports
        /// pass the same value.
        /// </summary>
        private const string Ap = "a1b2c3d4-0001-4000-8000-000000000001";
        // The test folder, where the shipped settings and the stand-in data lie.
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Started with the token "test-token"; tests that write another token through Settings
        /// expect the server to refuse them.
        /// </summary>
        private readonly EarthRangerServer server;
        private readonly string url;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory from
        /// before the switch to work.
        /// </summary>
        private readonly string oldDir = Directory.GetCurrentDirectory();
        /// <summary>
        /// The runner's folder, because the imports read their settings beside
        /// Application.ExecutablePath; Settings writes here and Dispose restores here.
        /// </summary>
        private readonly string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Maps each written settings path to its text before the first write in this test, or null
        /// if the file did not exist. Later writes to the same path leave the entry alone, so the
        /// original is never lost.
        /// </summary>
        private readonly Dictionary<string, string> replaced = new Dictionary<string, string>();
        /// <summary>
        /// A new Guid per instance, and xUnit creates one instance per test, so tests never share a
        /// working folder.
        /// </summary>
        private readonly string work = Path.Combine(Path.GetTempPath(), "ertest", Guid.NewGuid().ToString("N"));

        public EarthRangerTests()
        {
            // Binding port 0 makes the system choose a free port. The listener is stopped right
            // away so EarthRangerServer can bind that same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port;
            server = new EarthRangerServer(port, "test-token", Path.Combine(Bin, "earthranger-data.json"));
            // The first test looks for output.json and animals.json under this same relative C:
            // and MelleNo combination after the import.
            Directory.CreateDirectory(Path.Combine(work, "C:", "MelleNo"));
            // Done last, so relative paths the tests use (ersettings, trackingdata, C:/MelleNo)
            // resolve inside work.
            Directory.SetCurrentDirectory(work);
        }

        public void Dispose()
        {
            // Leaves work before it is deleted below.
            Directory.SetCurrentDirectory(oldDir);
            // A recorded null means the file did not exist before, so it is deleted; otherwise the
            // old text is written back.
            foreach (var file in replaced)
                if (file.Value == null) File.Delete(file.Key); else File.WriteAllText(file.Key, file.Value);
            string dir = Path.Combine(exeDir, "ersettings");
            // Removed only when empty, so an ersettings folder that held other files before the
            // test stays.
            if (Directory.Exists(dir) && !Directory.EnumerateFileSystemEntries(dir).Any()) Directory.Delete(dir);
            // Recursive delete takes the tracking databases and the import output with it.
            Directory.Delete(work, true);
            server.Dispose();
        }

        /// <summary>The shipped settings file, pointed at the test server with the given token.</summary>
        private void Settings(string relative, string token)
        {
            // The template always comes from Bin, never from exeDir. Only erURL and erToken
            // change; every other key keeps its shipped value.
            JObject o = JObject.Parse(File.ReadAllText(Path.Combine(Bin, relative)));
            o["erURL"] = url;
            o["erToken"] = token;
            // relative may carry a subfolder such as ersettings/, so its directory is created
            // first.
            string target = Path.Combine(exeDir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            if (!replaced.ContainsKey(target)) replaced[target] = File.Exists(target) ? File.ReadAllText(target) : null;
            File.WriteAllText(target, o.ToString());
        }

        /// <summary>
        /// Converts an ISO time with an offset to this machine's local time, which is the form the
        /// imported dates take. For example, 08:30 at +02:00 becomes 06:30 on a machine at UTC.
        /// </summary>
        private static DateTime Local(string iso) => DateTimeOffset.Parse(iso).LocalDateTime;

        /// <summary>
        /// Each rhino becomes "importid sex age conditionscore", joined with "; ". Empty fields
        /// leave their spaces behind, which is why the White test expects "Clean Female  ".
        /// </summary>
        private static string Rhinos(cSighting s) =>
            string.Join("; ", s.rhinosatsighting.Select(r => r.importid + " " + r.sex + " " + r.age + " " + r.conditionscore));

        [Fact]
        public void ApLayoutBuildsSightingsOfTheRangeWithTheGroupsSubjects()
        {
            // Only the top-level file is written, because the sighting import reads that one and
            // not the ersettings copy.
            Settings("er_tormetro.json", "test-token");
            List<cSighting> list = new cDatabase("").sightinsfromER(new DateTime(2024, 3, 1, 15, 30, 0), new DateTime(2024, 3, 31), "Black");

            // The sightings come back in date order. The first carries the data file's position, a
            // source of reporter plus event type, a comment of ER number plus note, and its area
            // as location. groupsize is the number of rhinos kept.
            Assert.Equal(2, list.Count);
            cSighting first = list[0], second = list[1];
            Assert.Equal(Local("2024-03-05T08:30:00+02:00"), first.date);
            Assert.Equal(31.7788, first.dde);
            Assert.Equal(-24.4012, first.dds);
            Assert.Equal("ranger.mokoena - sighting", first.source);
            Assert.Equal("ER no: 1001 - feeding", first.comment);
            Assert.Equal("North Dam", first.location);
            Assert.Equal("Thandi Female F 3.5; Lwazi Male C 3", Rhinos(first));
            Assert.Equal(2, first.groupsize);

            // A non-user reporter is named by name; an empty area falls back to the service host;
            // an animal missing from the subject list is left out of the group.
            Assert.Equal(Local("2024-03-07T16:10:00+02:00"), second.date);
            Assert.Equal("Patrol Team B - track", second.source);
            Assert.Equal(url, second.location);
            Assert.Equal("Incomplete Unknown F 4", Rhinos(second));
            Assert.Equal(1, second.groupsize);
            // The import also leaves output.json and animals.json under the relative C:/MelleNo
            // folder.
            Assert.True(File.Exists(Path.Combine("C:", "MelleNo", "output.json")) && File.Exists(Path.Combine("C:", "MelleNo", "animals.json")));
        }

        [Fact]
        public void GruLayoutBuildsSightingsFromThePicklistsAndMatchesTheSystemRhinos()
        {
            // Uses the White settings file, whose report layout takes rhinos from picklists
            // instead of the subject list.
            Settings("er_whiterhino.json", "test-token");
            List<cSighting> list = new cDatabase("").sightinsfromER(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "White");

            Assert.Equal(2, list.Count);
            cSighting first = list[0];
            Assert.Equal(Local("2024-03-06T09:45:00+02:00"), first.date);
            Assert.Equal(31.8333, first.dde);
            Assert.Equal(-24.4550, first.dds);
            Assert.Equal("S. Dlamini", first.source);
            Assert.Equal("ER no: 2001", first.comment);
            // Six rhinos with empty age and condition, so each entry ends in two spaces; groupsize
            // counts all six.
            Assert.Equal("Clean Female  ; Incomplete Male  ; Incomplete Unknown  ; Nandi Female  ; Zulu Male  ; Bheki Male  ", Rhinos(first));
            Assert.Equal(6, first.groupsize);
            // The second sighting holds a single rhino.
            Assert.Equal("Clean Male  ", Rhinos(list[1]));

            // The import form matches "Clean" and "Incomplete" to the species' system rhinos.
            Directory.SetCurrentDirectory(oldDir);
            TestDb.Fresh();
            // The expected IDs come from the same database and species the form uses, keyed by
            // RhinoName.
            DataTable ids = new cDatabase(GlobalVars.Current.databaselocation).getrhinoIDs(GlobalVars.Current.reserve, "White");
            using (var form = new frmSighting(list, "EarthRanger", "White"))
            {
                // Calls the private checkimportrhinos by name; it fills rhinoid on each imported
                // cRhinoSighting whose importid it matches.
                TestDb.Call(form, "checkimportrhinos");
            }
            foreach (cRhinoSighting r in first.rhinosatsighting.Where(r => r.importid == "Clean" || r.importid == "Incomplete"))
            {
                // Single also asserts that the name occurs exactly once in the species' list. The
                // NotEqual check guards against both sides being an unset 0.
                Assert.Equal(ids.AsEnumerable().Single(row => row.Field<string>("RhinoName") == r.importid).Field<int>("RhinoID"), r.rhinoid);
                Assert.NotEqual(0, r.rhinoid);
            }
        }

        [Fact]
        public void AWrongTokenIsRefused()
        {
            // Both files get the wrong token, because the sighting import reads the top-level file
            // and the tracking import reads the ersettings copy.
            Settings("er_tormetro.json", "not-the-token");
            Settings("ersettings/er_tormetro.json", "not-the-token");
            // ThrowsAny accepts any exception type, since only the message is checked.
            Exception events = Assert.ThrowsAny<Exception>(() => new cDatabase("").sightinsfromER(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "Black"));
            Exception points = Assert.ThrowsAny<Exception>(() => new cDatabase("").importTrackingData(7, Ap, "Black", new DateTime(2024, 3, 1), new DateTime(2024, 3, 3)));
            // The messages are joined, so the test passes when either import reports Unauthorized.
            Assert.Contains("Unauthorized", events.Message + points.Message);
        }

        [Fact]
        public void TrackingImportReplacesThePointsOfItsWindowAndReadsBack()
        {
            // Only the ersettings copy is needed for the tracking import.
            Settings("ersettings/er_tormetro.json", "test-token");
            var data = new cDatabase("");
            // Fetches animal 7's points for the three-day window; the data file gives four.
            data.importTrackingData(7, Ap, "Black", new DateTime(2024, 3, 1), new DateTime(2024, 3, 3));
            Assert.Equal(4, data.getTrackingData(7).Rows.Count);

            // A stale point inside the next window goes; the points outside it stay.
            using (var conn = new SQLiteConnection("Data Source=" + Path.Combine(Directory.GetCurrentDirectory(), "trackingdata", "7", "7.db")))
            {
                conn.Open();
                new SQLiteCommand("INSERT INTO TrackingData VALUES (1709380800, 'old', 'old', 0, 0)", conn).ExecuteNonQuery();
            }
            // A one-day window: the stored points inside it are removed before the fetched ones
            // are inserted.
            data.importTrackingData(7, Ap, "Black", new DateTime(2024, 3, 2), new DateTime(2024, 3, 2));

            DataTable all = data.getTrackingData(7);
            // Rows come newest first. The stale row is gone; the two first-day points and the
            // third-day point, all outside the second window, are kept.
            Assert.Equal(new[] { new DateTime(2024, 3, 3, 4, 0, 0), new DateTime(2024, 3, 2, 4, 0, 0), new DateTime(2024, 3, 1, 10, 0, 0), new DateTime(2024, 3, 1, 4, 0, 0) },
                all.AsEnumerable().Select(r => r.Field<DateTime>("Date")));
            // The second row is the second-day point, fetched again by the second import.
            Assert.Equal("FC-1183 obs-0003 -24.4055 31.7815", string.Join(" ", all.Rows[1]["Collar ID"], all.Rows[1]["Observation ID"], all.Rows[1]["Lat"], all.Rows[1]["Lon"]));

            // Unix seconds of that day's midnight, taken without a zone. Adding 86399 gives the
            // day's last second, so the two bounds cover exactly one day.
            int from = (int)(new DateTime(2024, 3, 2) - new DateTime(1970, 1, 1)).TotalSeconds;
            // Only the second-day point falls between the two bounds.
            Assert.Single(data.getTrackingData(7, from, from + 86399).Rows);
            // One bound alone leaves the other side open.
            Assert.Equal(2, data.getTrackingData(7, startEpoch: from).Rows.Count);
            // With only an end bound, the rows are the two first-day points plus the second-day
            // point, 3 in all. With only a start bound, they are the second-day and third-day
            // points, 2 in all.
            Assert.Equal(3, data.getTrackingData(7, endEpoch: from + 86399).Rows.Count);
        }

        [Fact]
        public void SettingsFormOpensForTheSpeciesAndSavesWhatItLoaded()
        {
            // Relative to work, the current directory, which is where the settings form looks for
            // ersettings.
            Directory.CreateDirectory("ersettings");
            string shipped = File.ReadAllText(Path.Combine(Bin, "ersettings", "er_tormetro.json"));
            string file = Path.Combine("ersettings", "er_tormetro.json");
            File.WriteAllText(file, shipped);
            // Loads the globals, then sets the species to Black so the menu opens the black rhino
            // file.
            GlobalVars.Load();
            GlobalVars.Current.rhinotype = "Black";
            using (var main = new frmMain())
            {
                TestDb.Call(main, "mnuERSettings_Click", null, EventArgs.Empty);
                // The form is in Application.OpenForms once the handler returns, so it was shown
                // modelessly; Single also asserts that only one is open.
                using (frmERSettingsNew form = Application.OpenForms.OfType<frmERSettingsNew>().Single())
                {
                    // A blank form (the other species' file) would stop the save at a message box.
                    Assert.Equal("local-token", TestDb.Get<TextBox>(form, "txtToken").Text);
                    // Deleting the file first proves that the save writes it anew from the loaded
                    // fields.
                    File.Delete(file);
                    TestDb.Call(form, "btnSave_Click", null, EventArgs.Empty);
                }
            }
            // DeepEquals compares the JSON structure, so indentation differences in the saved text
            // do not matter.
            Assert.True(JToken.DeepEquals(JObject.Parse(shipped), JObject.Parse(File.ReadAllText(file))));
        }

        [Fact]
        public void SettingsFormAsksForTheSecondReportsAnimalCount()
        {
            Directory.CreateDirectory("ersettings");
            string file = Path.Combine("ersettings", "er_tormetro.json");
            File.WriteAllText(file, File.ReadAllText(Path.Combine(Bin, "ersettings", "er_tormetro.json")));
            // The species is passed in lower case here, while the menu path passes it through
            // GlobalVars.
            using (var form = new frmERSettingsNew("black"))
            {
                // The shipped file has one report; a second is enabled and left as the form offers it.
                TestDb.Get<CheckBox>(form, "cbReport2Enabled").Checked = true;
                TestDb.Get<TextBox>(form, "txtSchemaID2").Text = "fieldrep";
                File.Delete(file);
                // AnswerMessageBoxes returns how many message boxes it answered. Exactly one
                // appears, for the missing animal count, and no file is written.
                Assert.Equal(1, TestDb.AnswerMessageBoxes(() => TestDb.Call(form, "btnSave_Click", null, EventArgs.Empty)));
                Assert.False(File.Exists(file));
                // Filling the count lets the second save go through without any message box.
                TestDb.Get<TextBox>(form, "txtAnimalNo2").Text = "2";
                TestDb.Call(form, "btnSave_Click", null, EventArgs.Empty);
            }
            JToken second = JObject.Parse(File.ReadAllText(file))["reports"][1];
            // One tuple compares all four fields: schemaID as typed, and the form's own values for
            // rhinoNameType, filter and numberOfAnimals.
            Assert.Equal(("fieldrep", "text", 0, 2), ((string)second["schemaID"], (string)second["rhinoNameType"], (int)second["filter"], (int)second["fieldSettings"]["numberOfAnimals"]));
        }
    }
}
