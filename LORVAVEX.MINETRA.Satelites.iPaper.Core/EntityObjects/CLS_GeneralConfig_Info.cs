/*
 * Holds the general configuration as plain properties with no logic of their own. They cover
 * folders and paths, flags for automatic imports and for showing taxes, day and interval counters,
 * and four enums for download, import, monitor and backup modes.
 */
namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects
{
    /// <summary>
    /// Configuración general (tabla SATBrowserConfig) que lee y escribe CLS_GeneralConfig_DAL.
    /// </summary>
    public class CLS_GeneralConfig_Info
    {
        /// <summary>
        /// The first member of each enum is worth 0. A new instance therefore starts with
        /// Preguntar, Automatica for import, Automatico and Ninguna until values are loaded.
        /// </summary>
        public enum TipoDescarga { Preguntar, Automatica }
        public enum TipoImportacion { Automatica, Manual }
        public enum TipoMonitor { Automatico, Manual }
        public enum TipoRespaldo { Ninguna, Zip }

        /// <summary>
        /// Id is 0 on an instance that was never loaded.
        /// </summary>
        public int Id { get; set; }
        public string TipoFecha { get; set; }
        public string FolderFacturasEmitidas { get; set; }
        public string FolderFacturasRecibidas { get; set; }
        public string FolderRetencionesEmitidas { get; set; }
        public string FolderRetencionesRecibidas { get; set; }
        public string ImportErrorPath { get; set; }
        public string ImportProcessedPath { get; set; }
        public string ImportXMLPath { get; set; }
        public string ContrasenaSAT { get; set; }
        public string FormatOutputName { get; set; }
        public string IDProyEspirit { get; set; }
        public string DownloadZipPath { get; set; }
        public string OutputPath { get; set; }
        public bool AutoImportClient { get; set; }
        public bool AutoImportProduct { get; set; }
        public bool AutoImportSupplier { get; set; }
        public bool AutoImportTrabajador { get; set; }
        public bool AutoImportSupplierProduct { get; set; }
        public bool AutoImportTrabajadorProduct { get; set; }
        public bool MostrarImpuestos { get; set; }
        public bool MostrarImpuestosSum { get; set; }
        public bool MostrarImpuestosDet { get; set; }
        public bool ImportarEspirit { get; set; }
        public bool TryMonth { get; set; }
        public bool VisualizarInmediatamente { get; set; }
        public bool ForceAnalysis { get; set; }
        public bool LimpiarBitacora { get; set; }
        public bool VisualizarResumen { get; set; }
        /// <summary>
        /// IntervalDays, PartDay1, PartDay2, frecuenciaDescarga, DiasAntiguedad and TipoMigracion
        /// are plain ints with no range check here. They start at 0.
        /// </summary>
        public int IntervalDays { get; set; }
        public int PartDay1 { get; set; }
        public int PartDay2 { get; set; }
        public int frecuenciaDescarga { get; set; }
        public int DiasAntiguedad { get; set; }
        public int TipoMigracion { get; set; }
        public TipoDescarga descargaAutomatica { get; set; }
        public TipoImportacion ImportacionAutomatica { get; set; }
        public TipoMonitor MonitorAutomatico { get; set; }
        /// <summary>
        /// Defaults to Ninguna, the 0 member, when no value is assigned.
        /// </summary>
        public TipoRespaldo TypeBackupZip { get; set; }
    }
}
