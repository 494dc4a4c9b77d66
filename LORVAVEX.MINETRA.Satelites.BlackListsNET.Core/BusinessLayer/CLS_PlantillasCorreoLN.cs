/*
 * Builds the HTML bodies of the BlackListsNET notification mails and registers them as email
 * templates by name. The body builders only splice in the article or list names they are given.
 * Every @-prefixed token stays in the HTML as literal text for whoever fills the template.
 * GetOrCreate is the write path, and callers such as CLS_RFCDOF69BBAL.MailTemplateDownloadDOF69B
 * pass it a body built by Descarga.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
    using System.Text;

    /// <summary>
    /// Plantillas de correo de BlackListsNET, con la regla de CLS_Articulo69BBis_BAL: se crean solo
    /// si no existe una con ese nombre.
    /// </summary>
    internal static class CLS_PlantillasCorreoLN
    {
        /// <summary>
        /// A template that already exists under Name is left as it is, so a changed Subject or Body
        /// never reaches an installation that already has that name.
        /// </summary>
        public static void GetOrCreate(string Name, string Subject, string Body)
        {
            CLS_EmailTemplate MailTemplate = new CLS_EmailTemplate();
            if (MailTemplate.GetEmailTemplate(Name) == null)
                MailTemplate.Save(new CLS_EmailTemplateInfo { Name = Name, EmailSender = "BlackListsNET@remitente.example", DisplayName = "BlackListsNET", Subject = Subject, Body = Body });
        }

        /// <summary>
        /// Tabla de resultados de una verificación con los tokens del historial (@Tot_Ver_X, …)
        /// por cada lista X (SAT, DOF, NOT).
        /// </summary>
        public static string Verificacion(string Articulo, params string[] Listas)
        {
            StringBuilder plantilla = new StringBuilder();
            plantilla.AppendLine("<p><b><center>Listado de RFC bajo el " + Articulo + " SAT</center></b></p>");
            // One block per list, in the order given. For Verificacion("Artículo 69B", "SAT",
            // "DOF") the heading names the article once, then a SAT block and a DOF block follow,
            // each with its own date line, table and status line.
            foreach (string X in Listas)
            {
                // Date and status tokens append the list name directly (@FechaVerificacionSAT,
                // @EstatusSAT), while the table tokens put an underscore before it (@Tot_Ver_SAT),
                // so a filler must handle both forms.
                plantilla.AppendLine("<p><center>Verificación " + X + ": @FechaVerificacion" + X + "</center></p>");
                plantilla.AppendLine("<center><table border='1'><tr><td><b>Total RFC Verificados</b></td><td><b>Total RFCs encontrados</b></td><td><b>Total RFCs Clientes</b></td><td><b>Clientes con cambio de estatus</b></td>" +
                    "<td><b>Total RFCs Proveedores</b></td><td><b>Proveedores con cambio de estatus</b></td><td><b>Reg. Clientes con cambio de estatus</b></td><td><b>Reg. Proveedores con cambio de estatus</b></td>" +
                    "<td><b>Total RFCs con cambio de estatus</b></td><td><b>Total RFCs no Registrados</b></td></tr>");
                // The ten value cells match the ten header columns above one to one, so adding or
                // moving a column means changing both rows.
                plantilla.AppendLine("<tr><td>@Tot_Ver_" + X + "</td><td>@Cant_Enc_" + X + "</td><td>@Cant_RFC_Clie_" + X + "</td><td>@Clie_Rep_" + X + "</td><td>@Cant_RFCProv_" + X + "</td><td>@Prov_Rep_" + X +
                    "</td><td>@Reg_Clie_Rep_" + X + "</td><td>@RegProv_Rep_" + X + "</td><td>@Reg_Rep_" + X + "</td><td>@Cant_RFC_SN_Reg_" + X + "</td></tr></table></center>");
                plantilla.AppendLine("<b>Estatus Verificacion " + X + ": </b> @Estatus" + X + "<hr />");
            }
            return plantilla.ToString();
        }

        /// <summary>Nuevos RFCs de un periodo, con los tokens de GetPlantillaArticulo69BBisNew.</summary>
        public static string NuevosRFCs(string Articulo)
        {
            // Only Articulo is spliced in; the company, period, status and count tokens are left
            // for the filler.
            return "<center><p style='color:#2f5597'><strong>EMPRESA: @RFCEMPRESA - @NOMBRE - @PROYECTO</strong></p><p><strong>RFCs Encontrados en " + Articulo + ".</strong></p>" +
                "<p>Del <b>@FechaInicial</b> al <b>@FechaVerificacionSAT</b></p><p><strong>Verificacion SAT</strong> @EstatusSAT @CANT_SAT Encontrados</p>" +
                "<p style='font-style:italic'>La información de los RFCs se encuentran en los archivos adjuntos a este correo.</p></center>";
        }

        /// <summary>Resultado de una descarga de listas, con los tokens de GetPlantillaDownloadNOT69B.</summary>
        public static string Descarga(string Listas)
        {
            // @TABLARESULTADOS sits after the closing table tag, so whatever replaces it appears
            // below the summary table.
            return "<h3 style='text-align: center;'>Resultado de descarga de listas negras " + Listas + ".</h3><table>" +
                "<tr><td>Empresa:</td><td><strong>@EMPRESA</strong></td></tr><tr><td>Proyecto:</td><td><strong>@PROYECTO</strong></td></tr>" +
                "<tr><td>Folio Descarga:</td><td><strong>@FOLIODESCARGA</strong></td></tr><tr><td>Usuario:</td><td><strong>@USUARIO</strong></td></tr>" +
                "<tr><td>Fecha de descarga:</td><td><strong>@FECHAINICIO</strong></td></tr><tr><td>Resultado:</td><td><strong>@RESULTADO</strong></td></tr></table>@TABLARESULTADOS";
        }
    }
}
