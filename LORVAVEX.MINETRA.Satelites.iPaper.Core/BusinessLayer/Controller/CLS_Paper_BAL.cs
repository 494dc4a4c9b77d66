/*
 * Handles the SAP payment interface book. It defines the columns; saves, deletes and reads
 * records; searches them with optional filters; and detects repeated payment and invoice pairs. It
 * applies edits and credit note exclusions, and both also write to the change and exclusion log
 * through CLS_Bitacora_UpdateAndExclude_PaperBAL. It also builds the index script shared with the
 * B2B book and the HTML bodies of six email templates. ModificarRegistro and ExcluirNotaCredito
 * both reload the stored record through GetEntityObject first, so an Id with no stored row makes
 * them return 0 without writing anything.
 */
using System;
using System.Data;
using System.Text;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller
{
    /// <summary>
    /// Interfase de pagos de SAP (book MaestraSAP): importación, consulta, modificación (IPAO), exclusión
    /// de notas de crédito (IPAS), índices y cuerpos de las plantillas de correo.
    /// </summary>
    public class CLS_Paper_BAL
    {
        public const string BookName = "MaestraSAP";
        public const string TemplateVersion = "1.0.0.0";
        /// <summary>TipoDocumento de las notas de crédito en el archivo de SAP.</summary>
        public const string NotaCredito = "NC";
        /// <summary>
        /// Shared by every data method of the class. It is bound to MaestraSAP when the object is
        /// constructed.
        /// </summary>
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Interfase de pagos de SAP.", TemplateVersion,
                "CompanyCode,Texto,10", "PC,Texto,20", "NumProveedor,Texto,20", "RFCProveedor,Texto,20", "NombreProveedor,Texto,250",
                "PaymentNumRegistroSAP,Texto,50", "CFDINumRegistroSAP,Texto,50", "TipoDocumento,Texto,10", "FechaPago,Fecha,0",
                "MontoPago,Numero,0", "Moneda,Texto,5", "TipoCambio,Numero,0", "MontoMN,Numero,0", "CfdiUUID,Texto,50",
                "ExcluirInterfase,SINO,0", "UsuarioPaper,Texto,50", "FechaImportacion,Fecha,0", "FileName,Texto,500");
        }

        public int Save(CLS_Paper_Info Info)
        {
            return LibroDAL.Guardar(Info);
        }

        public int Delete(int Id)
        {
            return LibroDAL.Eliminar(Id);
        }

        public CLS_Paper_Info GetEntityObject(int Id)
        {
            // Id is an int, so the concatenated condition is always a plain number. With no match,
            // null is returned.
            DataTable Tabla = LibroDAL.Consultar("*", " AND NUM_DOC = " + Id);
            return Tabla.Rows.Count > 0 ? CLS_LibroPaper_DAL.GetEntityObject<CLS_Paper_Info>(Tabla.Rows[0]) : null;
        }

        /// <summary>Registros vigentes; un filtro vacío no filtra.</summary>
        public DataTable GetRegistrosSAP(string RFCProveedor, string PaymentNumRegistroSAP, string TipoDocumento)
        {
            // Each filter is skipped when its parameter is an empty string. With a given RFC, Pago
            // '' and Tipo 'NC', only the RFC and TipoDocumento tests apply. Null arguments are
            // turned into '' first: a DBNull parameter would make both sides of each OR unknown,
            // and no row would match.
            return LibroDAL.Consultar("*",
                " AND (@RFC = '' OR RFCProveedor = @RFC) AND (@Pago = '' OR PaymentNumRegistroSAP = @Pago) AND (@Tipo = '' OR TipoDocumento = @Tipo) ORDER BY FechaPago, PaymentNumRegistroSAP",
                CLS_ConsultaParametros.Texto("@RFC", RFCProveedor ?? ""), CLS_ConsultaParametros.Texto("@Pago", PaymentNumRegistroSAP ?? ""), CLS_ConsultaParametros.Texto("@Tipo", TipoDocumento ?? ""));
        }

        /// <summary>true si ya hay un registro vigente con el mismo documento de pago y de factura.</summary>
        public bool ExisteRegistro(string PaymentNumRegistroSAP, string CFDINumRegistroSAP)
        {
            // Both numbers must match on the same row. A null argument is sent as DBNull and
            // matches nothing, so the result is false.
            return LibroDAL.Consultar("NUM_DOC", " AND PaymentNumRegistroSAP = @Pago AND CFDINumRegistroSAP = @Cfdi",
                CLS_ConsultaParametros.Texto("@Pago", PaymentNumRegistroSAP), CLS_ConsultaParametros.Texto("@Cfdi", CFDINumRegistroSAP)).Rows.Count > 0;
        }

        /// <summary>
        /// Guarda el registro modificado y deja en la bitácora de modificaciones un renglón por cada campo que cambió.
        /// </summary>
        public int ModificarRegistro(CLS_Paper_Info Registro, string Usuario)
        {
            // The stored version is loaded so each property can be compared with what is in the
            // book. Without a stored row there is nothing to compare, and nothing is saved.
            CLS_Paper_Info Anterior = GetEntityObject(Registro.Id);
            if (Anterior == null)
                return 0;
            CLS_Bitacora_UpdateAndExclude_PaperBAL Bitacora = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
            // Every public property of CLS_Paper_Info is compared as invariant-culture text, so
            // 1.5 reads 1.5 whatever the thread culture. Convert.ToString turns null into an empty
            // string, so a change between null and '' is not logged. Each differing property adds
            // one log row, and all rows are written before Save runs.
            foreach (System.Reflection.PropertyInfo Propiedad in typeof(CLS_Paper_Info).GetProperties())
            {
                string ValorAnterior = Convert.ToString(Propiedad.GetValue(Anterior), System.Globalization.CultureInfo.InvariantCulture);
                string ValorNuevo = Convert.ToString(Propiedad.GetValue(Registro), System.Globalization.CultureInfo.InvariantCulture);
                if (ValorAnterior != ValorNuevo)
                {
                    Bitacora.Registrar(new CLS_Bitacora_UpdateAndExclude_Paper_Info()
                    {
                        TipoMovimiento = CLS_Bitacora_UpdateAndExclude_PaperBAL.Modificacion,
                        Accion = "Modificación",
                        PaymentNumRegistroSAP = Registro.PaymentNumRegistroSAP,
                        CFDINumRegistroSAP = Registro.CFDINumRegistroSAP,
                        CfdiUUID = Registro.CfdiUUID,
                        Campo = Propiedad.Name,
                        ValorAnterior = ValorAnterior,
                        ValorNuevo = ValorNuevo,
                        Usuario = Usuario
                    });
                }
            }
            // Returns Save's result. The log rows are already written by this point.
            return Save(Registro);
        }

        /// <summary>Marca (o desmarca) una nota de crédito como excluida de la interfase y lo deja en la bitácora.</summary>
        public int ExcluirNotaCredito(int Id, bool Excluir, string Motivo, string Usuario)
        {
            // The full stored record is loaded so only ExcluirInterfase changes. Every other field
            // is saved back as it was stored.
            CLS_Paper_Info Registro = GetEntityObject(Id);
            if (Registro == null)
                return 0;
            Registro.ExcluirInterfase = Excluir;
            int Resultado = Save(Registro);
            // Logged after the save, as Alta when excluding and Baja when including again. Only
            // the reason and the user are recorded, not field values.
            new CLS_Bitacora_UpdateAndExclude_PaperBAL().Registrar(new CLS_Bitacora_UpdateAndExclude_Paper_Info()
            {
                TipoMovimiento = CLS_Bitacora_UpdateAndExclude_PaperBAL.ExclusionNC,
                Accion = Excluir ? "Alta" : "Baja",
                PaymentNumRegistroSAP = Registro.PaymentNumRegistroSAP,
                CFDINumRegistroSAP = Registro.CFDINumRegistroSAP,
                CfdiUUID = Registro.CfdiUUID,
                Motivo = Motivo,
                Usuario = Usuario
            });
            return Resultado;
        }

        /// <summary>Índices de MaestraSAP por documento de pago y por UUID (corre en la verificación de tablas).</summary>
        public void CreateMaestraSAPIndex()
        {
            // Both indexes use the table name from the DAL, giving IX_table_Pago and
            // IX_table_UUID.
            string Tabla = LibroDAL.GetHeaderTableName();
            SqlHelper.ExecuteNonQuery(CrearIndice(Tabla, "Pago", "PaymentNumRegistroSAP"), LibroDAL.ConnectionString);
            SqlHelper.ExecuteNonQuery(CrearIndice(Tabla, "UUID", "CfdiUUID"), LibroDAL.ConnectionString);
        }

        internal static string CrearIndice(string Tabla, string Sufijo, string Columna)
        {
            // Example: table T with suffix UUID gives IX_T_UUID. The IF NOT EXISTS test on
            // sys.indexes by that name makes a second run do nothing.
            string Indice = "IX_" + Tabla + "_" + Sufijo;
            return "IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = '" + Indice + "') CREATE INDEX " + Indice + " ON " + Tabla + " (" + Columna + ")";
        }

        #region Plantillas de correo

        // Marcas que sustituye quien envía el correo: #Proveedor#, #DoctodePago#, #MontoMN#, #Errores#.
        string Cuerpo(string RazonSocial, string Parrafo)
        {
            // Every template shares this HTML frame. Only Parrafo changes, and RazonSocial becomes
            // the signature. The #...# marks stay as written for the sender to replace.
            StringBuilder Body = new StringBuilder();
            Body.AppendLine("<html><body>");
            Body.AppendLine("<p>Estimado proveedor #Proveedor#:</p>");
            Body.AppendLine("<p>" + Parrafo + "</p>");
            Body.AppendLine("<p>Documento de pago: #DoctodePago#. Monto: #MontoMN#.</p>");
            Body.AppendLine("#Errores#");
            Body.AppendLine("<p>Atentamente,<br/>" + RazonSocial + "</p>");
            Body.AppendLine("</body></html>");
            return Body.ToString();
        }

        /// <summary>
        /// Templates 01 to 06 run in sequence: the payment notice, a first request, a second, a
        /// third that mentions escalation contacts, a last notice, and the suspension notice.
        /// </summary>
        public string GetEmailBodyPapertemplate01(string RazonSocial)
        {
            return Cuerpo(RazonSocial, "Le informamos que se realizó el pago indicado. Le solicitamos emitir el CFDI de complemento de pago correspondiente.");
        }

        public string GetEmailBodyPapertemplate02(string RazonSocial)
        {
            return Cuerpo(RazonSocial, "No hemos recibido el CFDI de complemento de pago del pago indicado, o el recibido presenta errores. Le solicitamos emitirlo a la brevedad.");
        }

        public string GetEmailBodyPapertemplate03(string RazonSocial)
        {
            return Cuerpo(RazonSocial, "Segunda solicitud: el CFDI de complemento de pago del pago indicado sigue pendiente o con errores.");
        }

        public string GetEmailBodyPapertemplate04(string RazonSocial)
        {
            // Only this template's text says the notice also goes to escalation contacts. Adding
            // those recipients is left to whoever sends it.
            return Cuerpo(RazonSocial, "Tercera solicitud: el CFDI de complemento de pago del pago indicado sigue pendiente o con errores. Este aviso se envía también a sus contactos de escalación.");
        }

        public string GetEmailBodyPapertemplate05(string RazonSocial)
        {
            return Cuerpo(RazonSocial, "Último aviso: de no recibir el CFDI de complemento de pago correcto, se suspenderán los pagos y compras.");
        }

        public string GetEmailBodyPapertemplate06(string RazonSocial)
        {
            return Cuerpo(RazonSocial, "Por no haber recibido el CFDI de complemento de pago correcto, se suspenden los servicios y compras hasta su entrega.");
        }

        #endregion
    }
}
