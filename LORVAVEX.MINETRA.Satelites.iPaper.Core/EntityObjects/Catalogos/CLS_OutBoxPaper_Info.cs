/*
 * Holds one iPaper outbox e-mail record; ComparativeReportForm.EnviarCorreo fills it after a
 * successful send and passes it to CLS_OutBoxPaper_BAL.Save.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Correo de la bandeja de iPaper (book OutBoxIPaper).
    /// </summary>
    public class CLS_OutBoxPaper_Info
    {
        public int Id { get; set; }
        public string DoctodePago39 { get; set; }
        public string NumProveedor { get; set; }
        public string RFCProveedor { get; set; }
        public string Plantilla { get; set; }
        public string Para { get; set; }
        public string CC { get; set; }
        public string Asunto { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// EnviarCorreo never sets FechaEnvio or ErrorEnvio, so they reach Save as
        /// DateTime.MinValue and null.
        /// </summary>
        public DateTime FechaEnvio { get; set; }
        public bool Enviado { get; set; }
        public string ErrorEnvio { get; set; }
        public string UsuarioPaper { get; set; }
    }
}
