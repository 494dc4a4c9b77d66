using System;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer
{
    /// <summary>
    /// Maestra de CFDI descargados del SAT (book gMaestraSAT del satélite AuditaNET), lo que de ella usa iPaper.
    /// </summary>
    public class CLS_gMaestraSAT_DAL
    {
        public string ConnectionString { get; set; }

        public CLS_gMaestraSAT_DAL()
        {
            ConnectionString = CONFIG.SystemConnectionString;
        }

        /// <summary>
        /// Llena IdPayment de los complementos de pago (Efecto 'P') emitidos entre las dos fechas que aún no lo
        /// tienen, con el NUM_DOC del pago del complemento (ComplementosPagosPagoSAT). Regresa los registros
        /// actualizados.
        /// </summary>
        public int UpdatePaymentId(DateTime Desde, DateTime Hasta)
        {
            CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            string TablaMaestra = Maestra.GetHeaderTableName("gMaestraSAT");
            string TablaPagos = Maestra.GetHeaderTableName("ComplementosPagosPagoSAT");
            string Sql = String.Format("UPDATE {0} SET IdPayment = (SELECT MIN(P.NUM_DOC) FROM {1} P WHERE P.NUM_DOC > 0 AND P.UUID = {0}.UUID)" +
                " WHERE NUM_DOC > 0 AND Efecto = 'P' AND IdPayment IS NULL AND FechaEmision >= @Desde AND FechaEmision < DATEADD(DAY, 1, @Hasta)", TablaMaestra, TablaPagos);
            using (SqlConnection Conexion = new SqlConnection(ConnectionString))
            using (SqlCommand Comando = new SqlCommand(Sql, Conexion))
            {
                Comando.Parameters.AddWithValue("@Desde", Desde);
                Comando.Parameters.AddWithValue("@Hasta", Hasta);
                Conexion.Open();
                return Comando.ExecuteNonQuery();
            }
        }
    }
}
