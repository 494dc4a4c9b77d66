// Stand-in for Microsoft SQL Server: the T-SQL built-in functions SQLite lacks (GETDATE, CONVERT/CAST with styles,
// DATEADD, DATEDIFF, DATEPART, LEN, CHARINDEX, LEFT, RIGHT, NEWID, CONCAT, string/number +), and the value
// conversions shared by the engine. Dates are kept in SQLite as text 'yyyy-MM-dd HH:mm:ss.fff'.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace StandIn.SqlServer
{
    /// <summary>
    /// Registers each nested SqliteFunction class as a SQLite function and gives the engine shared
    /// converters. Native turns .NET values into the forms SQLite stores, and ToDate reads dates
    /// from text or from day counts. ConvertTo applies a T-SQL type and style, while PartValue, Add
    /// and Diff serve DATEPART, DATEADD and DATEDIFF.
    /// </summary>
    static class Functions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Register()
        {
            foreach (var t in typeof(Functions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic).Where(t => t.IsSubclassOf(typeof(SqliteFunction))))
                SqliteFunction.RegisterFunction(t);
        }

        #region Values

        public static string Iso(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

        public static bool IsDateText(string s) => Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}(:\d{2}(\.\d+)?)?$");

        static bool IsNull(object v) => v == null || v is DBNull;
        static bool IsNumber(object v) => v is long || v is int || v is double || v is decimal;

        /// <summary>A .NET value as SQLite stores it: long, double, string, byte[] or DBNull.</summary>
        public static object Native(object v)
        {
            if (IsNull(v)) return DBNull.Value;
            switch (v)
            {
                case DateTime d: return Iso(d);
                case bool b: return b ? 1L : 0L;
                case int i: return (long)i;
                case short s: return (long)s;
                case byte by: return (long)by;
                case decimal m: return (double)m;
                case float f: return (double)f;
                case Guid g: return g.ToString().ToUpperInvariant();
            }
            return v;
        }

        static readonly string[] IsoFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss", "MMM d yyyy h:mmtt", "MMM d yyyy  h:mmtt" };
        static readonly string[] DmyFormats = { "d/M/yyyy", "d/M/yyyy H:mm:ss", "d/M/yyyy H:mm", "d/M/yyyy h:mm:ss tt", "d.M.yyyy", "d-M-yyyy", "d/M/yy", "d MMM yyyy" };
        static readonly string[] MdyFormats = { "M/d/yyyy", "M/d/yyyy H:mm:ss", "M/d/yyyy H:mm", "M/d/yyyy h:mm:ss tt", "M-d-yyyy", "M.d.yyyy", "M/d/yy", "MMM d, yyyy" };

        public static DateTime? ToDate(object v, int style = -1)
        {
            if (IsNull(v)) return null;
            if (v is DateTime d) return d;
            if (v is long || v is double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v));
            string s = Convert.ToString(v, Inv).Trim();
            DateTime r;
            bool dmy = style == 103 || style == 104 || style == 105 || style == 3 || style == 4 || style == 5 || style == 106;
            // This is more lenient than SQL Server. It tries the ISO forms first, then the style's
            // day order, then the other order, then any form .NET accepts. So '25/12/2020' with no
            // style becomes a date here, where SQL Server's default month-first reading fails.
            if (DateTime.TryParseExact(s, IsoFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
            if (DateTime.TryParseExact(s, dmy ? DmyFormats : MdyFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
            if (DateTime.TryParseExact(s, dmy ? MdyFormats : DmyFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
            if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r;
            return null;
        }

        static string Text(object v)
        {
            switch (v)
            {
                case double d: return d.ToString("0.###############", Inv);
                case byte[] b: return Encoding.UTF8.GetString(b);
            }
            return Convert.ToString(v, Inv);
        }

        static string DateText(DateTime d, int style)
        {
            switch (style)
            {
                case 1: return d.ToString("MM/dd/yy", Inv);
                case 3: return d.ToString("dd/MM/yy", Inv);
                case 101: return d.ToString("MM/dd/yyyy", Inv);
                case 102: return d.ToString("yyyy.MM.dd", Inv);
                case 103: return d.ToString("dd/MM/yyyy", Inv);
                case 104: return d.ToString("dd.MM.yyyy", Inv);
                case 105: return d.ToString("dd-MM-yyyy", Inv);
                case 106: return d.ToString("dd MMM yyyy", Inv);
                case 107: return d.ToString("MMM dd, yyyy", Inv);
                case 108: return d.ToString("HH:mm:ss", Inv);
                case 110: return d.ToString("MM-dd-yyyy", Inv);
                case 111: return d.ToString("yyyy/MM/dd", Inv);
                case 112: return d.ToString("yyyyMMdd", Inv);
                case 114: return d.ToString("HH:mm:ss:fff", Inv);
                case 120: case 20: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 121: case 21: case -1: return Iso(d);
                case 126: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
                case 23: return d.ToString("yyyy-MM-dd", Inv);
                default: return d.ToString("MMM", Inv) + " " + d.Day.ToString().PadLeft(2) + " " + d.Year + " " + d.ToString("h:mmtt", Inv).PadLeft(7);
            }
        }

        /// <summary>CONVERT(type, value, style) / CAST, and the typing of variables.</summary>
        public static object ConvertTo(string type, object v, int style)
        {
            if (IsNull(v)) return DBNull.Value;
            var m = Regex.Match(type.ToLowerInvariant(), @"^(\w+)(?:\((\w+)(?:,(\d+))?\))?");
            string b = m.Groups[1].Value, a1 = m.Groups[2].Value, a2 = m.Groups[3].Value;
            try
            {
                switch (b)
                {
                    case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                        // A string with a fraction such as '1.5' gives 1 here, while SQL Server
                        // fails to convert such a string to int.
                        if (v is string s) { s = s.Trim(); return s == "" ? 0L : (long)decimal.Truncate(decimal.Parse(s, NumberStyles.Float, Inv)); }
                        return (long)Math.Truncate(Convert.ToDouble(v, Inv));
                    case "bit":
                        // Any string other than '0' or 'false' gives 1 here, where SQL Server
                        // fails on text that is neither a number nor 'true' or 'false'.
                        if (v is string bs) return bs.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || (bs.Trim() != "0" && !bs.Trim().Equals("false", StringComparison.OrdinalIgnoreCase)) ? 1L : 0L;
                        return Convert.ToDouble(v, Inv) != 0 ? 1L : 0L;
                    case "decimal": case "numeric": case "money": case "smallmoney":
                        {
                            int scale = a2 != "" ? int.Parse(a2) : b.EndsWith("money") ? 4 : 0;
                            // Decimal and money values are held as double, so digits past about
                            // fifteen lose the exactness SQL Server keeps.
                            double d = v is string ds ? double.Parse(ds.Trim(), NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv);
                            return Math.Round(d, scale, MidpointRounding.AwayFromZero);
                        }
                    case "float": case "real":
                        return v is string fs ? double.Parse(fs.Trim(), NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv);
                    case "datetime": case "smalldatetime": case "datetime2": case "date":
                        {
                            var d = ToDate(v, style);
                            if (d == null) throw new TSqlException("Conversion failed when converting date and/or time from character string.", 241);
                            return Iso(b == "date" ? d.Value.Date : d.Value);
                        }
                    case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": case "sysname": case "uniqueidentifier":
                        {
                            // Because dates are text, any date-like string is reformatted by the
                            // style. For example, tsql_convert without a style passes 0, so
                            // casting '2020-01-01 10:00' to varchar gives 'Jan  1 2020 10:00AM',
                            // while SQL Server returns a varchar unchanged.
                            string s2 = v is string str && style != -1 && IsDateText(str) ? DateText(ToDate(str).Value, style) : Text(v);
                            int n;
                            if (int.TryParse(a1, out n) && n > 0 && s2.Length > n) s2 = s2.Substring(0, n);
                            else if (a1 == "" && style != -1 && s2.Length > 30 && b != "text" && b != "ntext") s2 = s2.Substring(0, 30);
                            return s2;
                        }
                    case "varbinary": case "binary": case "image":
                        return v is byte[] ? v : Encoding.Unicode.GetBytes(Text(v));
                }
            }
            catch (FormatException)
            {
                throw new TSqlException("Conversion failed when converting the value '" + Text(v) + "' to data type " + b + ".", 245);
            }
            return v;
        }

        static int PartValue(string part, DateTime d)
        {
            switch (part)
            {
                case "year": case "yy": case "yyyy": return d.Year;
                case "quarter": case "qq": case "q": return (d.Month - 1) / 3 + 1;
                case "month": case "mm": case "m": return d.Month;
                case "dayofyear": case "dy": case "y": return d.DayOfYear;
                case "day": case "dd": case "d": return d.Day;
                case "week": case "wk": case "ww": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": case "dw": return (int)d.DayOfWeek + 1;
                case "hour": case "hh": return d.Hour;
                case "minute": case "mi": case "n": return d.Minute;
                case "second": case "ss": case "s": return d.Second;
                case "millisecond": case "ms": return d.Millisecond;
            }
            throw new TSqlException("'" + part + "' is not a recognized datepart option.", 155);
        }

        static DateTime Add(string part, double n, DateTime d)
        {
            int i = (int)n;
            switch (part)
            {
                case "year": case "yy": case "yyyy": return d.AddYears(i);
                case "quarter": case "qq": case "q": return d.AddMonths(3 * i);
                case "month": case "mm": case "m": return d.AddMonths(i);
                case "week": case "wk": case "ww": return d.AddDays(7 * i);
                case "hour": case "hh": return d.AddHours(i);
                case "minute": case "mi": case "n": return d.AddMinutes(i);
                case "second": case "ss": case "s": return d.AddSeconds(i);
                case "millisecond": case "ms": return d.AddMilliseconds(i);
                // A datepart not named above adds days instead of raising the error SQL Server
                // gives for an unknown name.
                default: return d.AddDays(i);
            }
        }

        static long Diff(string part, DateTime a, DateTime b)
        {
            switch (part)
            {
                case "year": case "yy": case "yyyy": return b.Year - a.Year;
                case "quarter": case "qq": case "q": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": case "mm": case "m": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "week": case "wk": case "ww": return (long)Math.Floor(((b.Date - a.Date).Days + (int)a.DayOfWeek) / 7.0);
                case "hour": case "hh": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                case "minute": case "mi": case "n": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                case "second": case "ss": case "s": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
                // Likewise, any datepart not named above counts days, where SQL Server rejects an
                // unknown name.
                default: return (b.Date - a.Date).Days;
            }
        }

        static long Trunc(DateTime d, long unit) => d.Ticks / unit * unit;

        #endregion

        #region SQLite functions

        /// <summary>
        /// Uses local time with exact milliseconds, while SQL Server's datetime rounds to steps of
        /// 1/300 second.
        /// </summary>
        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        class GetDate : SqliteFunction { public override object Invoke(object[] a) => Iso(DateTime.Now); }

        [SqliteFunction(Name = "tsql_add", Arguments = 2, FuncType = FunctionType.Scalar)]
        class AddFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                object x = a[0], y = a[1];
                if (IsNull(x) || IsNull(y)) return DBNull.Value;
                if (x is long lx && y is long ly) return lx + ly;
                if (IsNumber(x) && IsNumber(y)) return Convert.ToDouble(x, Inv) + Convert.ToDouble(y, Inv);
                if (x is string sx && IsDateText(sx) && IsNumber(y)) return Iso(ToDate(sx).Value.AddDays(Convert.ToDouble(y, Inv)));
                // A number and a non-date string are joined as text here, so '1' + 1 gives '11'.
                // SQL Server converts the string to the number's type and gives 2, or fails on
                // non-numeric text.
                return Text(x) + Text(y);
            }
        }

        [SqliteFunction(Name = "tsql_date", Arguments = 1, FuncType = FunctionType.Scalar)]
        class DateFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                var d = IsNumber(a[0]) ? null : ToDate(a[0]);
                return d == null ? a[0] : Iso(d.Value);
            }
        }

        [SqliteFunction(Name = "tsql_len", Arguments = 1, FuncType = FunctionType.Scalar)]
        class LenFn : SqliteFunction { public override object Invoke(object[] a) => IsNull(a[0]) ? (object)DBNull.Value : (long)Text(a[0]).TrimEnd(' ').Length; }

        [SqliteFunction(Name = "tsql_convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        class ConvertFn : SqliteFunction
        {
            public override object Invoke(object[] a) => ConvertTo((string)a[0], a[1], a.Length > 2 && !IsNull(a[2]) ? Convert.ToInt32(a[2]) : 0);
        }

        [SqliteFunction(Name = "tsql_dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateAddFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                var d = ToDate(a[2]);
                return d == null || IsNull(a[1]) ? (object)DBNull.Value : Iso(Add((string)a[0], Convert.ToDouble(a[1], Inv), d.Value));
            }
        }

        [SqliteFunction(Name = "tsql_datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiffFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                DateTime? x = ToDate(a[1]), y = ToDate(a[2]);
                return x == null || y == null ? (object)DBNull.Value : Diff((string)a[0], x.Value, y.Value);
            }
        }

        [SqliteFunction(Name = "tsql_datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
        class DatePartFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                var d = ToDate(a[1]);
                return d == null ? (object)DBNull.Value : (long)PartValue((string)a[0], d.Value);
            }
        }

        [SqliteFunction(Name = "tsql_charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        class CharIndexFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (IsNull(a[0]) || IsNull(a[1])) return DBNull.Value;
                int start = a.Length > 2 && !IsNull(a[2]) ? Math.Max(Convert.ToInt32(a[2]) - 1, 0) : 0;
                string s = Text(a[1]);
                return start > s.Length ? 0L : (long)(s.IndexOf(Text(a[0]), start, StringComparison.OrdinalIgnoreCase) + 1);
            }
        }

        [SqliteFunction(Name = "tsql_left", Arguments = 2, FuncType = FunctionType.Scalar)]
        class LeftFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (IsNull(a[0]) || IsNull(a[1])) return DBNull.Value;
                string s = Text(a[0]);
                return s.Substring(0, Math.Max(0, Math.Min(s.Length, Convert.ToInt32(a[1]))));
            }
        }

        [SqliteFunction(Name = "tsql_right", Arguments = 2, FuncType = FunctionType.Scalar)]
        class RightFn : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (IsNull(a[0]) || IsNull(a[1])) return DBNull.Value;
                string s = Text(a[0]);
                int n = Math.Max(0, Math.Min(s.Length, Convert.ToInt32(a[1])));
                return s.Substring(s.Length - n);
            }
        }

        [SqliteFunction(Name = "tsql_isdate", Arguments = 1, FuncType = FunctionType.Scalar)]
        class IsDateFn : SqliteFunction { public override object Invoke(object[] a) => !IsNull(a[0]) && !IsNumber(a[0]) && ToDate(a[0]) != null ? 1L : 0L; }

        [SqliteFunction(Name = "tsql_newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        class NewIdFn : SqliteFunction { public override object Invoke(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }

        [SqliteFunction(Name = "tsql_concat", Arguments = -1, FuncType = FunctionType.Scalar)]
        class ConcatFn : SqliteFunction { public override object Invoke(object[] a) => string.Concat(a.Where(x => !IsNull(x)).Select(Text)); }

        #endregion
    }
}
