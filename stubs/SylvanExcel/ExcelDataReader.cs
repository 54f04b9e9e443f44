// Stand-in for Sylvan.Data.Excel.ExcelDataReader (the Sylvan Excel reader, not served here).
// Only what cDataReader.returnData and cGeneticData.getData call: Create(path), WorksheetName and a
// data reader that DataTable.Load takes. The first worksheet is read; its first used row gives the
// column names and every later row a record. Every value is handed back as text (dates as
// yyyy-MM-dd, with the time when there is one; numbers in invariant form) and an empty cell as
// DBNull. An .xls workbook is read through the ExcelDataReader package, any other through ClosedXML.
extern alias ExcelDataReaderPackage;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Sylvan.Data.Excel
{
    public class ExcelDataReader : DbDataReader
    {
        private readonly string[] names;
        private readonly List<object[]> rows;
        private int current = -1;
        private bool closed;

        private ExcelDataReader(string worksheetName, string[] names, List<object[]> rows)
        {
            WorksheetName = worksheetName;
            this.names = names;
            this.rows = rows;
        }

        public string WorksheetName { get; }

        public static ExcelDataReader Create(string path)
        {
            var cells = new List<object[]>();
            string sheetName;
            if (Path.GetExtension(path).Equals(".xls", StringComparison.OrdinalIgnoreCase))
            {
                using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = ExcelDataReaderPackage::ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(stream, null))
                {
                    sheetName = reader.Name;
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = AsText(reader.GetValue(i));
                        cells.Add(row);
                    }
                }
            }
            else
            {
                using (var book = new XLWorkbook(path))
                {
                    IXLWorksheet sheet = book.Worksheets.First();
                    sheetName = sheet.Name;
                    IXLRange used = sheet.RangeUsed();
                    if (used != null)
                        foreach (IXLRangeRow r in used.Rows())
                            cells.Add(r.Cells().Select(c => AsText(CellValue(c.Value))).ToArray());
                }
            }
            string[] header = cells.Count == 0 ? new string[0] : cells[0].Select(v => v as string ?? "").ToArray();
            return new ExcelDataReader(sheetName, header, cells.Skip(1).ToList());
        }

        private static object CellValue(XLCellValue v)
        {
            switch (v.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return v.GetBoolean();
                case XLDataType.Number: return v.GetNumber();
                case XLDataType.DateTime: return v.GetDateTime();
                case XLDataType.TimeSpan: return v.GetTimeSpan();
                default: return v.ToString();
            }
        }

        private static object AsText(object value)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (value is DateTime d)
                return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return text == "" ? (object)DBNull.Value : text;
        }

        public override int FieldCount => names.Length;
        public override string GetName(int ordinal) => names[ordinal];
        public override int GetOrdinal(string name)
        {
            int i = Array.IndexOf(names, name);
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }
        public override Type GetFieldType(int ordinal) => typeof(string);
        public override string GetDataTypeName(int ordinal) => "string";
        public override DataTable GetSchemaTable() => null;

        public override bool Read()
        {
            if (closed || current >= rows.Count) return false;
            current++;
            return current < rows.Count;
        }

        public override object GetValue(int ordinal)
        {
            if (current < 0 || current >= rows.Count) throw new InvalidOperationException("No current row.");
            object[] row = rows[current];
            return ordinal < row.Length ? row[ordinal] : DBNull.Value;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) => GetValue(ordinal) is DBNull;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override string GetString(int ordinal) => (string)GetValue(ordinal);
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override byte GetByte(int ordinal) => Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override char GetChar(int ordinal) => Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override double GetDouble(int ordinal) => Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override float GetFloat(int ordinal) => Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override Guid GetGuid(int ordinal) => new Guid(GetString(ordinal));
        public override short GetInt16(int ordinal) => Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override int GetInt32(int ordinal) => Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetInt64(int ordinal) => Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => throw new InvalidCastException("Excel values are text.");
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => throw new InvalidCastException("Excel values are text.");
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        /// <summary>
        /// NextResult always gives false in this stub, so only the first worksheet is ever read;
        /// the Sylvan reader moves on to the next worksheet of the workbook on NextResult.
        /// </summary>
        public override bool NextResult() => false;
        public override int Depth => 0;
        public override bool HasRows => rows.Count > 0;
        public override bool IsClosed => closed;
        public override int RecordsAffected => -1;
        public override void Close() { closed = true; }
    }
}
