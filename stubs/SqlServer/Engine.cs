// Stand-in for Microsoft SQL Server: one session per TDS connection. Runs T-SQL batches statement by statement
// (DECLARE/SET/IF/WHILE/BEGIN..END/TRY..CATCH, transactions, EXEC of stored procedures, table-valued functions,
// SELECT INTO, #temp tables, bulk loads) on one SQLite file per database, keeping the declared SQL Server column
// types so that results come back typed as SQL Server sends them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace StandIn.SqlServer
{
    class Var
    {
        public string Type;      // declared T-SQL type
        public object Value;     // SQLite value: long, double, string, byte[] or DBNull
        public string Table;     // table variables: name of the temp table behind them
    }

    class ReturnSignal : Exception { public object Value; public ReturnSignal(object v) { Value = v; } }
    class BreakSignal : Exception { }
    class ContinueSignal : Exception { }

    partial class Session
    {
        static readonly HashSet<string> StartWords = new HashSet<string>(("SELECT INSERT UPDATE DELETE SET DECLARE IF WHILE BEGIN COMMIT ROLLBACK " +
            "EXEC EXECUTE CREATE ALTER DROP TRUNCATE RETURN PRINT RAISERROR THROW USE BREAK CONTINUE MERGE GOTO").Split(' '));

        readonly string dataDir;
        public readonly IOutput Output;
        SqliteConnection db;
        public string Database;
        string loginDatabase;
        readonly Dictionary<string, string> attached = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly HashSet<string> Schemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase);   // besides dbo; kept in __objects (type SCH)
        Dictionary<string, Var> vars = new Dictionary<string, Var>();
        int tranCount, procDepth, seq;
        bool fmtOnly, noCount;
        long rowCount;
        string errorMessage = "";
        string bulkTable;
        bool bulkKeepIdentity;
        public string FailedSql;

        static Session() { Functions.Register(); }

        public Session(string dataDir, IOutput output) { this.dataDir = dataDir; Output = output; }

        #region Databases

        public void Use(string name)
        {
            if (loginDatabase == null) loginDatabase = name;
            db?.Close();
            attached.Clear();
            tranCount = 0;
            Database = name;
            // Journal Mode given here: Open would otherwise set DELETE, which waits for other sessions' write transactions.
            db = new SqliteConnection("Data Source=" + Path.Combine(dataDir, name.ToLowerInvariant() + ".db") + ";Journal Mode=WAL");
            db.Open();
            Exec("PRAGMA busy_timeout = 20000");
            Exec("CREATE TABLE IF NOT EXISTS __objects (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT, definition TEXT)");
            Exec(@"CREATE TEMP VIEW sysobjects AS
                SELECT m.rowid AS id, m.name AS name, CASE m.type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, CASE m.type WHEN 'table' THEN 'U' ELSE 'V' END AS type,
                    1 AS uid, 1 AS schema_id, m.rowid AS object_id, CASE m.type WHEN 'table' THEN 'USER_TABLE' ELSE 'VIEW' END AS type_desc, 0 AS parent_obj
                FROM main.sqlite_master m WHERE m.type IN ('table', 'view') AND m.name NOT LIKE 'sqlite!_%' ESCAPE '!' AND m.name <> '__objects'
                UNION ALL SELECT 100000 + o.rowid, o.name, o.type, o.type, 1, 1, 100000 + o.rowid,
                    CASE o.type WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'TF' THEN 'SQL_TABLE_VALUED_FUNCTION' WHEN 'IF' THEN 'SQL_INLINE_TABLE_VALUED_FUNCTION' ELSE 'SQL_SCALAR_FUNCTION' END, 0
                FROM main.__objects o WHERE o.type <> 'SCH'
                UNION ALL SELECT -t.rowid, t.name, 'U', 'U', 1, 1, -t.rowid, 'USER_TABLE', 0 FROM temp.sqlite_master t WHERE t.type = 'table'");
            // A table of another schema is the table "schema.name".
            Exec(@"CREATE TEMP VIEW sys_objects AS SELECT id, substr(name, instr(name, '.') + 1) AS name, xtype, type, uid,
                ifnull((SELECT 100000 + s.rowid FROM main.__objects s WHERE s.type = 'SCH' AND s.name = substr(o.name, 1, instr(o.name, '.') - 1)), 1) AS schema_id,
                object_id, type_desc, parent_obj, 0 AS is_ms_shipped, parent_obj AS parent_object_id FROM sysobjects o");
            Exec("CREATE TEMP VIEW sys_tables AS SELECT * FROM sysobjects WHERE xtype = 'U'");
            Exec("CREATE TEMP VIEW sys_schemas AS SELECT 1 AS schema_id, 'dbo' AS name UNION ALL SELECT 100000 + rowid, name FROM main.__objects WHERE type = 'SCH'");
            Schemas.Clear();
            using (var cmd = new SqliteCommand("SELECT name FROM __objects WHERE type = 'SCH'", db))
            using (var r = cmd.ExecuteReader()) while (r.Read()) Schemas.Add(r.GetString(0));
            Exec("CREATE TEMP VIEW sys_indexes AS SELECT m.name AS name, (SELECT id FROM sysobjects WHERE name = m.tbl_name) AS object_id FROM main.sqlite_master m WHERE m.type = 'index'");
            // TABLE_SCHEMA is always dbo in these views, even for a table of another schema, where
            // SQL Server shows the table's own schema.
            Exec(@"CREATE TEMP VIEW information_schema_tables AS SELECT " + Translator.Quote(name) + @" AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME,
                CASE xtype WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM sysobjects WHERE xtype IN ('U', 'V') AND id > 0");
            Exec(@"CREATE TEMP VIEW information_schema_columns AS SELECT 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION,
                lower(substr(p.type, 1, instr(p.type || '(', '(') - 1)) AS DATA_TYPE, CASE p.""notnull"" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE
                FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table'");
        }

        /// <summary>Pooled connections ask for a reset: back to the login database, no temp tables, no open transaction.</summary>
        public void Reset()
        {
            vars.Clear();
            fmtOnly = noCount = false;
            Use(loginDatabase);
        }

        public void Close() { try { db?.Close(); } catch { } }

        public string Attach(string name)
        {
            if (!attached.ContainsKey(name))
            {
                Exec("ATTACH DATABASE " + Translator.Quote(Path.Combine(dataDir, name.ToLowerInvariant() + ".db")) + " AS " + Translator.Q(name));
                attached[name] = name;
            }
            return name;
        }

        void Exec(string sql)
        {
            using (var cmd = new SqliteCommand(sql, db)) cmd.ExecuteNonQuery();
        }

        #endregion

        #region Batches and statements

        public void ExecuteBatch(string sql)
        {
            // GO is split off here when it stands on a line of its own, while SQL Server itself
            // does not know GO and reports a syntax error for it, as only client tools split
            // batches on it.
            foreach (string part in Regex.Split(sql, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                RunAll(Tok.Lex(part), 0);
        }

        object RunAll(List<Tok> t, int p)
        {
            try
            {
                while (p < t.Count)
                {
                    int next = Statement(t, p, true);
                    if (next == p) throw new TSqlException("Incorrect syntax near '" + t[p].T + "'.", 156);
                    p = next;
                }
            }
            catch (ReturnSignal r) { return r.Value; }
            return 0;
        }

        public void ExecuteRpc(string proc, List<RpcParam> pars)
        {
            procDepth++;
            try
            {
                Dictionary<string, Var> scope;
                if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    scope = new Dictionary<string, Var>();
                    var types = new Dictionary<string, string>();
                    if (pars.Count > 1) foreach (var d in ParseParams(Tok.Lex(Convert.ToString(pars[1].Value)), 0, int.MaxValue)) types[d.Name] = d.Type;
                    foreach (var p in pars.Skip(2))
                    {
                        string n = p.Name.ToLowerInvariant();
                        string type = types.ContainsKey(n) ? types[n] : TypeName(p.Type);
                        scope[n] = new Var { Type = type, Value = Functions.ConvertTo(type, Functions.Native(p.Value), -1) };
                    }
                    Scoped(scope, () => RunAll(Tok.Lex(Convert.ToString(pars[0].Value)), 0));
                }
                else
                {
                    scope = ExecProc(proc, pars.Select(p => new Arg { Name = p.Name, Value = Functions.Native(p.Value) }).ToList());
                    Output.ReturnStatus(Convert.ToInt32(scope["@__return"].Value));
                }
                foreach (var p in pars.Where(p => p.Output))
                {
                    Var v;
                    scope.TryGetValue(p.Name.ToLowerInvariant(), out v);
                    Output.ReturnValue(p.Name, CoerceValue(p.Type, v?.Value), p.Type);
                }
            }
            finally { procDepth--; }
        }

        static bool IsWord(List<Tok> t, int i, string w) => i < t.Count && t[i].K == 'w' && t[i].U == w;
        static string U(List<Tok> t, int i) => i < t.Count && t[i].K == 'w' ? t[i].U : "";

        /// <summary>Runs (exec) or skips one statement starting at p; returns where the next one starts.</summary>
        int Statement(List<Tok> t, int p, bool exec)
        {
            while (p < t.Count && t[p].T == ";") p++;
            if (p >= t.Count) return p;
            string k = U(t, p);
            if (k == "END" || k == "ELSE") return p;   // end of the enclosing block or IF branch
            switch (k)
            {
                case "BEGIN":
                    {
                        string n = U(t, p + 1);
                        if (n == "TRAN" || n == "TRANSACTION") { int e = StmtEnd(t, p); if (exec) BeginTran(); return e; }
                        if (n == "TRY") return TryCatch(t, p, exec);
                        p++;
                        while (p < t.Count && !IsWord(t, p, "END")) p = Statement(t, p, exec);
                        return p + 1;
                    }
                case "IF":
                    {
                        int e = CondEnd(t, p + 1);
                        bool c = exec && Condition(t, p + 1, e);
                        p = Statement(t, e, exec && c);
                        int q = p;
                        while (q < t.Count && t[q].T == ";") q++;
                        if (IsWord(t, q, "ELSE")) p = Statement(t, q + 1, exec && !c);
                        return p;
                    }
                case "WHILE":
                    {
                        int e = CondEnd(t, p + 1);
                        int end = Statement(t, e, false);
                        while (exec && Condition(t, p + 1, e))
                        {
                            try { Statement(t, e, true); }
                            catch (BreakSignal) { break; }
                            catch (ContinueSignal) { }
                        }
                        return end;
                    }
                case "BREAK": if (exec) throw new BreakSignal(); return p + 1;
                case "CONTINUE": if (exec) throw new ContinueSignal(); return p + 1;
                case "RETURN":
                    {
                        int e = StmtEnd(t, p);
                        if (exec) throw new ReturnSignal(e > p + 1 ? Eval(t, p + 1, e) : (object)0L);
                        return e;
                    }
                case "CREATE":
                case "ALTER":
                    {
                        int o = U(t, p + 1) == "OR" ? p + 3 : p + 1;
                        string what = U(t, o);
                        if (what == "PROCEDURE" || what == "PROC" || what == "FUNCTION" || what == "VIEW" || what == "TRIGGER")
                        {
                            if (exec) DefineRoutine(t, p, o);
                            return t.Count;
                        }
                        break;
                    }
            }
            int end2 = StmtEnd(t, p);
            if (exec) Simple(t, p, end2);
            return end2;
        }

        int TryCatch(List<Tok> t, int p, bool exec)
        {
            int start = p + 2;
            p = start;
            while (p < t.Count && !(IsWord(t, p, "END") && IsWord(t, p + 1, "TRY"))) p = Statement(t, p, false);
            int tryEnd = p;
            p += 2;
            while (p < t.Count && t[p].T == ";") p++;
            int catchStart = p + 2;
            p = catchStart;
            while (p < t.Count && !(IsWord(t, p, "END") && IsWord(t, p + 1, "CATCH"))) p = Statement(t, p, false);
            int catchEnd = p;
            if (exec)
            {
                // Every exception from the TRY part except the three control signals goes to
                // CATCH, including an invalid object name in the same scope, which SQL Server does
                // not hand to a CATCH block at that level.
                try { for (int q = start; q < tryEnd;) q = Statement(t, q, true); }
                catch (Exception e) when (!(e is ReturnSignal || e is BreakSignal || e is ContinueSignal))
                {
                    errorMessage = Message(e);
                    for (int q = catchStart; q < catchEnd;) q = Statement(t, q, true);
                }
            }
            return catchEnd + 2;
        }

        /// <summary>End of the condition of IF/WHILE: the first statement word outside parentheses.</summary>
        static int CondEnd(List<Tok> t, int p)
        {
            int depth = 0, cases = 0;
            for (int i = p; i < t.Count; i++)
            {
                if (t[i].T == "(") depth++;
                else if (t[i].T == ")") depth--;
                else if (depth == 0 && t[i].K == 'w')
                {
                    if (t[i].U == "CASE") cases++;
                    else if (t[i].U == "END" && cases > 0) cases--;
                    else if (cases == 0 && StartWords.Contains(t[i].U)) return i;
                }
            }
            return t.Count;
        }

        /// <summary>End of a plain statement: a semicolon, ELSE/END, or the next statement word outside parentheses.</summary>
        static int StmtEnd(List<Tok> t, int p)
        {
            string head = U(t, p);
            int depth = 0, cases = 0;
            bool sawSet = false, sawQuery = false;
            for (int i = p + 1; i < t.Count; i++)
            {
                var k = t[i];
                if (k.T == "(" && k.K == 'o') { depth++; continue; }
                if (k.T == ")" && k.K == 'o') { depth--; if (depth < 0) return i; continue; }
                if (depth > 0) continue;
                if (k.T == ";" && k.K == 'o') return i;
                if (k.K != 'w') continue;
                string u = k.U;
                if (u == "CASE") { cases++; continue; }
                if (u == "END") { if (cases > 0) { cases--; continue; } return i; }
                if (cases > 0) continue;
                if (u == "ELSE") return i;
                if (!StartWords.Contains(u)) continue;
                string prev = U(t, i - 1);
                if (u == "SELECT" && (prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT" || (head == "INSERT" && !sawQuery))) { sawQuery = true; continue; }
                if ((u == "EXEC" || u == "EXECUTE") && head == "INSERT" && !sawQuery) { sawQuery = true; continue; }
                if (u == "SET" && head == "UPDATE" && !sawSet) { sawSet = true; continue; }
                if ((u == "DROP" || u == "SET" || u == "ADD" || (u == "ALTER" && U(t, i + 1) == "COLUMN")) && head == "ALTER") continue;
                if ((u == "DELETE" || u == "UPDATE") && prev == "ON") continue;
                if (head == "BEGIN" && (u == "TRAN" || u == "TRANSACTION")) continue;
                return i;
            }
            return t.Count;
        }

        void Simple(List<Tok> t, int p, int end)
        {
            string k = U(t, p);
            switch (k)
            {
                case "DECLARE": Declare(t, p + 1, end); return;
                case "SET": Set(t, p + 1, end); return;
                case "COMMIT": CommitTran(false); return;
                // Any transaction or savepoint name after ROLLBACK is ignored, so this always
                // rolls back the whole transaction, where SQL Server rolls back only to a named
                // savepoint.
                case "ROLLBACK": RollbackTran(); return;
                case "EXEC": case "EXECUTE": ExecStatement(t, p + 1, end); return;
                // PRINT sends nothing in this stub, where SQL Server returns the text to the
                // client as an informational message.
                case "PRINT": return;
                case "USE":
                    {
                        string old = Database;
                        // Use opens the SQLite file for the name, which SQLite creates when it is
                        // missing, so USE of a database that does not exist gives an empty one
                        // here, where SQL Server fails with an error.
                        Use(t[p + 1].T);
                        Output.DatabaseChange(Database, old);
                        return;
                    }
                // Severity, state and the THROW error number are skipped, and placeholders such as
                // %d in a RAISERROR message are not filled in; every RAISERROR or THROW here ends
                // with an error that carries only the message, where SQL Server treats RAISERROR
                // of severity 10 or lower as an informational message and goes on, and passes the
                // given number and state to the client.
                case "RAISERROR": case "THROW":
                    {
                        int q = p + 1;
                        if (q < end && t[q].T == "(") q++;
                        int e = q;
                        while (e < end && t[e].T != ",") e++;
                        if (k == "THROW") { e++; q = e; while (e < end && t[e].T != ",") e++; }
                        throw new TSqlException(q < end ? Convert.ToString(Eval(t, q, e)) : errorMessage);
                    }
                case "TRUNCATE":
                    {
                        int i = p + 2;
                        string name = Name(t, ref i, end);
                        Run("DELETE FROM " + name, null);
                        if (Scalar("SELECT count(*) FROM sqlite_master WHERE name = 'sqlite_sequence'") is long n && n > 0)
                            Run("DELETE FROM sqlite_sequence WHERE name = " + Translator.Quote(name.Trim('"')), null);
                        return;
                    }
                case "DROP": Drop(t, p, end); return;
                case "CREATE":
                    if (U(t, p + 1) == "TABLE") { CreateTable(t, p + 2, end, null); return; }
                    if (U(t, p + 1) == "SCHEMA")
                    {
                        if (ObjectType(t[p + 2].T) != null) throw new TSqlException("There is already an object named '" + t[p + 2].T + "' in the database.", 2714);
                        Run("INSERT INTO __objects (name, type) VALUES (" + Translator.Quote(t[p + 2].T) + ", 'SCH')", null);
                        Schemas.Add(t[p + 2].T);
                        return;
                    }
                    CreateIndex(t, p, end);
                    return;
                case "ALTER":
                    if (U(t, p + 1) == "TABLE") { AlterTable(t, p + 2, end); return; }
                    if (U(t, p + 1) == "SCHEMA" && U(t, p + 3) == "TRANSFER")   // ALTER SCHEMA s TRANSFER x.t: the table is renamed
                    {
                        int i = p + 4;
                        string from = Name(t, ref i, end), obj = t[i - 1].T;
                        Run("ALTER TABLE " + from + " RENAME TO " + Translator.Q(t[p + 2].U == "DBO" ? obj : t[p + 2].T + "." + obj), null);
                        return;
                    }
                    break;
                case "INSERT":
                    if (U(t, p + 1) == "BULK") { InsertBulk(t, p + 2, end); return; }
                    if (U(t, p + 1) != "INTO") { var c = new List<Tok>(t.GetRange(p, end - p)); c.Insert(1, new Tok { K = 'w', T = "INTO" }); Dml(c, 0, c.Count, 0xC3); return; }
                    Dml(t, p, end, 0xC3);
                    return;
                case "UPDATE": Dml(t, p, end, 0xC5); return;
                case "DELETE":
                    if (U(t, p + 1) != "FROM") { var c = new List<Tok>(t.GetRange(p, end - p)); c.Insert(1, new Tok { K = 'w', T = "FROM" }); Dml(c, 0, c.Count, 0xC4); return; }
                    Dml(t, p, end, 0xC4);
                    return;
                case "SELECT": Select(t, p, end); return;
                case "WITH": Query(t, p, end); return;
            }
            throw new TSqlException("Incorrect syntax near '" + t[p].T + "'.", 102);
        }

        #endregion

        #region Variables, expressions

        public string TableVariable(string name)
        {
            Var v;
            return vars.TryGetValue(name, out v) ? v.Table : null;
        }

        class Param { public string Name, Type; public List<Tok> Default; public bool Output; }

        /// <summary>Parameter or variable list: @a int = 1 OUTPUT, @b nvarchar(50) ...</summary>
        static List<Param> ParseParams(List<Tok> t, int p, int end)
        {
            var list = new List<Param>();
            end = Math.Min(end, t.Count);
            if (p < end && t[p].T == "(" && end > p && t[end - 1].T == ")") { p++; end--; }
            while (p < end)
            {
                if (t[p].K != 'v') { p++; continue; }
                var par = new Param { Name = t[p].T.ToLowerInvariant() };
                p++;
                if (U(t, p) == "AS") p++;
                int s = p;
                int depth = 0;
                while (p < end && !(depth == 0 && (t[p].T == "," || t[p].T == "=" || U(t, p) == "OUTPUT" || U(t, p) == "OUT" || U(t, p) == "READONLY")))
                {
                    if (t[p].T == "(") depth++;
                    if (t[p].T == ")") depth--;
                    p++;
                }
                par.Type = string.Concat(t.GetRange(s, p - s).Select(x => x.K == 'q' ? x.T : x.T.ToLowerInvariant()));
                if (p < end && t[p].T == "=")
                {
                    int d = ++p;
                    while (p < end && t[p].T != "," && U(t, p) != "OUTPUT" && U(t, p) != "OUT") p++;
                    par.Default = t.GetRange(d, p - d);
                }
                while (p < end && t[p].T != ",") { if (U(t, p) == "OUTPUT" || U(t, p) == "OUT") par.Output = true; p++; }
                list.Add(par);
            }
            return list;
        }

        void Declare(List<Tok> t, int p, int end)
        {
            foreach (var item in SplitTop(t, p, end))
            {
                int i = item.Item1;
                string name = t[i].T.ToLowerInvariant();
                if (U(t, i + 1) == "TABLE" || (U(t, i + 1) == "AS" && U(t, i + 2) == "TABLE"))
                {
                    string table = "#tv" + (++seq) + name.Substring(1);
                    CreateTable(t, i + (U(t, i + 1) == "AS" ? 2 : 1), item.Item2, table);
                    vars[name] = new Var { Type = "table", Table = table, Value = DBNull.Value };
                    continue;
                }
                var par = ParseParams(t, i, item.Item2)[0];
                object value = par.Default != null ? Eval(par.Default, 0, par.Default.Count) : DBNull.Value;
                vars[name] = new Var { Type = par.Type, Value = Functions.ConvertTo(par.Type, value, -1) };
            }
        }

        void Set(List<Tok> t, int p, int end)
        {
            if (t[p].K == 'v')
            {
                string name = t[p].T.ToLowerInvariant();
                Var v;
                if (!vars.TryGetValue(name, out v)) throw new TSqlException("Must declare the scalar variable \"" + t[p].T + "\".", 137);
                string op = t[p + 1].T;
                object value = Eval(t, p + 2, end);
                if (op != "=")
                {
                    var tr = new Translator(this);
                    string sql = "SELECT " + (op == "+=" ? "tsql_add(" + name + ", @__v)" : name + " " + op[0] + " @__v");
                    vars["@__v"] = new Var { Value = value };
                    value = Scalar(sql, name, "@__v");
                }
                v.Value = Functions.ConvertTo(v.Type, value, -1);
                return;
            }
            // Only NOCOUNT and FMTONLY take effect; every other SET option, such as XACT_ABORT or
            // ANSI_NULLS, is accepted and ignored, where SQL Server applies it.
            string option = U(t, p);
            bool on = U(t, end - 1) == "ON";
            if (option == "NOCOUNT") noCount = on;
            else if (option == "FMTONLY") fmtOnly = on;
        }

        /// <summary>Items of a comma list outside parentheses: (start, end) pairs.</summary>
        static List<Tuple<int, int>> SplitTop(List<Tok> t, int p, int end)
        {
            var list = new List<Tuple<int, int>>();
            int depth = 0, s = p;
            for (int i = p; i < end; i++)
            {
                if (t[i].T == "(") depth++;
                else if (t[i].T == ")") depth--;
                else if (t[i].T == "," && depth == 0) { list.Add(Tuple.Create(s, i)); s = i + 1; }
            }
            if (s < end) list.Add(Tuple.Create(s, end));
            return list;
        }

        object Eval(List<Tok> t, int p, int end)
        {
            var tr = new Translator(this);
            string sql = "SELECT " + tr.Sql(t, p, end);
            return Scalar(sql, tr.Vars.ToArray());
        }

        bool Condition(List<Tok> t, int p, int end)
        {
            var tr = new Translator(this);
            string sql = "SELECT CASE WHEN " + tr.Sql(t, p, end) + " THEN 1 ELSE 0 END";
            return Convert.ToInt64(Scalar(sql, tr.Vars.ToArray())) == 1;
        }

        object Scalar(string sql, params string[] used)
        {
            List<object[]> rows;
            var cols = Run(sql, used, out rows);
            return rows != null && rows.Count > 0 ? Functions.Native(rows[0][0]) : DBNull.Value;
        }

        #endregion

        #region Running SQL on SQLite

        void Bind(SqliteCommand cmd, IEnumerable<string> used)
        {
            if (used == null) return;
            foreach (string name in used.Distinct())
            {
                object value;
                if (name == "@__rowcount") value = rowCount;
                else if (name == "@__trancount") value = (long)tranCount;
                else if (name == "@__error_message") value = errorMessage;
                else
                {
                    Var v;
                    if (!vars.TryGetValue(name, out v)) throw new TSqlException("Must declare the scalar variable \"" + name + "\".", 137);
                    value = v.Value;
                }
                cmd.Parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
            }
        }

        /// <summary>Runs one SQLite statement; returns its columns and rows (null for a statement without result).</summary>
        List<Column> Run(string sql, IEnumerable<string> used, out List<object[]> rows, List<string> hints = null)
        {
            FailedSql = sql;
            rows = null;
            try
            {
                using (var cmd = new SqliteCommand(sql, db))
                {
                    Bind(cmd, used);
                    using (var r = cmd.ExecuteReader())
                    {
                        if (r.FieldCount == 0) { rowCount = r.RecordsAffected; FailedSql = null; return null; }
                        var decl = new string[r.FieldCount];
                        var cols = new List<Column>();
                        for (int i = 0; i < r.FieldCount; i++) decl[i] = r.GetDataTypeName(i);
                        rows = new List<object[]>();
                        while (r.Read())
                        {
                            var row = new object[r.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                            {
                                try { row[i] = r.GetValue(i); }
                                catch { try { row[i] = r.GetString(i); } catch { row[i] = DBNull.Value; } }
                            }
                            rows.Add(row);
                        }
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            string name = r.GetName(i);
                            var c = Describe(string.IsNullOrEmpty(decl[i]) && hints != null && i < hints.Count ? hints[i] : decl[i], rows, i);
                            // Unaliased expressions come out without a name, as in SQL Server, but
                            // an alias that is not a plain identifier, such as one with a space,
                            // is emptied too, where SQL Server sends it as written.
                            c.Name = Regex.IsMatch(name, @"^[A-Za-z_#@$\p{L}][\w#$@]*$") ? name : "";
                            cols.Add(c);
                        }
                        foreach (var row in rows)
                            for (int i = 0; i < row.Length; i++) row[i] = CoerceValue(cols[i], row[i]);
                        rowCount = rows.Count;
                        FailedSql = null;
                        return cols;
                    }
                }
            }
            catch (SqliteException e) { int n; string m = SqlServerMessage(e.Message, out n); throw new TSqlException(m, n); }
        }

        long Run(string sql, IEnumerable<string> used)
        {
            List<object[]> rows;
            Run(sql, used, out rows);
            return rowCount;
        }

        static string SqlServerMessage(string m) { int n; return SqlServerMessage(m, out n); }

        /// <summary>SQLite's message in SQL Server's words for the usual cases (missing table or column, table exists).</summary>
        static string SqlServerMessage(string m, out int number)
        {
            m = m.Replace("SQLite error", "").Trim();
            number = 208;
            var x = Regex.Match(m, @"no such table: (?:\w+\.)?(.+)$");
            if (x.Success) return "Invalid object name '" + x.Groups[1].Value + "'.";
            number = 207;
            x = Regex.Match(m, @"no such column: (.+)$");
            if (x.Success) return "Invalid column name '" + x.Groups[1].Value + "'.";
            number = 2714;
            x = Regex.Match(m, @"table ""?([^ ""]+)""? already exists");
            if (x.Success) return "There is already an object named '" + x.Groups[1].Value + "' in the database.";
            // Any other SQLite error keeps SQLite's own text under number 50000, not the number
            // and wording SQL Server gives for the same failure.
            number = 50000;
            return m.Replace("\r", "").Replace("\n", " ");
        }

        public static string Message(Exception e) => e is SqliteException ? SqlServerMessage(e.Message) : e.Message;

        /// <summary>SQL Server type of a result column: from the declared type, else from the values.</summary>
        static Column Describe(string decl, List<object[]> rows, int i)
        {
            var c = string.IsNullOrEmpty(decl) ? null : ColumnFromTypeName(decl);
            if (c == null)
            {
                var values = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList();
                c = new Column();
                // A column with no declared type and no non-null value is reported as int, and
                // undeclared decimals get precision 38 and scale 6, where SQL Server derives the
                // result type from the expression.
                if (values.Count == 0) { c.Kind = SqlKind.Int; c.Untyped = true; }
                else if (values.All(v => v is long || v is int))
                    c.Kind = values.All(v => Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue) ? SqlKind.Int : SqlKind.BigInt;
                else if (values.All(v => v is long || v is int || v is double)) c.Kind = SqlKind.Float;
                else if (values.All(v => v is decimal)) { c.Kind = SqlKind.Decimal; c.Precision = 38; c.Scale = 6; }
                else if (values.All(v => v is bool)) c.Kind = SqlKind.Bit;
                else if (values.All(v => v is DateTime || (v is string s && Functions.IsDateText(s)))) c.Kind = SqlKind.DateTime;
                else if (values.All(v => v is byte[])) { c.Kind = SqlKind.VarBinary; c.Length = -1; }
                else c.Kind = SqlKind.NVarChar;
            }
            if (c.Kind == SqlKind.NVarChar && c.Length > 0 && rows.Any(r => r[i] is string s && s.Length > c.Length)) c.Length = -1;
            if (c.Kind == SqlKind.VarBinary && c.Length > 0 && rows.Any(r => r[i] is byte[] b && b.Length > c.Length)) c.Length = -1;
            return c;
        }

        public static Column ColumnFromTypeName(string decl)
        {
            var m = Regex.Match(decl.ToLowerInvariant(), @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+))?\s*\))?");
            if (!m.Success) return null;
            string b = m.Groups[1].Value, a1 = m.Groups[2].Value, a2 = m.Groups[3].Value;
            int len = a1 == "" ? 0 : a1 == "max" ? -1 : int.Parse(a1);
            if (len > 8000) len = -1;
            // Several SQL Server types share fewer wire types here: date, smalldatetime and
            // datetime2 go out as datetime, real as float, money and smallmoney as decimal,
            // varchar, char and the text types as nvarchar, and uniqueidentifier as a 36-character
            // nvarchar, where SQL Server sends each under its own type.
            switch (b)
            {
                case "int": case "integer": return new Column { Kind = SqlKind.Int };
                case "bigint": return new Column { Kind = SqlKind.BigInt };
                case "smallint": return new Column { Kind = SqlKind.SmallInt };
                case "tinyint": return new Column { Kind = SqlKind.TinyInt };
                case "bit": case "boolean": return new Column { Kind = SqlKind.Bit };
                case "decimal": case "numeric":
                    return new Column { Kind = SqlKind.Decimal, Precision = (byte)(len > 0 ? len : 18), Scale = (byte)(a2 == "" ? 0 : int.Parse(a2)) };
                case "money": return new Column { Kind = SqlKind.Decimal, Precision = 19, Scale = 4 };
                case "smallmoney": return new Column { Kind = SqlKind.Decimal, Precision = 10, Scale = 4 };
                case "float": case "real": case "double": return new Column { Kind = SqlKind.Float };
                case "datetime": case "date": case "smalldatetime": case "datetime2": return new Column { Kind = SqlKind.DateTime };
                case "varbinary": case "binary": case "image": case "blob": case "timestamp": case "rowversion":
                    // timestamp and rowversion, with no length given, become varbinary(max) here,
                    // where SQL Server sends them as 8-byte binary.
                    return new Column { Kind = SqlKind.VarBinary, Length = len == 0 && b != "binary" ? -1 : len == 0 ? 1 : len };
                case "nvarchar": case "varchar": case "nchar": case "char": case "sysname":
                    // char and nchar values are not padded to their length here, unlike SQL
                    // Server, which pads fixed-length strings with spaces.
                    return new Column { Kind = SqlKind.NVarChar, Length = len == 0 ? (b == "sysname" ? 128 : b.EndsWith("char") && !b.Contains("var") ? 1 : 4000) : len };
                case "text": case "ntext": case "xml": case "clob": return new Column { Kind = SqlKind.NVarChar, Length = -1 };
                case "uniqueidentifier": return new Column { Kind = SqlKind.NVarChar, Length = 36 };
            }
            return null;
        }

        /// <summary>T-SQL type text of a column (for SELECT INTO and parameters).</summary>
        static string TypeName(Column c)
        {
            switch (c.Kind)
            {
                case SqlKind.Int: return "int";
                case SqlKind.BigInt: return "bigint";
                case SqlKind.SmallInt: return "smallint";
                case SqlKind.TinyInt: return "tinyint";
                case SqlKind.Bit: return "bit";
                case SqlKind.Float: return "float";
                case SqlKind.DateTime: return "datetime";
                case SqlKind.Decimal: return "decimal(" + c.Precision + "," + c.Scale + ")";
                case SqlKind.VarBinary: return "varbinary(" + (c.Length < 0 ? "max" : c.Length.ToString()) + ")";
                default: return "nvarchar(" + (c.Length < 0 ? "max" : c.Length.ToString()) + ")";
            }
        }

        /// <summary>A value made fit for the column's TDS type; what does not convert is sent as NULL.</summary>
        static object CoerceValue(Column c, object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            // Where a value does not convert, SQL Server raises a conversion error, while here the
            // catch below sends NULL without any error.
            try
            {
                switch (c.Kind)
                {
                    case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt:
                        return v is string s ? (long)decimal.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt64(v);
                    case SqlKind.Bit: return v is string b ? (b == "1" || b.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToInt64(v) != 0;
                    case SqlKind.Float: return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                    case SqlKind.Decimal: return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                    case SqlKind.DateTime: return v is DateTime d ? d : Functions.ToDate(v) ?? (object)DBNull.Value;
                    case SqlKind.VarBinary: return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    default: return Functions.Native(v) is string str ? str : Convert.ToString(Functions.Native(v), CultureInfo.InvariantCulture);
                }
            }
            catch { return DBNull.Value; }
        }

        /// <summary>Sends a result set (or, under FMTONLY, its columns only).</summary>
        void Send(List<Column> cols, List<object[]> rows)
        {
            Output.Table(cols, fmtOnly ? new List<object[]>() : rows);
            Output.Done(0xC1, noCount ? -1 : rows.Count, procDepth > 0);
        }

        #endregion

        #region Transactions

        public void BeginTran()
        {
            if (tranCount == 0) { Exec("BEGIN"); Output.TranChange(8); }
            tranCount++;
        }

        public void CommitTran(bool request)
        {
            if (tranCount == 0) throw new TSqlException("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
            if (--tranCount == 0) { Exec("COMMIT"); Output.TranChange(9); }
        }

        public void RollbackTran()
        {
            if (tranCount == 0) throw new TSqlException("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903);
            tranCount = 0;
            Exec("ROLLBACK");
            Output.TranChange(10);
        }

        #endregion
    }
}
