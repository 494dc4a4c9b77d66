// Stand-in for Microsoft SQL Server: reads T-SQL into tokens and rewrites expressions and queries into the SQLite
// dialect ([names], dbo. prefixes, #temp tables, TOP, string +, CONVERT/CAST, date functions, OBJECT_ID, @variables).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace StandIn.SqlServer
{
    /// <summary>A T-SQL token. K: w word, q [quoted] name, s string, n number, x hex, v @variable, o operator.</summary>
    class Tok
    {
        public char K;
        public string T;
        public string U => K == 'w' ? T.ToUpperInvariant() : T;
        public override string ToString() => T;

        public static List<Tok> Lex(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok { K = 's', T = sb.ToString() });
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok { K = 'q', T = sb.ToString() });
                    continue;
                }
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int s = i += 2;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    list.Add(new Tok { K = 'x', T = sql.Substring(s, i - s) });
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    list.Add(new Tok { K = 'n', T = sql.Substring(s, i - s) });
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    int s = i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] == '@')) i++;
                    string w = sql.Substring(s, i - s);
                    list.Add(new Tok { K = c == '@' ? 'v' : 'w', T = w });
                    continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "||" || two == "!<" || two == "!>")
                { list.Add(new Tok { K = 'o', T = two }); i += 2; continue; }
                list.Add(new Tok { K = 'o', T = c.ToString() });
                i++;
            }
            return list;
        }
    }

    class Translator
    {
        static readonly HashSet<string> Keywords = new HashSet<string>(("SELECT FROM WHERE AND OR NOT AS ON JOIN INNER LEFT RIGHT FULL OUTER CROSS GROUP BY ORDER " +
            "HAVING UNION ALL DISTINCT INTO VALUES INSERT UPDATE DELETE SET NULL IS IN LIKE BETWEEN EXISTS CASE WHEN THEN ELSE END ASC DESC " +
            "TOP CREATE TABLE DROP ALTER ADD COLUMN INDEX UNIQUE PRIMARY KEY DEFAULT VIEW IF WITH OVER PARTITION ROWS RANGE EXCEPT INTERSECT " +
            "ESCAPE CONSTRAINT REFERENCES FOREIGN CHECK TEMP ANY SOME").Split(' '));
        static readonly HashSet<string> TypeNames = new HashSet<string>("INT BIGINT SMALLINT TINYINT BIT DECIMAL NUMERIC MONEY FLOAT REAL DATETIME DATE DATETIME2 SMALLDATETIME VARCHAR NVARCHAR CHAR NCHAR VARBINARY BINARY".Split(' '));
        static readonly HashSet<string> FunctionKeywords = new HashSet<string> { "LEFT", "RIGHT", "REPLACE", "IIF" };
        static readonly HashSet<string> Hints = new HashSet<string> { "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "NOWAIT", "READPAST", "XLOCK", "PAGLOCK", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD" };

        readonly Session s;
        public readonly HashSet<string> Vars = new HashSet<string>();
        public readonly Dictionary<string, string> Inline = new Dictionary<string, string>();   // parameters of an inlined scalar function
        public Translator(Session s) { this.s = s; }

        public string Sql(List<Tok> t, int from, int to)
        {
            int i = from;
            var pcs = Level(t, ref i, to, false);
            if (i < to) throw new TSqlException("Incorrect syntax near '" + t[i].T + "'.", 102);
            return string.Join(" ", pcs);
        }

        public static string Quote(string s) => "'" + s.Replace("'", "''") + "'";

        public static string Q(string name)
        {
            bool plain = name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_') && name.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
            return plain && !Keywords.Contains(name.ToUpperInvariant()) ? name : "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Name of an object as SQLite sees it: dbo. dropped, sys.x → sys_x, db.dbo.t → attached "db".t,
        /// a table of another schema s.t → one table "s.t".</summary>
        public string ObjectName(List<string> parts, bool table = true)
        {
            int n = parts.Count;
            string obj = parts[n - 1];
            if (n >= 3)
            {
                string db = parts[n - 3];
                if (db == "" || db.Equals(s.Database, StringComparison.OrdinalIgnoreCase) || db.Equals("tempdb", StringComparison.OrdinalIgnoreCase)) return Q(obj);
                return Q(s.Attach(db)) + "." + Q(obj);
            }
            if (n == 2)
            {
                string schema = parts[0].ToUpperInvariant();
                if (schema == "SYS") return "sys_" + obj.ToLowerInvariant();
                if (schema == "INFORMATION_SCHEMA") return "information_schema_" + obj.ToLowerInvariant();
                if (schema == "DBO" || schema == "") return Q(obj);
                if (table && s.Schemas.Contains(parts[0])) return Q(parts[0] + "." + obj);
                return Q(parts[0]) + "." + Q(obj);
            }
            return Q(obj);
        }

        /// <summary>Reads a dotted name (a.b.c, db..t, [x].[y]) starting at i; star is set for "t.*".</summary>
        public static List<string> DottedName(List<Tok> t, ref int i, int end, out bool star)
        {
            var parts = new List<string>();
            star = false;
            if (t[i].T == ".") parts.Add("");
            else parts.Add(t[i++].T);
            while (i < end && t[i].T == ".")
            {
                i++;
                if (i < end && t[i].T == ".") { parts.Add(""); continue; }
                if (i < end && t[i].T == "*") { star = true; i++; break; }
                if (i < end && (t[i].K == 'w' || t[i].K == 'q')) parts.Add(t[i++].T);
            }
            return parts;
        }

        List<string> Level(List<Tok> t, ref int i, int end, bool untilEnd)
        {
            var pcs = new List<string>();
            string limit = null;
            while (i < end)
            {
                var k = t[i];
                if (k.T == ")" && k.K == 'o') break;
                if (untilEnd && k.K == 'w' && k.U == "END") break;
                if (k.K == 'o' && k.T == "(")
                {
                    i++;
                    // Table hints such as NOLOCK are dropped together with the preceding WITH, so
                    // they change nothing, unlike SQL Server, which applies them to locking.
                    if (i < end && t[i].K == 'w' && Hints.Contains(t[i].U))
                    {
                        while (i < end && t[i].T != ")") i++;
                        i++;
                        if (pcs.Count > 0 && pcs[pcs.Count - 1] == "WITH") pcs.RemoveAt(pcs.Count - 1);
                        continue;
                    }
                    var inner = Level(t, ref i, end, false);
                    i++;
                    pcs.Add("(" + string.Join(" ", inner) + ")");
                    continue;
                }
                switch (k.K)
                {
                    case 's': pcs.Add(Quote(k.T)); i++; continue;
                    case 'n': pcs.Add(k.T); i++; continue;
                    case 'x': pcs.Add("X'" + (k.T.Length % 2 == 1 ? "0" : "") + k.T + "'"); i++; continue;
                    case 'v': pcs.Add(Variable(k.T)); i++; continue;
                    case 'o': pcs.Add(k.T == "!=" ? "<>" : k.T == "." ? "" : k.T); i++; continue;
                }
                string u = k.U;
                if (k.K == 'w')
                {
                    if (u == "CASE")
                    {
                        i++;
                        var inner = Level(t, ref i, end, true);
                        i++;
                        pcs.Add("CASE " + string.Join(" ", inner) + " END");
                        continue;
                    }
                    if (u == "TOP")
                    {
                        i++;
                        if (t[i].T == "(") { i++; limit = string.Join(" ", Level(t, ref i, end, false)); i++; }
                        else limit = t[i++].T;
                        // TOP n PERCENT clears the limit, so every row comes back, and WITH TIES
                        // is skipped, so tied rows past the limit are cut off; SQL Server honours
                        // both.
                        if (i < end && t[i].U == "PERCENT") { i++; limit = null; }
                        if (i + 1 < end && t[i].U == "WITH" && t[i + 1].U == "TIES") i += 2;
                        continue;
                    }
                    // The collation name is skipped and comparisons keep the default rules, unlike
                    // SQL Server, which uses the named collation.
                    if (u == "COLLATE") { i += 2; continue; }
                    if (u == "CURRENT_TIMESTAMP") { pcs.Add("getdate()"); i++; continue; }
                    bool call = i + 1 < end && t[i + 1].T == "(";
                    if (Keywords.Contains(u) && !(call && FunctionKeywords.Contains(u))) { pcs.Add(u); i++; continue; }
                }
                bool star;
                var parts = DottedName(t, ref i, end, out star);
                string prev = pcs.Count > 0 ? pcs[pcs.Count - 1] : "";
                if (!star && i < end && t[i].T == "(" && prev != "INTO" && prev != "TABLE" && prev != "REFERENCES")
                {
                    i++;
                    var args = new List<string>();
                    var cur = new List<string>();
                    foreach (var p in Level(t, ref i, end, false))
                    {
                        if (p == ",") { args.Add(string.Join(" ", cur)); cur.Clear(); }
                        else cur.Add(p);
                    }
                    if (cur.Count > 0) args.Add(string.Join(" ", cur));
                    i++;
                    string fn = Function(parts[parts.Count - 1], args);
                    if (i + 1 < end && t[i].K == 'w' && t[i].U == "OVER" && t[i + 1].T == "(")
                    {
                        i += 2;
                        fn += " OVER (" + string.Join(" ", Level(t, ref i, end, false)) + ")";
                        i++;
                    }
                    pcs.Add(fn);
                    continue;
                }
                pcs.Add(star && parts.Count == 1 ? Q(parts[0]) + ".*" : star ? ObjectName(parts) + ".*" : ObjectName(parts, prev == "FROM" || prev == "JOIN" || prev == "INTO" || prev == "UPDATE"));
            }
            pcs = RewritePlus(pcs);
            if (limit != null) pcs.Add("LIMIT " + limit);
            return pcs;
        }

        string Variable(string name)
        {
            string v = name.ToLowerInvariant();
            switch (v)
            {
                case "@@rowcount": Vars.Add("@__rowcount"); return "@__rowcount";
                case "@@trancount": Vars.Add("@__trancount"); return "@__trancount";
                // @@ERROR is always 0, @@SPID always 1 and @@FETCH_STATUS always -1, whereas SQL
                // Server gives the last error number, the session id and the real cursor fetch
                // state.
                case "@@error": return "0";
                case "@@identity": return "last_insert_rowid()";
                case "@@spid": return "1";
                case "@@fetch_status": return "-1";
                case "@@version": return "'Microsoft SQL Server (SQLite stand-in)'";
                case "@@servername": return "'127.0.0.1'";
            }
            if (Inline.ContainsKey(v)) return Inline[v];
            string table = s.TableVariable(v);
            if (table != null) return Q(table);
            Vars.Add(v);
            return v;
        }

        static string Unquote(string piece) => piece.Length >= 2 && piece[0] == '\'' ? piece.Substring(1, piece.Length - 2).Replace("''", "'") : piece;
        static string TypeText(string piece) => piece.Replace(" ", "").ToLowerInvariant();

        string Function(string name, List<string> a)
        {
            string u = name.ToUpperInvariant();
            string all = string.Join(", ", a);
            switch (u)
            {
                // GETUTCDATE becomes the same call as GETDATE, whereas SQL Server returns UTC time
                // for it.
                case "GETDATE": case "SYSDATETIME": case "GETUTCDATE": return "getdate()";
                case "ISNULL": return "ifnull(" + all + ")";
                case "LEN": return "tsql_len(" + all + ")";
                // SQLite's length counts characters for text, whereas SQL Server's DATALENGTH
                // counts bytes, two per nvarchar character.
                case "DATALENGTH": return "length(" + all + ")";
                case "SUBSTRING": return "substr(" + all + ")";
                case "CHARINDEX": return "tsql_charindex(" + all + ")";
                case "LEFT": return "tsql_left(" + all + ")";
                case "RIGHT": return "tsql_right(" + all + ")";
                case "CONVERT": case "TRY_CONVERT":
                    return "tsql_convert('" + TypeText(a[0]) + "', " + string.Join(", ", a.Skip(1)) + ")";
                case "CAST": case "TRY_CAST":
                    {
                        int at = a[0].LastIndexOf(" AS ", StringComparison.Ordinal);
                        return "tsql_convert('" + TypeText(a[0].Substring(at + 4)) + "', " + a[0].Substring(0, at) + ")";
                    }
                case "DATEADD": case "DATEDIFF": case "DATEPART":
                    return "tsql_" + u.ToLowerInvariant() + "('" + Unquote(a[0]).Trim('"').ToLowerInvariant() + "', " + string.Join(", ", a.Skip(1)) + ")";
                case "YEAR": case "MONTH": case "DAY":
                    return "tsql_datepart('" + u.ToLowerInvariant() + "', " + all + ")";
                case "OBJECT_ID":
                    {
                        string obj = Unquote(a[0]);
                        if (obj == a[0]) return "(SELECT id FROM sysobjects WHERE name = " + a[0] + ")";
                        var parts = obj.Split('.').Select(p => p.Trim('[', ']', '"')).ToList();
                        string last = parts.Count == 2 && s.Schemas.Contains(parts[0]) ? parts[0] + "." + parts[1] : parts[parts.Count - 1];
                        if (parts.Count >= 3 && parts[0] != "" && !parts[0].Equals("tempdb", StringComparison.OrdinalIgnoreCase) && !parts[0].Equals(s.Database, StringComparison.OrdinalIgnoreCase))
                            return "(SELECT 1 FROM " + Q(s.Attach(parts[0])) + ".sqlite_master WHERE name = " + Quote(last) + ")";
                        return "(SELECT id FROM sysobjects WHERE name = " + Quote(last) + (a.Count > 1 ? " AND xtype = " + a[1] : "") + ")";
                    }
                // IDENT_CURRENT ignores its table argument and gives the last identity inserted on
                // the connection, unlike SQL Server, which gives the latest identity of the named
                // table.
                case "SCOPE_IDENTITY": case "IDENT_CURRENT": return "last_insert_rowid()";
                case "NEWID": return "tsql_newid()";
                case "CONCAT": return "tsql_concat(" + all + ")";
                // Any database id passed to DB_NAME is ignored and the current database is named.
                case "DB_NAME": return Quote(s.Database);
                case "ERROR_MESSAGE": Vars.Add("@__error_message"); return "@__error_message";
                case "COUNT_BIG": return "count(" + all + ")";
                // STR keeps only its first argument, dropping the length and decimals that SQL
                // Server uses to pad and round the result.
                case "STR": return "tsql_convert('varchar', " + a[0] + ")";
                case "ISDATE": return "tsql_isdate(" + all + ")";
            }
            if (TypeNames.Contains(u)) return name + "(" + all + ")";
            string type = s.ObjectType(name);
            if (type == "TF" || type == "IF") return Q(s.MaterializeFunction(name, a));
            if (type == "FN") return s.InlineScalar(name, a);
            return name + "(" + all + ")";
        }

        static bool IsOperand(string p) => p.Length > 0 && !(Keywords.Contains(p) && p != "NULL") && !"+-*/%=<>,!&|^~;".Contains(p[0]);

        /// <summary>a + b becomes tsql_add(a, b), which adds numbers and joins strings as SQL Server does by type.</summary>
        static List<string> RewritePlus(List<string> p)
        {
            if (!p.Contains("+")) return p;
            var o = new List<string>();
            int i = 0, n = p.Count;
            while (i < n)
            {
                bool unary = (p[i] == "-" || p[i] == "+") && (o.Count == 0 || !IsOperand(o[o.Count - 1])) && i + 1 < n && IsOperand(p[i + 1]);
                if (!IsOperand(p[i]) && !unary) { o.Add(p[i++]); continue; }
                string acc = Term(p, ref i);
                while (i + 1 < n && (p[i] == "+" || p[i] == "-") && (IsOperand(p[i + 1]) || ((p[i + 1] == "-" || p[i + 1] == "+") && i + 2 < n && IsOperand(p[i + 2]))))
                {
                    string op = p[i++];
                    string next = Term(p, ref i);
                    acc = op == "+" ? "tsql_add(" + acc + ", " + next + ")" : acc + " - " + next;
                }
                o.Add(acc);
            }
            return o;
        }

        static string Term(List<string> p, ref int i)
        {
            string s = "";
            if (p[i] == "-" || p[i] == "+") s = p[i++] == "-" ? "-" : "";
            s += p[i++];
            while (i + 1 < p.Count && (p[i] == "*" || p[i] == "/" || p[i] == "%") && IsOperand(p[i + 1]))
            {
                s += " " + p[i] + " " + p[i + 1];
                i += 2;
            }
            return s;
        }
    }
}
