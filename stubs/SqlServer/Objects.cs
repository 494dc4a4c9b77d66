// Stand-in for Microsoft SQL Server: the statements that need more than a rewrite — tables with T-SQL types and
// IDENTITY, indexes, SELECT with assignments or INTO, stored procedures, views and table-valued functions (kept in
// the table __objects of each database), EXEC, and SqlBulkCopy's INSERT BULK.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace StandIn.SqlServer
{
    /// <summary>
    /// Session methods turn token lists into SQLite work. SelectList rewrites select lists, and
    /// CreateTable, ColumnDef and AlterTable translate DDL. DefineRoutine stores routine text,
    /// which ExecProc, MaterializeFunction and InlineScalar later re-lex and run through Header,
    /// Bind and Scoped. InsertBulk names the table that the next BulkInsert fills through
    /// InsertRows.
    /// </summary>
    class Arg { public string Name; public object Value; public string OutputVar; }

    partial class Session
    {
        string Name(List<Tok> t, ref int i, int end)
        {
            bool star;
            return new Translator(this).ObjectName(Translator.DottedName(t, ref i, end, out star));
        }

        static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].T == "(" && t[i].K == 'o') depth++;
                else if (t[i].T == ")" && t[i].K == 'o' && --depth == 0) return i;
            }
            return t.Count;
        }

        #region DML and SELECT

        void Dml(List<Tok> t, int p, int end, ushort cmd)
        {
            if (fmtOnly) return;
            var tr = new Translator(this);
            long n = Run(tr.Sql(t, p, end), tr.Vars);
            if (!noCount) Output.Done(cmd, n, procDepth > 0);
        }

        void Query(List<Tok> t, int p, int end)
        {
            var tr = new Translator(this);
            List<object[]> rows;
            var cols = Run(tr.Sql(t, p, end), tr.Vars, out rows);
            if (cols != null) Send(cols, rows);
        }

        /// <summary>Rewrites a select list: "@v = expr" (assignment) and "name = expr" (alias); takes out "INTO table".</summary>
        List<Tok> SelectList(List<Tok> t, int p, int end, List<string> assigned, List<Tok> into, List<string> hints = null)
        {
            int i = p + 1;
            if (U(t, i) == "ALL" || U(t, i) == "DISTINCT") i++;
            if (U(t, i) == "TOP")
            {
                i += t[i + 1].T == "(" ? Close(t, i + 1) - i + 1 : 2;
                if (U(t, i) == "PERCENT") i++;
                if (U(t, i) == "WITH" && U(t, i + 1) == "TIES") i += 2;
            }
            int start = i, depth = 0, cases = 0;
            for (; i < end; i++)
            {
                if (t[i].T == "(") depth++;
                else if (t[i].T == ")") depth--;
                else if (depth == 0 && t[i].K == 'w')
                {
                    string u = t[i].U;
                    if (u == "CASE") cases++;
                    else if (u == "END") cases--;
                    else if (cases == 0 && (u == "FROM" || u == "WHERE" || u == "GROUP" || u == "HAVING" || u == "ORDER" || u == "UNION" || u == "EXCEPT" || u == "INTERSECT" || u == "INTO" || u == "OPTION" || u == "FOR")) break;
                }
            }
            var o = t.GetRange(p, start - p);
            bool first = true;
            foreach (var item in SplitTop(t, start, i))
            {
                if (!first) o.Add(new Tok { K = 'o', T = "," });
                first = false;
                int s = item.Item1, e = item.Item2;
                if (e - s > 2 && t[s + 1].T == "=" && t[s].K == 'v') { assigned.Add(t[s].T.ToLowerInvariant()); o.AddRange(t.GetRange(s + 2, e - s - 2)); }
                else if (e - s > 2 && t[s + 1].T == "=" && (t[s].K == 'w' || t[s].K == 'q' || t[s].K == 's'))
                {
                    o.AddRange(t.GetRange(s + 2, e - s - 2));
                    o.Add(new Tok { K = 'w', T = "AS" });
                    o.Add(new Tok { K = 'q', T = t[s].T });
                }
                else o.AddRange(t.GetRange(s, e - s));
                if (e - s == 3 && t[s + 1].T == "." && (t[s + 2].K == 'w' || t[s + 2].K == 'q'))   // t.col AS col: ORDER BY col means this column
                    o.AddRange(new[] { new Tok { K = 'w', T = "AS" }, new Tok { K = 'q', T = t[s + 2].T } });
                hints?.Add(Hint(t, s, e));
            }
            if (hints != null && t.Skip(start).Take(i - start).Any(x => x.T == "*" && x.K == 'o')) hints.Clear();
            if (U(t, i) == "INTO")
            {
                int n = i + 1;
                bool star;
                Translator.DottedName(t, ref n, end, out star);
                into.AddRange(t.GetRange(i + 1, n - i - 1));
                i = n;
            }
            o.AddRange(t.GetRange(i, end - i));
            return o;
        }

        /// <summary>Type of a select item that SQLite leaves untyped: CAST/CONVERT to a type, or a variable.</summary>
        string Hint(List<Tok> t, int s, int e)
        {
            if (e - s >= 2 && U(t, e - 2) == "AS") e -= 2;
            if (e - s == 1 && t[s].K == 'v') { Var v; return vars.TryGetValue(t[s].T.ToLowerInvariant(), out v) ? v.Type : null; }
            string f = U(t, s);
            if ((f == "CAST" || f == "CONVERT" || f == "TRY_CAST" || f == "TRY_CONVERT") && t[s + 1].T == "(" && Close(t, s + 1) == e - 1)
            {
                int depth = 0, a = s + 2, b = e - 1;
                for (int i = s + 2; i < e - 1; i++)
                {
                    if (t[i].T == "(") depth++;
                    else if (t[i].T == ")") depth--;
                    else if (depth == 0 && f.EndsWith("CAST") && t[i].U == "AS") { a = i + 1; break; }
                    else if (depth == 0 && f.EndsWith("CONVERT") && t[i].T == ",") { b = i; break; }
                }
                return string.Concat(t.GetRange(a, b - a).Select(x => x.T.ToLowerInvariant()));
            }
            return null;
        }

        void Select(List<Tok> t, int p, int end)
        {
            var assigned = new List<string>();
            var into = new List<Tok>();
            var hints = new List<string>();
            var s = SelectList(t, p, end, assigned, into, hints);
            var tr = new Translator(this);
            string sql = tr.Sql(s, 0, s.Count);
            List<object[]> rows;
            var cols = Run(sql, tr.Vars, out rows, hints);
            if (assigned.Count > 0)
            {
                if (rows.Count > 0)
                    for (int i = 0; i < assigned.Count; i++)
                    {
                        Var v;
                        if (!vars.TryGetValue(assigned[i], out v)) throw new TSqlException("Must declare the scalar variable \"" + assigned[i] + "\".", 137);
                        v.Value = Functions.ConvertTo(v.Type, Functions.Native(rows[rows.Count - 1][i]), -1);
                    }
                rowCount = rows.Count;
            }
            else if (into.Count > 0)
            {
                int i = 0;
                string table = Name(into, ref i, into.Count);
                // The new table gets only column names and types. An IDENTITY property of a source
                // column is not carried over, as SQL Server does.
                CreateFromColumns(table, into[into.Count - 1].T.StartsWith("#"), cols);
                InsertRows(table, cols.Select(c => c.Name).ToList(), rows);
                if (!noCount) Output.Done(0xC1, rows.Count, procDepth > 0);
            }
            else Send(cols, rows);
        }

        void CreateFromColumns(string table, bool temp, List<Column> cols)
        {
            var defs = cols.Select((c, i) => Translator.Q(c.Name == "" ? "Column" + (i + 1) : c.Name) + (c.Untyped ? "" : " " + TypeName(c).Replace("(max)", "(2147483647)") + (c.Kind == SqlKind.NVarChar ? " COLLATE NOCASE" : "")));
            Run("CREATE " + (temp ? "TEMP " : "") + "TABLE " + table + " (" + string.Join(", ", defs) + ")", null);
            DateTriggers(table, temp);
        }

        /// <summary>Keeps datetime columns as 'yyyy-MM-dd HH:mm:ss.fff' (so that they compare and sort as dates) whatever
        /// text an INSERT or UPDATE puts in them.</summary>
        void DateTriggers(string table, bool temp)
        {
            var cols = new List<string>();
            var m = Regex.Match(table, @"^(""[^""]+""|\w+)\.(.+)$");
            string schema = temp ? "temp." : m.Success ? m.Groups[1].Value + "." : "";
            if (m.Success) table = m.Groups[2].Value;
            using (var cmd = new SqliteCommand("PRAGMA " + schema + "table_info(" + table + ")", db))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    string type = Convert.ToString(r["type"]).ToLowerInvariant();
                    if (type.StartsWith("date") || type == "smalldatetime") cols.Add(Translator.Q(Convert.ToString(r["name"])));
                }
            foreach (string ev in new[] { "INSERT", "UPDATE" })
            {
                string trigger = Translator.Q("__date_" + ev.ToLowerInvariant() + "_" + table.Trim('"'));
                Exec("DROP TRIGGER IF EXISTS " + schema + trigger);
                if (cols.Count == 0) continue;
                Exec("CREATE " + (temp ? "TEMP TRIGGER " : "TRIGGER " + schema) + trigger + " AFTER " + ev + " ON " + table + " WHEN " +
                    string.Join(" OR ", cols.Select(c => "NEW." + c + " NOT GLOB '[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9] [0-9][0-9]:[0-9][0-9]:[0-9][0-9].[0-9][0-9][0-9]'")) +
                    " BEGIN UPDATE " + table + " SET " + string.Join(", ", cols.Select(c => c + " = tsql_date(" + c + ")")) + " WHERE rowid = NEW.rowid; END");
            }
        }

        void InsertRows(string table, List<string> names, List<object[]> rows)
        {
            bool own = tranCount == 0;
            if (own) Exec("BEGIN");
            try
            {
                using (var cmd = new SqliteCommand("INSERT INTO " + table + " (" + string.Join(", ", names.Select((n, i) => Translator.Q(n == "" ? "Column" + (i + 1) : n))) +
                    ") VALUES (" + string.Join(", ", names.Select((n, i) => "@p" + i)) + ")", db))
                {
                    for (int i = 0; i < names.Count; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i));
                    foreach (var row in rows)
                    {
                        for (int i = 0; i < names.Count; i++) cmd.Parameters[i].Value = Functions.Native(row[i]);
                        cmd.ExecuteNonQuery();
                    }
                }
                if (own) Exec("COMMIT");
            }
            catch (SqliteException e)
            {
                if (own) Exec("ROLLBACK");
                throw new TSqlException(SqlServerMessage(e.Message));
            }
        }

        #endregion

        #region Tables and indexes

        static bool IsStringType(string type) => Regex.IsMatch(type, @"^(n?(var)?char|n?text|sysname|xml|uniqueidentifier)", RegexOptions.IgnoreCase);

        /// <summary>A T-SQL type at i ("nvarchar(max)", "decimal(18, 2)", "[int]") as the declared type SQLite keeps.</summary>
        static string ParseType(List<Tok> t, ref int i, int end)
        {
            string type = t[i++].T.ToLowerInvariant();
            if (type == "numeric") type = "decimal";
            if (i < end && t[i].T == "(")
            {
                int c = Close(t, i);
                type += "(" + string.Concat(t.GetRange(i + 1, c - i - 1).Select(x => x.U == "MAX" ? "2147483647" : x.T)) + ")";
                i = c + 1;
            }
            if (type == "text" || type == "ntext" || type == "xml") type = "nvarchar(2147483647)";
            if (type == "image") type = "varbinary(2147483647)";
            return type;
        }

        /// <summary>One column definition in SQLite form; IDENTITY becomes INTEGER PRIMARY KEY AUTOINCREMENT.</summary>
        string ColumnDef(List<Tok> t, int s, int e, bool tableHasIdentity, bool alter)
        {
            string name = t[s].T;
            int i = s + 1;
            string type = ParseType(t, ref i, e);
            bool identity = false, notNull = false, pk = false, unique = false;
            string deflt = "";
            while (i < e)
            {
                string u = U(t, i);
                // The seed and increment are skipped, so IDENTITY(100, 5) still numbers rows 1, 2,
                // 3 by SQLite's AUTOINCREMENT. The column also becomes INTEGER whatever type it
                // declared.
                if (u == "IDENTITY") { identity = true; i++; if (i < e && t[i].T == "(") i = Close(t, i) + 1; continue; }
                if (u == "NOT" && U(t, i + 1) == "NULL") { notNull = true; i += 2; continue; }
                if (u == "PRIMARY") { pk = true; i += 2; continue; }
                if (u == "UNIQUE") { unique = true; i++; continue; }
                if (u == "CONSTRAINT" || u == "COLLATE") { i += 2; continue; }
                // CHECK and REFERENCES clauses are dropped, so neither is enforced here, unlike in
                // SQL Server.
                if (u == "CHECK" || u == "REFERENCES")
                {
                    i++;
                    while (i < e && t[i].T != "(") i++;
                    i = Close(t, i) + 1;
                    while (i < e && (U(t, i) == "ON" || U(t, i) == "DELETE" || U(t, i) == "UPDATE" || U(t, i) == "CASCADE" || U(t, i) == "NO" || U(t, i) == "ACTION" || U(t, i) == "SET" || U(t, i) == "NULL")) i++;
                    continue;
                }
                if (u == "DEFAULT")
                {
                    int d = ++i;
                    if (t[i].T == "(") i = Close(t, i) + 1;
                    else if (t[i].T == "-") i += 2;
                    else if (i + 1 < e && t[i + 1].T == "(") i = Close(t, i + 1) + 1;
                    else i++;
                    string sql = new Translator(this).Sql(t, d, i);
                    if (!alter || !sql.Contains("(")) deflt = " DEFAULT (" + sql + ")";
                    continue;
                }
                i++;
            }
            if (identity && !alter) return Translator.Q(name) + " INTEGER PRIMARY KEY AUTOINCREMENT";
            // A column added with NOT NULL but no default becomes nullable here. SQL Server keeps
            // NOT NULL and refuses such a column only on a table that already has rows.
            if (alter && deflt == "") notNull = false;
            // NOCASE folds only ASCII letters, so comparisons of other letters stay
            // case-sensitive, unlike SQL Server's case-insensitive collations.
            return Translator.Q(name) + " " + type + (IsStringType(type) ? " COLLATE NOCASE" : "") + (notNull ? " NOT NULL" : "") + deflt +
                (pk && !alter ? (tableHasIdentity ? " UNIQUE" : " PRIMARY KEY") : "") + (unique && !alter ? " UNIQUE" : "");
        }

        static string ColumnList(List<Tok> t, int open)
        {
            int c = Close(t, open);
            return string.Join(", ", SplitTop(t, open + 1, c).Select(x => Translator.Q(t[x.Item1].T) + (U(t, x.Item2 - 1) == "DESC" ? " DESC" : "")));
        }

        /// <summary>CREATE TABLE name (...) at p (the name); tableName set for table variables and function results.</summary>
        void CreateTable(List<Tok> t, int p, int end, string tableName)
        {
            int i = p;
            string name;
            bool temp;
            if (tableName != null) { name = Translator.Q(tableName); temp = true; i = p + 1; }
            else
            {
                bool star;
                var parts = Translator.DottedName(t, ref i, end, out star);
                temp = parts[parts.Count - 1].StartsWith("#");
                name = new Translator(this).ObjectName(parts);
            }
            int close = Close(t, i);
            var items = SplitTop(t, i + 1, close);
            bool hasIdentity = t.Skip(i).Take(close - i).Any(x => x.K == 'w' && x.U == "IDENTITY");
            string identityName = null;
            var defs = new List<string>();
            foreach (var item in items)
            {
                int s = item.Item1;
                if (U(t, s) == "CONSTRAINT") s += 2;
                string u = U(t, s);
                if (u == "PRIMARY" || u == "UNIQUE")
                {
                    int open = s;
                    while (t[open].T != "(") open++;
                    string cols = ColumnList(t, open);
                    if (u == "UNIQUE" || !hasIdentity) defs.Add((u == "UNIQUE" ? "UNIQUE (" : "PRIMARY KEY (") + cols + ")");
                    else if (cols != identityName) defs.Add("UNIQUE (" + cols + ")");
                    continue;
                }
                // FOREIGN KEY, CHECK and inline INDEX items are skipped, where SQL Server would
                // create or enforce them.
                if (u == "FOREIGN" || u == "CHECK" || u == "INDEX") continue;
                string def = ColumnDef(t, s, item.Item2, hasIdentity, false);
                if (def.EndsWith("AUTOINCREMENT")) identityName = Translator.Q(t[s].T);
                defs.Add(def);
            }
            Run("CREATE " + (temp ? "TEMP " : "") + "TABLE " + name + " (" + string.Join(", ", defs) + ")", null);
            DateTriggers(name, temp);
        }

        void AlterTable(List<Tok> t, int p, int end)
        {
            int i = p;
            string name = Name(t, ref i, end);
            string action = U(t, i);
            if (action == "ADD")
            {
                foreach (var item in SplitTop(t, i + 1, end))
                {
                    int s = item.Item1;
                    string u = U(t, s);
                    // Constraints and defaults given to ALTER TABLE ADD are skipped and have no
                    // effect here.
                    if (u == "CONSTRAINT" || u == "PRIMARY" || u == "UNIQUE" || u == "FOREIGN" || u == "CHECK" || u == "DEFAULT") continue;
                    if (u == "COLUMN") s++;
                    Run("ALTER TABLE " + name + " ADD COLUMN " + ColumnDef(t, s, item.Item2, false, true), null);
                }
                DateTriggers(name, name.StartsWith("\"#"));
            }
            else if (action == "DROP" && U(t, i + 1) == "COLUMN")
            {
                foreach (var item in SplitTop(t, i + 2, end))
                    Run("ALTER TABLE " + name + " DROP COLUMN " + Translator.Q(t[item.Item1].T), null);
            }
            // ALTER COLUMN (SQLite keeps any value in any column) and constraints: nothing to do.
        }

        void CreateIndex(List<Tok> t, int p, int end)
        {
            int i = p + 1;
            bool unique = false;
            while (U(t, i) == "UNIQUE" || U(t, i) == "CLUSTERED" || U(t, i) == "NONCLUSTERED") { unique |= U(t, i) == "UNIQUE"; i++; }
            if (U(t, i) != "INDEX") throw new TSqlException("Incorrect syntax near '" + t[i].T + "'.", 102);
            string index = t[i + 1].T;
            i += 3;
            bool temp = t[i].T.StartsWith("#");
            string table = Name(t, ref i, end);
            // IF NOT EXISTS turns a repeated index name into a no-op where SQL Server fails.
            // CLUSTERED has no effect, and SQLite keeps index names per database, while SQL Server
            // keeps them per table.
            Run("CREATE " + (unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + (temp ? "temp." : "") + Translator.Q(index) + " ON " + table + " (" + ColumnList(t, i) + ")", null);
        }

        void Drop(List<Tok> t, int p, int end)
        {
            string what = U(t, p + 1);
            int i = p + 2;
            bool ifExists = U(t, i) == "IF" && U(t, i + 1) == "EXISTS";
            if (ifExists) i += 2;
            foreach (var item in SplitTop(t, i, end))
            {
                int s = item.Item1;
                bool star;
                var parts = Translator.DottedName(t, ref s, item.Item2, out star);
                string name = new Translator(this).ObjectName(parts);
                switch (what)
                {
                    case "TABLE": case "VIEW":
                        Run("DROP " + what + (ifExists ? " IF EXISTS " : " ") + name, null);
                        break;
                    case "INDEX":
                        // Only the index name is used and IF EXISTS always applies, so dropping a
                        // missing index gives no error here, where SQL Server raises one.
                        Run("DROP INDEX IF EXISTS " + Translator.Q(U(t, s) == "ON" ? parts[parts.Count - 1] : parts[parts.Count - 1]), null);
                        break;
                    default:
                        string obj = parts[parts.Count - 1];
                        if (ObjectType(obj) == null)
                        {
                            if (ifExists) break;
                            throw new TSqlException("Cannot drop the " + what.ToLowerInvariant() + " '" + obj + "', because it does not exist or you do not have permission.", 3701);
                        }
                        Run("DELETE FROM __objects WHERE name = " + Translator.Quote(obj), null);
                        break;
                }
            }
        }

        #endregion

        #region Procedures, views, functions

        static string Serialize(List<Tok> t, int from) =>
            string.Join(" ", t.Skip(from).Select(x => x.K == 's' ? "N" + Translator.Quote(x.T) : x.K == 'q' ? "[" + x.T.Replace("]", "]]") + "]" : x.K == 'x' ? "0x" + x.T : x.T));

        public string ObjectType(string name) => Scalar("SELECT type FROM __objects WHERE name = " + Translator.Quote(name)) as string;

        string Definition(string name) => Scalar("SELECT definition FROM __objects WHERE name = " + Translator.Quote(name)) as string;

        /// <summary>CREATE/ALTER PROCEDURE, FUNCTION, VIEW: the text is kept in __objects (views also become SQLite views).</summary>
        void DefineRoutine(List<Tok> t, int p, int o)
        {
            string what = U(t, o);
            int i = o + 1;
            bool star;
            var parts = Translator.DottedName(t, ref i, t.Count, out star);
            string name = parts[parts.Count - 1];
            bool create = U(t, p) == "CREATE" && o == p + 1, alter = U(t, p) == "ALTER";
            // Routines are found by their last name part only, so two schemas cannot hold routines
            // of the same name, which SQL Server allows.
            bool exists = what == "VIEW" ? Scalar("SELECT count(*) FROM sqlite_master WHERE type = 'view' AND name = " + Translator.Quote(name)) is long n && n > 0 : ObjectType(name) != null;
            if (create && exists) throw new TSqlException("There is already an object named '" + name + "' in the database.", 2714);
            if (alter && !exists) throw new TSqlException("Cannot find the object '" + name + "' because it does not exist or you do not have permissions.", 15151);
            if (what == "VIEW")
            {
                while (U(t, i) != "AS") i++;
                var assigned = new List<string>();
                var s = SelectList(t, i + 1, t.Count, assigned, new List<Tok>());
                string sql = new Translator(this).Sql(s, 0, s.Count);
                Run("DROP VIEW IF EXISTS " + Translator.Q(name), null);
                Run("CREATE VIEW " + Translator.Q(name) + " AS " + sql, null);
                return;
            }
            string type = "P";
            if (what == "FUNCTION")
            {
                int r = i;
                while (U(t, r) != "RETURNS") r++;
                type = U(t, r + 1) == "TABLE" ? "IF" : t[r + 1].K == 'v' ? "TF" : "FN";
            }
            else if (what == "TRIGGER") type = "TR";
            Run("INSERT OR REPLACE INTO __objects (name, type, definition) VALUES (" + Translator.Quote(name) + ", '" + type + "', " + Translator.Quote(Serialize(t, o)) + ")", null);
        }

        /// <summary>Runs code in a nested scope: its variables are its own and the #temp tables it creates go at its end.</summary>
        object Scoped(Dictionary<string, Var> scope, Func<object> run)
        {
            var before = TempTables();
            var saved = vars;
            vars = scope;
            procDepth++;
            try { return run(); }
            finally
            {
                vars = saved;
                procDepth--;
                foreach (string table in TempTables().Except(before)) Exec("DROP TABLE temp." + Translator.Q(table));
            }
        }

        List<string> TempTables()
        {
            var list = new List<string>();
            using (var cmd = new SqliteCommand("SELECT name FROM temp.sqlite_master WHERE type = 'table' AND name NOT LIKE '#fn%'", db))
            using (var r = cmd.ExecuteReader()) while (r.Read()) list.Add(r.GetString(0));
            return list;
        }

        /// <summary>Header of a procedure or function: its parameters and where its body starts (after AS).</summary>
        static List<Param> Header(List<Tok> t, out int bodyStart, out int returns)
        {
            int i = 1;
            bool star;
            Translator.DottedName(t, ref i, t.Count, out star);
            int s = i, depth = 0;
            returns = -1;
            for (; i < t.Count; i++)
            {
                if (t[i].T == "(") depth++;
                else if (t[i].T == ")") depth--;
                else if (depth == 0 && t[i].K == 'w' && (t[i].U == "RETURNS" && returns < 0)) returns = i;
                else if (depth == 0 && t[i].K == 'w' && (t[i].U == "AS" || t[i].U == "WITH") && t[i - 1].K != 'v' && (returns < 0 || i > returns + 1)) break;
            }
            var pars = ParseParams(t, s, returns >= 0 ? returns : i);
            while (U(t, i) != "AS") i++;
            bodyStart = i + 1;
            return pars;
        }

        Dictionary<string, Var> Bind(List<Param> pars, List<Arg> args)
        {
            var scope = new Dictionary<string, Var>();
            var positional = args.Where(a => string.IsNullOrEmpty(a.Name)).ToList();
            for (int k = 0; k < pars.Count; k++)
            {
                var par = pars[k];
                // Arguments past the last parameter are ignored, and a missing one without a
                // default becomes NULL. SQL Server raises errors in both cases.
                var arg = args.FirstOrDefault(a => a.Name != null && a.Name.Equals(par.Name, StringComparison.OrdinalIgnoreCase)) ?? (k < positional.Count ? positional[k] : null);
                if (arg != null && string.IsNullOrEmpty(arg.Name)) arg.Name = par.Name;
                object value = arg != null ? arg.Value : par.Default != null ? Eval(par.Default, 0, par.Default.Count) : DBNull.Value;
                if (arg != null && arg.Value is string dv && dv == "\u0001DEFAULT") value = par.Default != null ? Eval(par.Default, 0, par.Default.Count) : DBNull.Value;
                scope[par.Name] = new Var { Type = par.Type, Value = Functions.ConvertTo(par.Type, value, -1) };
            }
            return scope;
        }

        Dictionary<string, Var> ExecProc(string name, List<Arg> args)
        {
            string def = Definition(name);
            if (def == null || ObjectType(name) != "P") throw new TSqlException("Could not find stored procedure '" + name + "'.", 2812);
            var t = Tok.Lex(def);
            int body, returns;
            var scope = Bind(Header(t, out body, out returns), args);
            object ret = Scoped(scope, () => RunAll(t, body));
            scope["@__return"] = new Var { Value = ret };
            return scope;
        }

        void ExecStatement(List<Tok> t, int p, int end)
        {
            if (t[p].T == "(" || (t[p].K == 'v' && p + 1 >= end))
            {
                string sql = Convert.ToString(t[p].T == "(" ? Eval(t, p + 1, Close(t, p)) : Eval(t, p, p + 1));
                Scoped(new Dictionary<string, Var>(), () => { ExecuteBatch(sql); return null; });
                return;
            }
            string retVar = null;
            if (t[p].K == 'v' && t[p + 1].T == "=") { retVar = t[p].T.ToLowerInvariant(); p += 2; }
            int i = p;
            bool star;
            var parts = Translator.DottedName(t, ref i, end, out star);
            string name = parts[parts.Count - 1];
            var args = new List<Arg>();
            foreach (var item in SplitTop(t, i, end))
            {
                int s = item.Item1, e = item.Item2;
                var a = new Arg();
                if (e - s > 2 && t[s].K == 'v' && t[s + 1].T == "=") { a.Name = t[s].T.ToLowerInvariant(); s += 2; }
                if (U(t, e - 1) == "OUTPUT" || U(t, e - 1) == "OUT") { e--; a.OutputVar = t[s].T.ToLowerInvariant(); }
                a.Value = U(t, s) == "DEFAULT" && e == s + 1 ? "\u0001DEFAULT" : Eval(t, s, e);
                args.Add(a);
            }
            Dictionary<string, Var> scope;
            string lower = name.ToLowerInvariant();
            if (lower == "sp_tablecollations_100") { TableCollations(Convert.ToString(args[0].Value)); return; }
            if (lower == "sp_executesql")
            {
                scope = new Dictionary<string, Var>();
                var types = args.Count > 1 ? ParseParams(Tok.Lex(Convert.ToString(args[1].Value)), 0, int.MaxValue) : new List<Param>();
                foreach (var par in types)
                {
                    var a = args.Skip(2).FirstOrDefault(x => par.Name.Equals(x.Name, StringComparison.OrdinalIgnoreCase)) ?? (args.Count > 2 + types.IndexOf(par) && args[2 + types.IndexOf(par)].Name == null ? args[2 + types.IndexOf(par)] : null);
                    scope[par.Name] = new Var { Type = par.Type, Value = Functions.ConvertTo(par.Type, a?.Value ?? DBNull.Value, -1) };
                    if (a != null && a.OutputVar != null) a.Name = par.Name;
                }
                string sql = Convert.ToString(args[0].Value);
                Scoped(scope, () => { ExecuteBatch(sql); return null; });
            }
            else scope = ExecProc(name, args);
            foreach (var a in args.Where(x => x.OutputVar != null && x.Name != null))
            {
                Var target, source;
                if (vars.TryGetValue(a.OutputVar, out target) && scope.TryGetValue(a.Name, out source)) target.Value = Functions.ConvertTo(target.Type, source.Value, -1);
            }
            Var ret;
            if (retVar != null && vars.ContainsKey(retVar) && scope.TryGetValue("@__return", out ret)) vars[retVar].Value = ret.Value;
        }

        /// <summary>Second step of SqlBulkCopy's metadata query: one row per column of the table.</summary>
        void TableCollations(string table)
        {
            string name = table.Split('.').Last().Trim('[', ']');
            var cols = new List<Column>
            {
                new Column { Name = "colid", Kind = SqlKind.Int }, new Column { Name = "name", Kind = SqlKind.NVarChar, Length = 128 },
                new Column { Name = "tds_collation_100", Kind = SqlKind.VarBinary, Length = 5 }, new Column { Name = "collation_100", Kind = SqlKind.NVarChar, Length = 128 }
            };
            var rows = new List<object[]>();
            using (var cmd = new SqliteCommand("PRAGMA table_info(" + Translator.Q(name) + ")", db))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) rows.Add(new object[] { Convert.ToInt32(r["cid"]) + 1, r["name"], DBNull.Value, DBNull.Value });
            // The collation columns are always NULL here, whereas SQL Server reports the collation
            // of each character column.
            Output.Table(cols, rows);
            Output.Done(0xC1, rows.Count, procDepth > 0);
        }

        /// <summary>A table-valued function called in FROM: runs it and returns the temp table that holds its rows.</summary>
        public string MaterializeFunction(string name, List<string> argSql)
        {
            var t = Tok.Lex(Definition(name));
            int body, returns;
            var pars = Header(t, out body, out returns);
            var args = new List<Arg>();
            if (argSql.Count > 0)
            {
                var used = argSql.SelectMany(a => Regex.Matches(a, @"@[\w#$@]+").Cast<Match>().Select(m => m.Value.ToLowerInvariant())).ToArray();
                List<object[]> rows;
                Run("SELECT " + string.Join(", ", argSql), used, out rows);
                args = rows[0].Select(v => new Arg { Value = Functions.Native(v) }).ToList();
            }
            var scope = Bind(pars, args);
            string table = "#fn" + (++seq);
            Scoped(scope, () =>
            {
                if (t[returns + 1].K == 'v')
                {
                    CreateTable(t, returns + 2, body, table);
                    vars[t[returns + 1].T.ToLowerInvariant()] = new Var { Type = "table", Table = table };
                    RunAll(t, body);
                }
                else
                {
                    int s = body, e = t.Count;
                    if (U(t, s) == "RETURN") s++;
                    if (t[s].T == "(") { e = Close(t, s); s++; }
                    var assigned = new List<string>();
                    var sel = SelectList(t, s, e, assigned, new List<Tok>());
                    var tr = new Translator(this);
                    List<object[]> rows;
                    var cols = Run(tr.Sql(sel, 0, sel.Count), tr.Vars, out rows);
                    CreateFromColumns(Translator.Q(table), true, cols);
                    InsertRows(Translator.Q(table), cols.Select(c => c.Name).ToList(), rows);
                }
                return null;
            });
            return table;
        }

        /// <summary>A scalar function whose body is one RETURN: its expression, with the arguments put in place of the parameters.</summary>
        public string InlineScalar(string name, List<string> args)
        {
            var t = Tok.Lex(Definition(name));
            int body, returns;
            var pars = Header(t, out body, out returns);
            int i = body, end = t.Count;
            if (U(t, i) == "BEGIN") { i++; while (!IsWord(t, end - 1, "END")) end--; end--; }
            if (U(t, i) != "RETURN") throw new TSqlException("The SQL Server stand-in only runs scalar functions made of one RETURN: '" + name + "'.");
            var tr = new Translator(this);
            // Arguments are pasted in as SQL text, so one used twice in the RETURN expression is
            // evaluated twice. SQL Server evaluates each argument once.
            for (int k = 0; k < pars.Count; k++) tr.Inline[pars[k].Name] = "(" + (k < args.Count ? args[k] : "NULL") + ")";
            string type = string.Concat(t.GetRange(returns + 1, body - returns - 2).Select(x => x.T.ToLowerInvariant()));
            return "tsql_convert('" + type + "', " + tr.Sql(t, i + 1, end) + ")";
        }

        #endregion

        #region Bulk load

        void InsertBulk(List<Tok> t, int p, int end)
        {
            bulkTable = Name(t, ref p, end);
            bulkKeepIdentity = t.Skip(p).Take(end - p).Any(x => x.U == "KEEP_IDENTITY");
        }

        public void BulkInsert(List<Column> cols, List<object[]> rows)
        {
            if (bulkTable == null) throw new TSqlException("Bulk load without INSERT BULK.");
            string sql = Scalar("SELECT sql FROM sqlite_master WHERE name = " + Translator.Quote(bulkTable.Trim('"')) +
                " UNION ALL SELECT sql FROM sqlite_temp_master WHERE name = " + Translator.Quote(bulkTable.Trim('"'))) as string ?? "";
            var identity = Regex.Match(sql, @"([""\w#$]+) INTEGER PRIMARY KEY AUTOINCREMENT");
            string identityName = identity.Success ? identity.Groups[1].Value.Trim('"') : null;
            var keep = Enumerable.Range(0, cols.Count).Where(i => bulkKeepIdentity || !cols[i].Name.Equals(identityName, StringComparison.OrdinalIgnoreCase)).ToList();
            InsertRows(bulkTable, keep.Select(i => cols[i].Name).ToList(), rows.Select(r => keep.Select(i => r[i]).ToArray()).ToList());
            bulkTable = null;
        }

        #endregion
    }
}
