namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Enumeraciones de BlackListsNET. OriginType sigue los códigos de los reportes (0 Todos,
    /// 1 Proveedores, 2 Clientes); los valores se envían a SQL como enteros.
    /// </summary>
    public class CLS_Enums_Info
    {
        public enum OriginType { Todos = 0, Proveedores = 1, Clientes = 2, Ninguno = 3, Main = 4, Iniciar = 5 }
        /// <summary>Verificar (0) o Visualizar (1), como el prompt @VERIFICAR de los reportes.</summary>
        public enum LoadType { Verificar = 0, Visualizar = 1 }
        public enum VerificationType { Manual = 0, Completa = 1 }
        public enum TotalInvoices { No = 0, Si = 1 }
        public enum ConcentratedReport { Encabezado = 0, Detalles = 1 }
        public enum ArticleType { Art69 = 0, Art69B = 1, Art69BBis = 2, Articulo69 = 3, Articulo69B = 4, Articulo69BListaClientesDOF = 5, Articulo69BNotificacionesClientesANTAISAT = 6 }
        public enum InvoicesModule { AuditaNET = 0, Guardata = 1 }
        public enum eCFDDirection { Emitido = 1, Recibido = 2 }
        public enum OriginVerification { Verificacion = 0, Consulta = 1 }
        public enum GeneralOrIndividual { General = 0, Individual = 1 }
    }
}
