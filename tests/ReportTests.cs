/*
 * Builds PDF reports through the main menu, the report form and the internal cPDFPrinter, and
 * reads their words and images back with PdfPig. A separate test checks a drawn chart pixel by
 * pixel. Each report test starts from TestDb.Fresh and adds rhinos and sightings through
 * cDatabase. Answering then runs the report while a timer answers its save dialog, and Text
 * flattens the PDF for Contains checks. Reports go beside the database (Out); images, logo and
 * import lists go beside the runner (Beside, Yearly), and the helpers remove what they added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MelleNo;
using UglyToad.PdfPig;
using Xunit;

namespace MelleNo.Tests
{
    public class ReportTests
    {
        const string Species = "Black";
        /// <summary>
        /// Found by name because the type is not public. If the lookup fails, Printer is null and
        /// Activator throws when Print calls it.
        /// </summary>
        static readonly Type Printer = typeof(cDatabase).Assembly.GetType("MelleNo.cPDFPrinter");
        // The reports read the key images and the logo from, and write the import list to, the
        // folder of Application.ExecutablePath: under the xunit console, the runner's folder. The
        // tests take away what they put there.
        static string ExeDir => Path.GetDirectoryName(Application.ExecutablePath);

        // Runs the test with a folder beside the program, removing the files it names and the folder
        // if the test made it.
        static void Beside(string folder, Action<string> test, params string[] files)
        {
            string dir = Path.Combine(ExeDir, folder);
            // Recorded before CreateDirectory, so only a folder this test made is removed.
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(dir);
            try { test(dir); }
            finally
            {
                foreach (string f in files) File.Delete(Path.Combine(dir, f));
                // Even a folder this test made stays if something else was put in it meanwhile.
                if (made && !Directory.EnumerateFileSystemEntries(dir).Any()) Directory.Delete(dir);
            }
        }

        // Runs a cPDFPrinter constructor (the class is internal to the program).
        static void Print(params object[] args)
        {
            // Constructor failures arrive wrapped in TargetInvocationException. Rethrowing the
            // inner exception through ExceptionDispatchInfo keeps its stack trace, so the
            // printer's own error is what the test reports.
            try { Activator.CreateInstance(Printer, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>
        /// Walks the control tree depth-first and yields every nested control, not just the direct
        /// children.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // Runs a report that asks for its file in a save dialog: the dialog is answered with the
        // given path, and any other window that opens is closed and its title returned. Mono's
        // Process.Start cannot open a PDF it has not marked executable (Win32Exception "Access
        // denied"); the report is written and closed before that call.
        static List<string> Answering(string path, Action run)
        {
            var others = new List<string>();
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the modal
            // dialog's message loop while run is blocked in it.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList snapshots the modal forms, since closing one changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The Save button is matched by its text with the & mnemonic marker removed.
                    var save = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                    // The file-name box is the first control whose exact type is ComboBox (not a
                    // subclass) and that is editable.
                    var name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    // With both found, the path is typed and Save pressed. Otherwise the form is
                    // logged with its type, title and any private msgbox_text, then closed so the
                    // run can go on.
                    if (save != null && name != null) { name.Text = path; save.PerformClick(); }
                    else { others.Add(f.GetType().Name + " " + f.Text + " " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)); f.Close(); }
                }
            };
            timer.Start();
            // The filter looks through at most one wrapping level for the Win32Exception.
            try { run(); }
            catch (Exception e) when ((e.InnerException ?? e) is Win32Exception) { }
            finally { timer.Dispose(); }
            // The written file is the proof the dialog was answered. Callers assert the returned
            // list is empty, meaning no other window opened.
            Assert.True(File.Exists(path), "no report written");
            return others;
        }

        // The PDF's words, page by page, separated by single spaces.
        static string Text(string pdf)
        {
            using (var doc = PdfDocument.Open(pdf))
                return string.Join(" ", doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
        }

        static void Has(string text, params string[] parts)
        {
            foreach (string part in parts) Assert.Contains(part, text);
        }

        /// <summary>
        /// Reports go into the folder of the database that TestDb.Fresh prepared.
        /// </summary>
        static string Out(string name) => Path.Combine(Path.GetDirectoryName(GlobalVars.Current.databaselocation), name);

        // Adds a rhino of the shipped database's section and sets what the test needs through the
        // rhino record's own update.
        static cRhino Rhino(cDatabase data, string name, string sex, DateTime born, Action<cRhino> set = null)
        {
            // Every rhino starts in section 1 and in the population; the flag is false on insert
            // and true on the update below.
            data.rhinoDataOperation(new cRhino { name = name, sex = sex, section = 1, dateofbirth = born, inpopulation = true }, OP_TYPE.INSERT, false, Species);
            // returnRhino(-1) is called straight after the insert, and what follows relies on it
            // returning the rhino just added, with its ID.
            cRhino rhino = data.returnRhino(-1);
            if (set != null)
            {
                set(rhino);
                // Only runs when set is given: the changed record is written back through the
                // normal update path.
                data.rhinoDataOperation(rhino, OP_TYPE.UPDATE, true, Species);
            }
            return rhino;
        }

        static cSighting Sighting(DateTime date, string location, params cRhino[] rhinos)
        {
            // Every sighting has the same coordinates, source "Ranger" and comment "Near " plus
            // location, which later text checks look for.
            var sighting = new cSighting { date = date, dds = -24.5, dde = 31.2, location = location, groupsize = rhinos.Length, source = "Ranger", comment = "Near " + location };
            // Every rhino at the sighting gets age "F" and its own sex.
            foreach (cRhino r in rhinos) sighting.rhinosatsighting.Add(new cRhinoSighting { rhinoid = (int)r.ID, sex = r.sex, age = "F" });
            return sighting;
        }

        static void Save(cDatabase data, params cSighting[] sightings)
        {
            // Saved as inserts, with an empty second list, no title and no IDs table.
            data.updateSightings(sightings.ToList(), new List<cSighting>(), OP_TYPE.INSERT, "", null, Species);
        }

        [Fact]
        public void ChartDrawsEachBarInItsColourAtItsX()
        {
            // A width of 610 against an X range of 0 to 61 gives about ten pixels per unit before
            // margins.
            var chart = new Chart { Width = 610, Height = 240 };
            chart.ChartAreas.Add(new ChartArea("A"));
            chart.ChartAreas[0].AxisX.Minimum = 0;
            chart.ChartAreas[0].AxisX.Maximum = 61;
            chart.ChartAreas[0].AxisX.Interval = 6;
            chart.Series.Add("My Data");
            var bars = new[] { (x: 3.0, y: 2, c: Color.Green), (x: 27.0, y: 1, c: Color.Orange), (x: 51.0, y: 3, c: Color.Red) };
            foreach (var b in bars)
            {
                var point = new DataPoint { Color = b.c };
                point.SetValueXY(b.x, b.y);
                chart.Series["My Data"].Points.Add(point);
            }
            using (var bmp = new Bitmap(chart.Size.Width, chart.Size.Height))
            {
                chart.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                // The axes are the black lines: the Y axis the leftmost black column of the middle
                // row, the X axis the lowest black row at that column's right.
                int mid = bmp.Height / 2;
                // Scans the middle row from the left and takes the first black pixel as the Y
                // axis.
                int left = Enumerable.Range(0, bmp.Width).First(x => bmp.GetPixel(x, mid).ToArgb() == Color.Black.ToArgb());
                // Five pixels right of the Y axis, the lowest black row is taken as the X axis.
                int axis = Enumerable.Range(0, bmp.Height).Last(y => bmp.GetPixel(left + 5, y).ToArgb() == Color.Black.ToArgb());
                // The X axis ends at the last black pixel of that row.
                int right = Enumerable.Range(left, bmp.Width - left).Last(x => bmp.GetPixel(x, axis).ToArgb() == Color.Black.ToArgb());
                var perunit = new List<double>();
                foreach (var b in bars)
                {
                    // The row two pixels above the X axis crosses every bar, so the columns of
                    // each bar's colour there give its width.
                    var xs = Enumerable.Range(left, right - left).Where(x => bmp.GetPixel(x, axis - 2).ToArgb() == b.c.ToArgb()).ToList();
                    Assert.NotEmpty(xs);
                    // The bar's centre must lie within 3 px of its place on the axis. For example,
                    // with a 500 px axis, x 27 belongs at left + 27/61 × 500, about left + 221.
                    Assert.InRange((xs.Min() + xs.Max()) / 2.0, left + b.x / 61 * (right - left) - 3, left + b.x / 61 * (right - left) + 3);
                    // The bar's height, from its top row in the middle column down to the axis,
                    // divided by its Y value gives pixels per unit.
                    perunit.Add((axis - Enumerable.Range(0, axis).First(y => bmp.GetPixel(xs[xs.Count / 2], y).ToArgb() == b.c.ToArgb())) / (double)b.y);
                }
                // All three ratios must agree to within 2 px, so bar heights scale with Y.
                Assert.True(perunit.Max() - perunit.Min() < 2, "bar heights not in proportion to Y: " + string.Join(", ", perunit));
            }
        }

        [Fact]
        public void BulkReportListsTheSectionWithItsCharts()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            var seen2 = Rhino(data, "Ama", "Male", DateTime.Today.AddYears(-10));
            var seen8 = Rhino(data, "Bibi", "Female", DateTime.Today.AddYears(-9));
            var seen40 = Rhino(data, "Chaka", "Male", DateTime.Today.AddYears(-12));
            // Sightings 2, 8 and 40 months back: two within the year, and one older than three
            // years.
            Save(data, Sighting(DateTime.Today.AddMonths(-2), "Dam", seen2), Sighting(DateTime.Today.AddMonths(-8), "Ridge", seen8),
                Sighting(DateTime.Today.AddMonths(-40), "River", seen40));

            string pdf = Out("bulk.pdf");
            using (var main = new frmMain())
            {
                main.Show();
                var periods = TestDb.Get<ToolStripMenuItem>(main, "mnuBulkReport").DropDownItems;
                // The period is chosen by its place in the drop-down (the sixth item), not by its
                // text.
                Assert.Empty(Answering(pdf, () => TestDb.Call(main, "mnuBulkReport_DropDownItemClicked", null, new ToolStripItemClickedEventArgs(periods[5]))));
            }

            string text = Text(pdf);
            foreach (string name in new[] { "Ama", "Bibi", "Chaka", "Dam", "Ridge", "River" }) Assert.Contains(name, text);
            Assert.Contains("Green Estimate (Seen in the year): 2 ", text);
            Assert.Contains("Orange Estimate (Seen in the three years): 2 ", text);
            Assert.Contains("Reserve Total Red Estimate :3 ", text);
            Assert.Contains(GlobalVars.Current.reservename + " Page 1", text);
            using (var doc = PdfDocument.Open(pdf))
            {
                var charts = doc.GetPages().SelectMany(p => p.GetImages()).ToList();
                Assert.Equal(4, charts.Count); // males and females of the section, reserve over 5 and 2 years
                // Every chart is embedded at 750 by 240 samples.
                Assert.All(charts, c => Assert.Equal((750, 240), (c.WidthInSamples, c.HeightInSamples)));
            }
        }

        [Fact]
        public void KeyShowsNotchedFemalesAndMalesWithTheirImages()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            Rhino(data, "Dudu", "Female", new DateTime(2012, 1, 1), r => r.notchno = 12);
            Rhino(data, "Enzo", "Male", new DateTime(2014, 1, 1), r => r.notchno = 34);
            // Without a notch number the rhino is left out of the key.
            Rhino(data, "Fumo", "Male", new DateTime(2016, 1, 1)); // not notched: left out
            Beside("rhinoimages", images =>
            {
                using (var bmp = new Bitmap(280, 80))
                {
                    // A grey shape on white gives a plain JPEG. Only the first female gets a file,
                    // which the 1-image check below relies on.
                    using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.White); g.FillEllipse(Brushes.Gray, 100, 5, 80, 70); }
                    bmp.Save(Path.Combine(images, "Dudu.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                string pdf = Out("key.pdf");
                using (var main = new frmMain())
                {
                    main.Show();
                    Assert.Empty(Answering(pdf, () => TestDb.Call(main, "mnuKey_Click", null, EventArgs.Empty)));
                }
                using (var doc = PdfDocument.Open(pdf))
                {
                    var pages = doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToList();
                    // Females fill the first page and males the second, with no names crossing
                    // between them.
                    Assert.Equal(2, pages.Count);
                    Assert.Contains("Main Section Females Dudu (#12)", pages[0]);
                    Assert.Contains("Main Section Males Enzo (#34)", pages[1]);
                    Assert.DoesNotContain("Enzo", pages[0]);
                    Assert.DoesNotContain("Dudu", pages[1]);
                    Assert.DoesNotContain("Fumo", pages[0] + pages[1]);
                    // The one image in the whole PDF is the female's JPEG; the male has no file.
                    Assert.Equal(1, doc.GetPages().Sum(p => p.GetImages().Count()));
                }
            }, "Dudu.jpg");
        }

        // A year's data: two rhinos seen, one death, one removal and one introduction.
        static int Season(cDatabase data)
        {
            // Always the year before the current one, so the whole season lies in the past.
            int year = DateTime.Today.Year - 1;
            var tau = Rhino(data, "Tau", "Male", new DateTime(2010, 1, 1));
            var uma = Rhino(data, "Uma", "Female", new DateTime(2012, 1, 1));
            // A death in the year, and the record also leaves the population.
            Rhino(data, "Vlei", "Male", new DateTime(2008, 1, 1), r => { r.dateofdeath = new DateTime(year, 2, 10); r.causeofdeath = "Poaching"; r.inpopulation = false; });
            // A capture to another reserve, out of the population.
            Rhino(data, "Wena", "Female", new DateTime(2009, 1, 1), r => { r.capturedate = new DateTime(year, 3, 15); r.destination = "Kruger"; r.inpopulation = false; });
            Rhino(data, "Xolo", "Male", new DateTime(2015, 1, 1), r => { r.introductiondate = new DateTime(year, 4, 20); r.sourcepopulation = "Hluhluwe"; });
            // One sighting holds two rhinos, so both are seen in the year.
            Save(data, Sighting(new DateTime(year, 3, 1), "Dam", tau, uma));
            return year;
        }

        static string Report(string type, int year, string pdf)
        {
            using (var form = new frmReport(Species))
            {
                // Year, type, meeting count and comments are set on the private controls before
                // Create.
                TestDb.Get<NumericUpDown>(form, "nudYear").Value = year;
                TestDb.Get<ComboBox>(form, "cbReportType").Text = type;
                TestDb.Get<TextBox>(form, "txtMeetings").Text = "4";
                TestDb.Get<TextBox>(form, "txtComments").Text = "Fence repaired";
                form.Show();
                Assert.Empty(Answering(pdf, () => TestDb.Call(form, "btnCreate_Click", null, EventArgs.Empty)));
                // btnCreate_Click closes and disposes the form by itself.
                Assert.True(form.IsDisposed);
            }
            return Text(pdf);
        }

        [Fact]
        public void InterimReportCountsTheSeason()
        {
            TestDb.Fresh();
            int year = Season(new cDatabase(GlobalVars.Current.databaselocation));
            string text = Report("1st Interim Report", year, Out("interim.pdf"));
            // The first interim report spans January to the end of May of the chosen year.
            Assert.Contains($"Report Start Date: {year}-01-01 Report End Date: {year}-05-31", text);
            Assert.Contains("2 (Green) 2 (Orange) 3 (Red)", text);
            Has(text, "Vlei Poaching", "Total 1", "Kruger 1", "Hluhluwe 1");
            Assert.Contains("Proportion recognisable individuals resighted 67%", text);
            Assert.Contains("Monitoring coordination meetings held:4", text);
            Assert.Contains("Fence repaired", text);
            Has(text, "Tau", "Uma", "Xolo");
            Assert.Contains($"Black Rhino First Interim Status Report {year} Page 1", text);
        }

        // The yearly report, with the logo it reads beside the program.
        static string Yearly(int year, string pdf)
        {
            // The logo is copied beside the runner only if it is missing there, and removed
            // afterwards only if it was copied.
            string logo = Path.Combine(ExeDir, "logo_small.jpg");
            bool copied = !File.Exists(logo);
            if (copied) File.Copy(Path.Combine(TestDb.ExeFolder, "logo_small.jpg"), logo);
            try { return Report("Yearly Status Report", year, pdf); }
            finally { if (copied) File.Delete(logo); }
        }

        [Fact]
        public void YearlyReportCountsTheSeason()
        {
            TestDb.Fresh();
            int year = Season(new cDatabase(GlobalVars.Current.databaselocation));
            string text = Yearly(year, Out("yearly.pdf"));
            Assert.Contains($"Annual Status Report – {year}", text);
            Assert.Contains("Population estimate (N) at 31 December: 2 (Orange)", text);
            Assert.Contains("Number of deaths this year of known animals: 1", text);
            Assert.Contains("Fence repaired", text);
            Has(text, "Appendix 1 : Black Rhino Mortalities", "Vlei", $"10/02/{year}", "Poaching");
            Assert.Contains($"Rhino Annual Status Report {year} Page 1", text);
        }

        // Fecundity: surviving calves born in the year per adult female of the start-of-year
        // population (Uma, seen the year before); a year without a calf has none.
        [Fact]
        public void YearlyFecundityIsSurvivingCalvesPerAdultFemale()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            int year = Season(data);
            // The update in Rhino does not hand back the record, so the female is looked up again
            // to get her ID.
            cRhino uma = data.shortrhinoList(GlobalVars.Current.reserve, "all", Species, true).First(r => r.name == "Uma");
            // The earlier sighting puts her into the start-of-year population that fecundity
            // divides by.
            Save(data, Sighting(new DateTime(year - 2, 6, 1), "Dam", uma));
            Rhino(data, "Calf", "Male", new DateTime(year, 6, 1), r => r.mothersid = (int)uma.ID);
            // This calf dies within the year, so it is not counted as surviving.
            Rhino(data, "Lost", "Male", new DateTime(year, 7, 1), r => { r.mothersid = (int)uma.ID; r.dateofdeath = new DateTime(year, 8, 1); });
            // One surviving calf over one adult female gives 1; the 0.25 target is met.
            Has(Yearly(year, Out("calf.pdf")), "Fecundity rate = 1 ", "Target fecundity rate of 0.25 ACHIEVED");
            // In the year before, no calf was born, so the rate is 0 and the target is missed.
            Has(Yearly(year - 1, Out("nocalf.pdf")), "Fecundity rate = 0 ", "Target fecundity rate of 0.25 NOT ACHIEVED");
        }

        // With nobody counted at the start of the year (Tau and Uma are first seen in it), growth
        // and fecundity have no base: N/A and not achieved, even with a calf born.
        [Fact]
        public void YearlyRatesWithoutAStartPopulationAreNotAchieved()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            int year = Season(data);
            cRhino uma = data.shortrhinoList(GlobalVars.Current.reserve, "all", Species, true).First(r => r.name == "Uma");
            // A born calf alone cannot give a rate without a start population.
            Rhino(data, "Calf", "Male", new DateTime(year, 6, 1), r => r.mothersid = (int)uma.ID);
            Has(Yearly(year, Out("nobase.pdf")), "Growth rate (r) = N/A", "Target population growth of 5% NOT ACHIEVED",
                "Fecundity rate = N/A", "Target fecundity rate of 0.25 NOT ACHIEVED");
        }

        // Introductions and removals are the animals without a date of birth.
        [Fact]
        public void YearlyReportListsIntroductionsAndRemovalsWithoutABirthDate()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            int year = Season(data);
            // Raw SQL clears DateOfBirth, and the report treats the rhinos without one as
            // introductions and removals.
            data.updateTable("UPDATE tblRhino SET DateOfBirth = NULL WHERE RhinoName = 'Xolo'");
            // ExitAtDeath is set for the removed female as well, and she is then listed as a live
            // removal.
            data.updateTable("UPDATE tblRhino SET DateOfBirth = NULL, ExitAtDeath = True WHERE RhinoName = 'Wena'");
            Has(Yearly(year, Out("moves.pdf")), "Number of Black rhino introduced: 1 ", "Number of Black rhino removed: 1 ",
                $"Hluhluwe 20/04/{year} Xolo", $"Wena Live 15/03/{year} Kruger");
        }

        [Fact]
        public void SightingListsAndHardCopyShowTheRhinoAndItsSightings()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            var mother = Rhino(data, "Gugu", "Female", new DateTime(2011, 5, 1), r => r.notes = "Torn left ear");
            // The calf is marked at its mother's foot and then appears in her hard copy.
            Rhino(data, "Hapo", "Male", new DateTime(2022, 6, 1), r => { r.mothersid = (int)mother.ID; r.atmothersfoot = true; });
            Save(data, Sighting(new DateTime(2024, 7, 9), "Dam", mother), Sighting(new DateTime(2024, 8, 2), "Ridge", mother));
            DataTable ids = data.getrhinoIDs(GlobalVars.Current.reserve, Species);
            // The section name is read from the database so the assertions do not depend on what
            // the shipped data calls it.
            string section = ids.AsEnumerable().First(r => r.Field<string>("RhinoName") == "Gugu").Field<string>("SectionName");

            string list = Out("sightings.pdf");
            // The four-argument constructor prints a sightings list: sightings, title, ID table,
            // output path.
            Print(data.returnRhinoSightings(mother.ID), "Gugu Sightings", ids, list);
            Has(Text(list), "09/07/2024", "Dam", "02/08/2024", "Ridge", section + " Gugu", "Female F", "Comment : Near Ridge", "Gugu Sightings Page 1");

            string outofsection = Out("outofsection.pdf");
            using (var main = new frmMain())
            {
                main.Show();
                TestDb.Get<DateTimePicker>(main, "dtpFrom").Value = new DateTime(2024, 7, 1);
                TestDb.Get<DateTimePicker>(main, "dtpUntil").Value = new DateTime(2024, 7, 31);
                // outofsection takes its range from the main form's date pickers; only the
                // first-month sighting falls inside it.
                TestDb.Call(main, "outofsection", outofsection);
            }
            string oos = Text(outofsection);
            Has(oos, "Dam", section + " Gugu", "Source : Ranger Comment : Near Dam", "Out of section sightings Page 1");
            Assert.DoesNotContain("Ridge", oos);

            string copy = Out("hardcopy.pdf");
            DataTable calves = data.returnDataTable("tblRhino", "WHERE MothersID = " + mother.ID);
            // The five-argument constructor prints the hard copy: rhino, its sightings, its
            // calves, species, path.
            Print(data.returnRhino((int)mother.ID), data.getsightings(mother.ID), calves, Species, copy);
            Has(Text(copy), section, "Torn left ear", "Hapo Male 01/06/2022", "09/07/2024", "Ridge", "Black Rhino: Gugu Page 1");
        }

        [Fact]
        public void ImportListIsWrittenBesideTheProgramWithoutOverwriting()
        {
            TestDb.Fresh();
            var data = new cDatabase(GlobalVars.Current.databaselocation);
            var ivy = Rhino(data, "Ivy", "Female", new DateTime(2013, 3, 3));
            // A fresh Guid in the title keeps the file names unique across runs.
            string title = "import " + Guid.NewGuid().ToString("N");
            DataTable ids = data.getrhinoIDs(GlobalVars.Current.reserve, Species);
            Beside("importedsightings", dir =>
            {
                // The same import runs twice with the same title, so the second PDF finds the
                // first one already there.
                for (int i = 0; i < 2; i++)
                    data.updateSightings(new List<cSighting> { Sighting(new DateTime(2024, 2, 2), "Spring", ivy) }, new List<cSighting>(), OP_TYPE.IMPORT, title, ids, Species);
                Has(Text(Path.Combine(dir, title + ".pdf")), "02/02/2024", "Spring", "Ivy", $"Imported Black Rhino Sightings from : {title} Page 1");
                // The second run writes the file with " (1)" added to the name and does not
                // overwrite; Beside deletes both files afterwards.
                Assert.True(File.Exists(Path.Combine(dir, title + " (1).pdf")));
            }, title + ".pdf", title + " (1).pdf");
        }
    }
}
