namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download
{
    /// <summary>
    /// Códigos que la bitácora de descargas guarda como enteros.
    /// </summary>
    public class CLS_DownloadInfo
    {
        public enum ArticuloLN { Articulo69 = 1, Articulo69B = 2, Ambos = 3 }
        public enum TipoEventosLN { Descargar = 1, Importar = 2 }
    }
}
