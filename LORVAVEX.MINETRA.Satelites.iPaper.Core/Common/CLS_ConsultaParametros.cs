using System;
using System.Data;
using System.Data.SqlClient;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.Common
{
    /// <summary>
    /// Consultas con parámetros para los valores que llegan de las pantallas (RFC, números de registro, nombres).
    /// Abre su propia conexión: no se usa dentro de la verificación de tablas (ahí todo pasa por SqlHelper).
    /// </summary>
    public static class CLS_ConsultaParametros
    {
        public static DataTable ExecuteDatatable(string Sql, string ConnectionString, params SqlParameter[] Parametros)
        {
            using (SqlConnection Conexion = new SqlConnection(ConnectionString))
            using (SqlCommand Comando = new SqlCommand(Sql, Conexion))
            {
                Comando.Parameters.AddRange(Parametros);
                DataTable Tabla = new DataTable();
                new SqlDataAdapter(Comando).Fill(Tabla);
                return Tabla;
            }
        }

        public static object ExecuteScalar(string Sql, string ConnectionString, params SqlParameter[] Parametros)
        {
            using (SqlConnection Conexion = new SqlConnection(ConnectionString))
            using (SqlCommand Comando = new SqlCommand(Sql, Conexion))
            {
                Comando.Parameters.AddRange(Parametros);
                Conexion.Open();
                return Comando.ExecuteScalar();
            }
        }

        public static int ExecuteNonQuery(string Sql, string ConnectionString, params SqlParameter[] Parametros)
        {
            using (SqlConnection Conexion = new SqlConnection(ConnectionString))
            using (SqlCommand Comando = new SqlCommand(Sql, Conexion))
            {
                Comando.Parameters.AddRange(Parametros);
                Conexion.Open();
                return Comando.ExecuteNonQuery();
            }
        }

        /// <summary>Parámetro de texto; null se envía como DBNull.</summary>
        public static SqlParameter Texto(string Nombre, string Valor)
        {
            return new SqlParameter(Nombre, SqlDbType.VarChar, 4000) { Value = (object)Valor ?? DBNull.Value };
        }
    }
}
