namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;

    // Books de bitácoras y apoyo de BlackListsNET que el CHK registra.

    public class CLS_BitacoraDOFBAL
    {
        /// <summary>
        /// Changing the shared layout in CLS_BitacoraControl_LN_BAL also changes this book and the
        /// notifications book.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName) { return CLS_BitacoraControl_LN_BAL.GetBookStructure(AssemblyName, "BitacoraDOF", "Bitácora de descargas de la lista DOF del Art. 69B."); }
    }

    public class CLS_BitacoraNotificacionesBAL
    {
        public CLS_BookStructure GetBookStructure(string AssemblyName) { return CLS_BitacoraControl_LN_BAL.GetBookStructure(AssemblyName, "BitacoraNotificaciones", "Bitácora de descargas de las notificaciones del Art. 69B."); }
    }

    public class CLS_EnviosConcentradoBAL
    {
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Fields are laid out in argument order, so RFCEmpresa lands at Y 25 and Resultado,
            // the seventh, at Y 145. The 5000-long text fields get the 500 width cap, and date
            // fields, passed with length 0, keep the 112 minimum width.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, "EnviosConcentrado", "Envíos del concentrado por división.", "1.0.0.1",
                CLS_BookStructureLN.Campo("RFCEmpresa", "Texto", "50"), CLS_BookStructureLN.Campo("Empresa", "Texto", "500"), CLS_BookStructureLN.Campo("Division", "Texto", "200"),
                CLS_BookStructureLN.Campo("Articulo", "Texto", "50"), CLS_BookStructureLN.Campo("FechaEnvio", "Fecha", "0"), CLS_BookStructureLN.Campo("Destinatarios", "Texto", "5000"),
                CLS_BookStructureLN.Campo("Resultado", "Texto", "5000"));
        }
    }

    public class CLS_BitacoraResumenLNBAL
    {
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Registros is the only Numero field here, and that type also clears the field's
            // Letter.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, "BitacoraResumenLN", "Bitácora de la actualización del resumen de listas negras.", "1.0.0.1",
                CLS_BookStructureLN.Campo("FechaInicio", "Fecha", "0"), CLS_BookStructureLN.Campo("FechaFin", "Fecha", "0"), CLS_BookStructureLN.Campo("Articulo", "Texto", "50"),
                CLS_BookStructureLN.Campo("Registros", "Numero", "0"), CLS_BookStructureLN.Campo("Resultado", "Texto", "5000"));
        }
    }

    public class CLS_FechasBAL
    {
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, "Fechas", "Fechas de publicación y descarga de las listas.", "1.0.0.1",
                CLS_BookStructureLN.Campo("Articulo", "Texto", "50"), CLS_BookStructureLN.Campo("FechaPublicacion", "Fecha", "0"), CLS_BookStructureLN.Campo("FechaDescarga", "Fecha", "0"));
        }
    }

    public class CLS_RFCS_NotificadosBAL
    {
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Correo is a plain text field: Campo always writes No in the e-mail position, so
            // IsEmail stays false.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, "RFCS_Notificados", "RFCs ya notificados por correo.", "1.0.0.1",
                CLS_BookStructureLN.Campo("RFC", "Texto", "50"), CLS_BookStructureLN.Campo("Articulo", "Texto", "50"), CLS_BookStructureLN.Campo("FechaNotificacion", "Fecha", "0"),
                CLS_BookStructureLN.Campo("Correo", "Texto", "500"));
        }
    }
}
