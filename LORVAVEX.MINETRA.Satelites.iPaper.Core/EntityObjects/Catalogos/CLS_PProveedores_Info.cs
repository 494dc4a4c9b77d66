namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos
{
    /// <summary>
    /// Proveedor del catálogo de iPaper (book PProveedor), con los nombres de columna del archivo de SAP.
    /// </summary>
    public class CLS_PProveedores_Info
    {
        public int Id { get; set; }
        public string Vendor { get; set; }
        public string TaxNumber1 { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string CompanyCode { get; set; }
        public string PC { get; set; }
    }
}
