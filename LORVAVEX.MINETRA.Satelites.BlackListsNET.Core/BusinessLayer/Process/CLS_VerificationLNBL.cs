/*
 * Runs the verification screen of one article. LoadDefaultValues picks the lists and shows the
 * last results, Verificar runs a new verification, and the two status methods change investigation
 * statuses from the grids. Each list is a Lista of delegates bound to its BAL, so Run treats the
 * SAT, DOF and notification lists the same way. Results are kept in each Lista's Tabla and in
 * DtResumen, which the status methods later match against grid rows. Everything reaches the screen
 * only through OnCallback steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Verification of RFCs against the SAT lists of an article (69: SAT list; 69B: SAT list, DOF and
    /// notifications). The general verification takes the RFCs of the suppliers and clients, the
    /// individual one the RFCs typed. Each list goes through its BAL (CLS_Articulo69BAL,
    /// CLS_Articulo69B_BAL, CLS_RFCDOF69BBAL, CLS_RFCNotificaciones69BBAL): the general run puts the
    /// RFCs its verification procedure finds in the run's temporary table and from there in the book;
    /// the run is kept in the verification historial, and every step is reported through OnCallback.
    /// </summary>
    public class CLS_VerificationLNBL
    {
        #region Listas

        /// <summary>One list of an article: its BAL calls, the screen steps and its last result.</summary>
        private class Lista
        {
            /// <summary>
            /// Articulo names the list's summary column and historial article. TablaTMP is the bulk
            /// copy target. The Paso fields are the StepCustom values sent for this list's grid,
            /// format and date.
            /// </summary>
            public string Articulo, TablaTMP, PasoGeneral, PasoIndividual, PasoFormato, PasoFecha;
            /// <summary>
            /// Preparar creates TablaTMP on the given connection. Insertar runs after the bulk copy
            /// so the book receives the run's records. CargarGeneral reads the last general run
            /// back from the book.
            /// </summary>
            public Action<SqlConnection> Preparar;
            public Func<OriginType, string, SqlConnection, DataTable> Insertar;
            public Func<SqlConnection, DataTable> CargarGeneral;
            /// <summary>
            /// The general run passes an empty RFC string; the individual run passes the text as
            /// typed.
            /// </summary>
            public Func<OriginType, string, SqlConnection, DataTable> Verificacion;
            /// <summary>
            /// Estatus takes a comma-joined list of CVE_ENC keys and EstatusGeneral a comma-joined
            /// list of RFCs; both also take the new status.
            /// </summary>
            public Func<string, string, int> Estatus, EstatusGeneral;
            public Func<string> FechaDescarga;
            /// <summary>
            /// The last result shown for this list. Resumen, GuardarHistorial and the status
            /// methods read it, and CambiarEstatusInvestigacion finds the list by comparing this
            /// reference with a selected row's table.
            /// </summary>
            public DataTable Tabla;
        }

        /// <summary>
        /// Order matters: the first list names the article in the loading message, and the summary
        /// columns and historial records follow this order.
        /// </summary>
        private List<Lista> Listas = new List<Lista>();
        /// <summary>
        /// Built by the last Run that showed results; CambiarEstatusInvestigacionGeneral updates it
        /// in place.
        /// </summary>
        private DataTable DtResumen;
        // The form's format steps add summary items each time, so each one is sent once per form.
        private HashSet<string> FormatosEnviados = new HashSet<string>();

        #endregion

        #region Propiedades

        /// <summary>
        /// This is the only output channel; with no subscriber, every step is dropped.
        /// </summary>
        public event EventHandler<CLS_BackgroundResponseInfo> OnCallback;
        public OriginVerification OriginVer { get; set; }
        public GeneralOrIndividual StyleType { get; set; }
        public string ConnectionString { get; set; }

        private CLS_LorvavexProcess_Info Process;
        private VerificationType TipoVerificacion;
        private bool IsAuto, WithForm = true, WithServer0;

        #endregion

        public CLS_VerificationLNBL() : this(new CLS_LorvavexProcess_Info(), "") { }

        public CLS_VerificationLNBL(CLS_LorvavexProcess_Info process, string connectionString)
        {
            Process = process;
            // An empty or null connection string falls back to the system connection.
            ConnectionString = string.IsNullOrEmpty(connectionString) ? CONFIG.SystemConnectionString : connectionString;
        }

        public void SetIsAuto(bool value) { IsAuto = value; }
        public void SetWithForm(bool value) { WithForm = value; }
        public void SetWithServer0(bool value) { WithServer0 = value; }

        #region Verificacion

        /// <summary>
        /// Chooses the article's lists and shows the results of the last general verification and the
        /// dates of the lists.
        /// </summary>
        public void LoadDefaultValues(OriginType origen, int articulo, VerificationType tipoVerificacion)
        {
            // Kept in a field because the CargarGeneral lambdas below read it when they run, not
            // when they are created.
            TipoVerificacion = tipoVerificacion;
            var download = new CLS_DownloadDAL { ConnectionString = ConnectionString };
            // Cleared so a second call replaces the lists instead of adding to them.
            // FormatosEnviados is not cleared, so format steps already sent stay sent.
            Listas.Clear();
            // Any value other than Art69 yields the three 69B lists.
            if (articulo == (int)ArticleType.Art69)
            {
                var bal69 = new CLS_Articulo69BAL();
                Listas.Add(new Lista
                {
                    Articulo = "69", TablaTMP = "#RESULT_I_SAT69", PasoGeneral = "LOADONGRIDGENERALINICIO", PasoIndividual = "LOADONGRIDINDIVIDUALINICIO", PasoFormato = "LOADFORMAT", PasoFecha = "LOADFECHADESCARGA",
                    Preparar = bal69.ExecuteProcedureTMP, Insertar = bal69.InsertBookA69,
                    CargarGeneral = conn => bal69.LoadGridGeneralA69(LoadType.Verificar, TipoVerificacion, OriginType.Todos, conn), Verificacion = bal69.VerificacionLocal,
                    Estatus = bal69.CambiarEstatusInvestigacion, EstatusGeneral = bal69.CambiarEstatusInvestigacionSATGeneral, FechaDescarga = download.UltimaFechaDocSAT69
                });
            }
            else
            {
                var bal69B = new CLS_Articulo69B_BAL();
                var balDOF = new CLS_RFCDOF69BBAL();
                var balNOT = new CLS_RFCNotificaciones69BBAL();
                Listas.Add(new Lista
                {
                    Articulo = "69B", TablaTMP = "#RESULT_I_SAT69B", PasoGeneral = "LOADONGRIDGENERALINICIO", PasoIndividual = "LOADONGRIDINDIVIDUALINICIO", PasoFormato = "LOADFORMAT", PasoFecha = "LOADFECHADESCARGA",
                    Preparar = bal69B.ExecuteProcedureTMP, Insertar = bal69B.InsertBookA69B,
                    CargarGeneral = conn => bal69B.LoadGridGeneralA69B(LoadType.Verificar, TipoVerificacion, OriginType.Todos, conn), Verificacion = bal69B.VerificacionLocal,
                    Estatus = bal69B.CambiarEstatusInvestigacion, EstatusGeneral = bal69B.CambiarEstatusInvestigacionSATGeneral, FechaDescarga = download.UltimaFechaDocSAT69B
                });
                // The DOF and notification lists use enum names as Articulo, so these names become
                // summary column names and historial article values.
                Listas.Add(new Lista
                {
                    Articulo = ArticleType.Articulo69BListaClientesDOF.ToString(), TablaTMP = "#RESULT_I_DOF69B", PasoGeneral = "LOADONGRIDDOF", PasoIndividual = "LOADONGRIDINDIVIDUALDOF", PasoFormato = "LOADFORMATDOF", PasoFecha = "LOADFECHADESCARGADOF",
                    Preparar = balDOF.ExecuteProcedureTMP, Insertar = balDOF.InsertBookDOFA69B,
                    CargarGeneral = conn => balDOF.LoadGridDOFGeneralA69B(OriginType.Todos, LoadType.Verificar, conn), Verificacion = balDOF.VerificacionLocal,
                    Estatus = balDOF.CambiarEstatusInvestigacion, EstatusGeneral = balDOF.CambiarEstatusInvestigacionDOFGeneral, FechaDescarga = download.UltimaFechaDoc69B
                });
                // Verification for notifications goes through a new CLS_RFCNotificaciones69BDAL
                // rather than balNOT, and its date step sends an empty string.
                Listas.Add(new Lista
                {
                    Articulo = ArticleType.Articulo69BNotificacionesClientesANTAISAT.ToString(), TablaTMP = "#RESULT_I_NOT69B", PasoGeneral = "LOADONGRIDNOT", PasoIndividual = "LOADONGRIDINDIVIDUALNOT", PasoFormato = "LOADFORMATNOT", PasoFecha = "LOADFECHADESCARGANOT",
                    Preparar = balNOT.ExecuteProcedureTMP, Insertar = balNOT.InsertBookNOTA69B,
                    CargarGeneral = conn => balNOT.LoadGridNOTGeneralA69B(OriginType.Todos, LoadType.Verificar, conn), Verificacion = new CLS_RFCNotificaciones69BDAL().VerificacionLocal,
                    Estatus = balNOT.CambiarEstatusInvestigacion, EstatusGeneral = balNOT.CambiarEstatusInvestigacionNOTGeneral, FechaDescarga = () => ""
                });
            }
            // Shows results without verifying: in general style it reloads every list's last run
            // and the summary; in individual style only the list dates are sent.
            Run(false, null);
        }

        /// <summary>
        /// Verifies the suppliers and clients, keeping the RFCs found in the article's books (general), or
        /// the RFCs typed, one per line or separated by commas (individual); the run goes to the historial.
        /// </summary>
        public void Verificar(string rfcs)
        {
            Run(true, rfcs);
        }

        /// <summary>
        /// Requires LoadDefaultValues to have filled Listas, because the first step reads Listas[0]
        /// before the try block.
        /// </summary>
        private void Run(bool verificar, string rfcs)
        {
            bool individual = StyleType == GeneralOrIndividual.Individual;
            Step("SHOWLOADING", verificar ? "Verificando RFCs..." : "Cargando...", "Artículo " + Listas[0].Articulo);
            // A failure anywhere below hides the loading indicator and reports the message.
            // Nothing is rethrown, and steps not yet reached, including the historial, are
            // skipped.
            try
            {
                // One connection serves every list, because the temporary tables that Preparar
                // creates exist only inside this session, and the bulk copy and Insertar must see
                // them.
                using (var conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();
                    foreach (Lista lista in Listas)
                    {
                        // Only a general verification writes to the database: it creates the
                        // temporary table, bulk copies what Verificacion finds, then inserts into
                        // the book.
                        if (verificar && !individual)
                        {
                            lista.Preparar(conn);
                            using (var bulk = new SqlBulkCopy(conn) { DestinationTableName = lista.TablaTMP })
                            {
                                DataTable encontrados = lista.Verificacion(OriginType.Todos, "", conn);
                                // Columns are mapped by name, so the verification result's column
                                // names must match those of TablaTMP, in any order.
                                foreach (DataColumn col in encontrados.Columns)
                                    bulk.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                                bulk.WriteToServer(encontrados);
                            }
                            // One insert for both origins: the run's records share one FechaValidacionRFC,
                            // which is how LoadGrid finds the last run.
                            lista.Insertar(OriginType.Todos, Process.Usuario, conn);
                        }
                        // Grids are filled on every verification and on a general load, but an
                        // individual load skips them. Individual results come straight from
                        // Verificacion; general ones come from the book after the insert.
                        if (verificar || !individual)
                        {
                            lista.Tabla = individual ? lista.Verificacion(OriginType.Todos, rfcs ?? "", conn) : lista.CargarGeneral(conn);
                            Step(individual ? lista.PasoIndividual : lista.PasoGeneral, table: lista.Tabla);
                            // HashSet.Add returns false for a step already sent, so each format
                            // step goes out once per instance.
                            if (FormatosEnviados.Add(lista.PasoFormato))
                                Step(lista.PasoFormato);
                        }
                        Step(lista.PasoFecha, str: lista.FechaDescarga());
                    }
                }
                // Same condition as the grids above, so every Tabla that Resumen reads was set in
                // this run.
                if (verificar || !individual)
                {
                    DtResumen = Resumen();
                    Step("LOADONGRIDRESUMEN", table: DtResumen);
                    Step("LOADFORMATRESUMEN");
                }
                if (verificar)
                {
                    // The historial is saved only after a verification, and this step carries the
                    // Id that GuardarHistorial returns.
                    Step("IDBITACORA", intValue: GuardarHistorial());
                    Step("CONTROLDATEVERIFICATION", str: DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                }
                Step("HIDELOADING");
                // FINISHED follows HIDELOADING only after a verification, never after a load or an
                // error.
                if (verificar)
                    Step("FINISHED");
            }
            catch (Exception ex)
            {
                Step("HIDELOADING");
                Step("SHOWERROR", "CLS_VerificationLNBL: " + ex.Message);
            }
        }

        /// <summary>RFC and origin found in any list, with the number of records of each list.</summary>
        private DataTable Resumen()
        {
            // Example: an RFC found twice as Proveedores in 69B and once in the DOF list gives one
            // row with 69B = 2, the DOF column = 1 and the notifications column = 0.
            var resumen = new DataTable("Resumen");
            resumen.Columns.Add("RFC", typeof(string));
            resumen.Columns.Add("ORIGEN", typeof(string));
            foreach (Lista lista in Listas)
                resumen.Columns.Add(lista.Articulo, typeof(int));
            resumen.Columns.Add("EstatusInvestigacionGeneral", typeof(string));
            foreach (Lista lista in Listas)
                foreach (DataRow dr in lista.Tabla.Rows)
                {
                    // Single quotes are doubled because RFC and origin sit inside DataTable.Select
                    // string literals. Rows are keyed by RFC and origin together, so the same RFC
                    // as a client and as a supplier makes two rows.
                    DataRow fila = resumen.Select("RFC = '" + dr["RFC"].ToString().Replace("'", "''") + "' AND ORIGEN = '" + dr["ORIGEN"].ToString().Replace("'", "''") + "'").FirstOrDefault();
                    if (fila == null)
                    {
                        fila = resumen.Rows.Add(dr["RFC"].ToString(), dr["ORIGEN"].ToString());
                        // New rows start every list column at zero, so the int cast below never
                        // meets DBNull.
                        foreach (Lista l in Listas) fila[l.Articulo] = 0;
                    }
                    fila[lista.Articulo] = (int)fila[lista.Articulo] + 1;
                    // Only tables that have the column contribute, and the last nonempty status
                    // met, in list order, is kept.
                    if (lista.Tabla.Columns.Contains("EstatusInvestigacionGeneral") && !string.IsNullOrEmpty(dr["EstatusInvestigacionGeneral"].ToString()))
                        fila["EstatusInvestigacionGeneral"] = dr["EstatusInvestigacionGeneral"];
                }
            return resumen;
        }

        /// <summary>One historial record per list, joined by the key of the run; returns the first one's Id.</summary>
        private int GuardarHistorial()
        {
            var historial = new CLS_HistorialVerificacionArticulo69BAL("");
            // One key to the millisecond ties together the run's records, one record per list.
            string clave = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            int id = 0;
            foreach (Lista lista in Listas)
            {
                var filas = lista.Tabla.Rows.Cast<DataRow>();
                // Rows are grouped by RFC within each origin; rows whose ORIGEN is neither
                // Clientes nor Proveedores count only in the two totals.
                var clientes = filas.Where(r => r["ORIGEN"].ToString() == "Clientes").GroupBy(r => r["RFC"].ToString()).ToList();
                var proveedores = filas.Where(r => r["ORIGEN"].ToString() == "Proveedores").GroupBy(r => r["RFC"].ToString()).ToList();
                // Example: the rows A-Clientes, A-Clientes, B-Proveedores, A-Proveedores give 4
                // verified and 2 found. They also give 1 client RFC that is repeated, covering 2
                // records, and 2 supplier RFCs with none repeated, so RegistrosDuplicados is 2.
                var info = new CLS_HistorialVerificacionArticulo69Info
                {
                    FechaVerificacion = DateTime.Now,
                    TotalVericacion = lista.Tabla.Rows.Count,
                    CantidadEncontrados = filas.Select(r => r["RFC"].ToString()).Distinct().Count(),
                    CantidadRFCClientes = clientes.Count,
                    ClientesDuplicados = clientes.Count(g => g.Count() > 1),
                    CantidadRFCProveedores = proveedores.Count,
                    ProveedoresDuplicados = proveedores.Count(g => g.Count() > 1),
                    RegClientesDuplicados = clientes.Where(g => g.Count() > 1).Sum(g => g.Count()),
                    RegProveedoresDuplicados = proveedores.Where(g => g.Count() > 1).Sum(g => g.Count()),
                    Message = "OK",
                    ClaveVerificacion = clave,
                    Articulo = lista.Articulo
                };
                info.RegistrosDuplicados = info.RegClientesDuplicados + info.RegProveedoresDuplicados;
                int guardado = historial.Save(info);
                // Keeps the first nonzero Id returned; if every save returns 0, the result is 0.
                if (id == 0) id = guardado;
            }
            return id;
        }

        #endregion

        #region Estatus

        /// <summary>
        /// Status of the checked records; rows that are not records of a book (the summary, the
        /// individual verification) change every record of their RFC.
        /// </summary>
        public void CambiarEstatusInvestigacion(GridCheckBoxRowSelector seleccion, string estatus)
        {
            // The list is the one whose Tabla is the very table of the first selected row, so all
            // selected rows are taken to come from that one grid.
            List<DataRow> filas = Seleccionadas(seleccion);
            Lista lista = Listas.FirstOrDefault(l => filas.Count > 0 && l.Tabla == filas[0].Table);
            // No selection, summary rows, or a table without CVE_ENC, such as an individual
            // result, all go to the general change by RFC.
            if (lista == null || !lista.Tabla.Columns.Contains("CVE_ENC"))
            {
                CambiarEstatusInvestigacionGeneral(seleccion, estatus);
                return;
            }
            // Book records change through their CVE_ENC keys; the shown rows are then updated so
            // the grid reflects the change without a reload.
            lista.Estatus(string.Join(",", filas.Select(r => r["CVE_ENC"].ToString())), estatus);
            foreach (DataRow fila in filas)
                fila["EstatusInvestigacion"] = estatus;
            Step("UPDATEESTATUS", str: estatus);
        }

        /// <summary>General status of the checked RFCs in every list of the article.</summary>
        public void CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector seleccion, string estatus)
        {
            // A set, so an RFC selected twice, for example once per origin in the summary, is sent
            // once.
            var rfcs = new HashSet<string>(Seleccionadas(seleccion).Select(r => r["RFC"].ToString()));
            foreach (Lista lista in Listas)
            {
                // Every list is changed, whichever grid the rows came from. Local rows change only
                // where the table has the general status column, and a list with no Tabla yet is
                // skipped.
                lista.EstatusGeneral(string.Join(",", rfcs), estatus);
                foreach (DataRow fila in lista.Tabla?.Rows.Cast<DataRow>() ?? new DataRow[0])
                    if (rfcs.Contains(fila["RFC"].ToString()) && fila.Table.Columns.Contains("EstatusInvestigacionGeneral"))
                        fila["EstatusInvestigacionGeneral"] = estatus;
            }
            // Relies on DtResumen having been built by an earlier Run.
            foreach (DataRow fila in DtResumen.Rows)
                if (rfcs.Contains(fila["RFC"].ToString()))
                    fila["EstatusInvestigacionGeneral"] = estatus;
            Step("UPDATEESTATUS", str: estatus);
        }

        private static List<DataRow> Seleccionadas(GridCheckBoxRowSelector seleccion)
        {
            var filas = new List<DataRow>();
            // Each selected row must be a DataRowView, so the grid must be bound to a DataTable or
            // DataView.
            for (int i = 0; i < seleccion.SelectedCount; i++)
                filas.Add(((DataRowView)seleccion.GetSelectedRow(i)).Row);
            return filas;
        }

        #endregion

        /// <summary>
        /// Wraps one step in a CLS_BackgroundResponseInfo. Arguments not given keep their defaults,
        /// so receivers see empty messages, a null table and string, and 0.
        /// </summary>
        private void Step(string paso, string gral = "", string det = "", DataTable table = null, string str = null, int intValue = 0)
        {
            OnCallback?.Invoke(this, new CLS_BackgroundResponseInfo { StepCustom = paso, MssgGral = gral, MssgDet = det, TableValue = table, StrValue = str, IntValue = intValue });
        }
    }
}
