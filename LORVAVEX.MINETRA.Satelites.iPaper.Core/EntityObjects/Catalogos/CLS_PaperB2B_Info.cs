/*
 * Holds one invoice row received through the B2B portal as plain settable properties with no
 * validation; FileName and FechaImportacion are stored alongside the invoice data.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Factura recibida por el portal B2B (book MaestraB2B).
    /// </summary>
    public class CLS_PaperB2B_Info
    {
        public int Id { get; set; }
        public string NumProveedor { get; set; }
        public string RFCProveedor { get; set; }
        public string NombreProveedor { get; set; }
        public string CfdiUUID { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string TipoComprobante { get; set; }
        public DateTime FechaEmision { get; set; }
        /// <summary>
        /// Total is a decimal, so amounts keep exact cents; FechaEmision and FechaImportacion fall
        /// back to DateTime.MinValue when nothing assigns them.
        /// </summary>
        public decimal Total { get; set; }
        public string Moneda { get; set; }
        public string MetodoPago { get; set; }
        public string Estatus { get; set; }
        public string UsuarioPaper { get; set; }
        public DateTime FechaImportacion { get; set; }
        public string FileName { get; set; }
    }
}
