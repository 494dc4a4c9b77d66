/*
 * Reads and writes import log records kept as a header book and a detail book, whose physical
 * table names are looked up at run time through CLS_MAESTRA using BookName and BookDetailName.
 * Writes hand Functions.InsertinBook or UpdateinBook one CLS_FieldValues list for the header and
 * one list per detail line. Reads build SQL text with the resolved table names and run it through
 * SqlHelper against ConnectionString. Loading a record by Id fetches the header row, maps it, and
 * then GetDetalle loads its detail rows. Every method first stores a resolved table name in the
 * shared HeaderTableName field, overwriting what the previous call left there. Deletion negates
 * NUM_DOC instead of removing the row, and the by-Id read skips rows whose NUM_DOC is not
 * positive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.PROCNASA.Common;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.CoreFoundation.Common;

using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer
{
    public class CLS_BitacoraPaper_DAL
    {
        #region Propiedades
        /// <summary>
        /// Stays null when the configured system connection string is empty, so a caller must set
        /// it before any read or write.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Scratch holder for the last resolved table name. GetDetalle stores the detail table name
        /// here, so after a full record load it no longer holds the header table name.
        /// </summary>
        private String HeaderTableName = String.Empty;
        /// <summary>
        /// Logical book name that CLS_MAESTRA.GetHeaderTableName turns into the header table name.
        /// It is also the book name passed to InsertinBook and UpdateinBook.
        /// </summary>
        public const string BookName = "BitacoraPaper";
        /// <summary>
        /// Logical book name that GetDetalle resolves to the table holding the detail lines.
        /// </summary>
        public const string BookDetailName = "BitacoraPaperDET";
        /// <summary>
        /// Source of the header column names that label each CLS_FieldValues entry in Insert and
        /// Update.
        /// </summary>
        public EntityObjects.CLS_BitacoraPaper_Info.FielNames m_FielBitacoraPaper = new EntityObjects.CLS_BitacoraPaper_Info.FielNames();
        /// <summary>
        /// Source of the detail column names used for every detail line built in Insert and Update.
        /// </summary>
        public EntityObjects.CLS_BitacoraPaperDet_Info.FielNames m_FielBitacoraPaperDET = new EntityObjects.CLS_BitacoraPaperDet_Info.FielNames();
        #endregion

        #region Constructors

        public CLS_BitacoraPaper_DAL()
        {
            // Only a non-empty configured value is copied, so a null or empty configuration leaves
            // ConnectionString at null.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                this.ConnectionString = CONFIG.SystemConnectionString;
            }
        }

        #endregion

        #region Get Entity Object

        /// <summary>
        /// Maps one header row to an entity. Each column is copied only when it is not DBNull, so a
        /// null column keeps the entity's default value for that property.
        /// </summary>
        public EntityObjects.CLS_BitacoraPaper_Info GetEntityObject(System.Data.DataRow row)
        {
            CLS_BitacoraPaper_Info entidad = new CLS_BitacoraPaper_Info();
            try
            {
                if (row["NUM_DOC"] != System.DBNull.Value)
                {
                    entidad.Id = Convert.ToInt32(row["NUM_DOC"]);
                }

                if (row["FileName"] != System.DBNull.Value)
                {
                    entidad.FileName = Convert.ToString(row["FileName"]);
                }
                if (row["FechaImportacion"] != System.DBNull.Value)
                {
                    // A non-null value whose text is empty becomes DateTime's default value (year
                    // 1, January 1) instead of going to Convert.ToDateTime.
                    if (!String.IsNullOrEmpty(row["FechaImportacion"].ToString()))
                        entidad.FechaImportacion = Convert.ToDateTime(row["FechaImportacion"]);
                    else
                        entidad.FechaImportacion = new DateTime();
                }
                if (row["UsuarioPaper"] != System.DBNull.Value)
                {
                    entidad.UsuarioPaper = Convert.ToString(row["UsuarioPaper"]);
                }
                if (row["Procesado"] != System.DBNull.Value)
                {
                    // The value is converted through its text form, so that text must read True or
                    // False in any letter case for Convert.ToBoolean(string) to accept it.
                    entidad.Procesado = Convert.ToBoolean(row["Procesado"].ToString());
                }
                if (row["ErrorImportacion"] != System.DBNull.Value)
                {
                    entidad.ErrorImportacion = Convert.ToString(row["ErrorImportacion"]);
                }
                // Details are loaded only when the row has a document number. GetDetalle returns
                // null rather than an empty list when there are no detail rows or the lookup
                // fails.
                if (row["NUM_DOC"] != System.DBNull.Value)
                {
                    entidad.Detalles = GetDetalle(entidad.Id);
                }

                return entidad;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing column, reaches the caller as a plain Exception
                // that carries only the original message.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Returns null when the header table name does not resolve or when no row matches. A match
        /// returns the mapped entity together with its details.
        /// </summary>
        public EntityObjects.CLS_BitacoraPaper_Info GetEntityObject(int Id)
        {
            try
            {
                EntityObjects.CLS_BitacoraPaper_Info entidad = new CLS_BitacoraPaper_Info();
                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // The NUM_DOC > 0 condition leaves out rows that Delete has negated. For
                    // example, after Delete(15) the row holds -15, so GetEntityObject(15) finds
                    // nothing.
                    DataTable table = SqlHelper.ExecuteDatatable(String.Format("SELECT * FROM {0} WHERE (NUM_DOC > 0) AND (NUM_DOC = {1})", HeaderTableName, Id), ConnectionString);

                    if (table != null && table.Rows.Count > 0)
                    {
                        // Only the first matching row is mapped. The row overload then calls
                        // GetDetalle, which overwrites HeaderTableName with the detail table name.
                        return GetEntityObject(table.Rows[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return null;
        }

        #endregion


        #region Rutinas para Guardar

        /// <summary>
        /// Returns whatever InsertinBook returns. It returns 0 when EntityObject is null or the
        /// header table name does not resolve.
        /// </summary>
        public int Insert(EntityObjects.CLS_BitacoraPaper_Info EntityObject)
        {
            try
            {

                if (EntityObject != null)
                {
                    List<CLS_FieldValues> FieldValues = new List<CLS_FieldValues>();
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.FileName, EntityObject.FileName, LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.VarChar));
                    // DateTime.ToString() with no format uses the current culture, so the date
                    // text handed to InsertinBook follows the culture of the running thread.
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.FechaImportacion, EntityObject.FechaImportacion.ToString(), LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.Date));
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.UsuarioPaper, EntityObject.UsuarioPaper, LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.VarChar));
                    // Convert.ToInt32 on a bool gives 1 for true and 0 for false, so the flag is
                    // passed as the text "1" or "0" with the Int field type.
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.Procesado, Convert.ToInt32(EntityObject.Procesado).ToString(), ModEnums.FieldType.Int));
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.ErrorImportacion, EntityObject.ErrorImportacion, ModEnums.FieldType.VarChar));

                    // Each inner list describes one detail line. The order of the inner lists
                    // follows the enumeration order of Detalles.
                    List<List<CLS_FieldValues>> FieldDetaValues = new List<List<CLS_FieldValues>>();

                    if (EntityObject.Detalles != null)
                    {
                        foreach (EntityObjects.CLS_BitacoraPaperDet_Info item in EntityObject.Detalles)
                        {
                            List<CLS_FieldValues> FieldValuesDet = new List<CLS_FieldValues>();
                            // This column set for a detail line matches the one in Update, so a
                            // new detail column has to be added in both methods.
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.Linea, item.Linea.ToString(), ModEnums.FieldType.Int));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.Origen, item.Origen, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.CfdiUUID, item.CfdiUUID, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.Importado, Convert.ToInt32(item.Importado).ToString(), ModEnums.FieldType.Int));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.ErrorPaper, item.ErrorPaper, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.PaymentNumRegistroSAP, item.PaymentNumRegistroSAP, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.CFDINumRegistroSAP, item.CFDINumRegistroSAP, ModEnums.FieldType.VarChar));
                            FieldDetaValues.Add(FieldValuesDet);
                        }
                    }
                    else
                    {
                        // A null Detalles collection is passed on as null, while an empty
                        // collection is passed on as an empty list. InsertinBook therefore
                        // receives different values for these two cases.
                        FieldDetaValues = null;
                    }

                    CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                    {
                        ConnectionString = this.ConnectionString
                    };
                    // The table name is resolved only to check that the book exists. InsertinBook
                    // itself is given BookName, not the resolved table name.
                    HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        return Functions.InsertinBook(BookName, FieldValues, FieldDetaValues, this.ConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Builds the same header and detail value lists as Insert, then calls UpdateinBook with
        /// EntityObject.Id to identify the record. It returns 0 when EntityObject is null or the
        /// book does not resolve.
        /// </summary>
        public int Update(EntityObjects.CLS_BitacoraPaper_Info EntityObject)
        {
            try
            {

                if (EntityObject != null)
                {
                    List<CLS_FieldValues> FieldValues = new List<CLS_FieldValues>();
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.FileName, EntityObject.FileName, LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.VarChar));
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.FechaImportacion, EntityObject.FechaImportacion.ToString(), LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.Date));
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.UsuarioPaper, EntityObject.UsuarioPaper, LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.VarChar));
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.Procesado, Convert.ToInt32(EntityObject.Procesado).ToString(), ModEnums.FieldType.Int));
                    FieldValues.Add(new CLS_FieldValues(this.m_FielBitacoraPaper.ErrorImportacion, EntityObject.ErrorImportacion, ModEnums.FieldType.VarChar));

                    List<List<CLS_FieldValues>> FieldDetaValues = new List<List<CLS_FieldValues>>();

                    if (EntityObject.Detalles != null)
                    {
                        foreach (EntityObjects.CLS_BitacoraPaperDet_Info item in EntityObject.Detalles)
                        {
                            List<CLS_FieldValues> FieldValuesDet = new List<CLS_FieldValues>();
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.Linea, item.Linea.ToString(), ModEnums.FieldType.Int));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.Origen, item.Origen, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.CfdiUUID, item.CfdiUUID, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.Importado, Convert.ToInt32(item.Importado).ToString(), ModEnums.FieldType.Int));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.ErrorPaper, item.ErrorPaper, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.PaymentNumRegistroSAP, item.PaymentNumRegistroSAP, ModEnums.FieldType.VarChar));
                            FieldValuesDet.Add(new CLS_FieldValues(this.m_FielBitacoraPaperDET.CFDINumRegistroSAP, item.CFDINumRegistroSAP, ModEnums.FieldType.VarChar));
                            FieldDetaValues.Add(FieldValuesDet);
                        }
                    }
                    else
                    {
                        // As in Insert, a null Detalles collection reaches UpdateinBook as null,
                        // and an empty collection reaches it as an empty list.
                        FieldDetaValues = null;
                    }

                    CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                    {
                        ConnectionString = this.ConnectionString
                    };
                    HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        // EntityObject.Id is the NUM_DOC read by GetEntityObject, so an entity
                        // built from scratch with Id 0 does not point at an existing record.
                        return Functions.UpdateinBook(BookName, FieldValues, FieldDetaValues,EntityObject.Id, this.ConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Soft delete of a header record by Id. It returns the number of rows changed, and it also
        /// returns 0 when the book does not resolve or the call throws.
        /// </summary>
        public int Delete(int Id)
        {
            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);

                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // Negating NUM_DOC keeps the row but hides it from the by-Id read: with Id 15
                    // the row becomes -15, and SELECT @@RowCount makes the scalar 1. Only the
                    // header table is touched, so detail rows keep their positive NUM_DOC.
                    return Convert.ToInt32(SqlHelper.ExecuteScalar(String.Format("UPDATE {0} SET NUM_DOC = (NUM_DOC * -1) WHERE NUM_DOC = {1}; SELECT @@RowCount ", HeaderTableName, Id), ConnectionString));
                }
            }
            catch
            {

            }

            // An exception from the name lookup or the update is caught above and also ends here
            // as 0.
            return 0;
        }

        #endregion


        #region Consultas

        /// <summary>
        /// Returns 0 when the file has not been processed; a failed lookup reaches the caller.
        /// </summary>
        public int ValidarArchivo(string FileName)
        {
            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // ExecuteScalar returns the first column of the first matching row, and
                    // Convert.ToInt32 turns the null that comes back for no rows into 0. Single
                    // quotes in the name are doubled before embedding, for example O'Brien.xml
                    // becomes O''Brien.xml, and a null name is treated as empty.
                    return Convert.ToInt32(SqlHelper.ExecuteScalar(String.Format("SELECT * FROM {0} WHERE FileName='{1}' and Procesado=1", HeaderTableName, (FileName ?? string.Empty).Replace("'", "''"))
                                                                , ConnectionString));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Returns one row per detail line of the processed header records that match the file
        /// name, with some columns renamed for display. It returns null when the book does not
        /// resolve or anything throws.
        /// </summary>
        public System.Data.DataTable CargarBitacora(string FileName)
        {
            try
            {
                string detailTableName;
                int idBook = 0;

                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                // The book id and the detail table name are looked up from the resolved header
                // name. These two lookups run before the empty-name check below.
                idBook = objMaestra.GetBookIdbyTableName(HeaderTableName);
                detailTableName = objMaestra.GetDetailTableName(idBook);
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // The left outer join still returns a row for a header that has no detail
                    // lines, with every BD column null. Origen is returned as DocumentCode,
                    // CFDIUUID as UUID, and ErrorPaper as Error.
                    return SqlHelper.ExecuteDatatable(String.Format("select BD.Linea," +
                                                                        "BD.Origen as DocumentCode," +
                                                                        "BD.CFDIUUID as UUID," +
                                                                        "BD.Importado," +
                                                                        "BD.ErrorPaper as Error," +
                                                                        "BD.PaymentNumRegistroSAP," +
                                                                        "BD.CfdiNumRegistroSAP" +
                                                                    " from {0} BP left outer join {1} BD on BP.NUM_DOC=BD.NUM_DOC " +
                                                                    "where filename='{2}' and procesado=1"
                                                                , HeaderTableName, detailTableName, (FileName ?? string.Empty).Replace("'", "''"))
                                                                 , ConnectionString);
                }
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Returns every header row without a filter, including rows that Delete has negated. It
        /// returns null when the book does not resolve or the query throws.
        /// </summary>
        public System.Data.DataTable CargarBitacora()
        {
            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    return SqlHelper.ExecuteDatatable(String.Format("select * from {0}",HeaderTableName)
                                                                 , ConnectionString);
                }
            }
            catch
            {

            }
            return null;
        }

        #endregion


        #region Consultas Detalles

        /// <summary>
        /// Loads the detail lines of one document from the table resolved from BookDetailName. Both
        /// no rows and any exception give null.
        /// </summary>
        public List<EntityObjects.CLS_BitacoraPaperDet_Info> GetDetalle(int Id)
        {
            DataTable table;
            string Cadena = string.Empty;

            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                // This replaces whatever header table name the shared field held with the detail
                // table name.
                HeaderTableName = objMaestra.GetHeaderTableName(BookDetailName);
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    Cadena = String.Format("SELECT * FROM {0} WHERE NUM_DOC={1}", HeaderTableName, Id);
                }

                // When the detail name does not resolve, Cadena keeps its initial empty value and
                // is still handed to ExecuteDatatable.
                table = SqlHelper.ExecuteDatatable(Cadena, ConnectionString);
                if (table != null && table.Rows.Count > 0)
                {
                    List<EntityObjects.CLS_BitacoraPaperDet_Info> Detal = new List<EntityObjects.CLS_BitacoraPaperDet_Info>();

                    foreach (DataRow item in table.Rows)
                    {
                        // GetDetalEntityObject returns null when a row cannot be mapped, and that
                        // null is added to the list as an entry.
                        Detal.Add(GetDetalEntityObject(item));
                    }
                    return Detal;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Maps one detail row. Columns are copied only when not DBNull, and any failure, including
        /// a missing column, gives null instead of an exception.
        /// </summary>
        public EntityObjects.CLS_BitacoraPaperDet_Info GetDetalEntityObject(System.Data.DataRow Row)
        {
            try
            {
                CLS_BitacoraPaperDet_Info Fila = new CLS_BitacoraPaperDet_Info();
                if (Row["NUM_DOC"] != System.DBNull.Value)
                {
                    // Id holds the NUM_DOC of the header that owns this detail line.
                    Fila.Id = Convert.ToInt32(Row["NUM_DOC"]);
                }

                if (Row["Linea"] != System.DBNull.Value)
                {
                    Fila.Linea = Convert.ToInt32(Row["Linea"]);
                }
                if (Row["Origen"] != System.DBNull.Value)
                {
                    Fila.Origen = Convert.ToString(Row["Origen"]);
                }
                if (Row["CfdiUUID"] != System.DBNull.Value)
                {
                    Fila.CfdiUUID = Convert.ToString(Row["CfdiUUID"]);
                }
                if (Row["Importado"] != System.DBNull.Value)
                {
                    // As with Procesado, the column's text must read True or False for
                    // Convert.ToBoolean(string) to accept it.
                    Fila.Importado = Convert.ToBoolean(Row["Importado"].ToString());
                }
                if (Row["ErrorPaper"] != System.DBNull.Value)
                {
                    Fila.ErrorPaper = Convert.ToString(Row["ErrorPaper"]);
                }
                if (Row["CFDINumRegistroSAP"] != System.DBNull.Value)
                {
                    Fila.CFDINumRegistroSAP = Convert.ToString(Row["CFDINumRegistroSAP"]);
                }
                if (Row["PaymentNumRegistroSAP"] != System.DBNull.Value)
                {
                    Fila.PaymentNumRegistroSAP = Convert.ToString(Row["PaymentNumRegistroSAP"]);
                }

                return Fila;
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Returns the raw detail columns of one document with their original names, not the
        /// renamed columns that CargarBitacora(string) returns. It has no processed filter and
        /// returns null when the query throws.
        /// </summary>
        public System.Data.DataTable CargarDetallesBitacora(int id)
        {
            try
            {
                string detailTableName;
                int idBook = 0;

                CLS_MAESTRA objMaestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);
                idBook = objMaestra.GetBookIdbyTableName(HeaderTableName);
                // The detail table is found through the header book's id, not through
                // BookDetailName as GetDetalle does.
                detailTableName = objMaestra.GetDetailTableName(idBook);
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // The id is used as given, so a document that Delete has negated still returns
                    // its detail lines under its original positive id.
                    return SqlHelper.ExecuteDatatable(String.Format("select BD.Linea,BD.Origen,BD.CFDIUUID,BD.Importado,BD.ErrorPaper,BD.PaymentNumRegistroSAP,BD.CFDINumRegistroSAP from {0} BD where BD.NUM_DOC={1}",
                                                             detailTableName, id), ConnectionString);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        #endregion
    }
}
