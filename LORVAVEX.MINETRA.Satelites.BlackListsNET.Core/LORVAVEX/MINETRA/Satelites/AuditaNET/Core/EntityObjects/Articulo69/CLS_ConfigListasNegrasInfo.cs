/*
 * Carries a flat set of string values as a plain data object with no logic of its own, so whoever
 * fills an instance decides every value.
 */
namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Articulo69
{
    /// <summary>
    /// Every property is an auto-implemented string without validation, so each stays null until
    /// assigned and accepts any value, empty strings included.
    /// </summary>
    public class CLS_ConfigListasNegrasInfo
    {
        public string Listado69 { get; set; }

        public string Listado69B { get; set; }

        public string Cancelados { get; set; }

        public string CondonadosMultas { get; set; }

        public string CondonadosConcursoMercantil { get; set; }

        public string CondonadosRecargos { get; set; }

        public string CondonadosDecreto { get; set; }

        public string RetornoInversiones { get; set; }

        public string Exigibles { get; set; }

        public string Firmes { get; set; }

        public string NoLocalizados { get; set; }

        public string Sentencias { get; set; }

        public string Eliminados { get; set; }

        public string Condonados0715 { get; set; }

        public string Cancelados0715 { get; set; }

        public string Definitivos { get; set; }

        public string Desvirtuados { get; set; }

        public string Presuntos { get; set; }

        public string SentenciasFavorables { get; set; }

        /// <summary>
        /// These values are stored exactly as given; no URL format is checked when they are set.
        /// </summary>
        public string URLCatalogo69 { get; set; }

        public string URLCatalogo69B { get; set; }

        /// <summary>
        /// Path values are kept as given, with no separator, existence or absolute-path check in
        /// this class.
        /// </summary>
        public string HistorialPath { get; set; }

        public string DescargasPath { get; set; }

        public string TemporalPath { get; set; }

        public string EmailArticulo69 { get; set; }
    }


}
