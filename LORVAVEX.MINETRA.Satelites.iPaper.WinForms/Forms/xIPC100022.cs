/*
 * Shows the outbox email list from CLS_OutBoxPaper_BAL.GetBandeja in a grid, loaded when the form
 * opens and again on each Actualizar click.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.WinForms;
using System;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Bandeja de correos: los correos guardados en OutBoxIPaper.
    /// </summary>
    public partial class xIPC100022 : eBookGeneralRibbonForm
    {
        #region Constructors
        public xIPC100022()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100022_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarBandeja();
        }
        private void barButtonItemActualizar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CargarBandeja();
        }
        #endregion
        #region Metodos
        private void CargarBandeja()
        {
            // Binds whatever GetBandeja returns directly as the data source, replacing the
            // previous list instead of merging with it.
            gridControl1.DataSource = new CLS_OutBoxPaper_BAL().GetBandeja();
        }
        #endregion
    }
}
