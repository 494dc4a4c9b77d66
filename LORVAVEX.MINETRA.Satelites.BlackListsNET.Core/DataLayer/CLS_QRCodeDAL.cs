/*
 * Stores, checks, updates and deletes the QR code record of a voucher in a header table whose name
 * is looked up from BookName through CLS_MAESTRA on every call. Records are matched by
 * ComprobanteId, ComprobanteBookId and the integer value of Direction. Insert takes its document
 * number (folio) from a counter row in dbconf_bloq inside one transaction and advances it, and
 * DeleteQRCode may step that counter back. ConnectionString must hold a value before any method
 * runs, and most failures come back as a new Exception carrying only the message, prefixed with
 * the method name.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Clase de acceso a las funciones de base de datos.
    /// </summary>
    public class CLS_QRCodeDAL
    {
        #region Propiedades

        /// <summary>
        /// Busqueda del documento QrCode
        /// </summary>
        public const string BookName = "eFact_QRCode";
        /// <summary>
        /// Shared by every method, both for the table-name lookup and for the SQL calls. The
        /// constructor fills it only when the global value is non-empty; otherwise it stays null
        /// until the caller sets it.
        /// </summary>
        public string ConnectionString { get; set; }

        public const string SPComprobanteQRCode = "usp_RPT_GetComprobanteQRCode";

        #endregion

        #region Constructor

        public CLS_QRCodeDAL()
        {
            // An empty global connection string is skipped so that a value the caller sets later
            // is not replaced by it.
            if (!string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                ConnectionString = GLOBAL.CONFIG.SystemConnectionString;
        }

        #endregion
        #region Métodos públicos

        /// <summary>
        /// Verifica si existe el código QR del comprobante
        /// </summary>
        public bool QRCodeExists(int ComprobanteId, int ComprobanteBookId, CLS_Enums_Info.eCFDDirection Direction)
        {
            try
            {
                CLS_MAESTRA maestraDAO = new CLS_MAESTRA { ConnectionString = ConnectionString };
                // The table name is read again on each call rather than cached, so a change in
                // that lookup takes effect on the next call.
                var headerTable = maestraDAO.GetHeaderTableName(BookName);
                // The query always yields exactly 1 or 0, so ExecuteScalar gives a value to
                // convert. Direction goes in as its enum's integer, so a member with value 2
                // becomes "Direction=2".
                if (Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("if exists(select num_doc from {0} where ComprobanteId={1} and ComprobanteBookId={2} and Direction={3}) select 1; else select 0;",
                    headerTable, ComprobanteId, ComprobanteBookId, Convert.ToInt32(Direction)), ConnectionString)) == 1)
                    return true;
                return false;
            }
            catch (Exception e)
            {
                // Only the message is kept; the new exception carries no inner exception.
                throw new Exception("CLS_QRCodeDAO.QRCodeExists: " + e.Message);
            }
        }
        /// <summary>
        /// Método utilizado para guardar el código QR de un comprobante en la base de datos.
        /// </summary>
        public int Insert(CLS_QRCodeInfo QRCodeInfo)
        {
            var stb = new StringBuilder();
            SqlConnection dbConn = null;
            SqlCommand dbCmd = null;
            // Holds the folio that the batch selects at its end; it is returned as the new
            // record's number.
            int NextFolio = 0;
            try
            {
                // A null argument is rejected before any lookup or connection opens.
                if (QRCodeInfo == null)
                    throw new Exception("No recibí el objeto QRCodeInfo");
                CLS_MAESTRA maestraDAO = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                string bookHeaderTable = maestraDAO.GetHeaderTableName(BookName);
                if (string.IsNullOrEmpty(bookHeaderTable))
                    throw new Exception("No fue posible encontrar la tabla de encabezado del book " + bookHeaderTable);
                // Fallback user stored with the record when there is no global user or its
                // initials are empty.
                var userId = "LORVAVEX";
                if (GLOBAL.gUsuario != null && !string.IsNullOrEmpty(GLOBAL.gUsuario.Iniciales))
                    userId = GLOBAL.gUsuario.Iniciales;
                dbConn = new SqlConnection(ConnectionString);
                dbConn.Open();
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbConn;
                dbCmd.CommandType = System.Data.CommandType.Text;


                // The batch below runs as one command: read the counter, insert the record,
                // advance the counter, commit, then select the folio.
                stb.AppendLine("declare @NextFolio int;");
                stb.AppendLine("declare @Cve_bloq int;");
                stb.AppendLine("begin tran");
                // BookName picks the counter row, and only a row with estatus 'A' is read.
                // Cve_bloq comes from that same row and is both stored on the record and used to
                // update the counter. The update lock holds the row until the commit, so two
                // inserts at once do not read the same folio.
                stb.AppendLine(string.Format("select @NextFolio = fol_act, @Cve_bloq = cve_bloq from dbconf_bloq with (updlock) where des_bloq = '{0}' and estatus = 'A';", BookName));
                // After each statement, a nonzero @@error rolls back and ends the batch before the
                // closing select, so no folio row comes back.
                stb.AppendLine("if @@error > 0 begin rollback tran; return; end");
                stb.AppendLine("insert into " + bookHeaderTable + " (Cve_bloq, Num_doc, Fha_alta, Usuario,ComprobanteBookId, ComprobanteId, Direction, QRCode) " +
                    "values (@Cve_bloq, @NextFolio, getdate(), @Usuario, @ComprobanteBookId, @ComprobanteId, @Direction, @QRCode)");
                stb.AppendLine("if @@error > 0 begin rollback tran; return; end");
                // The counter moves one past the folio just used: if fol_act was 41, the record
                // gets Num_doc 41 and fol_act becomes 42 in the same transaction.
                stb.AppendLine("update dbconf_bloq set fol_act = @NextFolio + 1 where cve_bloq = @Cve_bloq;");
                stb.AppendLine("if @@error > 0 begin rollback tran; return; end");
                stb.AppendLine("commit tran");
                //Solo para devolver el Id generado y asignarselo al objeto actual
                stb.AppendLine("select @NextFolio;");

                dbCmd.CommandText = stb.ToString();

                // Column values go in as parameters; only the table name and BookName are written
                // into the SQL text.
                dbCmd.Parameters.AddWithValue("@Usuario", userId);
                dbCmd.Parameters.AddWithValue("@ComprobanteBookId", QRCodeInfo.ComprobanteBookId);
                dbCmd.Parameters.AddWithValue("@ComprobanteId", QRCodeInfo.ComprobanteId);
                dbCmd.Parameters.AddWithValue("@Direction", Convert.ToInt32(QRCodeInfo.Direction));
                dbCmd.Parameters.AddWithValue("@QRCode", QRCodeInfo.QRCode);
                try
                {
                    // The batch's last result is @NextFolio, an int, so it is cast straight to
                    // int.
                    NextFolio = (int)dbCmd.ExecuteScalar();
                }
                catch (Exception e)
                {
                    // The message carries the full batch text, so the statement that failed can be
                    // seen.
                    throw new Exception(e.Message + Environment.NewLine + "Al intentar ejecutar: " + stb.ToString());
                }
                return NextFolio;
            }
            catch (Exception e)
            {
                throw new Exception("CLS_QRCodeDAO.Insert: " + e.Message);
            }
            finally
            {
                // Runs on success and on failure; the null checks cover a failure before the
                // connection or command was created.
                dbConn?.Close();
                dbCmd?.Dispose();
                dbConn?.Dispose();
            }
        }

        /// <summary>
        /// Método para actualizar el registro del código QR de un comprobante
        /// </summary>
        public int Update(CLS_QRCodeInfo QRCodeInfo)
        {
            SqlConnection dbConn = null;
            SqlCommand dbCmd = null;
            try
            {
                CLS_MAESTRA maestraDAO = new CLS_MAESTRA { ConnectionString = ConnectionString };
                string bookHeaderTable = maestraDAO.GetHeaderTableName(BookName);
                if (string.IsNullOrEmpty(bookHeaderTable))
                    throw new Exception(string.Format("No fue posible encontrar la tabla de encabezado del book {0}",
                        bookHeaderTable));
                dbConn = new SqlConnection(ConnectionString);
                dbConn.Open();
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbConn;
                dbCmd.CommandType = System.Data.CommandType.Text;

                // FHA_CAMBIO gets today's date at midnight, for example "03/05/2024 00:00:00",
                // because DateTime.Now.Date drops the time. The key columns are set to the same
                // values the WHERE matches, so they stay the same. The second statement returns
                // num_doc of the matched record.
                dbCmd.CommandText =
                       string.Format(
                           "UPDATE {0} SET FHA_CAMBIO = '{1}', ComprobanteBookId = @ComprobanteBookId, ComprobanteId = @ComprobanteId, Direction = @Direction, QRCode = @QRCode" +
                           " WHERE ComprobanteId = @ComprobanteId and ComprobanteBookId = @ComprobanteBookId and Direction = @Direction; select num_doc from {0} WHERE ComprobanteId = @ComprobanteId and ComprobanteBookId = @ComprobanteBookId and Direction = @Direction",
                           bookHeaderTable, string.Format("{0:MM/dd/yyyy HH:mm:ss}", DateTime.Now.Date));

                // The fourth argument is a source column name, which only a data adapter reads;
                // here the values are set directly below.
                SqlParameter pComprobanteBookIdParameter = new SqlParameter("@ComprobanteBookId", System.Data.SqlDbType.Float, 50, "ComprobanteBookId");
                SqlParameter pComprobanteIdParameter = new SqlParameter("@ComprobanteId", System.Data.SqlDbType.Float, 50, "ComprobanteId");
                SqlParameter pDirectionParameter = new SqlParameter("@Direction", System.Data.SqlDbType.Float, 50, "Direction");
                // Size int.MaxValue lets the QR image bytes be of any length the column accepts.
                SqlParameter pQRCodeParameter = new SqlParameter("@QRCode", System.Data.SqlDbType.VarBinary, int.MaxValue, "QRCode");
                dbCmd.Parameters.Add(pComprobanteBookIdParameter);
                dbCmd.Parameters.Add(pComprobanteIdParameter);
                dbCmd.Parameters.Add(pDirectionParameter);
                dbCmd.Parameters.Add(pQRCodeParameter);
                pComprobanteBookIdParameter.Value = QRCodeInfo.ComprobanteBookId;
                pComprobanteIdParameter.Value = QRCodeInfo.ComprobanteId;
                pDirectionParameter.Value = Convert.ToInt32(QRCodeInfo.Direction);
                pQRCodeParameter.Value = QRCodeInfo.QRCode;
                // When no record matches, the select returns no row, ExecuteScalar gives null and
                // the cast throws; that error comes back wrapped with the method prefix.
                return (int)dbCmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw new Exception("CLS_QRCodeDAO.Update: " + e.Message);
            }
            finally
            {
                dbConn?.Close();
                dbCmd?.Dispose();
                dbConn?.Dispose();
            }
        }
        /// <summary>
        /// Removes the records for a voucher id and book id in any Direction. Returns 1 when the
        /// batch runs and 0 on any exception, whose message is not kept.
        /// </summary>
        public int DeleteQRCode(int BookId, int Id)
        {
            try
            {
                CLS_MAESTRA maestraDAO = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                string bookHeaderTable = maestraDAO.GetHeaderTableName(BookName);
                var stb = new StringBuilder();
                // Only ComprobanteId and ComprobanteBookId are matched, so records for both
                // directions are deleted together.
                stb.AppendLine(string.Format("Delete from {0} where ComprobanteId = {1} and comprobanteBookId = {2}", bookHeaderTable, Id, BookId));
                // Both statements run as one batch. The counter drops by one only when no
                // record is left at or above the last folio given, so a folio still held by a
                // record is never given again.
                stb.AppendLine(string.Format("Update dbconf_bloq set Fol_Act = (Fol_Act - 1) where des_bloq = 'eFact_QRCode' and not exists (select 1 from {0} where Num_doc >= dbconf_bloq.Fol_Act - 1)", bookHeaderTable));
                SqlHelper.ExecuteNonQuery(stb.ToString(), ConnectionString);
                // 1 means only that the batch ran; it is also returned when no record was deleted.
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion
    }
}
