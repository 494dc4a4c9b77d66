using System;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Proveedor excluido (book ExcluirProveedoresAndErrores).
    /// </summary>
    public class CLS_ExcluirProveedoresAndErrores_Info
    {
        /// <summary>
        /// Proveedor: excluido por completo del reporte de complementos (IPAQ).
        /// ExcluirProveedor: excluido sólo de la validación de errores (IPAP); es el texto que compara
        /// SP_Aud_PaperComparativo02.
        /// </summary>
        public enum TipoExclusionPaper { ExcluirProveedor, Proveedor }

        public int Id { get; set; }
        public string NumProveedor { get; set; }
        public string RFCProveedor { get; set; }
        public string Proveedor { get; set; }
        public string MotivoExclusion { get; set; }
        public string TipoExclusion { get; set; }
        public string Usuario { get; set; }
        public DateTime FechaExclusion { get; set; }
    }
}
