/*
 * Holds two small data holders. DataStore pairs two strings. cError collects error text, reasons
 * and cell positions in separate lists that callers fill through its add methods.
 */
using System.Collections.Generic;

namespace MelleNo
{
    /// <summary>
    /// Keeps a pair of strings; the one-argument constructor leaves value null until it is set.
    /// </summary>
    public class DataStore
    {
        private string _data;
        private string _value;

        public DataStore(string data)
        {
            _data = data;
        }
        public DataStore(string data, string value)
        {
            _data = data;
            _value = value;
        }

        public string data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
        public string value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
    /// <summary>
    /// Each add method appends to its own list, so entries in different lists line up only if
    /// callers add to them in the same order.
    /// </summary>
    class cError
    {
        private List<string> _boxerrors;
        private List<string> _errorreason;
        private List<int> _column;
        private List<int> _row;
        /// <summary>
        /// Each entry is a two-element array ordered row first, then column, as addcell builds it.
        /// </summary>
        private List<int[]> _cell;

        public int errorid { get; set; }

        public cError()
        {
            _boxerrors = new List<string>();
            _errorreason = new List<string>();
            _column = new List<int>();
            _row = new List<int>();

            _cell = new List<int[]>();
        }

        public List<string> boxerrors
        {
            get
            {
                return _boxerrors;
            }
            set
            {
                _boxerrors = value;
            }
        }

        public List<string> errorreason
        {
            get
            {
                return _errorreason;
            }
            set
            {
                _errorreason = value;
            }
        }
        public void addboxerror(string err)
        {
            _boxerrors.Add(err);
        }

        public void adderrorreason(string err)
        {
            _errorreason.Add(err);
        }

        public void addcolumn(int err)
        {
            _column.Add(err);
        }

        public void addrow(int err)
        {
            _row.Add(err);
        }

        public void addcell(int row, int columm)
        {
            _cell.Add(new int[] {row,columm});
        }

        /// <summary>
        /// Returns the live list, so any change the caller makes affects this instance.
        /// </summary>
        public List<int[]> cell
        {
            get { return _cell; }
        }
    }
}
