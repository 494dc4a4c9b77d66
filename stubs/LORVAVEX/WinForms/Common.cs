// Stands in for the maker's framework (LORVAVEX.MINETRA.WinForms.Common): the check-box row
// selection of a grid (GridCheckBoxRowSelector) and the export of a grid or pivot to an Excel file
// that is then opened (CLS_Excel), with the members the screens call.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// Puts a check-box column on a grid view; the checked rows are the selection, in display order.
    /// Binding the grid to another data source clears the checks.
    /// </summary>
    public class GridCheckBoxRowSelector
    {
        private readonly GridView m_Vista;

        public GridCheckBoxRowSelector(GridView Vista)
        {
            m_Vista = Vista;
            m_Vista.OptionsSelection.MultiSelect = true;
            m_Vista.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
        }

        /// <summary>Counts the checked rows, the check being edited included.</summary>
        public int SelectedCount
        {
            get
            {
                m_Vista.PostEditor();
                return m_Vista.GetSelectedRows().Length;
            }
        }

        /// <summary>The data row of the index-th checked row (a DataRowView for a DataTable source).</summary>
        public object GetSelectedRow(int Indice)
        {
            return m_Vista.GetRow(m_Vista.GetSelectedRows()[Indice]);
        }

        public void ClearSelection()
        {
            m_Vista.ClearSelection();
        }
    }
}

namespace LORVAVEX.MINETRA.WinForms.Common.Classes
{
    /// <summary>Exports what a grid or pivot shows to an .xlsx in the temp folder and opens it.</summary>
    public static class CLS_Excel
    {
        public static void ExportAndOpenExcelFile(GridControl Grid)
        {
            string archivo = NuevoArchivo(Grid.Name);
            Grid.ExportToXlsx(archivo);
            Abrir(archivo);
        }

        public static void ExportAndOpenExcelFile(PivotGridControl Pivot)
        {
            string archivo = NuevoArchivo(Pivot.Name);
            Pivot.ExportToXlsx(archivo);
            Abrir(archivo);
        }

        private static string NuevoArchivo(string nombre)
        {
            if (string.IsNullOrEmpty(nombre)) nombre = "Exportacion";
            return Path.Combine(Path.GetTempPath(), nombre + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");
        }

        private static void Abrir(string archivo)
        {
            try
            {
                Process.Start(archivo);
            }
            catch
            {
                MessageBox.Show("El archivo se guardó pero no se pudo abrir." + Environment.NewLine + Environment.NewLine + "Path: " + archivo,
                    "Exportar", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}

namespace LORVAVEX.MINETRA.WinForms.Common.CoreWinForms
{
    // Imported by the installers (ChkiPaper) without using a type of it.
    internal static class NamespaceMarker { }
}
