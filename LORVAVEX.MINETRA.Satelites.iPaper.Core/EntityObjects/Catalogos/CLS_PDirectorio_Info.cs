/*
 * Holds one escalation contact as plain properties with no logic; NivelDeEscalacion, CompanyCode
 * and PC together place the contact in the escalation directory.
 */
namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Contacto del directorio de escalación (book PContacto).
    /// </summary>
    public class CLS_PDirectorio_Info
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Puesto { get; set; }
        public string Email { get; set; }
        public int NivelDeEscalacion { get; set; }
        public string CompanyCode { get; set; }
        public string PC { get; set; }
    }
}
