// Stands in for the commercial map control DevExpress.XtraMap.MapControl (not served here): a plain
// Control with only the members frmMapNew, frmMapSelector and their designers call. It keeps its
// layers and their items, draws the dots and callouts plainly on a blank background (no tiles, no
// projection library: a spherical Mercator sum places them, 256 pixels per world at zoom 0), the
// overlays, legends and a coordinate panel; raises MapItemDoubleClick for a dot under the pointer;
// ExportToImage writes what it draws in the format asked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    public class MapControl : Control, ISupportInitialize
    {
        private const double TileSize = 256d;
        private const int FitMargin = 24;

        private double zoomLevel = 1d;
        private CoordPoint centerPoint = new GeoPoint(0d, 0d);
        // World bounds (0..1 each way) of the last ZoomToFit; the view keeps fitting them through
        // resizes until CenterPoint or ZoomLevel is set.
        private RectangleF? fitBounds;
        private bool fitWholeLevels;
        private bool initializing;
        private Point? pointer;

        public MapControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Layers.Changed = OnLayersChanged;
            Legends.Changed = Redraw;
            Overlays.Changed = Redraw;
        }

        public event EventHandler<MapItemClickEventArgs> MapItemDoubleClick;

        public MapCollection<LayerBase> Layers { get; } = new MapCollection<LayerBase>();
        public MapCollection<MapLegendBase> Legends { get; } = new MapCollection<MapLegendBase>();
        public MapCollection<MapOverlay> Overlays { get; } = new MapCollection<MapOverlay>();
        public NavigationPanelOptions NavigationPanelOptions { get; } = new NavigationPanelOptions();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        /// <summary>The stand-in always moves to a new view at once.</summary>
        public bool EnableAnimation { get; set; }

        public double MinZoomLevel { get; set; } = 1d;
        public double MaxZoomLevel { get; set; } = 20d;

        public double ZoomLevel
        {
            get { return Math.Max(MinZoomLevel, Math.Min(MaxZoomLevel, zoomLevel)); }
            set { zoomLevel = value; fitBounds = null; Redraw(); }
        }

        public CoordPoint CenterPoint
        {
            get { return centerPoint; }
            set { centerPoint = value; fitBounds = null; Redraw(); }
        }

        /// <summary>Centres the view on the items and takes the largest zoom at which all fit, with
        /// padding as a share of their extent on each side; whole levels only when asked.</summary>
        public void ZoomToFit(IEnumerable<MapItem> items, double padding, bool wholeZoomLevels)
        {
            RectangleF? bounds = null;
            foreach (MapItem item in items)
            {
                if (item.Location == null) continue;
                PointF p = ToWorld(item.Location);
                RectangleF r = new RectangleF(p, SizeF.Empty);
                bounds = bounds.HasValue ? RectangleF.Union(bounds.Value, r) : r;
            }
            if (!bounds.HasValue) return;
            RectangleF b = bounds.Value;
            b.Inflate((float)(b.Width * padding), (float)(b.Height * padding));
            fitBounds = b;
            fitWholeLevels = wholeZoomLevels;
            ApplyFit();
        }

        /// <summary>The latitude and longitude under a point of the control.</summary>
        public CoordPoint ScreenPointToCoordPoint(MapPoint point)
        {
            return ToGeo(new PointF((float)point.X, (float)point.Y), ClientSize);
        }

        public void ExportToImage(string fileName, DXImageFormat format)
        {
            Size size = new Size(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            using (Bitmap picture = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    Render(g, size, true);
                }
                picture.Save(fileName, format.Format);
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Redraw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!initializing) Render(e.Graphics, ClientSize, false);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplyFit();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            pointer = e.Location;
            Invalidate(new Rectangle(0, ClientSize.Height - PanelHeight, ClientSize.Width, PanelHeight));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            pointer = null;
            Redraw();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Only a MapDot is hit-tested here, so a double-click on a callout or any other item
            // raises no MapItemDoubleClick; the DevExpress control hit-tests every map item.
            MapItem item = DotAt(e.Location);
            if (item != null) MapItemDoubleClick?.Invoke(this, new MapItemClickEventArgs(item));
        }

        private int PanelHeight => Font.Height + 6;

        private void Redraw()
        {
            if (!initializing) Invalidate();
        }

        private void OnLayersChanged()
        {
            foreach (LayerBase layer in Layers) layer.Changed = Redraw;
            Redraw();
        }

        private void ApplyFit()
        {
            if (!fitBounds.HasValue) return;
            RectangleF b = fitBounds.Value;
            double across = Math.Max(1, ClientSize.Width - 2 * FitMargin);
            double down = Math.Max(1, ClientSize.Height - 2 * FitMargin);
            double zoom = MaxZoomLevel;
            if (b.Width > 0 || b.Height > 0)
            {
                double scale = Math.Min(b.Width > 0 ? across / b.Width : double.MaxValue, b.Height > 0 ? down / b.Height : double.MaxValue);
                zoom = Math.Log(scale / TileSize, 2d);
                if (fitWholeLevels) zoom = Math.Floor(zoom);
            }
            zoomLevel = zoom;
            centerPoint = FromWorld(new PointF(b.X + b.Width / 2f, b.Y + b.Height / 2f));
            Redraw();
        }

        // Spherical Mercator: x and y run from 0 to 1 across the world, y downwards.
        private static PointF ToWorld(CoordPoint p)
        {
            double lat = Math.Max(-85.05, Math.Min(85.05, p.Y)) * Math.PI / 180d;
            double s = Math.Sin(lat);
            return new PointF((float)((p.X + 180d) / 360d), (float)(0.5 - Math.Log((1 + s) / (1 - s)) / (4 * Math.PI)));
        }

        private static GeoPoint FromWorld(PointF w)
        {
            double lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * w.Y))) * 180d / Math.PI;
            return new GeoPoint(lat, w.X * 360d - 180d);
        }

        private PointF ToScreen(CoordPoint p, Size size)
        {
            double scale = TileSize * Math.Pow(2d, ZoomLevel);
            PointF w = ToWorld(p);
            PointF c = ToWorld(CenterPoint);
            return new PointF((float)((w.X - c.X) * scale + size.Width / 2d), (float)((w.Y - c.Y) * scale + size.Height / 2d));
        }

        private GeoPoint ToGeo(PointF p, Size size)
        {
            double scale = TileSize * Math.Pow(2d, ZoomLevel);
            PointF c = ToWorld(CenterPoint);
            return FromWorld(new PointF((float)(c.X + (p.X - size.Width / 2d) / scale), (float)(c.Y + (p.Y - size.Height / 2d) / scale)));
        }

        private MapItem DotAt(Point p)
        {
            for (int l = Layers.Count - 1; l >= 0; l--)
            {
                VectorItemsLayer layer = Layers[l] as VectorItemsLayer;
                if (layer == null || !layer.Visible || layer.Data == null) continue;
                for (int i = layer.Data.Items.Count - 1; i >= 0; i--)
                {
                    MapDot dot = layer.Data.Items[i] as MapDot;
                    if (dot == null || dot.Location == null) continue;
                    PointF c = ToScreen(dot.Location, ClientSize);
                    double dx = p.X - c.X, dy = p.Y - c.Y;
                    if (Math.Sqrt(dx * dx + dy * dy) <= dot.Size / 2d + 2) return dot;
                }
            }
            return null;
        }

        private void Render(Graphics g, Size size, bool printing)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackColor);
            foreach (LayerBase layer in Layers)
            {
                VectorItemsLayer vector = layer as VectorItemsLayer;
                if (vector == null || !vector.Visible || vector.Data == null) continue;
                foreach (MapItem item in vector.Data.Items)
                {
                    if (item.Location != null) DrawItem(g, item, ToScreen(item.Location, size));
                }
            }
            bool panel = !printing || PrintOptions.PrintNavigationPanel;
            int bottom = panel ? PanelHeight : 0;
            if (!printing || PrintOptions.PrintOverlays) DrawOverlays(g, size);
            DrawLegends(g, size, bottom);
            if (panel) DrawPanel(g, size, printing ? null : pointer);
        }

        /// <summary>
        /// Only MapDot and MapCallout are drawn here. Any other MapItem, such as a MapPolygon or
        /// MapPushpin, is skipped, where the DevExpress control would draw it.
        /// </summary>
        private void DrawItem(Graphics g, MapItem item, PointF at)
        {
            MapDot dot = item as MapDot;
            if (dot != null)
            {
                float r = dot.Size / 2f;
                using (Brush fill = new SolidBrush(dot.Fill)) g.FillEllipse(fill, at.X - r, at.Y - r, dot.Size, dot.Size);
                using (Pen stroke = new Pen(dot.Stroke)) g.DrawEllipse(stroke, at.X - r, at.Y - r, dot.Size, dot.Size);
                return;
            }
            MapCallout callout = item as MapCallout;
            if (callout != null)
            {
                string text = callout.Text ?? "";
                SizeF t = g.MeasureString(text, Font);
                RectangleF box = new RectangleF(at.X - t.Width / 2f - 3, at.Y - 10 - t.Height - 4, t.Width + 6, t.Height + 4);
                g.DrawLine(Pens.DimGray, at.X, at.Y, at.X, box.Bottom);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.DimGray, box.X, box.Y, box.Width, box.Height);
                g.DrawString(text, Font, Brushes.Black, box.X + 3, box.Y + 2);
            }
        }

        private void DrawOverlays(Graphics g, Size size)
        {
            // Overlays sharing an alignment join one after another, away from that edge.
            Dictionary<ContentAlignment, int> taken = new Dictionary<ContentAlignment, int>();
            foreach (MapOverlay overlay in Overlays)
            {
                List<string> lines = new List<string>();
                foreach (MapOverlayTextItem item in overlay.Items) lines.Add(item.Text ?? "");
                string text = string.Join(Environment.NewLine, lines);
                Size t = Size.Ceiling(g.MeasureString(text, Font));
                Size box = new Size(t.Width + overlay.Padding.Horizontal, t.Height + overlay.Padding.Vertical);
                int a = (int)overlay.Alignment;
                bool vertical = overlay.JoiningOrientation == Orientation.Vertical;
                int shift;
                taken.TryGetValue(overlay.Alignment, out shift);
                int x = (a & 0x111) != 0 ? overlay.Margin.Left : (a & 0x444) != 0 ? size.Width - box.Width - overlay.Margin.Right : (size.Width - box.Width) / 2;
                int y = (a & 0x007) != 0 ? overlay.Margin.Top : (a & 0x700) != 0 ? size.Height - box.Height - overlay.Margin.Bottom : (size.Height - box.Height) / 2;
                int sign = vertical ? ((a & 0x700) != 0 ? -1 : 1) : ((a & 0x444) != 0 ? -1 : 1);
                if (vertical) y += sign * shift; else x += sign * shift;
                taken[overlay.Alignment] = shift + (vertical ? box.Height + overlay.Margin.Vertical : box.Width + overlay.Margin.Horizontal);
                Rectangle r = new Rectangle(x, y, box.Width, box.Height);
                g.FillRectangle(Brushes.White, r);
                g.DrawRectangle(Pens.DimGray, r);
                g.DrawString(text, Font, Brushes.Black, x + overlay.Padding.Left, y + overlay.Padding.Top);
            }
        }

        private void DrawLegends(Graphics g, Size size, int bottom)
        {
            // Legends stand in the bottom right corner, one above another.
            int y = size.Height - bottom - 10;
            foreach (MapLegendBase legend in Legends)
            {
                ColorListLegend list = legend as ColorListLegend;
                if (list == null || list.CustomItems.Count == 0) continue;
                int row = Math.Max(Font.Height, 14) + 4;
                int width = 0;
                foreach (ColorLegendItem item in list.CustomItems) width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(item.Text ?? "", Font).Width));
                Rectangle box = new Rectangle(size.Width - 10 - (width + 38), y - (row * list.CustomItems.Count + 12), width + 38, row * list.CustomItems.Count + 12);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.DimGray, box);
                int top = box.Y + 6;
                foreach (ColorLegendItem item in list.CustomItems)
                {
                    using (Brush swatch = new SolidBrush(item.Color)) g.FillRectangle(swatch, box.X + 8, top + (row - 12) / 2, 12, 12);
                    g.DrawString(item.Text ?? "", Font, Brushes.Black, box.X + 28, top + (row - Font.Height) / 2);
                    top += row;
                }
                y = box.Y - 6;
            }
        }

        private void DrawPanel(Graphics g, Size size, Point? at)
        {
            CoordPoint p = at.HasValue ? ToGeo(at.Value, size) : CenterPoint;
            string text = Coordinate(NavigationPanelOptions.YCoordinatePattern, p.Y, "N", "S") + "   "
                + Coordinate(NavigationPanelOptions.XCoordinatePattern, p.X, "E", "W");
            Rectangle r = new Rectangle(0, size.Height - PanelHeight, size.Width, PanelHeight);
            using (Brush back = new SolidBrush(Color.FromArgb(200, Color.Gainsboro))) g.FillRectangle(back, r);
            g.DrawString(text, Font, Brushes.Black, r.X + 6, r.Y + 3);
        }

        private static string Coordinate(string pattern, double value, string positive, string negative)
        {
            string text = Regex.Replace(pattern ?? "", @"\{D:(\d+)\}", m => Math.Abs(value).ToString("F" + m.Groups[1].Value, CultureInfo.InvariantCulture));
            return text.Replace("{CP}", value >= 0 ? positive : negative);
        }
    }
}
