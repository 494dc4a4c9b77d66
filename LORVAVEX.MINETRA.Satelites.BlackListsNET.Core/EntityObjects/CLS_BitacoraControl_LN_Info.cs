using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Registro de la bitácora de descargas e importaciones de listas negras (book BitacoraControl_LN).
    /// </summary>
    public class CLS_BitacoraControl_LN_Info
    {
        public int Id { get; set; }
        public DateTime FHA_INICIO { get; set; }
        public DateTime? FHA_FIN { get; set; }
        public string Evento { get; set; }
        public int Articulo { get; set; }
        public int TipoAccion { get; set; }
        public string NoControl { get; set; }
        public string Resultado { get; set; }
    }
}
