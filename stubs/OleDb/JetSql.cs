// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0 on an Access .mdb): turns the Jet SQL
// the program sends into SQLite SQL for the SQLite file that holds the database (see OleDb.cs).
// Handled: 'strings' kept as they are, [names], #dates#, ? parameters (bound by position), True/False/
// Yes/No, SELECT TOP n, CREATE PROCEDURE q AS SELECT (a saved query: a view), Jet column types in
// CREATE TABLE / ALTER TABLE ADD COLUMN, ALTER TABLE ADD CONSTRAINT (the table is rebuilt with the
// constraint), DROP COLUMN, and a saved query's column named through its table (Tbl.Col on a view).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        // Dates are kept as text in this one form, so comparisons and sorting work on it.
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        const char Mark = '\u0001';
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        const string Name = @"(?:\w+|\u0001\d+\u0001)";

        internal sealed class Statement
        {
            public string Sql;               // SQLite text, ? turned into @p0, @p1, ...
            public int Parameters;
            public string ConstraintTable;   // ALTER TABLE t ADD CONSTRAINT: the table to rebuild
            public string ConstraintName;
            public string Constraint;        // "CONSTRAINT name FOREIGN KEY ..." in SQLite text
            public bool DropColumn;
        }

        internal static Statement Translate(string jet)
        {
            var literals = new List<string>();
            string m = MaskLiterals(jet, literals);
            var st = new Statement();

            Match c = Regex.Match(m, @"^\s*ALTER\s+TABLE\s+(" + Name + @")\s+ADD\s+CONSTRAINT\s+(" + Name + @")\s+(.*?)[\s;]*$", I);
            if (c.Success)
            {
                st.ConstraintTable = Unquote(Unmask(c.Groups[1].Value, literals));
                st.ConstraintName = Unquote(Unmask(c.Groups[2].Value, literals));
                st.Constraint = "CONSTRAINT \"" + st.ConstraintName + "\" " + Unmask(c.Groups[3].Value, literals);
                return st;
            }

            st.DropColumn = Regex.IsMatch(m, @"^\s*ALTER\s+TABLE\s+" + Name + @"\s+DROP\s", I);
            m = Regex.Replace(m, @"^\s*CREATE\s+PROC(EDURE)?\b", "CREATE VIEW", I);
            // Jet names a query's column Tbl.Col "Col"; SQLite, reading "a JOIN (b JOIN c ON ..) ON .."
            // as a subquery, may name it "Col:1". Each such column is named outright.
            Match v = Regex.Match(m, @"^(\s*CREATE\s+VIEW\s+" + Name + @"\s+AS\s+SELECT\s+(?:DISTINCT\s+)?)(.*?)(\sFROM\b.*)$", I);
            if (v.Success)
                m = v.Groups[1].Value + string.Join(",", v.Groups[2].Value.Split(',').Select(col => Regex.Replace(col, @"^(\s*\w+\.(\w+))(\s*)$", "$1 AS $2$3"))) + v.Groups[3].Value;
            if (Regex.IsMatch(m, @"^\s*(CREATE|ALTER)\s+TABLE\b", I))
                m = MapColumnTypes(m);
            else
                m = Regex.Replace(m, @"(?<![\w.])(true|yes|false|no)(?![\w.])",
                    b => b.Value.ToLowerInvariant() == "true" || b.Value.ToLowerInvariant() == "yes" ? "1" : "0", I);

            Match top = Regex.Match(m, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", I);
            if (top.Success)
                m = top.Groups[1].Value + m.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;

            // A saved query's columns can be named through the table they come from
            // ("SELECT * FROM qryX ORDER BY tblY.Col"): a qualifier naming nothing in the
            // statement is dropped.
            var sources = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match s in Regex.Matches(m, @"\b(?:FROM|JOIN|UPDATE|INTO|TABLE|VIEW|AS)\b[\s(]*(" + Name + ")", I))
                sources.Add(Unquote(Unmask(s.Groups[1].Value, literals)));
            m = Regex.Replace(m, @"(?<![\w.\u0001])([A-Za-z_]\w*)\.(?=[A-Za-z_*\u0001])",
                q => sources.Contains(q.Groups[1].Value) ? q.Value : "");

            int n = 0;
            m = Regex.Replace(m, @"\?", _ => "@p" + (n++));
            st.Parameters = n;
            st.Sql = Unmask(m, literals);
            return st;
        }

        // Jet DDL types to the declared types System.Data.SQLite reads back as Jet's CLR types.
        static string MapColumnTypes(string m)
        {
            const string after = @"(?<=(?:[(,]|\bCOLUMN|\bADD)\s*" + Name + @"\s+)";
            return Regex.Replace(m, after + @"(?:(AUTOINCREMENT|COUNTER)\b(?:\s*\(\s*\d+\s*,\s*\d+\s*\))?(?:\s+PRIMARY\s+KEY\b)?"
                + @"|(YESNO|BIT|LOGICAL|BOOLEAN)\b|(LONG|INTEGER|INT|INTEGER4)\b|(SHORT|SMALLINT|INTEGER2)\b|(SINGLE|REAL|FLOAT4)\b"
                + @"|(DOUBLE|FLOAT|FLOAT8|NUMBER)\b|(CURRENCY|MONEY)\b|(DATETIME|DATE|TIME)\b|(BYTE|TINYINT)\b"
                + @"|(?:TEXT|VARCHAR|CHAR|STRING|MEMO|LONGTEXT|NOTE)\b(\s*\(\s*\d+\s*\))?)", t =>
            {
                if (t.Groups[1].Success) return "INTEGER PRIMARY KEY AUTOINCREMENT";
                if (t.Groups[2].Success) return "YESNO NOT NULL DEFAULT 0";   // Jet Yes/No is never Null
                if (t.Groups[3].Success) return "INT";
                if (t.Groups[4].Success) return "SMALLINT";
                if (t.Groups[5].Success) return "SINGLE";
                if (t.Groups[6].Success) return "DOUBLE";
                if (t.Groups[7].Success) return "CURRENCY";
                if (t.Groups[8].Success) return "DATETIME";
                if (t.Groups[9].Success) return "TINYINT";
                return "TEXT" + Regex.Replace(t.Groups[10].Value, @"\s", "") + " COLLATE NOCASE";  // Jet compares text without case
            }, I);
        }

        // Replaces 'strings', [names] and #dates# by \u0001n\u0001 so the rewriting never touches them.
        static string MaskLiterals(string sql, List<string> literals)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i];
                int end;
                if (ch == '\'')
                {
                    for (end = i + 1; end < sql.Length - 1 && !(sql[end] == '\'' && sql[end + 1] != '\''); end++)
                        if (sql[end] == '\'') end++;   // '' inside a string
                    Add(sql.Substring(i, end - i + 1));
                }
                else if (ch == '[' && (end = sql.IndexOf(']', i)) > i)
                    Add("\"" + sql.Substring(i + 1, end - i - 1).Replace("\"", "\"\"") + "\"");
                else if (ch == '#' && (end = sql.IndexOf('#', i + 1)) > i
                    && DateTime.TryParse(sql.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
                    Add("'" + d.ToString(DateFormat, CultureInfo.InvariantCulture) + "'");
                else
                {
                    sb.Append(ch);
                    continue;
                }
                i = end;
            }
            return sb.ToString();

            void Add(string literal)
            {
                sb.Append(Mark).Append(literals.Count).Append(Mark);
                literals.Add(literal);
            }
        }

        static string Unmask(string m, List<string> literals) =>
            Regex.Replace(m, @"\u0001(\d+)\u0001", x => literals[int.Parse(x.Groups[1].Value)]);

        static string Unquote(string name) => name.Length > 1 && name[0] == '"' ? name.Substring(1, name.Length - 2).Replace("\"\"", "\"") : name;

        // Jet's value for a ? parameter, in the form the database keeps it.
        internal static object Value(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime d) return d.ToString(DateFormat, CultureInfo.InvariantCulture);
            return v;
        }

        // Int64 is what SQLite gives for INTEGER keys and counts; Jet has no 64-bit integer.
        internal static Type ClrType(Type t) => t == typeof(long) ? typeof(int) : t;
        internal static object ClrValue(object v) => v is long l ? (object)checked((int)l) : v;
    }
}
