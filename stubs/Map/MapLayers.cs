// Stands in for the commercial map control's DevExpress.XtraMap layers and tile provider (not served
// here): only the members frmMapNew calls. A tile file is accepted and kept, never drawn: the
// stand-in has no tiles and no projection library.
using System;

namespace DevExpress.XtraMap
{
    public abstract class LayerBase
    {
        internal Action Changed;
        private bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed?.Invoke(); }
        }
    }

    /// <summary>Draws the items of its Data.</summary>
    public class VectorItemsLayer : LayerBase
    {
        private MapItemStorage data;

        public MapItemStorage Data
        {
            get { return data; }
            set
            {
                if (data != null) data.Changed -= OnDataChanged;
                data = value;
                if (data != null) data.Changed += OnDataChanged;
                Changed?.Invoke();
            }
        }

        private void OnDataChanged()
        {
            Changed?.Invoke();
        }
    }

    /// <summary>Holds a tile provider; the stand-in draws no tiles.</summary>
    public class ImageLayer : LayerBase
    {
        public MbTilesDataProvider DataProvider { get; set; }
    }

    public class MbTilesDataProvider
    {
        public Uri FileUri { get; set; }
    }
}
