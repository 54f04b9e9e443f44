/*
 * Shows rhino sightings on a map in one of three modes, chosen by the constructor: a single point,
 * one rhino's sightings with tracking points and a release site, or a plain table of sightings.
 * Each mode first calls setupmap, which adds the optional tile layer and a title overlay.
 * drawPoints then fills four MapItemStorage objects, each vector layer is attached to its storage,
 * and createLegend builds the color key. The check boxes toggle layer visibility and rebuild the
 * legend. The date controls filter the kept tables and call drawPoints again. Double-clicking a
 * dot with a positive SightingID opens that sighting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.XtraMap;

namespace RhinoDatabase
{
    public partial class frmMapNew : Form
    {
        /// <summary>
        /// Kept unfiltered so btnGetData_Click can filter them again for each new date range.
        /// </summary>
        private DataTable allTrackingData;
        private DataTable allSightingData;
        /// <summary>
        /// Index 0 is used as latitude and index 1 as longitude, because returnDot passes them to
        /// GeoPoint in that order.
        /// </summary>
        private double[] releaseSite;

        /// <summary>
        /// Each storage holds the items of the layer declared in the matching position below. The
        /// constructors attach each layer to its storage.
        /// </summary>
        private MapItemStorage storage = new MapItemStorage();
        private MapItemStorage storeCallout = new MapItemStorage();
        private MapItemStorage storeTrackingData = new MapItemStorage();
        private MapItemStorage storeReleaseSite = new MapItemStorage();

        private VectorItemsLayer itemsLayer = new VectorItemsLayer();
        private VectorItemsLayer calloutLayer = new VectorItemsLayer();
        private VectorItemsLayer trackingLayer = new VectorItemsLayer();
        private VectorItemsLayer releaseSiteLayer = new VectorItemsLayer();

        /// <summary>
        /// createLegend replaces this list on every call, so items added to it elsewhere last only
        /// until the next legend rebuild.
        /// </summary>
        private List<ColorLegendItem> legendItems = new List<ColorLegendItem>();

        public frmMapNew()
        {
            InitializeComponent();
            // These strings must match the case labels in cbQuickSelect_SelectedIndexChanged
            // exactly, or selecting one changes no dates.
            cbQuickSelect.Items.AddRange(new object[]
            {
                "Last 30 Days",
                "Last 90 Days",
                "Last Year",
                "Last Complete Month",
                "Last Complete 3 Months",
                "Last Complete Year",
                "Last Complete 3 Years"
            });
        }

        public frmMapNew(double dds, double dde, bool allowEditSighting) : this()
        {
            lblTitle.Text = "Single Location";
            pDateOptions.Visible = false;
            pOptions.Visible = false;
            btnGetData.Visible = false;
            // Moves the commands panel up into the space left by the hidden date and option
            // panels.
            pCommands.Location = new Point(5, 35);

            setupmap("View Single Location");

            // The view is given no sighting, so the dot carries SightingID 0, like the tracking
            // dots, and a double-click opens nothing.
            storage.Items.Add(returnDot(0, dds, dde, Color.Red, 10));
            map.Layers.Add(itemsLayer);
            itemsLayer.Data = storage;

            map.CenterPoint = new GeoPoint(dds, dde);
            map.ZoomLevel = 12d;

            if (!allowEditSighting)
            {
                // With the handler unhooked, double-clicks on this map never reach
                // map_MapItemDoubleClick.
                map.MapItemDoubleClick -= map_MapItemDoubleClick;
            }
        }

        public frmMapNew(DataTable sightingData, DataTable trackingData, string rhinoName, double[] releaseSitePoints) : this()
        {
            // Must be set before drawPoints is called with drawReleaseSite true, because
            // drawPoints reads releaseSite[0] and releaseSite[1].
            releaseSite = releaseSitePoints;
            lblTitle.Text = lblTitle.Text + " " + rhinoName;

            string title = DateTime.Now.ToShortDateString() + " - Individual Sightings Data for " + rhinoName;
            setupmap(title);

            allSightingData = sightingData;
            allTrackingData = trackingData;
            btnExport.Enabled = true;

            // No vector layer is attached yet, so the clearing loop in drawPoints finds nothing.
            // The items go into the storages first, and the layers are attached to them
            // afterwards.
            drawPoints(sightingData, trackingData, true);

            map.Layers.Add(itemsLayer);
            itemsLayer.Data = storage;

            map.Layers.Add(calloutLayer);
            calloutLayer.Data = storeCallout;
            calloutLayer.Visible = false;

            map.Layers.Add(trackingLayer);
            trackingLayer.Data = storeTrackingData;
            trackingLayer.Visible = true;

            // Fits the view to the sighting dots only. Tracking points and the release site are
            // not taken into account.
            map.ZoomToFit(storage.Items, 0d, true);
            // The box starts unchecked, so setting it raises CheckedChanged. That shows the
            // tracking layer and builds a legend before the release site layer exists.
            cbTrackingPoints.Checked = true;

            map.Layers.Add(releaseSiteLayer);
            releaseSiteLayer.Data = storeReleaseSite;
            releaseSiteLayer.Visible = false;

            // Rebuilds the legend with tracking shown and the release site off, which matches the
            // check boxes at this point.
            createLegend(true, false);
        }

        public frmMapNew(DataTable data, string title) : this()
        {
            setupmap(title);

            pDateOptions.Visible = false;
            btnGetData.Enabled = false;
            cbReleaseSite.Visible = false;
            cbTrackingPoints.Visible = false;
            btnExport.Enabled = true;
            lblTitle.Text = "Sightings Data";
            pOptions.Location = new Point(5, 35);
            pCommands.Location = new Point(5, 165);

            // The columns are renamed in the caller's own table, so the caller sees the new names
            // afterwards. drawPoints reads only the Latitude and Longitude names. If either source
            // column is missing, the indexer returns null and the rename throws.
            data.Columns["SightingDDS"].ColumnName = "Latitude";
            data.Columns["SightingDDE"].ColumnName = "Longitude";

            drawPoints(data, null, false);

            map.Layers.Add(itemsLayer);
            itemsLayer.Data = storage;

            map.Layers.Add(calloutLayer);
            calloutLayer.Data = storeCallout;
            calloutLayer.Visible = false;

            createLegend(false, false);
            map.ZoomToFit(storage.Items, 0d, true);
        }

        /// <summary>
        /// Builds a dot at (dds, dde) that carries a SightingID attribute. map_MapItemDoubleClick
        /// reads that attribute back to decide whether to open a sighting.
        /// </summary>
        public static MapItem returnDot(int sightingID, double dds, double dde, Color dotColor, int size = 10)
        {
            MapDot dot = new MapDot();
            try
            {
                // If building or assigning the location throws, the dot keeps its default location
                // and is still returned.
                dot.Location = new GeoPoint(dds, dde);
            }
            catch (Exception)
            {
            }

            MapItemAttribute attribute = new MapItemAttribute();
            attribute.Name = "SightingID";
            attribute.Value = sightingID;
            dot.Attributes.Add(attribute);

            dot.Stroke = dotColor;
            dot.Fill = dotColor;
            dot.Size = size;
            return dot;
        }

        /// <summary>
        /// Puts the configured map file, when there is one, under the map's other layers.
        /// </summary>
        internal static void addmapfile(MapControl map)
        {
            string mapFile = MelleNo.GlobalVars.Current.map;
            if (!string.IsNullOrEmpty(mapFile))
            {
                ImageLayer imageLayer = new ImageLayer();
                MbTilesDataProvider provider = new MbTilesDataProvider();
                // UriKind.Absolute makes a relative path throw UriFormatException here, before any
                // layer is added.
                provider.FileUri = new Uri(mapFile, UriKind.Absolute);
                imageLayer.DataProvider = provider;
                map.Layers.Add(imageLayer);
            }
        }

        public void setupmap(string title)
        {
            // Runs before any vector layer is added, so the tile layer ends up lowest in
            // map.Layers and is drawn beneath the dots.
            addmapfile(map);

            map.NavigationPanelOptions.XCoordinatePattern = "{D:5}°{CP}";
            map.NavigationPanelOptions.YCoordinatePattern = "{D:5}°{CP}";
            // Overlays are printed so the title is included in printed output, and the navigation
            // panel is left out.
            map.PrintOptions.PrintOverlays = true;
            map.PrintOptions.PrintNavigationPanel = false;

            MapOverlay overlay = new MapOverlay
            {
                Alignment = ContentAlignment.TopLeft,
                JoiningOrientation = System.Windows.Forms.Orientation.Vertical,
                Margin = new Padding(0, 4, 8, 8),
                Padding = new Padding(7)
            };
            overlay.Items.Add(new MapOverlayTextItem { Text = title });
            map.Overlays.Add(overlay);

            map.MinZoomLevel = 2d;
        }

        private MapLegendBase CreateLegend(List<ColorLegendItem> legendItems)
        {
            ColorListLegend legend = new ColorListLegend();
            foreach (ColorLegendItem item in legendItems)
            {
                legend.CustomItems.Add(item);
            }
            legend.Alignment = LegendAlignment.BottomRight;
            return legend;
        }

        private void saveMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sfMap.Filter = "JPEG Image|*.jpg";
            if (sfMap.ShowDialog() == DialogResult.OK)
            {
                // The comparison is case-sensitive, so a name ending in ".JPG" falls through to
                // the message.
                switch (Path.GetExtension(sfMap.FileName))
                {
                    case ".jpg":
                        map.ExportToImage(sfMap.FileName, (DXImageFormat)ImageFormat.Jpeg);
                        break;
                    default:
                        MessageBox.Show("Export to this file format is impossible.");
                        break;
                }
            }
        }

        private void showDatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Layer positions depend on insertion order. When addmapfile has added an image
                // layer, index 2 holds the callout layer. An invalid index or cast throws, and the
                // exception is swallowed.
                VectorItemsLayer layer = (VectorItemsLayer)map.Layers[2];
                layer.Visible = !layer.Visible;
            }
            catch (Exception)
            {
            }
        }

        private void map_MapItemDoubleClick(object sender, MapItemClickEventArgs e)
        {
            MapItem item = e.Item;
            try
            {
                // Tracking and release site dots carry 0, so only sighting dots open a form. Any
                // exception while reading the attribute or opening the form is swallowed. That
                // includes a value that overflows Int16 above 32767.
                if (Convert.ToInt16(item.Attributes["SightingID"].Value) > 0)
                {
                    MelleNo.frmSighting sighting = new MelleNo.frmSighting(Convert.ToInt16(item.Attributes["SightingID"].Value), MelleNo.GlobalVars.Current.rhinotype);
                    sighting.Show();
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnProviderWebRequest(object sender, MapWebRequestEventArgs e)
        {
            e.UserAgent = "Demo App";
        }

        private void toggleTrackingPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Relies on the same layer order as the dates toggle. With a tile layer present,
                // index 3 is the tracking layer.
                VectorItemsLayer layer = (VectorItemsLayer)map.Layers[3];
                layer.Visible = !layer.Visible;
            }
            catch (Exception)
            {
            }
        }

        private void btnGetData_Click(object sender, EventArgs e)
        {
            foreach (LayerBase layer in map.Layers)
            {
                VectorItemsLayer vectorLayer = layer as VectorItemsLayer;
                MapItemStorage itemStorage = vectorLayer?.Data as MapItemStorage;
                if (itemStorage != null)
                {
                    itemStorage.Items.Clear();
                }
            }

            // allSightingData and allTrackingData are set only by the sightings-and-tracking
            // constructor. The other constructors hide or disable this button. The release site
            // is drawn again, so its check box keeps working.
            if (cbAllDates.Checked)
            {
                drawPoints(allSightingData, allTrackingData, true);
            }
            else
            {
                // .Date drops the time of day, so each bound is midnight of the picked day. A
                // sighting at 14:00 on the Until day is later than that bound and is therefore
                // excluded.
                DateTime fromDate = dtpFrom.Value.Date;
                DateTime untilDate = dtpUntil.Value.Date;

                // Both bounds are inclusive and set to midnight. A sighting without a date lies in
                // no range. Date must hold non-null DateTime values, because Field<DateTime> throws
                // on DBNull.
                var sightingRows = allSightingData.AsEnumerable()
                    .Where(row => row.Field<DateTime?>("SightingDate") >= fromDate && row.Field<DateTime?>("SightingDate") <= untilDate);
                // CopyToDataTable throws InvalidOperationException on an empty sequence. Clone
                // instead gives an empty table with the same columns, so drawPoints still finds
                // the column names it reads.
                DataTable filteredSightings = sightingRows.Any() ? sightingRows.CopyToDataTable() : allSightingData.Clone();

                var trackingRows = allTrackingData.AsEnumerable()
                    .Where(row => row.Field<DateTime>("Date") >= fromDate && row.Field<DateTime>("Date") <= untilDate);
                DataTable filteredTracking = trackingRows.Any() ? trackingRows.CopyToDataTable() : allTrackingData.Clone();

                drawPoints(filteredSightings, filteredTracking, true);
            }
        }

        private void drawPoints(DataTable sightingData, DataTable trackingData = null, bool drawReleaseSite = false)
        {
            // Clears only the storages that are attached as Data of vector layers already in the
            // map. During the constructors nothing is attached yet, so this loop clears nothing.
            foreach (LayerBase layer in map.Layers)
            {
                VectorItemsLayer vectorLayer = layer as VectorItemsLayer;
                MapItemStorage itemStorage = vectorLayer?.Data as MapItemStorage;
                if (itemStorage != null)
                {
                    itemStorage.Items.Clear();
                }
            }

            if (trackingData != null && trackingData.Rows.Count > 0)
            {
                ColorLegendItem trackingItem = new ColorLegendItem();
                trackingItem.Color = Color.Black;
                trackingItem.Text = "Tracking Device Location";
                legendItems.Add(trackingItem);

                foreach (DataRow row in trackingData.Rows)
                {
                    // Tracking rows must have Lat and Lon columns that convert to double. A failed
                    // conversion throws out of drawPoints.
                    storeTrackingData.Items.Add(returnDot(0, Convert.ToDouble(row["Lat"]), Convert.ToDouble(row["Lon"]), Color.Black, 10));
                }
            }

            foreach (DataRow row in sightingData.Rows)
            {
                double longitude = Convert.ToDouble(row["Longitude"]);
                double latitude = Convert.ToDouble(row["Latitude"]);

                // Both bounds are exclusive, so a latitude of exactly 90 or a longitude of exactly
                // -180 is skipped. A row with either coordinate equal to -99 is skipped as well.
                if (longitude != -99d && latitude != -99d
                    && longitude < 180d && longitude > -180d
                    && latitude < 90d && latitude > -90d)
                {
                    Color dotColor;
                    try
                    {
                        // Convert.ToDateTime throws on DBNull, so an undated sighting falls back
                        // to red.
                        dotColor = calculateColor(Convert.ToDateTime(row["SightingDate"]));
                    }
                    catch (Exception)
                    {
                        dotColor = Color.Red;
                    }

                    // SightingID must fit in Int16, because Convert.ToInt16 throws above 32767 and
                    // that exception is not caught here.
                    storage.Items.Add(returnDot(Convert.ToInt16(row["SightingID"]), latitude, longitude, dotColor, 10));

                    MapCallout callout = new MapCallout();
                    // The callout sits at the same point as its dot and shows the date text, or
                    // nothing for an undated row. Its layer starts hidden until Show Callouts is
                    // checked.
                    callout.Text = row["SightingDate"] == DBNull.Value ? "" : Convert.ToDateTime(row["SightingDate"]).ToShortDateString();
                    callout.Location = new GeoPoint(latitude, longitude);
                    storeCallout.Items.Add(callout);
                }
            }

            if (drawReleaseSite)
            {
                // releaseSite must hold at least two values whenever drawReleaseSite is true. A
                // site with either coordinate exactly 0 is treated as unset and not drawn. Its dot
                // carries SightingID 0, so a double-click opens no sighting.
                if (releaseSite[0] != 0d && releaseSite[1] != 0d)
                {
                    // The size 15 makes the release site dot larger than the size 10 sighting and
                    // tracking dots.
                    storeReleaseSite.Items.Add(returnDot(0, releaseSite[0], releaseSite[1], Color.Blue, 15));
                }
            }
        }

        private void cbQuickSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only fills the two pickers. No data is redrawn until Set Date Range is clicked.
            DateTime today = DateTime.Today;
            DateTime fromDate;
            DateTime untilDate;

            switch (cbQuickSelect.SelectedItem as string)
            {
                case "Last 30 Days":
                    fromDate = today.AddDays(-30d);
                    untilDate = today;
                    break;
                case "Last 90 Days":
                    fromDate = today.AddDays(-90d);
                    untilDate = today;
                    break;
                case "Last Year":
                    // Goes back 365 days rather than one calendar year, so a span that includes a
                    // 29 February reaches one day less far back.
                    fromDate = today.AddDays(-365d);
                    untilDate = today;
                    break;
                case "Last Complete Month":
                    {
                        // On any day in March, firstOfMonth is the first of March. until becomes
                        // the last day of February, and from becomes the first of February.
                        DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                        untilDate = firstOfMonth.AddDays(-1d);
                        fromDate = new DateTime(untilDate.Year, untilDate.Month, 1);
                        break;
                    }
                case "Last Complete 3 Months":
                    {
                        DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
                        DateTime endOfLastMonth = firstOfMonth.AddDays(-1d);
                        // On any day in March, the end of last month is the last day of February.
                        // Its month start, the first of February, minus two months gives the first
                        // of December of the year before.
                        fromDate = new DateTime(endOfLastMonth.Year, endOfLastMonth.Month, 1).AddMonths(-2);
                        untilDate = endOfLastMonth;
                        break;
                    }
                case "Last Complete Year":
                    fromDate = new DateTime(today.Year - 1, 1, 1);
                    untilDate = new DateTime(today.Year - 1, 12, 31);
                    break;
                case "Last Complete 3 Years":
                    // In year Y this spans 1 January of Y-3 through 31 December of Y-1: three
                    // whole years that exclude the current one.
                    fromDate = new DateTime(today.Year - 3, 1, 1);
                    untilDate = new DateTime(today.Year - 1, 12, 31);
                    break;
                default:
                    // An empty or unknown selection leaves both pickers unchanged.
                    return;
            }

            dtpFrom.Value = fromDate;
            dtpUntil.Value = untilDate;
        }

        private void cbCallouts_CheckedChanged(object sender, EventArgs e)
        {
            calloutLayer.Visible = cbCallouts.Checked;
        }

        private void cbTrackingPoints_CheckedChanged(object sender, EventArgs e)
        {
            trackingLayer.Visible = cbTrackingPoints.Checked;
            // Rebuilds the legend so the tracking point entry appears only while that layer is
            // shown.
            createLegend(cbTrackingPoints.Checked, cbReleaseSite.Checked);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "JPEG Image|*.jpg|PNG Image|*.png|TIFF Image|*.tiff|BMP Image|*.bmp";

            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // Lowercasing lets ".PNG" match. Extensions not listed in the filter, such as
                // ".jpeg" or ".tif", reach the message instead.
                string extension = Path.GetExtension(saveDialog.FileName).ToLower();
                switch (extension)
                {
                    case ".jpg":
                        map.ExportToImage(saveDialog.FileName, (DXImageFormat)ImageFormat.Jpeg);
                        break;
                    case ".png":
                        map.ExportToImage(saveDialog.FileName, (DXImageFormat)ImageFormat.Png);
                        break;
                    case ".tiff":
                        map.ExportToImage(saveDialog.FileName, (DXImageFormat)ImageFormat.Tiff);
                        break;
                    case ".bmp":
                        map.ExportToImage(saveDialog.FileName, (DXImageFormat)ImageFormat.Bmp);
                        break;
                    default:
                        MessageBox.Show("Export to this file format is impossible.");
                        break;
                }
            }
        }

        private void cbReleaseSite_CheckedChanged(object sender, EventArgs e)
        {
            releaseSiteLayer.Visible = cbReleaseSite.Checked;
            createLegend(cbTrackingPoints.Checked, cbReleaseSite.Checked);
        }

        private void createLegend(bool trackingPoints = false, bool releasesite = false)
        {
            // Clearing first keeps a single legend on the map, however often the check boxes are
            // toggled.
            map.Legends.Clear();
            legendItems = new List<ColorLegendItem>();

            ColorLegendItem greenItem = new ColorLegendItem();
            greenItem.Color = Color.Green;
            greenItem.Text = calculateColorText("green");

            ColorLegendItem orangeItem = new ColorLegendItem();
            orangeItem.Color = Color.Orange;
            orangeItem.Text = calculateColorText("orange");

            ColorLegendItem redItem = new ColorLegendItem();
            redItem.Color = Color.Red;
            redItem.Text = calculateColorText("red");

            // Entries are ordered red, orange, green, then the optional tracking and release site
            // entries.
            legendItems.Add(redItem);
            legendItems.Add(orangeItem);
            legendItems.Add(greenItem);

            if (trackingPoints)
            {
                ColorLegendItem trackingItem = new ColorLegendItem();
                trackingItem.Color = Color.Black;
                trackingItem.Text = "Tracking point";
                legendItems.Add(trackingItem);
            }

            if (releasesite)
            {
                ColorLegendItem releaseItem = new ColorLegendItem();
                releaseItem.Color = Color.Blue;
                releaseItem.Text = "Release Site";
                legendItems.Add(releaseItem);
            }

            ColorListLegend legend = new ColorListLegend();
            foreach (ColorLegendItem item in legendItems)
            {
                legend.CustomItems.Add(item);
            }
            legend.Alignment = LegendAlignment.BottomRight;
            map.Legends.Add(legend);
        }

        private Color calculateColor(DateTime sightingDate)
        {
            double days;
            try
            {
                // Uses the current time of day. A sighting dated midnight 90 days ago is about
                // 90.5 days old at noon and so is orange.
                days = (DateTime.Now - sightingDate).TotalDays;
            }
            catch (Exception)
            {
                days = 366d;
            }

            // With the override, the green and orange settings are upper bounds in days. Orange is
            // only reachable when green is smaller than orange.
            if (MelleNo.GlobalVars.Current.overwritegreenorange)
            {
                if (days < MelleNo.GlobalVars.Current.green)
                {
                    return Color.Green;
                }
                if (days < MelleNo.GlobalVars.Current.orange)
                {
                    return Color.Orange;
                }
                return Color.Red;
            }

            // Default thresholds: under 90 days is green, 90 up to 365 days is orange, and 365
            // days or more is red. For example, 89.9 days is green and 365.0 days is red.
            if (days < 90d)
            {
                return Color.Green;
            }
            if (days < 365d)
            {
                return Color.Orange;
            }
            return Color.Red;
        }

        private string calculateColorText(string color)
        {
            string text;
            if (MelleNo.GlobalVars.Current.overwritegreenorange)
            {
                // The match ignores case. Any color other than green or orange gets the red text.
                switch (color.ToUpper())
                {
                    case "GREEN":
                        text = "< " + MelleNo.GlobalVars.Current.green.ToString() + " days";
                        break;
                    case "ORANGE":
                        text = "< " + MelleNo.GlobalVars.Current.orange.ToString() + " days";
                        break;
                    default:
                        // Red covers ages at or above the orange setting, and its text reuses that
                        // number with ">".
                        text = "> " + MelleNo.GlobalVars.Current.orange.ToString() + " days";
                        break;
                }
            }
            else
            {
                switch (color.ToUpper())
                {
                    case "GREEN":
                        text = "< 3 Months";
                        break;
                    case "ORANGE":
                        text = "< 1 Year";
                        break;
                    default:
                        text = "> 1 Year";
                        break;
                }
            }
            return text;
        }
    }
}
