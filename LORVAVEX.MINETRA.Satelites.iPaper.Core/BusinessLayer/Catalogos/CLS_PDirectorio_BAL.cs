/*
 * Manages the escalation contact book. It defines the book's columns, saves and deletes entries
 * through a CLS_LibroPaper_DAL bound to the book name, and lists the contacts of one company and
 * PC up to a given escalation level. Every method goes through the single LibroDAL field, so all
 * of them act on the same book.
 */
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos
{
    /// <summary>
    /// Directorio de contactos para la escalación de los correos (book PContacto).
    /// </summary>
    public class CLS_PDirectorio_BAL
    {
        public const string BookName = "PContacto";
        public const string TemplateVersion = "1.0.0.0";
        /// <summary>
        /// Created with each instance from BookName, so the object is bound to the PContacto book
        /// before any method runs.
        /// </summary>
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Contactos de escalación de iPaper.", TemplateVersion,
                "Nombre,Texto,250", "Puesto,Texto,100", "Email,Texto,250", "NivelDeEscalacion,Numero,0", "CompanyCode,Texto,10", "PC,Texto,20");
        }

        public int Save(CLS_PDirectorio_Info Info)
        {
            return LibroDAL.Guardar(Info);
        }

        public int Delete(int Id)
        {
            return LibroDAL.Eliminar(Id);
        }

        /// <summary>
        /// Contactos de la sociedad y centro (CompanyCode, PC) con nivel de escalación hasta Nivel.
        /// La columna 3 es el correo.
        /// </summary>
        public DataTable CargarListaContactosbyNiveles(int Nivel, string CompanyCode, string PC)
        {
            // Nivel is inclusive. With Nivel 2, rows at level 1 and at level 2 both match, and
            // they come back level 1 first. In the selected list Email sits at index 3, counting
            // NUM_DOC as 0.
            return LibroDAL.Consultar("NUM_DOC, Nombre, Puesto, Email, NivelDeEscalacion, CompanyCode, PC",
                " AND NivelDeEscalacion <= @Nivel AND CompanyCode = @CompanyCode AND PC = @PC ORDER BY NivelDeEscalacion",
                new SqlParameter("@Nivel", Nivel), CLS_ConsultaParametros.Texto("@CompanyCode", CompanyCode), CLS_ConsultaParametros.Texto("@PC", PC));
        }
    }
}
