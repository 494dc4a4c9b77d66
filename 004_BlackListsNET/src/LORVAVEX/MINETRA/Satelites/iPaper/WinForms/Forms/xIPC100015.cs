using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Linq;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Días y hora en que corre el proceso automático SAP/B2B; solo se guarda la configuración.
    /// </summary>
    public partial class xIPC100015 : eBookGeneralRibbonForm
    {
        #region Constructors
        private CLS_ConfPaper_Info ConfPaper;
        public xIPC100015()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100015_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            ConfPaper = new CLS_ConfPaper_BAL().GetConfig() ?? new CLS_ConfPaper_Info();
            string[] Dias = (ConfPaper.DiasEjecucion ?? string.Empty).Split(',');
            for (int i = 0; i < checkedListBoxDias.Items.Count; i++)
                checkedListBoxDias.SetItemChecked(i, Dias.Contains(checkedListBoxDias.Items[i].ToString()));
            textBoxHora.Text = ConfPaper.HoraEjecucion;
        }
        private void barButtonItemGuardar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ConfPaper.DiasEjecucion = string.Join(",", checkedListBoxDias.CheckedItems.Cast<object>());
            ConfPaper.HoraEjecucion = textBoxHora.Text;
            new CLS_ConfPaper_BAL().Save(ConfPaper);
            MessageBox.Show("Configuración Guardada", "Guardar", MessageBoxButtons.OK);
        }
        #endregion
    }
}
