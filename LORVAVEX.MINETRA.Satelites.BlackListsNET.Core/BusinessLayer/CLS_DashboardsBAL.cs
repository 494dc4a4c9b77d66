/*
 * Makes sure the supplier and client dashboards exist and returns their ids. Each one looks up an
 * existing dashboard by report name and saves a new one only when none is found.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;

    /// <summary>
    /// Dashboards de listas negras de proveedores y de clientes. Cada uno lleva el nombre de su
    /// reporte (CLS_ReportsBAL), que el menú busca con CLS_DashboardBAL.GetId.
    /// </summary>
    public class CLS_DashboardsBAL
    {
        public int GetOrCreateDashLN69And69B()
        {
            return GetOrCreate(CLS_ReportsBAL.ReportDashboardLN69And69B, "Dashboard Artículo 69 y 69B - Proveedores");
        }

        public int GetOrCreateDashLN69And69BClient()
        {
            return GetOrCreate(CLS_ReportsBAL.ReportDashboardLN69And69BClient, "Dashboard Artículo 69 y 69B - Clientes");
        }

        private int GetOrCreate(string ReportName, string Description)
        {
            CLS_DashboardBAL DashboardBAL = new CLS_DashboardBAL();
            // Any id above 0 counts as existing, so repeated calls return the same dashboard
            // instead of saving another.
            int Id = DashboardBAL.GetId(ReportName);
            if (Id > 0)
                return Id;
            CLS_ReportInfo Report = new CLS_ReportBAL().GetReport(ReportName);
            // If no report by that name exists, the dashboard is still saved, with ReportId 0.
            return DashboardBAL.Save(new CLS_DashboardInfo { Name = ReportName, Description = Description, ReportId = Report != null ? Report.Id : 0 });
        }
    }
}
