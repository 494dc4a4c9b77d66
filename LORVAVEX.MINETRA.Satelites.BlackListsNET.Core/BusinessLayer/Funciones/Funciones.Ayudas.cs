using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones
{
    public partial class Funciones
    {
        /// <summary>
        /// Id de la ayuda F4 "AYUDA-{plantilla}{nombre}" (p. ej. AYUDA-gOrigenLN_FilteredSinNomina,
        /// que usa el dashboard de incidencias); si no existe la crea con las columnas de TabEst.
        /// </summary>
        public int GetOrCreateHelpId(string TemplateName, CLS_TabEstInfo TabEst, string HelpName)
        {
            string HelpKey = "AYUDA-" + TemplateName + HelpName;
            CLS_HELP HelpBAL = new CLS_HELP();
            int HelpId = HelpBAL.GetHelpId(HelpKey);
            if (HelpId <= 0)
                HelpId = HelpBAL.Save(HelpKey, TemplateName, TabEst);
            return HelpId;
        }
    }
}
