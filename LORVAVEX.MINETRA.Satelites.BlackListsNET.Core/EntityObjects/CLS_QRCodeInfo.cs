namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Código QR de un CFDI guardado en el book eFact_QRCode.
    /// </summary>
    public class CLS_QRCodeInfo
    {
        public int ComprobanteBookId { get; set; }
        public int ComprobanteId { get; set; }
        public CLS_Enums_Info.eCFDDirection Direction { get; set; }
        public byte[] QRCode { get; set; }
    }
}
