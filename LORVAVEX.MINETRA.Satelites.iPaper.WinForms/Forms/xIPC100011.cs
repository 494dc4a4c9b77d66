/*
 * Edits the single directory configuration used by the SAP and B2B imports. Load reads it into six
 * text boxes, or starts an empty record when none exists. Guardar copies the boxes back into the
 * same ConfPaper object and saves it, so Load must run before saving.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Directorios de los archivos a procesar (importación, procesados, error) de las importaciones SAP y B2B.
    /// </summary>
    public partial class xIPC100011 : eBookGeneralRibbonForm
    {
        #region Constructors
        private CLS_ConfPaper_Info ConfPaper;
        public xIPC100011()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100011_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            // The fallback lets a first save create the configuration instead of failing on a null
            // record.
            ConfPaper = new CLS_ConfPaper_BAL().GetConfig() ?? new CLS_ConfPaper_Info();
            textBoxDirImportacionSAP.Text = ConfPaper.DirImportacionSAP;
            textBoxDirProcesadosSAP.Text = ConfPaper.DirProcesadosSAP;
            textBoxDirErrorSAP.Text = ConfPaper.DirErrorSAP;
            textBoxDirImportacionB2B.Text = ConfPaper.DirImportacionB2B;
            textBoxDirProcesadosB2B.Text = ConfPaper.DirProcesadosB2B;
            textBoxDirErrorB2B.Text = ConfPaper.DirErrorB2B;
        }
        private void barButtonItemGuardar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Text is stored as typed, empty included; the SAP import treats an empty import
            // directory as unconfigured and an empty processed or error directory as "leave the
            // file in place".
            ConfPaper.DirImportacionSAP = textBoxDirImportacionSAP.Text;
            ConfPaper.DirProcesadosSAP = textBoxDirProcesadosSAP.Text;
            ConfPaper.DirErrorSAP = textBoxDirErrorSAP.Text;
            ConfPaper.DirImportacionB2B = textBoxDirImportacionB2B.Text;
            ConfPaper.DirProcesadosB2B = textBoxDirProcesadosB2B.Text;
            ConfPaper.DirErrorB2B = textBoxDirErrorB2B.Text;
            new CLS_ConfPaper_BAL().Save(ConfPaper);
            MessageBox.Show("Configuración Guardada", "Guardar", MessageBoxButtons.OK);
        }
        #endregion
    }
}
