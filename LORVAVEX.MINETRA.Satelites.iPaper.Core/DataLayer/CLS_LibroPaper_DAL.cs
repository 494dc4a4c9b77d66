/*
 * Reads, saves and soft-deletes the records of one book, and maps entity objects to and from field
 * lists by reflection. Each SQL call looks up the header table name again through CLS_MAESTRA,
 * using ConnectionString, so that property must hold a usable value first. Guardar reads the
 * entity's Id and sends the fields built by Campos to InsertinBook or UpdateinBook.
 * GetEntityObject does the reverse from a DataRow. Eliminar negates NUM_DOC, which is why
 * Consultar filters on NUM_DOC > 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer
{
    /// <summary>
    /// Acceso a un book de iPaper por su nombre: la tabla se resuelve con CLS_MAESTRA, las altas y cambios
    /// van por Functions.InsertinBook/UpdateinBook y la baja es lógica (NUM_DOC negativo), como en
    /// CLS_BitacoraPaper_DAL.
    /// </summary>
    public class CLS_LibroPaper_DAL
    {
        public string ConnectionString { get; set; }
        public string BookName { get; private set; }

        public CLS_LibroPaper_DAL(string BookName)
        {
            this.BookName = BookName;
            // When the system connection string is null or empty, ConnectionString stays null
            // until a caller assigns it.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                this.ConnectionString = CONFIG.SystemConnectionString;
            }
        }

        /// <summary>
        /// Builds a new CLS_MAESTRA on every call, so the table name is never cached between
        /// queries.
        /// </summary>
        public string GetHeaderTableName()
        {
            CLS_MAESTRA objMaestra = new CLS_MAESTRA()
            {
                ConnectionString = this.ConnectionString
            };
            return objMaestra.GetHeaderTableName(BookName);
        }

        /// <summary>Registros vigentes (NUM_DOC &gt; 0); Condicion se agrega tal cual (p. ej. " AND RFC = @RFC").</summary>
        public DataTable Consultar(string Columnas, string Condicion, params SqlParameter[] Parametros)
        {
            // Columnas, the table name and Condicion are placed into the SQL as plain text, and
            // only Parametros are bound. For example, Columnas "RFC" with Condicion " AND RFC =
            // @RFC" yields "... WHERE NUM_DOC > 0 AND RFC = @RFC", so Condicion must begin with a
            // space.
            return CLS_ConsultaParametros.ExecuteDatatable(String.Format("SELECT {0} FROM {1} WHERE NUM_DOC > 0{2}", Columnas, GetHeaderTableName(), Condicion), ConnectionString, Parametros);
        }

        public int Insertar(List<CLS_FieldValues> FieldValues)
        {
            return Functions.InsertinBook(BookName, FieldValues, null, this.ConnectionString);
        }

        public int Actualizar(List<CLS_FieldValues> FieldValues, int Id)
        {
            return Functions.UpdateinBook(BookName, FieldValues, null, Id, this.ConnectionString);
        }

        public int Eliminar(int Id)
        {
            // Record 42 becomes -42 and disappears from NUM_DOC > 0 queries. The scalar is
            // @@RowCount, so it is 0 when no row with NUM_DOC 42 exists, including one that was
            // already deleted.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(String.Format("UPDATE {0} SET NUM_DOC = (NUM_DOC * -1) WHERE NUM_DOC = @Id; SELECT @@RowCount ", GetHeaderTableName()), ConnectionString, new SqlParameter("@Id", Id)));
        }

        /// <summary>
        /// Columnas de un registro: una por propiedad pública de la entidad (salvo Id), con el nombre de la
        /// propiedad. Una fecha sin asignar no se envía.
        /// </summary>
        public static List<CLS_FieldValues> Campos(object Info)
        {
            List<CLS_FieldValues> FieldValues = new List<CLS_FieldValues>();
            foreach (System.Reflection.PropertyInfo Propiedad in Info.GetType().GetProperties())
            {
                object Valor = Propiedad.GetValue(Info);
                // Id is never sent as a column, because Guardar passes it to Actualizar
                // separately.
                if (Propiedad.Name == "Id")
                    continue;
                // The boxed value's runtime type picks the helper. Any other type, including
                // string or null, falls through to Texto, so null becomes an empty string.
                if (Valor is DateTime)
                {
                    // DateTime.MinValue counts as unset, so that column is omitted rather than
                    // written.
                    if ((DateTime)Valor != DateTime.MinValue)
                        FieldValues.Add(Fecha(Propiedad.Name, (DateTime)Valor));
                }
                else if (Valor is decimal)
                    FieldValues.Add(Numero(Propiedad.Name, (decimal)Valor));
                else if (Valor is int)
                    FieldValues.Add(Entero(Propiedad.Name, (int)Valor));
                else if (Valor is bool)
                    FieldValues.Add(SiNo(Propiedad.Name, (bool)Valor));
                else
                    FieldValues.Add(Texto(Propiedad.Name, Convert.ToString(Valor)));
            }
            return FieldValues;
        }

        /// <summary>Alta cuando Id es 0, cambio en otro caso; regresa el resultado del framework.</summary>
        public int Guardar(object Info)
        {
            // The entity needs a public Id property, or GetProperty returns null and this line
            // throws.
            int Id = Convert.ToInt32(Info.GetType().GetProperty("Id").GetValue(Info));
            if (Id == 0)
                return Insertar(Campos(Info));
            return Actualizar(Campos(Info), Id);
        }

        /// <summary>Llena la entidad con las columnas del renglón que tengan el nombre de una propiedad (Id = NUM_DOC).</summary>
        public static T GetEntityObject<T>(DataRow Row) where T : new()
        {
            T Info = new T();
            foreach (System.Reflection.PropertyInfo Propiedad in typeof(T).GetProperties())
            {
                // Id is filled from NUM_DOC, the same number that Eliminar negates.
                string Columna = Propiedad.Name == "Id" ? "NUM_DOC" : Propiedad.Name;
                // A missing column or a DBNull leaves the property at its default. Other values
                // are converted with the invariant culture.
                if (Row.Table.Columns.Contains(Columna) && Row[Columna] != DBNull.Value)
                    Propiedad.SetValue(Info, Convert.ChangeType(Row[Columna], Propiedad.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return Info;
        }

        public static CLS_FieldValues Texto(string Campo, string Valor)
        {
            return new CLS_FieldValues(Campo, Valor ?? string.Empty, ModEnums.FieldType.VarChar);
        }

        public static CLS_FieldValues Numero(string Campo, decimal Valor)
        {
            // A decimal travels as VarChar text in the invariant culture, so 1234.5 becomes
            // "1234.5" whatever the current culture's decimal separator is.
            return new CLS_FieldValues(Campo, Valor.ToString(System.Globalization.CultureInfo.InvariantCulture), ModEnums.FieldType.VarChar);
        }

        public static CLS_FieldValues Entero(string Campo, int Valor)
        {
            return new CLS_FieldValues(Campo, Valor.ToString(), ModEnums.FieldType.Int);
        }

        public static CLS_FieldValues Fecha(string Campo, DateTime Valor)
        {
            // The value is sent to the second, so fractional seconds are dropped.
            return new CLS_FieldValues(Campo, Valor.ToString("yyyy-MM-dd HH:mm:ss"), ModEnums.FieldType.Date);
        }

        public static CLS_FieldValues SiNo(string Campo, bool Valor)
        {
            // A bool is stored as an Int, with true as "1" and false as "0".
            return new CLS_FieldValues(Campo, Convert.ToInt32(Valor).ToString(), ModEnums.FieldType.Int);
        }
    }
}
