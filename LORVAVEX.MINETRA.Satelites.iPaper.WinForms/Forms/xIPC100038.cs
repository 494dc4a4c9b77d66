/*
 * Lists the user-created, top-level database objects that sit outside the dbo schema and moves
 * them all into dbo on request. CargarObjetos queries sys.objects joined to sys.schemas, keeps the
 * result in DtObjetos and binds it to the grid. The Cambiar button reads that same table, sends
 * one ALTER SCHEMA ... TRANSFER per row, then reloads, so the grid always reflects the latest
 * query.
 */
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Data;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Lista los objetos de la base de datos fuera del esquema dbo y los pasa a dbo.
    /// </summary>
    public partial class xIPC100038 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Null until Load runs CargarObjetos; the click handler treats null and an empty table the
        /// same way.
        /// </summary>
        private DataTable DtObjetos;
        public xIPC100038()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100038_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarObjetos();
        }
        private void barButtonItemCambiar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (DtObjetos == null || DtObjetos.Rows.Count == 0)
            {
                MessageBox.Show("No hay objetos fuera del esquema [dbo]", "Cambiar Schema", MessageBoxButtons.OK);
                return;
            }
            if (MessageBox.Show("¿Desea cambiar el esquema de los objetos a [dbo]?", "Cambiar Schema", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // One statement per row; if a call throws, the loop stops and later rows are left
                // untouched while earlier ones stay moved.
                foreach (DataRow Row in DtObjetos.Rows)
                {
                    // Los nombres vienen de sys.objects; se delimitan con corchetes.
                    SqlHelper.ExecuteNonQuery(string.Format("ALTER SCHEMA dbo TRANSFER [{0}].[{1}]", Row["Esquema"].ToString().Replace("]", "]]"), Row["Objeto"].ToString().Replace("]", "]]")), LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
                }
                MessageBox.Show("Proceso terminado", "Cambiar Schema", MessageBoxButtons.OK);
                // Reload so only objects still outside dbo remain listed; after a full successful
                // run the grid is empty.
                CargarObjetos();
            }
        }
        #endregion
        #region Metodos
        private void CargarObjetos()
        {
            // parent_object_id = 0 keeps only top-level objects, since constraints and triggers
            // follow their parent's schema; is_ms_shipped = 0 drops objects shipped by SQL Server.
            DtObjetos = SqlHelper.ExecuteDatatable("SELECT s.name AS Esquema, o.name AS Objeto, o.type_desc AS Tipo FROM sys.objects o INNER JOIN sys.schemas s ON s.schema_id = o.schema_id WHERE s.name <> 'dbo' AND o.is_ms_shipped = 0 AND o.parent_object_id = 0", LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
            gridControl1.DataSource = DtObjetos;
        }
        #endregion
    }
}
