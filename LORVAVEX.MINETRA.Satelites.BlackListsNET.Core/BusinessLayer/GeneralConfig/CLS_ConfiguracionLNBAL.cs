/*
 * Reads, saves and seeds the general configuration of BlackListsNET and defines its book. Other
 * classes create a fresh instance just to read DirDescargaXML, the folder that holds the XML
 * layouts of the lists.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

    /// <summary>
    /// Configuración general de BlackListsNET (carpetas de descarga de layouts XML y CSV y proyecto).
    /// </summary>
    public class CLS_ConfiguracionLNBAL
    {
        private CLS_ConfiguracionLNDAL _ConfiguracionLNDAO = new CLS_ConfiguracionLNDAL();
        public const string TemplateVersion = "1.0.0.1";

        /// <summary>
        /// Forwards to the DAL, so every read and save made through this instance uses the
        /// connection set here.
        /// </summary>
        public string ConnectionString { get { return _ConfiguracionLNDAO.ConnectionString; } set { _ConfiguracionLNDAO.ConnectionString = value; } }

        public CLS_ConfiguracionLNInfo GetGeneralConfigInfo() { return _ConfiguracionLNDAO.GetGeneralConfigInfo(); }
        public int Save(CLS_ConfiguracionLNInfo Info) { return _ConfiguracionLNDAO.Save(Info); }
        public void InsertDefaultConfig() { _ConfiguracionLNDAO.InsertDefaultConfig(); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Five fields: the XML and CSV download folders, the project Id, and two URL fields of
            // up to 500 characters each.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, CLS_ConfiguracionLNDAL.BookName, "Configuración general de BlackListsNET.", TemplateVersion,
                CLS_BookStructureLN.Campo("DirDescargaXML", "Texto", "500"), CLS_BookStructureLN.Campo("DirDescargaCSV", "Texto", "500"), CLS_BookStructureLN.Campo("IdProject", "Numero", "0"),
                CLS_BookStructureLN.Campo("URLNotificaciones", "Texto", "500"), CLS_BookStructureLN.Campo("URLNASA", "Texto", "500"));
        }
    }
}
