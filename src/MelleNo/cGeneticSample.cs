using System;

namespace MelleNo
{
    /// <summary>
    /// One genetic sample taken from a rhino (a row of tblGeneticSample). An id of 0 marks a
    /// sample not yet stored.
    /// </summary>
    public class cGeneticSample
    {
        public int id { get; set; }
        public DateTime? sampleDate { get; set; }
        public string sampleSource { get; set; }
        public string uniqueSampleNumber { get; set; }

        /// <summary>
        /// The sample date as an Access date literal, or NULL when there is none, like
        /// cSighting.datetostring.
        /// </summary>
        public string datetostring()
        {
            if (sampleDate == null)
                return "NULL";
            else
                return "#" + sampleDate.Value.ToString("yyyy-MM-dd") + "#";
        }
    }
}
