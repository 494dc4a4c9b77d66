/*
 * Holds one row of the SAP payment interface as plain settable properties with no logic of its
 * own.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Registro de la interfase de pagos de SAP (book MaestraSAP).
    /// </summary>
    public class CLS_Paper_Info
    {
        public int Id { get; set; }
        public string CompanyCode { get; set; }
        public string PC { get; set; }
        public string NumProveedor { get; set; }
        public string RFCProveedor { get; set; }
        public string NombreProveedor { get; set; }
        public string PaymentNumRegistroSAP { get; set; }
        public string CFDINumRegistroSAP { get; set; }
        public string TipoDocumento { get; set; }
        public DateTime FechaPago { get; set; }
        public decimal MontoPago { get; set; }
        public string Moneda { get; set; }
        public decimal TipoCambio { get; set; }
        /// <summary>
        /// MontoMN is stored, not computed: nothing here keeps it equal to MontoPago times
        /// TipoCambio, so whatever loads the row must set all three.
        /// </summary>
        public decimal MontoMN { get; set; }
        public string CfdiUUID { get; set; }
        /// <summary>
        /// ExcluirInterfase is false unless assigned.
        /// </summary>
        public bool ExcluirInterfase { get; set; }
        public string UsuarioPaper { get; set; }
        public DateTime FechaImportacion { get; set; }
        public string FileName { get; set; }
    }
}
