using System;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.Controller
{
    /// <summary>
    /// Correcciones sobre los documentos relacionados de los complementos del SAT y la función UTILfn_Split.
    /// </summary>
    public class CLS_Paper_DAL
    {
        public string ConnectionString { get; set; }

        public CLS_Paper_DAL()
        {
            ConnectionString = CONFIG.SystemConnectionString;
        }

        /// <summary>
        /// Da de baja (NUM_DOC negativo) los documentos relacionados repetidos: mismo complemento, misma
        /// factura y misma parcialidad; se queda el de menor NUM_DOC.
        /// </summary>
        public int FnCorregirDuplicidadDocRel()
        {
            return CLS_ConsultaParametros.ExecuteNonQuery(ScriptDuplicados(string.Empty), ConnectionString);
        }

        /// <summary>Lo mismo, sólo para los pagos del SAT con fecha de pago en el año y mes dados.</summary>
        public int CorregirDocumentosRelacionados(int yyyy, int mm)
        {
            string Pagos = new CLS_MAESTRA() { ConnectionString = this.ConnectionString }.GetHeaderTableName("ComplementosPagosPagoSAT");
            return CLS_ConsultaParametros.ExecuteNonQuery(ScriptDuplicados(String.Format(" AND EXISTS (SELECT 1 FROM {0} P WHERE P.NUM_DOC = R.IdPagoSAT AND YEAR(P.FechaPago) = @Anio AND MONTH(P.FechaPago) = @Mes)", Pagos)),
                ConnectionString, new SqlParameter("@Anio", yyyy), new SqlParameter("@Mes", mm));
        }

        string ScriptDuplicados(string Condicion)
        {
            string DocRel = new CLS_MAESTRA() { ConnectionString = this.ConnectionString }.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
            return String.Format("UPDATE {0} SET NUM_DOC = NUM_DOC * -1 WHERE NUM_DOC IN (SELECT R.NUM_DOC FROM {0} R WHERE R.NUM_DOC > 0{1}" +
                " AND EXISTS (SELECT 1 FROM {0} D WHERE D.NUM_DOC > 0 AND D.NUM_DOC < R.NUM_DOC AND D.UUID = R.UUID AND D.IdDocumento = R.IdDocumento AND D.NumParcialidad = R.NumParcialidad))",
                DocRel, Condicion);
        }

        /// <summary>
        /// Crea o actualiza UTILfn_Split(@Lista, @Separador): una fila por elemento de la lista. Corre en la
        /// verificación de tablas.
        /// </summary>
        public void Alter_UTILfn_Split()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("CREATE FUNCTION UTILfn_Split (@Lista VARCHAR(MAX), @Separador VARCHAR(10))");
            sb.AppendLine("RETURNS @Elementos TABLE (Elemento VARCHAR(4000))");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    DECLARE @Posicion INT");
            sb.AppendLine("    SET @Posicion = CHARINDEX(@Separador, @Lista)");
            sb.AppendLine("    WHILE @Posicion > 0");
            sb.AppendLine("    BEGIN");
            sb.AppendLine("        INSERT INTO @Elementos (Elemento) VALUES (LTRIM(RTRIM(SUBSTRING(@Lista, 1, @Posicion - 1))))");
            sb.AppendLine("        SET @Lista = SUBSTRING(@Lista, @Posicion + LEN(@Separador), LEN(@Lista))");
            sb.AppendLine("        SET @Posicion = CHARINDEX(@Separador, @Lista)");
            sb.AppendLine("    END");
            sb.AppendLine("    IF LEN(@Lista) > 0");
            sb.AppendLine("        INSERT INTO @Elementos (Elemento) VALUES (LTRIM(RTRIM(@Lista)))");
            sb.AppendLine("    RETURN");
            sb.AppendLine("END");
            string Script = sb.ToString();
            if (Convert.ToBoolean(SqlHelper.ExecuteScalar("IF OBJECT_ID('UTILfn_Split', 'TF') IS NOT NULL SELECT 1 ELSE SELECT 0", ConnectionString)))
                Script = Script.Replace("CREATE FUNCTION", "ALTER FUNCTION");
            SqlHelper.ExecuteNonQuery(Script, ConnectionString);
        }
    }
}
