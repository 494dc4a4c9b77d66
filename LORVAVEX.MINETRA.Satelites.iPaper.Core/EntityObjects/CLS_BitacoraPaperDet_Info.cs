/*
 * Holds one detail line of an import log record, with a nested class whose fields give each
 * column's name as text.
 */
namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects
{
    /// <summary>
    /// Línea del detalle de la bitácora de importación (detalle del book BitacoraPaper).
    /// </summary>
    public class CLS_BitacoraPaperDet_Info
    {
        public int Id { get; set; }
        public int Linea { get; set; }
        public string Origen { get; set; }
        public string CfdiUUID { get; set; }
        public bool Importado { get; set; }
        public string ErrorPaper { get; set; }
        public string PaymentNumRegistroSAP { get; set; }
        public string CFDINumRegistroSAP { get; set; }

        /// <summary>Nombres de las columnas del detalle.</summary>
        public class FielNames
        {
            /// <summary>
            /// These are instance fields, so a FielNames object must be created to read them. Each
            /// value equals the matching property name, and Id has no entry.
            /// </summary>
            public string Linea = "Linea";
            public string Origen = "Origen";
            public string CfdiUUID = "CfdiUUID";
            public string Importado = "Importado";
            public string ErrorPaper = "ErrorPaper";
            public string PaymentNumRegistroSAP = "PaymentNumRegistroSAP";
            public string CFDINumRegistroSAP = "CFDINumRegistroSAP";
        }
    }
}
