/*
 * Business layer of the RFCDOF69B book, which keeps the supplier and client RFCs found in the DOF
 * list of Article 69B. Most members forward to one CLS_RFCDOF69BDAL, which shares this object's
 * ConnectionString. A verification run calls ExecuteProcedureTMP to create #RESULT_I_DOF69B on its
 * connection, fills that table, and then calls InsertBookDOFA69B and the LoadGrid methods on the
 * same connection. The temporary-table script must first have been registered through
 * CreateStoredProcedureTableTMP.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Business layer del book RFCDOF69B, gemelo de CLS_RFCNotificaciones69BBAL para la lista del DOF.
    /// </summary>
    public class CLS_RFCDOF69BBAL
    {
        public const string BookName = "RFCDOF69B";
        public const string TemplateVersion = "1.0.0.2";
        public const string XMLName = "DOF_A69B_Local.xml";
        public const string DescargaLocalDOF69B = "DescargaLocalDOF69B";
        public const string NameProcedureDOF69B = "CREATE_RESULT_I_DOF69B";
        public const string CodeProcedureDOF69B = "PROCEDURE_DOF69B";
        /// <summary>
        /// Starts as the constant and is passed by ref to the layout reader in GetBookStructure, so
        /// after a non-CHK call it holds the version that call ended with.
        /// </summary>
        public string TemplateVersionDinamic = TemplateVersion;
        CLS_RFCDOF69BDAL RFCDOF69BDAL = new CLS_RFCDOF69BDAL();

        /// <summary>
        /// Forwards to the shared DAL, so setting it here changes the connection used by the
        /// forwarding methods below.
        /// </summary>
        public string ConnectionString { get { return RFCDOF69BDAL.ConnectionString; } set { RFCDOF69BDAL.ConnectionString = value; } }
        public bool CHK { get; set; }

        public void VerifyDefaultProceduresDOFA69B(bool FromCHK) { RFCDOF69BDAL.VerifyDefaultProceduresDOFA69B(FromCHK); }
        public string CreateTableTMPDOF() { return RFCDOF69BDAL.CreateTableTMPDOF(); }
        /// <summary>
        /// Registers the CREATE script under NameProcedureDOF69B. The script comes from a new DAL,
        /// not the shared one, so the ConnectionString set on this object does not apply to it.
        /// Returns the catalog Save result, which is positive when the script is stored.
        /// </summary>
        public int CreateStoredProcedureTableTMP() { return CLS_ProcedimientosTMPLN.Guarda(NameProcedureDOF69B, CodeProcedureDOF69B, "Procedimiento para crear tabla #RESULT_I_DOF69B", new CLS_RFCDOF69BDAL().CreateTableTMPDOF()); }
        /// <summary>
        /// Fetches the registered script from the catalog, which throws if it was never registered.
        /// It then runs the script on the given connection so that #RESULT_I_DOF69B exists for that
        /// connection's later steps.
        /// </summary>
        public void ExecuteProcedureTMP(SqlConnection Connection) { RFCDOF69BDAL.ExecuteProcedureTMP(CLS_ProcedimientosTMPLN.Script(NameProcedureDOF69B), Connection); }
        public DataTable VerificacionLocal(CLS_Enums_Info.OriginType Origen, string RFCs, SqlConnection Connection) { return RFCDOF69BDAL.VerificacionLocal(Origen, RFCs, Connection); }
        public DataTable InsertBookDOFA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return RFCDOF69BDAL.InsertBookDOFA69B(Origen, Usuario, Connection); }
        public DataTable LoadGridDOFGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection) { return RFCDOF69BDAL.LoadGridDOFGeneralA69B(Origen, Verificar, Connection); }
        public DataTable LoadGridDOFIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection) { return RFCDOF69BDAL.LoadGridDOFIndividualA69B(Origen, Verificar, Connection); }
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus) { return RFCDOF69BDAL.CambiarEstatusInvestigacion(ListaID, Estatus); }
        public int CambiarEstatusInvestigacionDOFGeneral(string ListaRFCs, string Estatus) { return RFCDOF69BDAL.CambiarEstatusInvestigacionDOFGeneral(ListaRFCs, Estatus); }
        public string ScriptsNewRFCsDOFA69B() { return RFCDOF69BDAL.ScriptsNewRFCsDOFA69B(); }
        /// <summary>
        /// Rango is passed through together with the report id CLS_ReportsBAL.ReportNewRFCDOF69B.
        /// </summary>
        public DataTable ExecReportNewRFCs(int Rango) { return RFCDOF69BDAL.ExecReportNewRFCs(CLS_ReportsBAL.ReportNewRFCDOF69B, Rango); }
        public void GetDifferenceDateDOFFunction() { RFCDOF69BDAL.GetDifferenceDateDOFFunction(); }
        /// <summary>
        /// Creates the DescargaLocalDOF69B mail template only once; an existing template with that
        /// name is kept unchanged.
        /// </summary>
        public void MailTemplateDownloadDOF69B() { CLS_PlantillasCorreoLN.GetOrCreate(DescargaLocalDOF69B, "Resultados de descarga de listas negras DOF A69B", CLS_PlantillasCorreoLN.Descarga("DOF A69B")); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // The CHK list has thirteen fields. They are the seven of the LN69BDOF list, with
            // RazonSocial of 5000 in place of Nombre, plus origin, the per-record and general
            // investigation statuses with their users, and FechaValidacionRFC.
            CLS_Template_Field_Collection Fields = CHK ? CLS_BookStructureLN.GetFieldCollection(new[] {
                    CLS_BookStructureLN.Campo("RFC", "Texto", "25"), CLS_BookStructureLN.Campo("RazonSocial", "Texto", "5000"), CLS_BookStructureLN.Campo("Tipo", "Texto", "100"),
                    CLS_BookStructureLN.Campo("NUM_OFICIO", "Texto", "5000"), CLS_BookStructureLN.Campo("FechaDePublicacion", "Texto", "200"), CLS_BookStructureLN.Campo("FhaAltaDoc", "Fecha", "0"),
                    CLS_BookStructureLN.Campo("URL_doc", "Texto", "5000"), CLS_BookStructureLN.Campo("Origen", "Texto", "50"), CLS_BookStructureLN.Campo("EstatusInvestigacion", "Texto", "500"),
                    CLS_BookStructureLN.Campo("UsuarioCambioEstatus", "Texto", "50"), CLS_BookStructureLN.Campo("FechaValidacionRFC", "Fecha", "0"),
                    CLS_BookStructureLN.Campo("EstatusInvestigacionGeneral", "Texto", "500"), CLS_BookStructureLN.Campo("UsuarioCambioEstatusGeneral", "Texto", "50") })
                : CLS_BookStructureLN.GetFieldCollectionLayout(new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo().DirDescargaXML + "\\" + XMLName, ref TemplateVersionDinamic);
            // CHK pairs the fixed fields with the constant version; otherwise the version read
            // from the layout goes with the layout's fields.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, BookName, "Tabla para RFCs encontrados en DOF LN.", CHK ? TemplateVersion : TemplateVersionDinamic, Fields);
        }
    }
}
