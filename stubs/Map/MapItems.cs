// Stands in for the commercial map control's DevExpress.XtraMap items and their storage (not served
// here): only the members frmMapNew and frmMapSelector call. Written from those callers.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Map;

namespace DevExpress.XtraMap
{
    /// <summary>A collection that tells its owner when it changes, so the map redraws.</summary>
    public class MapCollection<T> : Collection<T>
    {
        internal Action Changed;

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    /// <summary>A point given as latitude, then longitude.</summary>
    public class GeoPoint : CoordPoint
    {
        public GeoPoint(double latitude, double longitude) : base(latitude, longitude)
        {
        }

        public double Latitude => Y;
        public double Longitude => X;
    }

    /// <summary>A point on the control in pixels.</summary>
    public class MapPoint
    {
        public MapPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        internal double X { get; }
        internal double Y { get; }
    }

    public class MapItemAttribute
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class MapItemAttributeCollection : Collection<MapItemAttribute>
    {
        /// <summary>The first attribute of that name, or null.</summary>
        public MapItemAttribute this[string name]
        {
            get
            {
                foreach (MapItemAttribute attribute in this)
                {
                    if (attribute.Name == name) return attribute;
                }
                return null;
            }
        }
    }

    public abstract class MapItem
    {
        public MapItemAttributeCollection Attributes { get; } = new MapItemAttributeCollection();
        public CoordPoint Location { get; set; } = new GeoPoint(0d, 0d);
    }

    /// <summary>A filled circle of Size pixels at Location.</summary>
    public class MapDot : MapItem
    {
        public Color Fill { get; set; } = Color.Gray;
        public Color Stroke { get; set; } = Color.Gray;
        public int Size { get; set; } = 10;
    }

    /// <summary>A text box pointing at Location.</summary>
    public class MapCallout : MapItem
    {
        public string Text { get; set; }
    }

    public class MapItemStorage
    {
        internal Action Changed;

        public MapItemStorage()
        {
            Items.Changed = () => Changed?.Invoke();
        }

        public MapCollection<MapItem> Items { get; } = new MapCollection<MapItem>();
    }
}
