/*
 * Shows the saved run days and time and, on Guardar, validates them and saves them to the
 * configuration. It then registers a weekly task named "iPaper SAP B2B" that runs this executable
 * twice, first with IPAB True and then with IPAF True. ConfPaper is loaded in Load and reused on
 * save, so fields not edited here keep their stored values.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Días y hora en que corre el proceso automático SAP/B2B: se guarda la configuración y se registra la tarea semanal
    /// del Programador de tareas que inicia este iPaper.exe con IPAB True y después IPAF True.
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
            // Days are stored as the checked item texts joined by commas. A day is checked only
            // when its exact text appears, so "Lunes,Viernes" checks Lunes and Viernes.
            string[] Dias = (ConfPaper.DiasEjecucion ?? string.Empty).Split(',');
            for (int i = 0; i < checkedListBoxDias.Items.Count; i++)
                checkedListBoxDias.SetItemChecked(i, Dias.Contains(checkedListBoxDias.Items[i].ToString()));
            textBoxHora.Text = ConfPaper.HoraEjecucion;
        }
        private void barButtonItemGuardar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DateTime Hora;
            // The time must match the 24-hour HH:mm pattern exactly; 19:05 passes, 25:00 is
            // rejected.
            if (!DateTime.TryParseExact(textBoxHora.Text, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out Hora))
            {
                MessageBox.Show("Capture la Hora (HH:mm)", "Guardar", MessageBoxButtons.OK);
                return;
            }
            if (checkedListBoxDias.CheckedIndices.Count == 0)
            {
                MessageBox.Show("No se ha seleccionado ningun Día", "Guardar", MessageBoxButtons.OK);
                return;
            }
            // The checked texts are joined in list order, which is the format Load splits on
            // commas.
            ConfPaper.DiasEjecucion = string.Join(",", checkedListBoxDias.CheckedItems.Cast<object>());
            ConfPaper.HoraEjecucion = textBoxHora.Text;
            new CLS_ConfPaper_BAL().Save(ConfPaper);
            using (TaskService Servicio = new TaskService())
            {
                // Lunes..Sábado, Domingo (índices 0..6) son Monday..Saturday, Sunday (bits 1..6, 0).
                DaysOfTheWeek Dias = checkedListBoxDias.CheckedIndices.Cast<int>().Aggregate((DaysOfTheWeek)0, (d, i) => d | (DaysOfTheWeek)(1 << ((i + 1) % 7)));
                TaskDefinition Tarea = Servicio.NewTask();
                // The trigger starts today at the entered time, e.g. 19:05, and fires on each
                // selected weekday from then on.
                Tarea.Triggers.Add(new WeeklyTrigger(Dias) { StartBoundary = DateTime.Today.Add(Hora.TimeOfDay) });
                string Usuario = gUsuario.Login + " " + gUsuario.Password;
                Tarea.Actions.Add(new ExecAction(Application.ExecutablePath, Usuario + " IPAB True"));
                Tarea.Actions.Add(new ExecAction(Application.ExecutablePath, Usuario + " IPAF True"));
                // Registering under the same name in the root folder replaces any task already
                // registered with that name, so each save rewrites the schedule.
                Servicio.RootFolder.RegisterTaskDefinition("iPaper SAP B2B", Tarea);
            }
            MessageBox.Show("Configuración Guardada", "Guardar", MessageBoxButtons.OK);
        }
        #endregion
    }
}
