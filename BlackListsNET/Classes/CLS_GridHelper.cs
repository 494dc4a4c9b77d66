using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.WinForms.Common;

namespace BlackListsNET.Classes
{
    /// <summary>
    /// Grid and status helpers shared by the general and the individual verification forms.
    /// </summary>
    public static class CLS_GridHelper
    {
        /// <summary>
        /// One visible column for each column of the table.
        /// </summary>
        public static void CreateColumn(GridView view, DataTable dt)
        {
            foreach (DataColumn col in dt.Columns)
                view.Columns.AddVisible(col.ColumnName);
        }

        /// <summary>
        /// The status of the record and the general status are shown first, ahead of the list data.
        /// </summary>
        public static void CreateImageColumn(GridView view)
        {
            if (view.Columns["EstatusInvestigacionGeneral"] != null) view.Columns["EstatusInvestigacionGeneral"].VisibleIndex = 0;
            if (view.Columns["EstatusInvestigacion"] != null) view.Columns["EstatusInvestigacion"].VisibleIndex = 0;
        }

        /// <summary>
        /// Rows with a general investigation status are painted.
        /// </summary>
        public static void CreateRule(GridView view)
        {
            view.RowStyle -= PaintRow;
            view.RowStyle += PaintRow;
        }

        private static void PaintRow(object sender, RowStyleEventArgs e)
        {
            var row = ((GridView)sender).GetDataRow(e.RowHandle);
            if (row != null && row.Table.Columns.Contains("EstatusInvestigacionGeneral") && !string.IsNullOrEmpty(row["EstatusInvestigacionGeneral"].ToString()))
                e.Appearance.BackColor = Color.MistyRose;
        }

        /// <summary>
        /// The clicked status ("Remover Estatus" removes it) once the user confirms it for the checked RFCs;
        /// null when nothing is checked or the user says no.
        /// </summary>
        public static string AskEstatus(ItemClickEventArgs e, GridCheckBoxRowSelector selection)
        {
            if (selection == null || selection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado RFCs", "Información", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            string estatus = e.Item.Caption == "Remover Estatus" ? string.Empty : e.Item.Caption;
            string msj = (estatus.Length == 0 ? "¿Desea Remover estatus a" : "¿Desea Cambiar al Estatus [" + estatus + "]") +
                         (selection.SelectedCount == 1 ? " El RFC seleccionado? " : " Los [" + selection.SelectedCount + "] RFCs seleccionados?");
            return MessageBox.Show(msj, "Seleccione una opción", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? estatus : null;
        }
    }
}
