/*
 * Plain data holder with settable properties and no behaviour; nothing is validated or converted
 * when a value is assigned.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Notificaciones
{
    /// <summary>
    /// RFC encontrado en las notificaciones del Art. 69B (book RFCNotificaciones69B).
    /// </summary>
    public class CLS_RFCNotificaciones69BInfo
    {
        public int Id { get; set; }
        public string RFC { get; set; }
        public string RazonSocial { get; set; }
        public string Tipo { get; set; }
        public string NUM_OFICIO { get; set; }
        /// <summary>
        /// Publication and notification dates are kept as raw text, so callers must parse them; no
        /// format is enforced here.
        /// </summary>
        public string FechaDePublicacion { get; set; }
        public string FhaNotificacionOficioPresuncion { get; set; }
        /// <summary>
        /// FhaAltaDoc and FechaValidacionRFC are nullable, so null stands for a date that was never
        /// set rather than DateTime.MinValue.
        /// </summary>
        public DateTime? FhaAltaDoc { get; set; }
        public string URL_doc { get; set; }
        public string Origen { get; set; }
        public string EstatusInvestigacion { get; set; }
        public string UsuarioCambioEstatus { get; set; }
        public DateTime? FechaValidacionRFC { get; set; }
        public string EstatusInvestigacionGeneral { get; set; }
        public string UsuarioCambioEstatusGeneral { get; set; }
    }
}
