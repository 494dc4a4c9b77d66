/*
 * Runs small SQL Server data tasks: checking whether a named object exists, loading stored
 * procedure scripts listed in DBPROCEDURES, and creating, bulk-filling and dropping a table. The
 * table methods all work on the caller's open connection. A # temporary table made by
 * CreateTableNOT_TMP lives only in that connection's session, so BulkIns and DeleteTable must run
 * on the same connection, in that order. GetProcedurebyName loads the whole catalog through
 * GetProcedures and then searches it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Funciones
{
    /// <summary>
    /// Funciones de datos de BlackListsNET: existencia de objetos, catálogo de scripts de
    /// procedimientos y tablas temporales en la conexión del llamador.
    /// </summary>
    public class CLS_FuncionesDAL
    {
        public bool VerifyIfStoredExists(string StoredName, string ConnectionString)
        {
            // A null name is sent as an empty string, so the parameter always carries a value.
            object Id = SqlHelper.ExecuteScalar("SELECT OBJECT_ID(@Nombre)", ConnectionString, new SqlParameter("@Nombre", StoredName ?? ""));
            // ExecuteScalar can give null when there is no row or DBNull for a SQL NULL, and both
            // count as not found.
            return Id != null && Id != DBNull.Value;
        }

        public List<CLS_ProceduresDbInfo> GetProcedures()
        {
            CLS_ProceduresDbBAL ProceduresDbBAL = new CLS_ProceduresDbBAL();
            List<CLS_ProceduresDbInfo> Procedures = new List<CLS_ProceduresDbInfo>();
            // Each ID triggers its own GetEntityObjects load, so N procedures cost N+1 queries,
            // kept in ID order.
            foreach (DataRow Row in SqlHelper.ExecuteDatatable("SELECT ID FROM DBPROCEDURES ORDER BY ID", PROCNASA.GLOBAL.CONFIG.SystemConnectionString).Rows)
                Procedures.Add(ProceduresDbBAL.GetEntityObjects(Convert.ToInt32(Row["ID"])));
            return Procedures;
        }

        /// <summary>El script guardado con ese nombre, o null.</summary>
        public CLS_ProceduresDbInfo GetProcedurebyName(string Name)
        {
            // Find returns the first entry whose name matches exactly, with case counted, or null.
            return GetProcedures().Find(p => p.Name == Name);
        }

        /// <summary>Tabla temporal con las columnas de los RFCs de notificaciones.</summary>
        public void CreateTableNOT_TMP(string TableName, ref SqlConnection Connection)
        {
            // The script's fixed table name is replaced with TableName, so the caller picks the
            // name that later calls must use.
            string Script = new CLS_RFCNotificaciones69BDAL().CreateTableTMPNotificaciones().Replace("#RESULT_I_NOT69B", TableName);
            using (SqlCommand cmd = new SqlCommand(Script, Connection))
                cmd.ExecuteNonQuery();
        }

        /// <summary>Copia masiva a la tabla (temporal incluida) de la conexión, columna por nombre.</summary>
        public void BulkIns(DataTable dt, string TableName, ref SqlConnection Connection)
        {
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(Connection))
            {
                // Mapping by name lets the DataTable column order differ from the table's, but
                // every column must exist in the destination.
                foreach (DataColumn col in dt.Columns)
                    bulkCopy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                bulkCopy.DestinationTableName = TableName;
                // Measured in seconds.
                bulkCopy.BulkCopyTimeout = 1000;
                bulkCopy.WriteToServer(dt);
            }
        }

        public void DeleteTable(string TableName, ref SqlConnection Connection)
        {
            using (SqlCommand cmd = new SqlCommand("DROP TABLE " + TableName, Connection))
                cmd.ExecuteNonQuery();
        }
    }
}
