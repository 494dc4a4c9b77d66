/*
 * Business layer for the RFCArticulo69B book, built like the Art. 69 one. Most members forward to
 * one CLS_Articulo69BDAL instance that holds the ConnectionString, and methods taking a
 * SqlConnection run on the caller's connection. The temporary result table is created by storing
 * the DAL's script under NameProcedureArt69B and later running it by that name. The class adds
 * date handling for the SAT list (GetNewDateLN, GetFECHAFORMATEADA and the InfoSAT methods), a
 * four-label verification template, and a download template taken from CLS_Articulo69BBis_BAL.
 * GetBookStructure chooses fixed fields or the downloaded layout according to CHK.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Business layer del book RFCArticulo69B, gemelo de CLS_Articulo69BBis_BAL para el Art. 69B;
    /// también corrige las fechas InfoSAT de la lista LN69B.
    /// </summary>
    public class CLS_Articulo69B_BAL
    {
        private CLS_Articulo69BDAL _Articulo69BDAO = new CLS_Articulo69BDAL();

        public const string BookName = "RFCArticulo69B";
        public const string TemplateVersion = "4.2.3.4";
        public const string EnvioCorreoListaNegra = "EnvioCorreoArt69B";
        public const string EnvioVerificacionA69B = "VerificacionArticulo69B";
        public const string DescargaSAT = "DescargaLocalSAT";
        public const string NameProcedureArt69B = "CREATE_RESULT_I_SAT69B";
        public const string CodeProcedureArt69B = "PROCEDURE_ART69B";
        public const string EnvioNuevosRFCS = "EnviosNuevosRFCS_A69B";
        public string TemplateVersionDinamic = TemplateVersion;

        /// <summary>
        /// Forwards to the DAL instance, and nothing is kept in this class.
        /// </summary>
        public string ConnectionString { get { return _Articulo69BDAO.ConnectionString; } set { _Articulo69BDAO.ConnectionString = value; } }
        /// <summary>
        /// False by default, so GetBookStructure reads BlackList_A69B_Local.xml unless a caller
        /// sets it.
        /// </summary>
        public bool CHK { get; set; }

        public int AlterBook69B() { return _Articulo69BDAO.AlterBook69B(); }
        public void UpdateTypeA69B() { _Articulo69BDAO.UpdateTypeA69B(); }
        public void VerifyDefaultProceduresA69B(bool FromCHK) { _Articulo69BDAO.VerifyDefaultProceduresA69B(FromCHK); }
        public string CreateTableTMPArt69B() { return _Articulo69BDAO.CreateTableTMPArt69B(); }
        /// <summary>
        /// Stores the script under NameProcedureArt69B, and ExecuteProcedureTMP finds it only by
        /// that same name.
        /// </summary>
        public int CreateStoredProcedureTableTMP() { return CLS_ProcedimientosTMPLN.Guarda(NameProcedureArt69B, CodeProcedureArt69B, "Procedimiento para crear tabla #RESULT_I_SAT69B", new CLS_Articulo69BDAL().CreateTableTMPArt69B()); }
        /// <summary>
        /// Runs, on the caller's connection, the script that CreateStoredProcedureTableTMP stored
        /// under NameProcedureArt69B.
        /// </summary>
        public void ExecuteProcedureTMP(SqlConnection Connection) { _Articulo69BDAO.ExecuteProcedureTMP(CLS_ProcedimientosTMPLN.Script(NameProcedureArt69B), Connection); }
        public DataTable VerificacionLocal(CLS_Enums_Info.OriginType Origen, string RFCs, SqlConnection Connection) { return _Articulo69BDAO.VerificacionLocal(Origen, RFCs, Connection); }
        public DataTable InsertBookA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return _Articulo69BDAO.InsertBookA69B(Origen, Usuario, Connection); }
        public DataTable LoadGridGeneralA69B(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection) { return _Articulo69BDAO.LoadGridGeneralA69B(Verificar, TipoVerificacion, Origen, Connection); }
        public DataTable LoadGridIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection) { return _Articulo69BDAO.LoadGridIndividualA69B(Origen, Verificacion, TipoVerificacion, RFCs, Connection); }
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus) { return _Articulo69BDAO.CambiarEstatusInvestigacion(ListaID, Estatus); }
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus) { return _Articulo69BDAO.CambiarEstatusInvestigacionSATGeneral(ListaRfcs, Estatus); }
        public string ScriptsNewRFCsA69B() { return _Articulo69BDAO.ScriptsNewRFCsA69B(); }
        /// <summary>
        /// The report name is fixed to CLS_ReportsBAL.ReportNewRFCA69B, and Rango is passed
        /// through.
        /// </summary>
        public DataTable ExecReportNewRFCs(int Rango) { return _Articulo69BDAO.ExecReportNewRFCs(CLS_ReportsBAL.ReportNewRFCA69B, Rango); }
        /// <summary>
        /// Both forward with no connection argument, so they rely on the DAL's own connection
        /// handling.
        /// </summary>
        public void GetNewDateLN() { _Articulo69BDAO.GetNewDateLN(); }
        public void GetFECHAFORMATEADA() { _Articulo69BDAO.GetFECHAFORMATEADA(); }

        /// <summary>
        /// These InfoSAT methods only forward. The three that take a SqlConnection run on it, while
        /// CreateInfoSATFieldsDS takes none.
        /// </summary>
        public DataSet CreateInfoSATFieldsDS() { return _Articulo69BDAO.CreateInfoSATFieldsDS(); }
        public DataTable GetDatesSAT(SqlConnection Connection) { return _Articulo69BDAO.GetDatesSAT(Connection); }
        public void CreateTableTempRFCarticulo69BInfoSAT(SqlConnection Connection) { _Articulo69BDAO.CreateTableTempRFCarticulo69BInfoSAT(Connection); }
        public void UpdateInfoSATDates(SqlConnection Connection) { _Articulo69BDAO.UpdateInfoSATDates(Connection); }

        public void MailTemplateArt69B() { CLS_PlantillasCorreoLN.GetOrCreate(EnvioCorreoListaNegra, "Resumen Consolidado Lista Negra", "<P><FONT face=Arial>El proceso autómatico para la verificación del Art. 69B se ha ejecutado. El resultado lo puede ver en el archivo adjunto.</FONT></P>"); }
        /// <summary>
        /// Passes the labels SAT, DOF and NOT, where the Art. 69 template passes only SAT.
        /// </summary>
        public void MailTemplateVerificationArticle69B() { CLS_PlantillasCorreoLN.GetOrCreate(EnvioVerificacionA69B, "Reporte de Estados de RFCs bajo el Articulo 69B SAT.", CLS_PlantillasCorreoLN.Verificacion("Articulo 69B", "SAT", "DOF", "NOT")); }
        /// <summary>
        /// Creates the download template through a new CLS_Articulo69BBis_BAL, so its key, subject
        /// and body are defined there and not in this class.
        /// </summary>
        public void MailTemplateDownloadSAT() { new CLS_Articulo69BBis_BAL().MailTemplateDownloadSAT(); }
        public void MailTemplateVerificationArticle69BNew() { CLS_PlantillasCorreoLN.GetOrCreate(EnvioNuevosRFCS, "Nuevos RFCs en listas negras.", CLS_PlantillasCorreoLN.NuevosRFCs("Art. 69B")); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // With CHK set, the book gets 18 fixed fields, with ValorOriginal last at Y 365 and
            // TabIndex 90. The four SAT dates are kept as 500-long text, and the presumption and
            // refutation dates are kept again as Fecha fields named ConFormato. Otherwise the
            // fields and version come from BlackList_A69B_Local.xml in DirDescargaXML.
            CLS_Template_Field_Collection Fields = CHK ? CLS_BookStructureLN.GetFieldCollection(new[] {
                    CLS_BookStructureLN.Campo("RFC", "Texto", "50"), CLS_BookStructureLN.Campo("Nombre", "Texto", "8000"), CLS_BookStructureLN.Campo("Tipo", "Texto", "100"),
                    CLS_BookStructureLN.Campo("SubTipo", "Texto", "100"), CLS_BookStructureLN.Campo("FechaSATPresunto", "Texto", "500"), CLS_BookStructureLN.Campo("FechaSATDesvirtuado", "Texto", "500"),
                    CLS_BookStructureLN.Campo("FechaSATDefinitivo", "Texto", "500"), CLS_BookStructureLN.Campo("FechaSATSentenciaFavorable", "Texto", "500"),
                    CLS_BookStructureLN.Campo("FechaSATPresuntoConFormato", "Fecha", "0"), CLS_BookStructureLN.Campo("FechaSATDesvirtuadoConFormato", "Fecha", "0"),
                    CLS_BookStructureLN.Campo("Origen", "Texto", "50"), CLS_BookStructureLN.Campo("FechaValidacionRFC", "Fecha", "0"),
                    CLS_BookStructureLN.Campo("EstatusInvestigacion", "Texto", "500"), CLS_BookStructureLN.Campo("UsuarioCambioEstatus", "Texto", "50"),
                    CLS_BookStructureLN.Campo("EstatusInvestigacionGeneral", "Texto", "500"), CLS_BookStructureLN.Campo("UsuarioCambioEstatusGeneral", "Texto", "50"),
                    CLS_BookStructureLN.Campo("Warning", "SINO", "0"), CLS_BookStructureLN.Campo("ValorOriginal", "Texto", "8000") })
                : CLS_BookStructureLN.GetFieldCollectionLayout(new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo().DirDescargaXML + "\\BlackList_A69B_Local.xml", ref TemplateVersionDinamic);
            // Evaluated after Fields, so the layout branch uses the version
            // GetFieldCollectionLayout just wrote into TemplateVersionDinamic.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, BookName, "Tabla para almacenar RFC del Articulo 69B.", CHK ? TemplateVersion : TemplateVersionDinamic, Fields);
        }
    }
}
