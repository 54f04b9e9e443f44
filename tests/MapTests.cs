/*
 * Opens the sighting form, the notch search and two map forms with prepared globals. It checks
 * their resource icons and images, titles, and map dots; one test also exports a shown map to a
 * PNG and reads a pixel. Controls and storages are private form fields read by name through
 * reflection, so a renamed field shows up only at run time, as a NullReferenceException inside
 * Field.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.XtraMap;
using RhinoDatabase;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>The three screens whose pictures and icons come from their .resx, and the map's picture export.</summary>
    public class MapTests
    {
        /// <summary>
        /// GetField searches the runtime type's non-public instance fields; a private field
        /// declared on a base class is not found.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // A table of the given column names and types, in pairs.
        private static DataTable Table(params object[] columns)
        {
            var table = new DataTable();
            // Items at even indexes are names and items at odd indexes are Types; an odd-length
            // array makes columns[i + 1] throw.
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            return table;
        }

        [Fact]
        public void SightingFormOpensForInsertWithItsResources()
        {
            TestDb.Fresh();
            // Insert mode for Black, so the header text is built from the operation and the
            // species.
            using (var form = new frmSighting(OP_TYPE.INSERT, "Black"))
            {
                Assert.NotNull(form.Icon);
                Assert.NotNull(Field<Button>(form, "btnFromMap").Image);
                Assert.Equal("Add New Black Rhino Sightings", Field<Label>(form, "lblMain").Text);
            }
        }

        [Fact]
        public void NotchSearchOpensWithItsResources()
        {
            TestDb.Fresh();
            using (var form = new frmSearchNotches("Black"))
            {
                Assert.NotNull(form.Icon);
                Assert.NotNull(Field<PictureBox>(form, "pictureBox1").Image);
                Assert.NotNull(Field<PictureBox>(form, "pictureBox2").Image);
                Assert.Equal("Black Rhino Finder", form.Text);
            }
        }

        [Fact]
        public void SingleLocationMapShowsOneRedDot()
        {
            GlobalVars.Load();
            // A single point with false as the third argument: one red dot and no sighting behind
            // it.
            using (var form = new frmMapNew(-28.1, 31.6, false))
            {
                Assert.NotNull(form.Icon);
                MapControl map = Field<MapControl>(form, "map");
                // The dot is read from the last vector layer, the first item of its data.
                var dot = (MapDot)((VectorItemsLayer)map.Layers[map.Layers.Count - 1]).Data.Items[0];
                Assert.Equal(Color.Red, dot.Fill);
                // The view zooms to 12 around the single point.
                Assert.Equal(12d, map.ZoomLevel);
                Assert.Equal(0, dot.Attributes["SightingID"].Value);   // no sighting for a double-click to open
            }
        }

        [Fact]
        public void RhinoSightingsMapExportsItsDotToAPicture()
        {
            GlobalVars.Load();
            // Both globals are set by the test, so the outcome does not depend on what Load read.
            GlobalVars.Current.map = null;
            GlobalVars.Current.overwritegreenorange = false;
            DataTable sightings = Table("SightingID", typeof(int), "Latitude", typeof(double), "Longitude", typeof(double), "SightingDate", typeof(DateTime));
            sightings.Rows.Add(7, -28.2, 31.7, DateTime.Today.AddDays(-10));
            DataTable tracking = Table("Lat", typeof(double), "Lon", typeof(double), "Date", typeof(DateTime));
            tracking.Rows.Add(-28.3, 31.8, DateTime.Today);
            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            // The release site passed as 0, 0.
            using (var form = new frmMapNew(sightings, tracking, "Tana", new double[] { 0, 0 }))
            {
                // A fixed normal-state size, then Show and DoEvents let the map lay itself out
                // before the export reads its client size.
                form.WindowState = FormWindowState.Normal;
                form.Size = new Size(1000, 700);
                form.Show();
                Application.DoEvents();
                MapControl map = Field<MapControl>(form, "map");
                // The System.Drawing PNG format is cast to the DevExpress image format that
                // ExportToImage takes.
                map.ExportToImage(png, (DXImageFormat)ImageFormat.Png);
                using (var picture = new Bitmap(png))
                {
                    // A sighting ten days old is green; the view is fitted to the one sighting, so it sits in the middle.
                    Assert.Equal(map.ClientSize, picture.Size);
                    Assert.Equal(Color.Green.ToArgb(), picture.GetPixel(picture.Width / 2, picture.Height / 2).ToArgb());
                }
                // Closed before disposal, and the PNG is removed after the Bitmap lets go of it.
                form.Close();
            }
            File.Delete(png);
        }

        [Fact]
        public void RhinoMapTakesASightingWithoutADateAndKeepsItsReleaseSite()
        {
            GlobalVars.Load();
            GlobalVars.Current.map = null;
            DataTable sightings = Table("SightingID", typeof(int), "Latitude", typeof(double), "Longitude", typeof(double), "SightingDate", typeof(DateTime));
            sightings.Rows.Add(7, -28.2, 31.7, DateTime.Today.AddDays(-10));
            // DBNull in SightingDate stands for a sighting without a date.
            sightings.Rows.Add(8, -28.25, 31.75, DBNull.Value);
            DataTable tracking = Table("Lat", typeof(double), "Lon", typeof(double), "Date", typeof(DateTime));
            // Gives a real release site this time, held in its own storage.
            using (var form = new frmMapNew(sightings, tracking, "Tana", new double[] { -28.3, 31.8 }))
            {
                var dots = Field<MapItemStorage>(form, "storage");
                var site = Field<MapItemStorage>(form, "storeReleaseSite");
                // Both sightings are drawn at first, including the one without a date.
                Assert.Equal(2, dots.Items.Count);
                // The last 30 days leave out the sighting without a date; the release site is drawn again.
                Field<CheckBox>(form, "cbReleaseSite").Checked = true;
                Field<DateTimePicker>(form, "dtpFrom").Value = DateTime.Today.AddDays(-30);
                Field<DateTimePicker>(form, "dtpUntil").Value = DateTime.Today;
                TestDb.Call(form, "btnGetData_Click", null, EventArgs.Empty);
                // Only sighting 7 stays after the filter runs.
                Assert.Equal(new object[] { 7 }, dots.Items.Select(d => d.Attributes["SightingID"].Value));
                // The release site is no sighting: a double-click on it opens none.
                Assert.Equal(0, site.Items.Single().Attributes["SightingID"].Value);
            }
        }
    }
}
