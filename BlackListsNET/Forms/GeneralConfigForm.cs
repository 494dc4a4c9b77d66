/*
 * Edits the two download folders in a dialog built entirely in code. On Load it reads the saved
 * configuration into the text boxes. The user can type each folder or browse for it. Guardar
 * rejects a blank folder, stores both with one final separator, saves through
 * CLS_ConfiguracionLNBAL and returns OK.
 */
using System;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace BlackListsNET.Forms
{
    /// <summary>
    /// Configuración General: the folders where the SAT lists (CSV) and their layouts (XML) are downloaded.
    /// </summary>
    public class GeneralConfigForm : Form
    {
        private readonly TextBox textBoxDirCSV = new TextBox { Left = 180, Top = 15, Width = 330, Name = "textBoxDirCSV" };
        private readonly TextBox textBoxDirXML = new TextBox { Left = 180, Top = 50, Width = 330, Name = "textBoxDirXML" };
        private CLS_ConfiguracionLNInfo ConfiguracionInfo;

        public GeneralConfigForm()
        {
            Text = "Configuración General";
            Name = "GeneralConfigForm";
            ClientSize = new System.Drawing.Size(600, 130);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "Carpeta descarga CSV:", Left = 10, Top = 18, Width = 165 });
            Controls.Add(new Label { Text = "Carpeta descarga XML:", Left = 10, Top = 53, Width = 165 });
            Controls.Add(textBoxDirCSV);
            Controls.Add(textBoxDirXML);
            Controls.Add(BrowseButton(textBoxDirCSV));
            Controls.Add(BrowseButton(textBoxDirXML));
            var buttonGuardar = new Button { Text = "Guardar", Left = 435, Top = 90, Width = 75, Name = "buttonGuardar" };
            buttonGuardar.Click += buttonGuardar_Click;
            Controls.Add(buttonGuardar);
            Load += GeneralConfigForm_Load;
        }

        private Button BrowseButton(TextBox target)
        {
            // The button sits 2 pixels above its text box to line up with it. The dialog opens at
            // the folder already typed, and Cancel leaves the text unchanged.
            var button = new Button { Text = "...", Left = 520, Top = target.Top - 2, Width = 40 };
            button.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = target.Text })
                    if (dialog.ShowDialog() == DialogResult.OK) target.Text = dialog.SelectedPath;
            };
            return button;
        }

        private void GeneralConfigForm_Load(object sender, EventArgs e)
        {
            // When no configuration is stored yet, an empty one is used, so Guardar always has an
            // object to fill and save.
            ConfiguracionInfo = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo() ?? new CLS_ConfiguracionLNInfo();
            textBoxDirCSV.Text = ConfiguracionInfo.DirDescargaCSV;
            textBoxDirXML.Text = ConfiguracionInfo.DirDescargaXML;
        }

        // The download code appends file names to the folders, so they are kept with a final separator.
        private void buttonGuardar_Click(object sender, EventArgs e)
        {
            // Whitespace counts as blank, so "   " is rejected like an empty box.
            if (string.IsNullOrWhiteSpace(textBoxDirCSV.Text) || string.IsNullOrWhiteSpace(textBoxDirXML.Text))
            {
                MessageBox.Show("Indique las dos carpetas de descarga.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ConfiguracionInfo.DirDescargaCSV = WithSeparator(textBoxDirCSV.Text);
            ConfiguracionInfo.DirDescargaXML = WithSeparator(textBoxDirXML.Text);
            new CLS_ConfiguracionLNBAL().Save(ConfiguracionInfo);
            MessageBox.Show("Configuración guardada.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult closes a form shown with ShowDialog and tells the caller the
            // data was saved.
            DialogResult = DialogResult.OK;
        }

        private static string WithSeparator(string dir)
        {
            // All trailing slashes and backslashes are cut before one separator is added. For
            // example, " C:\Listas\\ " becomes "C:\Listas", then "C:\Listas\" on Windows. A root
            // like "C:\" comes back unchanged.
            return dir.Trim().TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
