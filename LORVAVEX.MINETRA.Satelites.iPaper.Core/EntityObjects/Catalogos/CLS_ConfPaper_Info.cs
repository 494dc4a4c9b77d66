using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Configuración de iPaper (book Config_Paper): carpetas de importación SAP/B2B, días y hora del proceso automático y días límite del complemento.
    /// </summary>
    public class CLS_ConfPaper_Info
    {
        public int Id { get; set; }
        public string DirImportacionSAP { get; set; }
        public string DirProcesadosSAP { get; set; }
        public string DirErrorSAP { get; set; }
        public string DirImportacionB2B { get; set; }
        public string DirProcesadosB2B { get; set; }
        public string DirErrorB2B { get; set; }
        public string DiasEjecucion { get; set; }
        public string HoraEjecucion { get; set; }
        public int DiasLimiteComplemento { get; set; }
    }
}
