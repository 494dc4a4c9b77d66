/*
 * Maps a menu option key to an action: it runs the table check, downloads the SAT lists, or opens
 * the configuration or a verification form. PerformOption picks the action from OptionKeys. The
 * two verification forms get their type, article and origin from the menu parameters before they
 * are shown. Every window opens through performForm, and both worker actions catch their own
 * exceptions and show them in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BlackListsNET.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace BlackListsNET.Classes
{
    public class CLS_MenuOptions : BaseMenuOptions
    {
        public CLS_MenuOptions(String OptionKey) : base(OptionKey) { }

        /// <summary>
        /// Runs the option of the menu rows that CHKBlackListsNET registers ("&amp;USR &amp;PASS BLAx params").
        /// </summary>
        public override void PerformOption()
        {
            // A key matching none of the cases falls through and nothing happens.
            switch (OptionKeys)
            {
                case "BLAA":
                    this.PerformBookVerification(m_ParameterList);
                    break;
                case "BLAB":
                    this.PerformDownloadLN();
                    break;
                case "BLAE":
                    this.performForm(new GeneralConfigForm());
                    break;
                case "BLAQ":
                    var general = new BlackListRibbonForm();
                    // The form's fields are filled before performForm, so they are already set
                    // when the form loads. The parameter list needs at least two entries, and
                    // nothing here catches a bad list.
                    SetVerificationParams(m_ParameterList, out general.TipoVerificacion, out general.CurrentArticle, out general.OriginVer);
                    this.performForm(general);
                    break;
                case "BLAR":
                    var individual = new ArticleVerificationForm();
                    SetVerificationParams(m_ParameterList, out individual.TipoVerificacion, out individual.CurrentArticle, out individual.OriginVer);
                    this.performForm(individual);
                    break;
            }
        }

        /// <summary>
        /// "BLAQ 1 1 0 0 0 0 3": the first number is the verification type (1 local lists = Completa,
        /// 0 web service = Manual), the second the article (0 = 69, 1 = 69B). A menu row starts a
        /// verification, so its origin is Verificacion.
        /// </summary>
        private static void SetVerificationParams(List<string> paramList, out VerificationType tipo, out ArticleType articulo, out OriginVerification origen)
        {
            // Convert.ToInt32 throws on text that is not a number, such as "A".
            tipo = (VerificationType)Convert.ToInt32(paramList[0]);
            // Only the exact text "1" selects Art69B. "0", "2" or an empty entry all give Art69.
            articulo = paramList[1] == "1" ? ArticleType.Art69B : ArticleType.Art69;
            origen = OriginVerification.Verificacion;
        }

        private void performForm(Form frm)
        {
            // A form with an MDI parent opens modeless inside it. Any other form is modal, so this
            // call returns only after the user closes it.
            if (frm.MdiParent != null)
                frm.Show();
            else
                frm.ShowDialog();
        }

        /// <summary>
        /// As iPaper's IPAA: without params it asks first; with "AUTOSTART" it runs without asking.
        /// </summary>
        public void PerformBookVerification(List<string> m_ParameterList)
        {
            try
            {
                // A null list asks the user first. A non-null list runs only when some entry
                // contains "AUTOSTART" as a substring. For example, ["1"] silently does nothing,
                // while ["AUTOSTART"] runs without asking.
                if (m_ParameterList == null ? MessageBox.Show("¿Confirma que desea ejecutar el proceso de verificación de tabla?", "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                                            : m_ParameterList.FindAll(x => x.Contains("AUTOSTART")).Count > 0)
                {
                    var assembly = new CHKBlackListsNET();
                    // The progress form is shown modeless, and the check runs on this same thread.
                    // If it throws, using disposes the progress form and the success message is
                    // skipped.
                    using (var frmProgress = new xFrmProgress(assembly.ProgressTable))
                    {
                        frmProgress.Show();
                        assembly.ExecuteAssemblyBookStructure();
                        frmProgress.Close();
                    }
                    MessageBox.Show("Proceso de verificación de tablas terminado correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // The method name is put before the message so the failing action can be told
                // apart.
                MessageBox.Show(String.Format("PerformBookVerification: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads and imports the SAT lists, then shows the import summary.
        /// </summary>
        private void PerformDownloadLN()
        {
            try
            {
                var download = new CLS_DowloadBAL();
                download.DownloadLN();
                // The summary is requested only after DownloadLN returns. If the download throws,
                // no result window opens.
                DataTable result = download.ResultImport();
                var frm = new Form { Text = "Resultado de la descarga de listas SAT", Width = 700, Height = 400, StartPosition = FormStartPosition.CenterScreen };
                frm.Controls.Add(new DataGridView { DataSource = result, Dock = DockStyle.Fill, ReadOnly = true });
                this.performForm(frm);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
