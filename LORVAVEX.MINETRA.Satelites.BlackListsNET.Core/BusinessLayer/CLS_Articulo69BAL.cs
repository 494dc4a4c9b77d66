/*
 * Business layer for the RFCArticulo69 book. Most members forward to one CLS_Articulo69DAL
 * instance whose ConnectionString this class exposes, while methods that take a SqlConnection run
 * on the caller's connection instead. The temporary result table is handled in two steps:
 * CreateStoredProcedureTableTMP stores the DAL's creation script under NameProcedureArt69, and
 * ExecuteProcedureTMP loads it by that name and runs it, so the script must be stored first.
 * GetBookStructure picks between a fixed field list and the downloaded layout according to CHK.
 * The Mail methods register the e-mail templates keyed by the Envio constants.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Business layer del book RFCArticulo69, gemelo de CLS_Articulo69BBis_BAL para el Art. 69.
    /// </summary>
    public class CLS_Articulo69BAL
    {
        private CLS_Articulo69DAL _Articulo69DAO = new CLS_Articulo69DAL();

        public const string BookName = "RFCArticulo69";
        public const string TemplateVersion = "4.2.3.4";
        public const string EnvioCorreoListaNegra = "EnvioCorreoArt69";
        public const string EnvioVerificacionA69 = "VerificacionArticulo69";
        public const string NameProcedureArt69 = "CREATE_RESULT_I_SAT69";
        public const string CodeProcedureArt69 = "PROCEDURE_ART69";
        public const string EnvioNuevosRFCS = "EnviosNuevosRFCS_A69";
        /// <summary>
        /// Starts at TemplateVersion and is overwritten through ref by GetFieldCollectionLayout
        /// when the layout XML has a Layout row. It keeps the last value read for the life of the
        /// instance.
        /// </summary>
        public string TemplateVersionDinamic = TemplateVersion;

        /// <summary>
        /// Nothing is stored here: reading and writing go straight to the DAL instance, so set it
        /// before calling the DAL methods that take no connection.
        /// </summary>
        public string ConnectionString { get { return _Articulo69DAO.ConnectionString; } set { _Articulo69DAO.ConnectionString = value; } }
        /// <summary>
        /// Defaults to false, which makes GetBookStructure read the downloaded layout XML instead
        /// of the fixed field list.
        /// </summary>
        public bool CHK { get; set; }

        public int AlterBook69() { return _Articulo69DAO.AlterBook69(); }
        public void UpdateTypeA69() { _Articulo69DAO.UpdateTypeA69(); }
        public void VerifyDefaultProceduresA69(bool FromCHK) { _Articulo69DAO.VerifyDefaultProceduresA69(FromCHK); }
        public string CreateTableTMPArt69() { return _Articulo69DAO.CreateTableTMPArt69(); }
        /// <summary>
        /// NameProcedureArt69 is the key that ExecuteProcedureTMP later looks the script up by, so
        /// both methods must use the same constant.
        /// </summary>
        public int CreateStoredProcedureTableTMP() { return CLS_ProcedimientosTMPLN.Guarda(NameProcedureArt69, CodeProcedureArt69, "Procedimiento para crear tabla #RESULT_I_SAT69", new CLS_Articulo69DAL().CreateTableTMPArt69()); }
        public void ExecuteProcedureTMP(SqlConnection Connection) { _Articulo69DAO.ExecuteProcedureTMP(CLS_ProcedimientosTMPLN.Script(NameProcedureArt69), Connection); }
        public DataTable VerificacionLocal(CLS_Enums_Info.OriginType Origen, string RFCs, SqlConnection Connection) { return _Articulo69DAO.VerificacionLocal(Origen, RFCs, Connection); }
        public DataTable InsertBookA69(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return _Articulo69DAO.InsertBookA69(Origen, Usuario, Connection); }
        public DataTable LoadGridGeneralA69(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection) { return _Articulo69DAO.LoadGridGeneralA69(Verificar, TipoVerificacion, Origen, Connection); }
        public DataTable LoadGridIndividualA69(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection) { return _Articulo69DAO.LoadGridIndividualA69(Origen, Verificacion, TipoVerificacion, RFCs, Connection); }
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus) { return _Articulo69DAO.CambiarEstatusInvestigacion(ListaID, Estatus); }
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus) { return _Articulo69DAO.CambiarEstatusInvestigacionSATGeneral(ListaRfcs, Estatus); }
        public string ScriptsNewRFCsA69() { return _Articulo69DAO.ScriptsNewRFCsA69(); }
        /// <summary>
        /// The report name is fixed to CLS_ReportsBAL.ReportNewRFCA69; only Rango comes from the
        /// caller.
        /// </summary>
        public DataTable ExecReportNewRFCs(int Rango) { return _Articulo69DAO.ExecReportNewRFCs(CLS_ReportsBAL.ReportNewRFCA69, Rango); }

        /// <summary>
        /// Stored under EnvioCorreoListaNegra with a fixed subject and HTML body, whereas the two
        /// methods below build their bodies through CLS_PlantillasCorreoLN helpers.
        /// </summary>
        public void MailTemplateArt69() { CLS_PlantillasCorreoLN.GetOrCreate(EnvioCorreoListaNegra, "Resumen Consolidado Lista Negra", "<P><FONT face=Arial>El proceso autómatico para la verificación del Art. 69 se ha ejecutado. El resultado lo puede ver en el archivo adjunto.</FONT></P>"); }
        public void MailTemplateVerificationArticle69() { CLS_PlantillasCorreoLN.GetOrCreate(EnvioVerificacionA69, "Reporte de Estados de RFCs bajo el Articulo 69 SAT.", CLS_PlantillasCorreoLN.Verificacion("Articulo 69", "SAT")); }
        public void MailTemplateVerificationArticle69new() { CLS_PlantillasCorreoLN.GetOrCreate(EnvioNuevosRFCS, "Nuevos RFCs en listas negras.", CLS_PlantillasCorreoLN.NuevosRFCs("Art. 69")); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // With CHK set, the book gets 21 fixed fields, from RFC at Y 25 to ValorOriginal at Y
            // 425, and the 8000-long text fields are capped at width 500. Otherwise the fields
            // come from BlackList_A69_Local.xml in the configured DirDescargaXML folder, and
            // DataSet.ReadXml throws if that file is missing.
            CLS_Template_Field_Collection Fields = CHK ? CLS_BookStructureLN.GetFieldCollection(new[] {
                    CLS_BookStructureLN.Campo("RFC", "Texto", "50"), CLS_BookStructureLN.Campo("Nombre", "Texto", "8000"), CLS_BookStructureLN.Campo("Tipo", "Texto", "100"),
                    CLS_BookStructureLN.Campo("SubTipo", "Texto", "100"), CLS_BookStructureLN.Campo("FechaPublicacion", "Texto", "100"), CLS_BookStructureLN.Campo("FechaInicialCorregida", "Fecha", "0"),
                    CLS_BookStructureLN.Campo("Motivo", "Texto", "8000"), CLS_BookStructureLN.Campo("Monto", "Texto", "8000"), CLS_BookStructureLN.Campo("EntidadFederativa", "Texto", "500"),
                    CLS_BookStructureLN.Campo("FechaCancelacionCSD", "Texto", "100"), CLS_BookStructureLN.Campo("AdministracionCancelacion", "Texto", "100"), CLS_BookStructureLN.Campo("Ejercicio", "Texto", "100"),
                    CLS_BookStructureLN.Campo("Periodo", "Texto", "100"), CLS_BookStructureLN.Campo("Origen", "Texto", "50"), CLS_BookStructureLN.Campo("FechaValidacionRFC", "Fecha", "0"),
                    CLS_BookStructureLN.Campo("EstatusInvestigacion", "Texto", "500"), CLS_BookStructureLN.Campo("UsuarioCambioEstatus", "Texto", "50"),
                    CLS_BookStructureLN.Campo("EstatusInvestigacionGeneral", "Texto", "500"), CLS_BookStructureLN.Campo("UsuarioCambioEstatusGeneral", "Texto", "50"),
                    CLS_BookStructureLN.Campo("Warning", "SINO", "0"), CLS_BookStructureLN.Campo("ValorOriginal", "Texto", "8000") })
                : CLS_BookStructureLN.GetFieldCollectionLayout(new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo().DirDescargaXML + "\\BlackList_A69_Local.xml", ref TemplateVersionDinamic);
            // The version is chosen after the fields are built, so in the layout case it is the
            // version just read from the XML. The CHK case always uses the constant 4.2.3.4.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, BookName, "Tabla para almacenar RFC del Articulo 69.", CHK ? TemplateVersion : TemplateVersionDinamic, Fields);
        }
    }
}
