// Stands in for the maker's framework (LORVAVEX.MINETRA.WinForms, menu side): the base of a
// program's option dispatcher (BaseMenuOptions) and the progress window of an installer run
// (xFrmProgress), with the members the programs call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// One menu option: its key (the code of the menu row), the extra parameters of the command line
    /// and the form that launched it. The program's subclass runs the option in PerformOption.
    /// </summary>
    public class BaseMenuOptions
    {
        protected List<string> m_ParameterList;

        public BaseMenuOptions(string OptionKey)
        {
            OptionKeys = OptionKey;
        }

        public string OptionKeys { get; protected set; }

        public Form ParentForm { get; set; }

        /// <summary>Same list as m_ParameterList; null when the option got no parameters.</summary>
        public List<string> ParameterList
        {
            get { return m_ParameterList; }
            set { m_ParameterList = value; }
        }

        public virtual void PerformOption()
        {
        }
    }

    /// <summary>
    /// Shows the steps of an installer run (the ProgressTable of CLS_AssemblyStructure: Paso,
    /// Descripcion, Estado) and a bar of the finished ones. The run goes on the calling thread, so
    /// each change of the table lets the window paint.
    /// </summary>
    public class xFrmProgress : Form
    {
        private readonly DataTable m_Tabla;
        private readonly DataGridView m_Grid;
        private readonly ProgressBar m_Barra;

        public xFrmProgress(DataTable ProgressTable)
        {
            m_Tabla = ProgressTable;
            Text = "Verificación de tablas";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            m_Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                DataSource = m_Tabla
            };
            m_Barra = new ProgressBar { Dock = DockStyle.Bottom, Height = 22, Minimum = 0, Maximum = 100 };
            Controls.Add(m_Grid);
            Controls.Add(m_Barra);

            if (m_Tabla != null)
            {
                m_Tabla.RowChanged += Tabla_Cambio;
                m_Tabla.TableCleared += Tabla_Cambio;
            }
        }

        private void Tabla_Cambio(object sender, EventArgs e)
        {
            if (IsDisposed || !Visible) return;
            int total = m_Tabla.Rows.Count;
            int hechos = m_Tabla.Rows.Cast<DataRow>().Count(r => r.RowState != DataRowState.Deleted && Convert.ToString(r["Estado"]) == "Terminado");
            m_Barra.Value = total == 0 ? 0 : Math.Min(100, hechos * 100 / total);
            Application.DoEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Tabla != null)
            {
                m_Tabla.RowChanged -= Tabla_Cambio;
                m_Tabla.TableCleared -= Tabla_Cambio;
            }
            base.Dispose(disposing);
        }
    }
}
