// Stands in for the maker's framework (LORVAVEX.PROCNASA.Controls and LORVAVEX.MINETRA.WinForms.eBook):
// the loading panel a form shows over itself while a background job runs (CTRL_LoadingSplash), the
// report viewer (ReportViewerForm: Crystal Reports is a renderer, so the report's data is shown in a
// grid) and the launcher of a configured button (CLS_Process).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.PROCNASA.Controls
{
    /// <summary>
    /// A panel in the middle of its form with a general message, a detail and a progress bar.
    /// Background jobs call it from their own thread, so every call goes through the form's thread.
    /// </summary>
    public class CTRL_LoadingSplash : UserControl
    {
        private readonly Label m_Gral = new Label { Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(SystemFonts.DefaultFont.FontFamily, 10f, FontStyle.Bold) };
        private readonly Label m_Det = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly ProgressBar m_Barra = new ProgressBar { Dock = DockStyle.Bottom, Height = 18, Style = ProgressBarStyle.Marquee };
        private readonly Form m_Forma;

        public CTRL_LoadingSplash(Form Forma)
        {
            m_Forma = Forma;
            Size = new Size(360, 100);
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.WhiteSmoke;
            Padding = new Padding(6);
            Visible = false;
            Controls.Add(m_Det);
            Controls.Add(m_Gral);
            Controls.Add(m_Barra);
            Forma.Controls.Add(this);
        }

        private void EnForma(Action accion)
        {
            if (InvokeRequired) Invoke(accion); else accion();
        }

        public void Show(string MensajeGeneral, string MensajeDetalle)
        {
            EnForma(() =>
            {
                m_Gral.Text = MensajeGeneral;
                m_Det.Text = MensajeDetalle;
                m_Barra.Style = ProgressBarStyle.Marquee;
                Location = new Point(Math.Max(0, (m_Forma.ClientSize.Width - Width) / 2), Math.Max(0, (m_Forma.ClientSize.Height - Height) / 2));
                Visible = true;
                BringToFront();
                base.Refresh();
            });
        }

        public new void Hide()
        {
            EnForma(() => Visible = false);
        }

        public void SetProgressValue(int Valor)
        {
            EnForma(() =>
            {
                m_Barra.Style = ProgressBarStyle.Continuous;
                m_Barra.Value = Math.Max(0, Math.Min(100, Valor));
            });
        }

        public override void Refresh()
        {
            EnForma(() => base.Refresh());
        }
    }
}

namespace LORVAVEX.MINETRA.WinForms.eBook.Forms
{
    /// <summary>
    /// Shows a report: the layout file (RPTPath) needs a report renderer, so the viewer shows the
    /// report's data (ReportSource) in a grid that follows the DataSet's tables and relations.
    /// </summary>
    public class ReportViewerForm : Form
    {
        private readonly DataGrid m_Grid = new Rejilla { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Label m_Ruta = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };

        public ReportViewerForm()
        {
            Text = "Reporte";
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_Grid);
            Controls.Add(m_Ruta);
        }

        public System.Data.DataSet ReportSource
        {
            get { return m_Grid.DataSource as System.Data.DataSet; }
            set
            {
                m_Grid.DataSource = value;
                if (value != null && value.Tables.Count > 0) m_Grid.DataMember = value.Tables[0].TableName;
            }
        }

        public string RPTPath
        {
            get { return m_Ruta.Text; }
            set { m_Ruta.Text = value; Text = "Reporte - " + System.IO.Path.GetFileNameWithoutExtension(value ?? ""); }
        }

        /// <summary>A read-only grid: the lists it shows take no new row, and a list with no rows takes no keys
        /// (Mono's DataGrid fails on an empty list otherwise).</summary>
        private class Rejilla : DataGrid
        {
            protected override void OnDataSourceChanged(EventArgs e)
            {
                if (DataSource != null && BindingContext != null && ListManager.List is DataView vista) vista.AllowNew = false;
                base.OnDataSourceChanged(e);
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                return ListManager != null && ListManager.Count > 0 && base.ProcessDialogKey(keyData);
            }
        }
    }
}

namespace LORVAVEX.MINETRA.WinForms.eBook
{
    /// <summary>Runs the option a configured button names.</summary>
    public class CLS_Process
    {
        /// <summary>
        /// Opens the subset whose Id is Boton.OptionTypeId: the rows of its book that meet its
        /// FilterSelection, a SQL condition in which @FILTER_PARM01, @FILTER_PARM02… stand for the
        /// values of Parametros (keys FILTER_PARM01…). Boton.MinetraParameters
        /// ("FILTER_PARM01=&RFC;…") names those values in the window's title.
        /// </summary>
        public void ExecuteProcess(CLS_ButtonInfo Boton, Hashtable Parametros)
        {
            int idSubset;
            int.TryParse(Boton.OptionTypeId, out idSubset);
            DataTable subset = SqlHelper.Table(CONFIG.SystemConnectionString,
                "SELECT NAME, DESCRIPTION, BOOKNAME, FILTERSELECTION FROM DBSUBSETS WHERE ID = @id", "@id", idSubset);
            if (subset.Rows.Count == 0)
            {
                MessageBox.Show("No se encontró el subconjunto [" + Boton.OptionTypeId + "].", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataRow info = subset.Rows[0];
            string tabla = new CLS_MAESTRA().GetHeaderTableName(Convert.ToString(info["BOOKNAME"]));
            if (string.IsNullOrEmpty(tabla))
            {
                MessageBox.Show("No se encontró el book [" + info["BOOKNAME"] + "] del subconjunto.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string filtro = Convert.ToString(info["FILTERSELECTION"]);
            string sql = "SELECT * FROM [" + tabla + "] WHERE NUM_DOC > 0" + (string.IsNullOrWhiteSpace(filtro) ? "" : " AND (" + filtro + ")");
            var parametros = new List<object>();
            var titulo = new List<string>();
            var nombres = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string par in (Boton.MinetraParameters ?? "").Split(';'))
            {
                string[] kv = par.Split('=');
                if (kv.Length == 2) nombres[kv[0].Trim()] = kv[1].Trim().TrimStart('&');
            }
            if (Parametros != null)
                foreach (DictionaryEntry p in Parametros)
                {
                    string clave = p.Key.ToString().TrimStart('@');
                    parametros.Add("@" + clave);
                    parametros.Add(p.Value);
                    titulo.Add((nombres.ContainsKey(clave) ? nombres[clave] : clave) + " = " + p.Value);
                }
            DataTable filas = SqlHelper.Table(CONFIG.SystemConnectionString, sql, parametros.ToArray());

            var forma = new Form
            {
                Text = (string.IsNullOrEmpty(Boton.Description) ? Convert.ToString(info["DESCRIPTION"]) : Boton.Description)
                    + (titulo.Count > 0 ? " (" + string.Join(", ", titulo) + ")" : ""),
                ClientSize = new Size(900, 500),
                StartPosition = FormStartPosition.CenterScreen,
            };
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                DataSource = filas,
            };
            forma.Controls.Add(grid);
            forma.Show();
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }
    }
}
