/*
 * Builds the book definition for the downloaded notifications list of Article 69B, either from
 * fixed fields under CHK or from LN69BNotificaciones_Local.xml in the configured layout folder.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;

    /// <summary>
    /// Book LN69BNotificaciones: la lista de notificaciones del Art. 69B descargada. CHK usa la
    /// estructura fija; si no, el layout LN69BNotificaciones_Local.xml de la carpeta de layouts.
    /// </summary>
    public class CLS_LN69BNOTIFICACIONESBAL
    {
        public const string BookName = "LN69BNotificaciones";
        /// <summary>
        /// Passed by ref to the layout reader, so a non-CHK call leaves here the version it gave
        /// the book.
        /// </summary>
        public string TemplateVersion = "1.0.0.1";
        public bool CHK { get; set; }

        public CLS_BookStructure GetBookStructure(string AssemblyName, string OriginalConnection = "")
        {
            // The CHK fields are those of the DOF list plus FhaNotificacionOficioPresuncion,
            // stored as text of up to 200 characters, for eight in all.
            CLS_Template_Field_Collection Fields = CHK ? CLS_BookStructureLN.GetFieldCollection(new[] {
                    CLS_BookStructureLN.Campo("RFC", "Texto", "25"), CLS_BookStructureLN.Campo("Nombre", "Texto", "8000"), CLS_BookStructureLN.Campo("Tipo", "Texto", "100"),
                    CLS_BookStructureLN.Campo("NUM_OFICIO", "Texto", "5000"), CLS_BookStructureLN.Campo("FechaDePublicacion", "Texto", "200"),
                    CLS_BookStructureLN.Campo("FhaNotificacionOficioPresuncion", "Texto", "200"), CLS_BookStructureLN.Campo("FhaAltaDoc", "Fecha", "0"), CLS_BookStructureLN.Campo("URL_doc", "Texto", "5000") })
                : CLS_BookStructureLN.GetFieldCollectionLayout(new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo().DirDescargaXML + "\\LN69BNotificaciones_Local.xml", ref TemplateVersion);
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, BookName, "Tabla para almacenar la lista de notificaciones del Articulo 69B.", TemplateVersion, Fields);
        }
    }
}
