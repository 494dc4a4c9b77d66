/*
 * Builds, for each invoices module, a saved subset over the gComprobanteSATENC book and the two
 * report buttons that go with it. GetCreateSubsetFacturasByPagos returns null when no satellite is
 * registered under the module's name. Otherwise it looks up the subset by the name SubsetName
 * builds, and creates it first if it is missing. AddBotonesVisualesToSubsetFacturas adds buttons
 * to whatever subset id the caller passes in.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes
{
    using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

    /// <summary>
    /// Subconjunto de facturas por pagos de AuditaNET / Guardata ("SubSetFactByPagos{Modulo}_LN",
    /// que las pantallas abren para un RFC: FILTER_PARM01 el RFC, FILTER_PARM02 su origen) y sus botones. Sin el satélite no hay subconjunto.
    /// </summary>
    public class ComprobantesBAL
    {
        /// <summary>
        /// The name comes from the enum's ToString, so a member named X gives
        /// "SubSetFactByPagosX_LN". The lookup, the save and the reload all use this one name.
        /// </summary>
        public static string SubsetName(CLS_Enums_Info.InvoicesModule Modulo) { return "SubSetFactByPagos" + Modulo + "_LN"; }

        public CLS_SubsetInfo GetCreateSubsetFacturasByPagos(CLS_Enums_Info.InvoicesModule Modulo)
        {
            if (new CLS_SatelliteBAL().GetSatellite(Modulo.ToString()) == null)
                return null;
            CLS_SubSet SubSetBAL = new CLS_SubSet();
            CLS_SubsetInfo Subset = SubSetBAL.GetSubSetConfiguration(SubsetName(Modulo));
            if (Subset == null)
            {
                // With FILTER_PARM02 'Clientes', only the receptor branch can match. With
                // 'Proveedores', only the emisor branch can match. Any other value matches the RFC
                // as either emisor or receptor.
                SubSetBAL.Save(new CLS_SubsetInfo { Name = SubsetName(Modulo), Description = "Facturas por pagos " + Modulo + " de RFCs en listas negras", BookName = "gComprobanteSATENC",
                    Filter = "(@FILTER_PARM02 <> 'Clientes' AND RFCEmisor = @FILTER_PARM01) OR (@FILTER_PARM02 <> 'Proveedores' AND RFCReceptor = @FILTER_PARM01)" });
                // Reads the subset back after saving, so the caller gets the stored configuration
                // rather than the object that was just built.
                Subset = SubSetBAL.GetSubSetConfiguration(SubsetName(Modulo));
            }
            return Subset;
        }

        /// <summary>Botones del subconjunto: reporte de facturas y de pagos del RFC.</summary>
        public void AddBotonesVisualesToSubsetFacturas(int SubsetId, CLS_Enums_Info.InvoicesModule Modulo)
        {
            CLS_SubSet SubSetBAL = new CLS_SubSet();
            // Order 1 and 2 fix the order of the buttons. The module suffix on ProgramName sends
            // each module's buttons to its own program.
            SubSetBAL.SaveButton(SubsetId, new CLS_ButtonInfo { Description = "Facturas", ProgramName = "GetFacturasLN_" + Modulo, Prompt = "Facturas del RFC", Enabled = true, Order = 1 });
            SubSetBAL.SaveButton(SubsetId, new CLS_ButtonInfo { Description = "Pagos", ProgramName = "GetPagosLN_" + Modulo, Prompt = "Pagos del RFC", Enabled = true, Order = 2 });
        }
    }
}
