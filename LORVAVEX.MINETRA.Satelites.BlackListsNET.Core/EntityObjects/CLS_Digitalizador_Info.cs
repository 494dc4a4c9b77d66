namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Documento digitalizado (book Digitalizador_Articulo69). FileType lleva el punto (".pdf").
    /// </summary>
    public class CLS_Digitalizador_Info
    {
        public int Id { get; set; }
        public string RFC { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public int FileDataId { get; set; }
    }
}
