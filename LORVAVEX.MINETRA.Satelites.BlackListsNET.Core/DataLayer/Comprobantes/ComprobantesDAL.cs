using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes
{
    /// <summary>
    /// Scripts de reportes sobre los comprobantes del SAT de AuditaNET / Guardata (book
    /// gComprobanteSATENC: UUID, Fecha, RFCEmisor, RFCReceptor, Total,
    /// TipoDeComprobante) y el resumen de RFCs en listas (book ResumenGenLN).
    /// </summary>
    public class ComprobantesDAL : CLS_LNBase_DAL
    {
        private string Comprobantes(string Tipo, CLS_Enums_Info.InvoicesModule Modulo, string FiltroRFC)
        {
            return "SELECT '" + Modulo.ToString().ToUpper() + "' AS MODULO, RFCEmisor, RFCReceptor, UUID, Fecha, Total FROM " + GetHeaderTable("gComprobanteSATENC") +
                " WHERE TipoDeComprobante = '" + Tipo + "' AND " + FiltroRFC + " ORDER BY Fecha";
        }

        /// <summary>@RFC y @Origen ('Proveedores': facturas que emitió; 'Clientes': que recibió).</summary>
        public string GetFacturasGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule Modulo)
        {
            return Comprobantes("I", Modulo, "((@Origen = 'Proveedores' AND RFCEmisor = @RFC) OR (@Origen = 'Clientes' AND RFCReceptor = @RFC))");
        }

        public string GetPagosGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule Modulo)
        {
            return Comprobantes("P", Modulo, "((@Origen = 'Proveedores' AND RFCEmisor = @RFC) OR (@Origen = 'Clientes' AND RFCReceptor = @RFC))");
        }

        /// <summary>Encabezado: RFCs en listas (@CURRENTARTICLE vacío = todos, @ORIGINTYPE 0, 1, 2).</summary>
        public string GetScriptsConcentratedHeader()
        {
            return "SELECT @RFCEMPRESA AS RFCEmpresa, @EMPRESA AS Empresa, @DIVISION AS Division, @DIVISIONORIGEN AS DivisionOrigen, RFC, Origen, Articulo, Tipo, EstatusInvestigacion, FechaVerificacion FROM " +
                GetHeaderTable("ResumenGenLN") + " WHERE NUM_DOC > 0 AND (@CURRENTARTICLE = '' OR Articulo = @CURRENTARTICLE)" +
                " AND (@ORIGINTYPE = 0 OR (@ORIGINTYPE = 1 AND Origen = 'Proveedores') OR (@ORIGINTYPE = 2 AND Origen = 'Clientes')) ORDER BY RFC";
        }

        /// <summary>Detalle: comprobantes de @RFC según @ORIGINTYPE (1 emitidos por él, 2 recibidos).</summary>
        public string GetScriptsConcentratedDetails()
        {
            return "SELECT @MODULO AS MODULO, @CURRENTARTICLE AS Articulo, RFCEmisor, RFCReceptor, UUID, Fecha, Total FROM " + GetHeaderTable("gComprobanteSATENC") +
                " WHERE (@ORIGINTYPE <> 2 AND RFCEmisor = @RFC) OR (@ORIGINTYPE = 2 AND RFCReceptor = @RFC) ORDER BY Fecha";
        }

        public string GetScriptsConcentratedHeaderAndDetails()
        {
            return "SELECT @MODULE AS MODULO, R.RFC, R.Origen, R.Articulo, R.Tipo, R.EstatusInvestigacion, C.UUID, C.Fecha, C.Total FROM " + GetHeaderTable("ResumenGenLN") + " R LEFT OUTER JOIN " +
                GetHeaderTable("gComprobanteSATENC") + " C ON (R.Origen = 'Proveedores' AND C.RFCEmisor = R.RFC) OR (R.Origen = 'Clientes' AND C.RFCReceptor = R.RFC)" +
                " WHERE R.NUM_DOC > 0 AND (@CURRENTARTICLE = '' OR R.Articulo = @CURRENTARTICLE) ORDER BY R.RFC, C.Fecha";
        }
    }
}
