// Stands in for the commercial map control's DevExpress.XtraMap overlays, legends, options and
// event arguments (not served here): only the members frmMapNew and its designer call.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraMap
{
    public class MapOverlayTextItem
    {
        public string Text { get; set; }
    }

    /// <summary>A box of text lines drawn over the map at Alignment, Margin from the edge.</summary>
    public class MapOverlay
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.TopLeft;
        public Orientation JoiningOrientation { get; set; } = Orientation.Vertical;
        public Padding Margin { get; set; }
        public Padding Padding { get; set; }
        public MapCollection<MapOverlayTextItem> Items { get; } = new MapCollection<MapOverlayTextItem>();
    }

    public enum LegendAlignment
    {
        BottomRight
    }

    public abstract class MapLegendBase
    {
        public LegendAlignment Alignment { get; set; } = LegendAlignment.BottomRight;
    }

    public class ColorLegendItem
    {
        public Color Color { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A list of colour swatches with their texts.</summary>
    public class ColorListLegend : MapLegendBase
    {
        public MapCollection<ColorLegendItem> CustomItems { get; } = new MapCollection<ColorLegendItem>();
    }

    /// <summary>Patterns for the pointer's coordinates in the panel along the bottom:
    /// {D:n} is the value in degrees with n decimals, {CP} its compass letter.</summary>
    public class NavigationPanelOptions
    {
        public string XCoordinatePattern { get; set; } = "{D:5}°{CP}";
        public string YCoordinatePattern { get; set; } = "{D:5}°{CP}";
    }

    /// <summary>What ExportToImage draws besides the layers.</summary>
    public class PrintOptions
    {
        public bool PrintNavigationPanel { get; set; }
        public bool PrintOverlays { get; set; } = true;
    }

    public class MapItemClickEventArgs : EventArgs
    {
        public MapItemClickEventArgs(MapItem item)
        {
            Item = item;
        }

        public MapItem Item { get; }
    }

    /// <summary>The arguments of a web tile request; the stand-in makes no such request.</summary>
    public class MapWebRequestEventArgs : EventArgs
    {
        public string UserAgent { get; set; }
    }
}
