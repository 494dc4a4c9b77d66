/*
 * Holds one row of the change and exclusion log. CLS_Paper_BAL fills TipoMovimiento, Accion, and
 * the payment, invoice and UUID keys, plus either Campo with its old and new values or a Motivo.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Movimiento de la bitácora de exclusiones y modificaciones (book BitacoraUpdateAndExcludePaper).
    /// </summary>
    public class CLS_Bitacora_UpdateAndExclude_Paper_Info
    {
        public int Id { get; set; }
        public string TipoMovimiento { get; set; }
        public string Accion { get; set; }
        public string PaymentNumRegistroSAP { get; set; }
        public string CFDINumRegistroSAP { get; set; }
        public string CfdiUUID { get; set; }
        public string Campo { get; set; }
        public string ValorAnterior { get; set; }
        public string ValorNuevo { get; set; }
        public string Motivo { get; set; }
        public string Usuario { get; set; }
        public DateTime Fecha { get; set; }
    }
}
