/*
 * Stores the CREATE script of a verification's temporary table in the procedures catalog under a
 * name, and later returns that script so it can be run on the connection that needs the table.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Funciones;
    using System;

    /// <summary>
    /// Registro del script de la tabla temporal de una verificación en el catálogo de
    /// procedimientos, como CLS_Articulo69BBis_BAL.CreateStoredProcedureTableTMP.
    /// </summary>
    internal static class CLS_ProcedimientosTMPLN
    {
        public static int Guarda(string Name, string Code, string Description, string Script)
        {
            CLS_ProceduresDbBAL _ProceduresDbBAL = new CLS_ProceduresDbBAL();
            CLS_ProceduresDbInfo _ProceduresDbInfo = new CLS_FuncionesDAL().GetProcedurebyName(Name);
            // A missing record, or one without a positive Id, is replaced by a new one so Save
            // inserts; otherwise the existing record is overwritten and keeps its Id.
            if (_ProceduresDbInfo == null || _ProceduresDbInfo.Id <= 0)
                _ProceduresDbInfo = new CLS_ProceduresDbInfo();
            _ProceduresDbInfo.Name = Name;
            _ProceduresDbInfo.Description = Description;
            _ProceduresDbInfo.Code = Code;
            _ProceduresDbInfo.StoredProcedure = Script;
            int result = _ProceduresDbBAL.Save(_ProceduresDbInfo);
            // Only a positive Save result counts as saved; the stored procedure is then refreshed
            // from the record read back by that Id.
            if (result > 0)
                _ProceduresDbBAL.UpdateBaseStoredProcedure(_ProceduresDbBAL.GetEntityObjects(result));
            return result;
        }

        /// <summary>El script guardado; si falta, pide ejecutar el CHK.</summary>
        public static string Script(string Name)
        {
            CLS_ProceduresDbInfo _ProceduresDbInfo = new CLS_FuncionesDAL().GetProcedurebyName(Name);
            // Only a null lookup fails; a record that is found is returned even if its script is
            // empty.
            if (_ProceduresDbInfo == null)
                throw new Exception("No se encontro el procedimiento " + Name + ", favor de ejecutar el CHK");
            return _ProceduresDbInfo.StoredProcedure;
        }
    }
}
