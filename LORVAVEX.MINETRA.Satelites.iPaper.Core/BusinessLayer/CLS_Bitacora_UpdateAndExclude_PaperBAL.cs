/*
 * Keeps one shared log book for three kinds of iPaper movements, told apart only by the
 * TipoMovimiento text constants. Callers write through Registrar, which stamps the time. The
 * report methods build SQL over the same book filtered by those constants, and the subset methods
 * create named subsets on first lookup. The constants must stay in step with stored rows, since
 * both the report SQL and the subset filters compare them as literal text.
 */
using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer
{
    /// <summary>
    /// Bitácora de exclusiones de pagos (IPAN), de exclusiones de notas de crédito (IPAS) y de
    /// modificaciones de la interfase SAP (IPAO), en el book BitacoraUpdateAndExcludePaper; sus
    /// reportes y los subsets de iPaper.
    /// </summary>
    public class CLS_Bitacora_UpdateAndExclude_PaperBAL
    {
        public const string BookName = "BitacoraUpdateAndExcludePaper";
        public const string TemplateVersion = "1.0.0.0";
        public const string ExclusionPago = "ExclusionPago";
        public const string ExclusionNC = "ExclusionNC";
        public const string Modificacion = "Modificacion";
        /// <summary>
        /// Each instance builds its own data-access object bound to this book's name.
        /// </summary>
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Every column goes to the header section, since none carries the ",D" suffix.
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Bitácora de exclusiones y modificaciones de iPaper.", TemplateVersion,
                "TipoMovimiento,Texto,50", "Accion,Texto,50", "PaymentNumRegistroSAP,Texto,50", "CFDINumRegistroSAP,Texto,50",
                "CfdiUUID,Texto,50", "Campo,Texto,100", "ValorAnterior,Texto,500", "ValorNuevo,Texto,500", "Motivo,Texto,500",
                "Usuario,Texto,50", "Fecha,Fecha,0");
        }

        /// <summary>Registra un movimiento con la fecha actual.</summary>
        public int Registrar(CLS_Bitacora_UpdateAndExclude_Paper_Info Info)
        {
            // Any Fecha set by the caller is overwritten, so log times always reflect when the
            // record was written.
            Info.Fecha = DateTime.Now;
            return LibroDAL.Guardar(Info);
        }

        #region Reportes

        public string ScriptsBitacoraExclusiones()
        {
            return Script(ExclusionPago, "Accion, PaymentNumRegistroSAP, CFDINumRegistroSAP, CfdiUUID, Motivo");
        }

        public string ScriptsBitacoraExclusionesCreditMemo()
        {
            return Script(ExclusionNC, "Accion, PaymentNumRegistroSAP, CFDINumRegistroSAP, CfdiUUID, Motivo");
        }

        public string ScriptsBitacoraModificaciones()
        {
            return Script(Modificacion, "PaymentNumRegistroSAP, CFDINumRegistroSAP, CfdiUUID, Campo, ValorAnterior, ValorNuevo");
        }

        /// <summary>
        /// Consulta de un reporte de la bitácora con los filtros @FHAINI/@FHAFIN (si @FXFECHAS no es 'N'),
        /// @CFDINUM, @PAYMENTNUM y @UUID (vacíos = todos).
        /// </summary>
        string Script(string TipoMovimiento, string Columnas)
        {
            // The returned text leaves @FXFECHAS, @FHAINI, @FHAFIN, @CFDINUM, @PAYMENTNUM and
            // @UUID unbound; whoever executes it must supply all six. The end date is widened by
            // one day with a strict less-than, so an @FHAFIN at midnight still takes every record
            // from that whole day. Passing null or empty for any of the last three skips that
            // filter.
            return "SELECT Fecha, " + Columnas + ", Usuario FROM " + LibroDAL.GetHeaderTableName() +
                " WHERE NUM_DOC > 0 AND TipoMovimiento = '" + TipoMovimiento + "'" +
                " AND (@FXFECHAS = 'N' OR (Fecha >= @FHAINI AND Fecha < DATEADD(DAY, 1, @FHAFIN)))" +
                " AND (ISNULL(@CFDINUM, '') = '' OR CFDINumRegistroSAP = @CFDINUM)" +
                " AND (ISNULL(@PAYMENTNUM, '') = '' OR PaymentNumRegistroSAP = @PAYMENTNUM)" +
                " AND (ISNULL(@UUID, '') = '' OR CfdiUUID = @UUID)" +
                " ORDER BY Fecha";
        }

        #endregion

        #region Subsets

        public CLS_SubsetInfo GetSubsetBitacoraExclusiones()
        {
            return GetOrCreateSubset("SubsetBitacoraExclusionesPaper", "Bitácora de exclusiones de pagos", BookName, "TipoMovimiento = '" + ExclusionPago + "'");
        }

        public CLS_SubsetInfo GetSubsetBitacoraExclusionesCreditMemo()
        {
            return GetOrCreateSubset("SubsetBitacoraExclusionesNCPaper", "Bitácora de exclusiones de notas de crédito", BookName, "TipoMovimiento = '" + ExclusionNC + "'");
        }

        public CLS_SubsetInfo GetSubsetBitacoraModificaciones()
        {
            return GetOrCreateSubset("SubsetBitacoraModificacionesPaper", "Bitácora de modificaciones de la interfase SAP", BookName, "TipoMovimiento = '" + Modificacion + "'");
        }

        public CLS_SubsetInfo GetSubsetProveedoresPaper()
        {
            // The proveedores and contactos subsets point at other books' names and pass an empty
            // filter, unlike the three log subsets.
            return GetOrCreateSubset("SubsetProveedoresPaper", "Proveedores de iPaper", CLS_PProveedores_BAL.BookName, string.Empty);
        }

        public CLS_SubsetInfo GetSubsetContactosPaper()
        {
            return GetOrCreateSubset("SubsetContactosPaper", "Contactos de iPaper", CLS_PDirectorio_BAL.BookName, string.Empty);
        }

        CLS_SubsetInfo GetOrCreateSubset(string Name, string Description, string Book, string Filter)
        {
            CLS_SubSet SubSetBAL = new CLS_SubSet();
            CLS_SubsetInfo Subset = SubSetBAL.GetSubSetConfiguration(Name);
            // A new subset is saved only when the lookup by name yields null or a non-positive Id;
            // an existing one is returned unchanged, so editing Description or Filter here does
            // not alter a subset already stored.
            if (Subset == null || Subset.Id <= 0)
            {
                Subset = new CLS_SubsetInfo() { Name = Name, Description = Description, BookName = Book, Filter = Filter };
                // The Id returned by Save is copied back so the caller gets a usable subset on the
                // first call.
                Subset.Id = SubSetBAL.Save(Subset);
            }
            return Subset;
        }

        #endregion
    }
}
