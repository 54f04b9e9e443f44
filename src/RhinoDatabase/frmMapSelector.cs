using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraMap;

namespace RhinoDatabase
{
    /// <summary>
    /// A map on which the user clicks the location of a sighting. OK hands the point back to the
    /// sighting form as DDS (latitude) and DDE (longitude).
    /// </summary>
    public partial class frmMapSelector : Form
    {
        private MelleNo.frmSighting sightingform;
        private MapItemStorage storage = new MapItemStorage();
        private VectorItemsLayer itemsLayer = new VectorItemsLayer();
        private GeoPoint chosen;

        public frmMapSelector(MelleNo.frmSighting parentform)
        {
            InitializeComponent();
            sightingform = parentform;

            // The configured map file is shown under the dot, as on the other maps.
            frmMapNew.addmapfile(map);
            map.Layers.Add(itemsLayer);
            itemsLayer.Data = storage;
            // The map opens on the reserve's centre from the settings.
            map.CenterPoint = new GeoPoint(MelleNo.GlobalVars.Current.mapLat, MelleNo.GlobalVars.Current.mapLon);
        }

        private void map_MouseClick(object sender, MouseEventArgs e)
        {
            chosen = (GeoPoint)map.ScreenPointToCoordPoint(new MapPoint(e.X, e.Y));
            storage.Items.Clear();
            storage.Items.Add(frmMapNew.returnDot(0, chosen.Latitude, chosen.Longitude, Color.Red));

            lblLocation.Text = "DDS: " + Math.Round(chosen.Latitude, 5).ToString() + "   DDE: " + Math.Round(chosen.Longitude, 5).ToString();
            btnOK.Enabled = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            sightingform.setLocation(chosen.Latitude, chosen.Longitude);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
