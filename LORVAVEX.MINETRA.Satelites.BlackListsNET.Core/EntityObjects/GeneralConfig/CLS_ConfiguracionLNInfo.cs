namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig
{
    /// <summary>
    /// Configuración general de BlackListsNET (book ConfiguracionLN, un solo registro).
    /// </summary>
    public class CLS_ConfiguracionLNInfo
    {
        public int Id { get; set; }
        public string DirDescargaXML { get; set; }
        public string DirDescargaCSV { get; set; }
        public int IdProject { get; set; }
    }
}
