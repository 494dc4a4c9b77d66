namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process
{
    /// <summary>
    /// The process that starts a verification: the screen (or program) and the user who runs it.
    /// </summary>
    public class CLS_LorvavexProcess_Info
    {
        public string ProcessName { get; set; }
        public string Usuario { get; set; }
    }
}
