/*
 * Holds one payment left out of the complement report as plain settable properties with no logic;
 * the SAP record numbers, supplier data and CfdiUUID identify the excluded item.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Pago excluido del reporte de complementos (book ExcluirComplementosPaper).
    /// </summary>
    public class CLS_ExcluirComplementosPaper_Info
    {
        public int Id { get; set; }
        public string PaymentNumRegistroSAP { get; set; }
        public string CFDINumRegistroSAP { get; set; }
        public string NumProveedor { get; set; }
        public string RFCProveedor { get; set; }
        public string CfdiUUID { get; set; }
        public string Motivo { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// Left unassigned, FechaExclusion stays DateTime.MinValue.
        /// </summary>
        public DateTime FechaExclusion { get; set; }
    }
}
