namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;

    /// <summary>
    /// Botón del integrador (documento "Integrador" de eSupplier / eClient) que abre la verificación individual de
    /// BlackListsNET para el RFC del registro.
    /// </summary>
    public class CLS_VerificationBAL
    {
        public const string ButtonDescription = "Verificar RFC en listas negras";

        public void addButtonIntegrador(int IntegradorId)
        {
            // Botón suelto (sin subconjunto) ligado al documento integrador por IdConfiguracion.
            new CLS_SubSet().SaveButton(0, new CLS_ButtonInfo
            {
                IdConfiguracion = IntegradorId,
                Description = ButtonDescription + " (" + IntegradorId + ")",
                Prompt = ButtonDescription,
                ProgramName = "BlackListsNET.exe",
                MinetraParameters = "&USR &PASS BLAR 1 1 0 0 0 0 3",
                Enabled = true,
                ProcessType = CLS_ButtonInfo.eType.OPEN_FORM
            });
        }
    }
}
