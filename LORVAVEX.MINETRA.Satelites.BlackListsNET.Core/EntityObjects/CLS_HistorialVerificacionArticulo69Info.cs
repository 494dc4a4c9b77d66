using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Resumen de una verificación (book HistorialVerificacionArticulo69). Articulo guarda "69",
    /// "69B" o el nombre de un ArticleType; ClaveVerificacion agrupa las listas de una corrida.
    /// </summary>
    public class CLS_HistorialVerificacionArticulo69Info
    {
        public int Id { get; set; }
        public DateTime FechaVerificacion { get; set; }
        public int TotalVericacion { get; set; }
        public int CantidadEncontrados { get; set; }
        public int CantidadRFCClientes { get; set; }
        public int ClientesDuplicados { get; set; }
        public int CantidadRFCProveedores { get; set; }
        public int ProveedoresDuplicados { get; set; }
        public int RegClientesDuplicados { get; set; }
        public int RegProveedoresDuplicados { get; set; }
        public int RegistrosDuplicados { get; set; }
        public int CantidadRFC_SN_Registrar { get; set; }
        public string Message { get; set; }
        public string ClaveVerificacion { get; set; }
        public string Articulo { get; set; }
    }
}
