/*
 * Finds RFC values that occur on more than one row with NUM_DOC above zero in each of four lists,
 * and returns every such row tagged with a list label in a Supuesto column. Each method asks
 * CLS_MAESTRA for the table name stored under its own key. It then builds one SQL batch that
 * collects the repeated RFCs into a temporary table, joins back to the source table for the full
 * rows, and drops the temporary table, and runs that batch through SqlHelper. All four methods
 * overwrite the same two name fields on each call, and they return null rather than an empty
 * table.
 */
using System;
using System.Data;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.BlackList
{
    public class CLS_FuncionesBL_DAL
    {
        /// <summary>
        /// Overwritten at the start of every method with the name returned for that method's key;
        /// it is only meaningful during the call that set it.
        /// </summary>
        private string HeaderTableName = string.Empty;
        /// <summary>
        /// Name of the temporary table for the current batch. The leading '#' makes it a SQL Server
        /// local temp table, and the suffix is the current millisecond (0 to 999), e.g.
        /// #TEMPLNRFC417.
        /// </summary>
        private string tmpHeaderTableName = string.Empty;
        /// <summary>
        /// Handed to both CLS_MAESTRA and SqlHelper, so it must be set before any method is called.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Returns the Art.69 duplicates, including amount and certificate-cancellation columns.
        /// Returns null when there are no duplicates or no table is configured; a failure reaches
        /// the caller.
        /// </summary>
        public DataTable getArt69()
        {
            // Any failure, from the name lookup or the query, is rethrown as a new Exception whose
            // message is the method name, a colon and the original message; the original is not
            // attached as the inner exception.
            try
            {
                DataTable oD = null;
                CLS_MAESTRA CLSMaestraDAL = new CLS_MAESTRA()
                {
                    ConnectionString = ConnectionString
                };
                HeaderTableName = CLSMaestraDAL.GetHeaderTableName("RFCArticulo69");
                tmpHeaderTableName = string.Format("#TEMPLNRFC{0}", DateTime.Now.Millisecond);

                // A null or empty name skips the query entirely, leaving oD null so the method
                // returns null.
                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    StringBuilder sb = new StringBuilder();

                    // First statement: an RFC on three rows with NUM_DOC > 0 is stored here once,
                    // while an RFC on a single such row is not.
                    sb.AppendLine("SELECT DISTINCT RFC");
                    sb.AppendLine("INTO " + tmpHeaderTableName);
                    sb.AppendLine("FROM " + HeaderTableName + " ");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("GROUP BY RFC HAVING COUNT(RFC) > 1");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    // This second statement is the one whose rows come back. The join keeps only
                    // repeated RFCs, and repeating NUM_DOC > 0 returns exactly the rows that were
                    // counted. Convert.ToChar(34) is the double-quote character, so REPLACE turns
                    // a Monto of "1500" into 1500.
                    sb.AppendLine(string.Format("SELECT ART69.RFC, 'Art.69' As Supuesto, Origen, Tipo, Subtipo, FechaPublicacion,  FechaInicialCorregida As Fecha, Motivo, REPLACE(Monto, '{0}', '') As Monto, FechaCancelacionCSD, AdministracionCancelacion, Ejercicio, Periodo", Convert.ToChar(34)));
                    sb.AppendLine("FROM " + HeaderTableName + " ART69 INNER JOIN " + tmpHeaderTableName + " LNRFC ON ART69.RFC = LNRFC.RFC");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    // Dropping the table in the same batch keeps the fixed-name pattern reusable
                    // on the same session.
                    sb.AppendLine("DROP TABLE " + tmpHeaderTableName + ";");
                    oD = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                }

                // A skipped query and a query with zero rows both end as null, so callers must
                // test for null instead of Rows.Count.
                if (oD != null)
                {
                    if (oD.Rows.Count > 0)
                        return oD;
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex) { throw new Exception("getArt69: " + ex.Message); }
        }

        /// <summary>
        /// Runs the same duplicate-RFC batch under key RFCArticulo69B and returns rows labelled
        /// Art.69B, with FechaSATDefinitivo as Fecha. It returns null when there are no duplicates
        /// or no table name.
        /// </summary>
        public DataTable getArt69B()
        {
            try
            {
                DataTable oD = null;
                CLS_MAESTRA CLSMaestraDAL = new CLS_MAESTRA()
                {
                    ConnectionString = ConnectionString
                };
                HeaderTableName = CLSMaestraDAL.GetHeaderTableName("RFCArticulo69B");
                tmpHeaderTableName = string.Format("#TEMPLNBRFC{0}", DateTime.Now.Millisecond);

                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("SELECT DISTINCT RFC");
                    sb.AppendLine("INTO " + tmpHeaderTableName);
                    sb.AppendLine("FROM " + HeaderTableName + " ");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("GROUP BY RFC HAVING COUNT(RFC) > 1");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    // Column order here (Supuesto, Origen, RFC…) differs from getArt69 (RFC
                    // first), so code that reads columns by position must handle each list
                    // separately.
                    sb.AppendLine("SELECT 'Art.69B' As Supuesto, Origen, ART69B.RFC, Tipo, Subtipo, FechaSATDefinitivo As Fecha");
                    sb.AppendLine("FROM " + HeaderTableName + " ART69B INNER JOIN " + tmpHeaderTableName + " LNRFC ON ART69B.RFC = LNRFC.RFC");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    sb.AppendLine("DROP TABLE " + tmpHeaderTableName + ";");
                    oD = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                }

                if (oD != null)
                {
                    if (oD.Rows.Count > 0)
                        return oD;
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex) { throw new Exception("getArt69B: " + ex.Message); }
        }

        /// <summary>
        /// Runs the duplicate-RFC batch under key RFCDOF69B and returns rows labelled DOF, with
        /// FhaAltaDoc as Fecha. It returns null when there are no duplicates or no table name.
        /// </summary>
        public DataTable getDOF()
        {
            try
            {
                DataTable oD = null;
                CLS_MAESTRA CLSMaestraDAL = new CLS_MAESTRA()
                {
                    ConnectionString = ConnectionString
                };
                HeaderTableName = CLSMaestraDAL.GetHeaderTableName("RFCDOF69B");
                tmpHeaderTableName = string.Format("#TEMPLNDOFRFC{0}", DateTime.Now.Millisecond);

                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("SELECT DISTINCT RFC");
                    sb.AppendLine("INTO " + tmpHeaderTableName);
                    sb.AppendLine("FROM " + HeaderTableName + " ");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("GROUP BY RFC HAVING COUNT(RFC) > 1");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    // Returns only five columns, with no Subtipo, unlike the two Art.69 queries.
                    sb.AppendLine("SELECT 'DOF' As Supuesto, Origen, DOF.RFC, Tipo, FhaAltaDoc As Fecha");
                    sb.AppendLine("FROM " + HeaderTableName + " DOF INNER JOIN " + tmpHeaderTableName + " LNRFC ON DOF.RFC = LNRFC.RFC");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    sb.AppendLine("DROP TABLE " + tmpHeaderTableName + ";");
                    oD = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                }

                if (oD != null)
                {
                    if (oD.Rows.Count > 0)
                        return oD;
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex) { throw new Exception("getDOF: " + ex.Message); }
        }

        /// <summary>
        /// Runs the duplicate-RFC batch under key RFCNotificaciones69B and returns rows labelled
        /// Notificaciones in the same five-column layout as getDOF. It returns null when there are
        /// no duplicates or no table name.
        /// </summary>
        public DataTable getNotificaciones()
        {
            try
            {
                DataTable oD = null;
                CLS_MAESTRA CLSMaestraDAL = new CLS_MAESTRA()
                {
                    ConnectionString = ConnectionString
                };
                HeaderTableName = CLSMaestraDAL.GetHeaderTableName("RFCNotificaciones69B");
                tmpHeaderTableName = string.Format("#TEMPLNNOTIRFC{0}", DateTime.Now.Millisecond);

                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("SELECT DISTINCT RFC");
                    sb.AppendLine("INTO " + tmpHeaderTableName);
                    sb.AppendLine("FROM " + HeaderTableName + " ");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("GROUP BY RFC HAVING COUNT(RFC) > 1");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    sb.AppendLine("SELECT 'Notificaciones' As Supuesto, Origen, NOTIF.RFC, Tipo, FhaAltaDoc As Fecha");
                    sb.AppendLine("FROM " + HeaderTableName + " NOTIF INNER JOIN " + tmpHeaderTableName + " LNRFC ON NOTIF.RFC = LNRFC.RFC");
                    sb.AppendLine("WHERE NUM_DOC > 0");
                    sb.AppendLine("ORDER BY RFC ASC;");

                    // Because the temp-table suffix depends only on the millisecond, two calls on
                    // one session at the same millisecond would use the same name, so the drop
                    // must finish before the next batch creates it.
                    sb.AppendLine("DROP TABLE " + tmpHeaderTableName + ";");
                    oD = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                }

                if (oD != null)
                {
                    if (oD.Rows.Count > 0)
                        return oD;
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex) { throw new Exception("getNotificaciones: " + ex.Message); }
        }
    }
}
