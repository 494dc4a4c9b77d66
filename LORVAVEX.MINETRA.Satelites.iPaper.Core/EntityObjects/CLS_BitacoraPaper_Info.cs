using System;
using System.Collections.Generic;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects
{
    /// <summary>
    /// Encabezado de la bitácora de importación (book BitacoraPaper): un registro por archivo importado.
    /// </summary>
    public class CLS_BitacoraPaper_Info
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public DateTime FechaImportacion { get; set; }
        public string UsuarioPaper { get; set; }
        public bool Procesado { get; set; }
        public string ErrorImportacion { get; set; }
        public List<CLS_BitacoraPaperDet_Info> Detalles { get; set; }

        /// <summary>Nombres de las columnas del book.</summary>
        public class FielNames
        {
            public string FileName = "FileName";
            public string FechaImportacion = "FechaImportacion";
            public string UsuarioPaper = "UsuarioPaper";
            public string Procesado = "Procesado";
            public string ErrorImportacion = "ErrorImportacion";
        }
    }
}
