/*
 * Modal form that saves one excluded supplier from four text boxes, under the exclusion type set
 * by the caller, and then closes. Number and RFC are required. Before anything is saved, a
 * duplicate check runs on RFC, number and type together. The caller sets TipoExclusion before
 * showing the form; xIPC100034 does this and reloads its grid once the form closes.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Alta de un proveedor excluido (número, RFC, nombre y motivo).
    /// </summary>
    public partial class xIPC100037 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Tipo de exclusión que se guarda: Proveedor (xIPC100036) o ExcluirProveedor (xIPC100034).
        /// </summary>
        public string TipoExclusion { get; set; } = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor.ToString();
        public xIPC100037()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100037_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
        }
        private void barButtonItemGuardar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Emptiness is judged on trimmed text, so a box holding only spaces is rejected. The
            // duplicate check and the saved record below use the text as typed.
            if (textBoxNumProveedor.Text.Trim().Length == 0 || textBoxRFC.Text.Trim().Length == 0)
            {
                MessageBox.Show("Capture el Número de Proveedor y el RFC", "Guardar", MessageBoxButtons.OK);
                return;
            }
            CLS_ExcluirProveedoresAndErroresBAL ExProvBAL = new CLS_ExcluirProveedoresAndErroresBAL();
            // A nonzero result means a supplier with this RFC and number is already excluded under
            // the same type, so nothing is saved.
            if (ExProvBAL.ValidarProveedorExcluido(textBoxRFC.Text, textBoxNumProveedor.Text, TipoExclusion) != 0)
            {
                MessageBox.Show("El Proveedor ya se encuentra excluido", "Guardar", MessageBoxButtons.OK);
                return;
            }
            CLS_ExcluirProveedoresAndErrores_Info ExProvInfo = new CLS_ExcluirProveedoresAndErrores_Info();
            ExProvInfo.NumProveedor = textBoxNumProveedor.Text;
            ExProvInfo.RFCProveedor = textBoxRFC.Text;
            ExProvInfo.Proveedor = textBoxProveedor.Text;
            // Supplier name and reason are not checked and may be saved empty.
            ExProvInfo.MotivoExclusion = textBoxMotivo.Text;
            ExProvInfo.TipoExclusion = TipoExclusion;
            // Null when no user is logged in, through the null-conditional access.
            ExProvInfo.Usuario = LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login;
            ExProvBAL.Save(ExProvInfo);
            MessageBox.Show("Proveedor Guardado", "Guardar", MessageBoxButtons.OK);
            // The form closes only after a save; a failed check leaves it open so the user can
            // correct the input.
            Close();
        }
        #endregion
    }
}
