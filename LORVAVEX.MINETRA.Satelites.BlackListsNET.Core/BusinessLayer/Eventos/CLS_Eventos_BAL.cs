/*
 * Pass-through business layer for Article 69B events. It creates the invoice and summary stored
 * procedures and reads invoice summaries, event invoices and totals by origin, all through one
 * CLS_Eventos_DAL.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Eventos
{
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Eventos;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Business layer de los eventos del Art. 69B sobre CLS_Eventos_DAL.
    /// </summary>
    public class CLS_Eventos_BAL
    {
        private CLS_Eventos_DAL _EventosDAO = new CLS_Eventos_DAL();

        public void CreateProcedureSP_GetInvoicesSummary() { _EventosDAO.CreateProcedureSP_GetInvoicesSummary(); }
        public void CreateProcedureSP_GetFacturasEventos() { _EventosDAO.CreateProcedureSP_GetFacturasEventos(); }
        public void CreateProcedureSP_GetGeneralSummary() { _EventosDAO.CreateProcedureSP_GetGeneralSummary(); }
        /// <summary>
        /// Each call forwards unchanged to the DAL; origin, RFCs and dates are passed as received,
        /// with no checks here.
        /// </summary>
        public int GetTotalSuppliersOrClientsRFCS(CLS_Enums_Info.OriginType Origen) { return _EventosDAO.GetTotalSuppliersOrClientsRFCS(Origen); }
        /// <summary>
        /// The dates arrive as strings in a list and reach the DAL without being parsed.
        /// </summary>
        public DataTable GetInvoicesSummary(CLS_Enums_Info.OriginType Origen, string RFC, List<string> fechas) { return _EventosDAO.GetInvoicesSummary(Origen, RFC, fechas); }
        public DataTable GetGeneralSummary(CLS_Enums_Info.OriginType Origen, List<string> RFCs) { return _EventosDAO.GetGeneralSummary(Origen, RFCs); }
        public DataTable GetFacturasEventos(CLS_Enums_Info.OriginType Origen, string RFC, DateTime FechaInicial, DateTime FechaFinal) { return _EventosDAO.GetFacturasEventos(Origen, RFC, FechaInicial, FechaFinal); }
    }
}
