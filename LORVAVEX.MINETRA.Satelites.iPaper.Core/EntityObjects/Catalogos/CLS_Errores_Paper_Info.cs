namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Error de validación de complementos (book Errores_Paper).
    /// </summary>
    public class CLS_Errores_Paper_Info
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public string Motivo { get; set; }
    }
}
