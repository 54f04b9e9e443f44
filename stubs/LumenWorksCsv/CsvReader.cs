// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader (the LumenWorks CSV reader, not served here).
// Only the members cDatabase.tabToDataTable calls: the constructor, FieldCount, GetFieldHeaders,
// ReadNextRecord, the field indexer and Dispose. A small reader of its own: fields are split on the
// given delimiter, a field may be wrapped in double quotes (a doubled quote inside is one quote, and
// the delimiter or a line break inside is kept), values are not trimmed, and empty lines are skipped.
// A record shorter than the header reads its missing fields as empty strings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    public class CsvReader : IDisposable
    {
        private readonly TextReader reader;
        private readonly bool hasHeaders;
        private readonly char delimiter;
        private string[] headers;
        private List<string> firstRecord;
        private List<string> record;
        private bool started;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
        {
            this.reader = reader;
            this.hasHeaders = hasHeaders;
            this.delimiter = delimiter;
        }

        /// <summary>
        /// The number of columns, from the header row (or the first record when there are no
        /// headers). Throws when the header row names two or more columns with a blank name, as a
        /// sheet saved with empty columns at its end does.
        /// </summary>
        public int FieldCount
        {
            get
            {
                Start();
                return hasHeaders ? headers.Length : (firstRecord == null ? 0 : firstRecord.Count);
            }
        }

        public string[] GetFieldHeaders()
        {
            Start();
            return (string[])headers.Clone();
        }

        public bool ReadNextRecord()
        {
            Start();
            if (firstRecord != null)
            {
                record = firstRecord;
                firstRecord = null;
            }
            else
            {
                record = ReadLineFields();
            }
            return record != null;
        }

        public string this[int field]
        {
            get
            {
                if (record == null)
                    throw new InvalidOperationException("No current record: call ReadNextRecord first.");
                if (field < 0 || field >= Math.Max(record.Count, FieldCount))
                    throw new ArgumentOutOfRangeException(nameof(field));
                return field < record.Count ? record[field] : "";
            }
        }

        public void Dispose()
        {
            reader.Dispose();
        }

        private void Start()
        {
            if (started)
                return;
            started = true;
            List<string> first = ReadLineFields();
            if (!hasHeaders)
            {
                headers = new string[0];
                firstRecord = first;
                return;
            }
            headers = first == null ? new string[0] : first.ToArray();
            int blanks = 0;
            foreach (string h in headers)
                if (h.Trim() == "") blanks++;
            if (blanks > 1)
                throw new FormatException("The header row has " + blanks + " columns without a name.");
        }

        // Reads one record (which may span lines inside quotes); null at the end of the text.
        private List<string> ReadLineFields()
        {
            int c;
            do
            {
                c = reader.Read();
                if (c == '\r' && reader.Peek() == '\n') reader.Read();
            } while (c == '\r' || c == '\n');
            if (c == -1)
                return null;

            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false, atFieldStart = true;
            while (true)
            {
                if (c == -1)
                {
                    fields.Add(field.ToString());
                    return fields;
                }
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (reader.Peek() == '"') { reader.Read(); field.Append('"'); }
                        else quoted = false;
                    }
                    else field.Append((char)c);
                }
                else if (c == delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    atFieldStart = true;
                    c = reader.Read();
                    continue;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && reader.Peek() == '\n') reader.Read();
                    fields.Add(field.ToString());
                    return fields;
                }
                else if (c == '"' && atFieldStart) quoted = true;
                else field.Append((char)c);
                atFieldStart = false;
                c = reader.Read();
            }
        }
    }
}
