/*
 * Keeps the general BlackListsNET settings in the ConfiguracionLN book: InsertDefaultConfig seeds
 * one empty row, GetGeneralConfigInfo reads the row with the lowest folio above 0, and Save
 * updates that row or inserts a new one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Configuración general (book ConfiguracionLN): un registro con las carpetas de descarga.
    /// </summary>
    public class CLS_ConfiguracionLNDAL : CLS_LNBase_DAL
    {
        public const string BookName = "ConfiguracionLN";

        public void InsertDefaultConfig()
        {
            // The condition 1 = 1 inserts only while the book has no row with NUM_DOC above 0;
            // URLNotificaciones and URLNASA are seeded here but not read or saved by this class.
            InsertaRegistroCHK(BookName, "1 = 1", "DirDescargaXML, DirDescargaCSV, IdProject, URLNotificaciones, URLNASA", "'', '', 0, '', ''");
        }

        /// <summary>El primer registro, o null si no hay ninguno.</summary>
        public CLS_ConfiguracionLNInfo GetGeneralConfigInfo()
        {
            DataTable dt = Consulta("SELECT TOP 1 * FROM " + GetHeaderTable(BookName) + " WHERE NUM_DOC > 0 ORDER BY NUM_DOC");
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            return new CLS_ConfiguracionLNInfo
            {
                Id = Convert.ToInt32(r["NUM_DOC"]),
                DirDescargaXML = r["DirDescargaXML"].ToString(),
                DirDescargaCSV = r["DirDescargaCSV"].ToString(),
                IdProject = r["IdProject"] == DBNull.Value ? 0 : Convert.ToInt32(r["IdProject"])
            };
        }

        public int Save(CLS_ConfiguracionLNInfo Info)
        {
            var Valores = new Dictionary<string, object> { { "DirDescargaXML", Info.DirDescargaXML ?? "" }, { "DirDescargaCSV", Info.DirDescargaCSV ?? "" }, { "IdProject", Info.IdProject } };
            // Id 0 inserts and stores the new folio in Info.Id; null folders are saved as empty
            // strings.
            return Info.Id > 0 ? ActualizaRegistro(BookName, Info.Id, Valores) : (Info.Id = InsertaRegistro(BookName, Valores));
        }
    }
}
