/*
 * Holds one sighting, covering when, where, group size and notes, along with the rhinos seen at it
 * and a separate list of rhino sightings marked as deleted. The text helpers turn the date into
 * #yyyy-MM-dd# or NULL, and turn null strings into empty text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MelleNo
{
    public class cSighting
    {
        /// <summary>
        /// A BindingList raises change events on add and remove, so controls bound to
        /// rhinosatsighting update as rhinos are added.
        /// </summary>
        private BindingList<cRhinoSighting> _rhinosatsighting;
        private List<cRhinoSighting> _deletedsighting;

        public double id { get; set; }
        public DateTime? date { get; set; }
        public double dde { get; set; }
        public double dds { get; set; }
        public string location { get; set; }
        public int groupsize { get; set; }
        public string source { get; set; }
        public string comment { get; set; }

        public cSighting()
        {
            date = null;
            _rhinosatsighting = new BindingList<cRhinoSighting>();
            _deletedsighting = new List<cRhinoSighting>();
        }

        /// <summary>
        /// Both null gives New Sighting. No date gives two spaces, a dash and the location. A date
        /// with no location gives the short date followed by " - ", because a null string
        /// concatenates as empty.
        /// </summary>
        public override string ToString()
        {
            if (date == null && location == null)
                return "New Sighting";
            else if (date == null)
                return "  - " + location;
            else
                return date.Value.ToShortDateString() + " - " + location;
        }

        public void addrhino(cRhinoSighting rhino)
        {
            _rhinosatsighting.Add(rhino);
        }

        public BindingList<cRhinoSighting> rhinosatsighting
        {
            get
            {
                return _rhinosatsighting;
            }
            set
            {
                // Replacing the list swaps the reference, so later addrhino calls go to the new
                // list and anything still bound to the old one no longer sees them.
                _rhinosatsighting = value;
            }

        }

        public List<cRhinoSighting> deletedsightings
        {
            get
            {
                return _deletedsighting;
            }
            set
            {
                _deletedsighting = value;
            }
        }

        public void adddeletedsighting(cRhinoSighting rhino)
        {
            _deletedsighting.Add(rhino);
        }

        public string datetostring()
        {
            if (date == null)
                return "NULL";
            else
                return "#" + date.Value.ToString("yyyy-MM-dd") + "#";
        }

        public string commentostring()
        {
            if (comment == null)
                return "";
            else
                return comment;
        }

        public string sourcetostring()
        {
            if (source == null)
                return "";
            else
                return source;
        }
    }
}
