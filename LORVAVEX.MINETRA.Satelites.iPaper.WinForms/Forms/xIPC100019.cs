/*
 * Loads the email templates named "Plantilla 1" to "Plantilla 6" into an editable grid and writes
 * the edited Subject and Body back. CargarPlantillas builds a new DtPlantillas each time it runs.
 * The Guardar handler therefore reads whichever table is bound at that moment, then reloads after
 * saving.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Data;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Plantillas de correo "Plantilla 1" a "Plantilla 6": asunto y cuerpo editables en la rejilla.
    /// </summary>
    public partial class xIPC100019 : eBookGeneralRibbonForm
    {
        #region Constructors
        private DataTable DtPlantillas;
        public xIPC100019()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100019_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarPlantillas();
        }
        private void barButtonItemGuardar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Commits a cell that is still being edited into DtPlantillas, so the last typed
            // change is included in the save.
            gridView1.PostEditor();
            CLS_EmailTemplate EmailTemplate = new CLS_EmailTemplate();
            foreach (DataRow Row in DtPlantillas.Rows)
            {
                // Fetches each template again by its read-only Name and overwrites only Subject
                // and Body, so the other stored fields keep their values.
                CLS_EmailTemplateInfo Email = EmailTemplate.GetEmailTemplate(Row["Name"].ToString());
                Email.Subject = Row["Subject"].ToString();
                Email.Body = Row["Body"].ToString();
                EmailTemplate.Save(Email);
            }
            MessageBox.Show("Plantillas Guardadas", "Guardar", MessageBoxButtons.OK);
            CargarPlantillas();
        }
        #endregion
        #region Metodos
        private void CargarPlantillas()
        {
            CLS_EmailTemplate EmailTemplate = new CLS_EmailTemplate();
            DtPlantillas = new DataTable();
            // Name and DisplayName are read-only, so the grid cannot change the key used to find
            // each template when saving.
            DtPlantillas.Columns.Add("Name").ReadOnly = true;
            DtPlantillas.Columns.Add("DisplayName").ReadOnly = true;
            DtPlantillas.Columns.Add("Subject");
            DtPlantillas.Columns.Add("Body");
            for (int i = 1; i <= 6; i++)
            {
                CLS_EmailTemplateInfo Email = EmailTemplate.GetEmailTemplate("Plantilla " + i);
                // A template that is not found is skipped, so the grid can hold fewer than six
                // rows.
                if (Email != null)
                    DtPlantillas.Rows.Add(Email.Name, Email.DisplayName, Email.Subject, Email.Body);
            }
            gridControl1.DataSource = DtPlantillas;
        }
        #endregion
    }
}
