/*
 * Imports tab-separated SAP text files line by line into the paper master through CLS_Paper_BAL,
 * and keeps a per-line detail and a per-file log through CLS_BitacoraPaper_BAL. Files come either
 * from a file dialog or from the configured import directory. In the directory path, each file is
 * then moved to the processed or error directory according to what ImportarArchivo returns. Every
 * outcome is appended to DtResultado, the table bound to the grid. When InicioAutomatico is set
 * before the form loads, the directory import runs during Load and the form then closes.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Importación SAP: cada línea de un archivo .TXT (14 columnas separadas por tabulador, en el orden
    /// de CLS_Paper_Info; fecha yyyy-MM-dd, montos con punto) se guarda en MaestraSAP y queda en la bitácora.
    /// </summary>
    public partial class xIPC100010 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// true: importa los archivos del directorio de importación sin preguntar y cierra.
        /// </summary>
        public bool InicioAutomatico { get; set; }
        /// <summary>
        /// One row per imported line, or per file rejected as already processed; each import adds
        /// rows instead of replacing them.
        /// </summary>
        private DataTable DtResultado = new DataTable();
        public xIPC100010()
        {
            InitializeComponent();
            // The column order must match the Rows.Add calls in ImportarArchivo: file name, line
            // number, imported flag, error text.
            DtResultado.Columns.Add("Archivo");
            DtResultado.Columns.Add("Linea", typeof(int));
            DtResultado.Columns.Add("Importado", typeof(bool));
            DtResultado.Columns.Add("Error");
        }
        #endregion
        #region Form Events
        private void xIPC100010_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            gridControl1.DataSource = DtResultado;
            // In automatic mode the form closes right after importing, even when the directory is
            // not configured and only the message box was shown.
            if (InicioAutomatico)
            {
                ImportarDirectorio();
                Close();
            }
        }
        private void barButtonItemImportar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OpenFileDialog Openfile = new OpenFileDialog { Filter = "TXT|*.txt", Multiselect = true })
            {
                // Each selected file is imported on its own, and files picked here are never moved
                // to the processed or error directory.
                if (Openfile.ShowDialog() == DialogResult.OK)
                    foreach (string Archivo in Openfile.FileNames)
                        ImportarArchivo(Archivo);
            }
        }
        private void barButtonItemImportarDirectorio_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ImportarDirectorio();
        }
        #endregion
        #region Metodos
        /// <summary>
        /// Importa los .TXT del directorio de importación y los mueve al de procesados o, si alguna
        /// línea falló o el archivo ya estaba procesado, al de error.
        /// </summary>
        private void ImportarDirectorio()
        {
            // The configuration is read again on every run, so directories saved in xIPC100011
            // take effect on the next import.
            CLS_ConfPaper_Info ConfPaper = new CLS_ConfPaper_BAL().GetConfig();
            if (ConfPaper == null || string.IsNullOrEmpty(ConfPaper.DirImportacionSAP))
            {
                MessageBox.Show("No se ha configurado el directorio de importación SAP", "Importar", MessageBoxButtons.OK);
                return;
            }
            foreach (string Archivo in Directory.GetFiles(ConfPaper.DirImportacionSAP, "*.txt"))
            {
                // A file goes to the error directory if any line failed or if the log already had
                // it; otherwise it goes to the processed directory.
                string Directorio = ImportarArchivo(Archivo) ? ConfPaper.DirProcesadosSAP : ConfPaper.DirErrorSAP;
                // When the chosen destination is not configured, the file stays in the import
                // directory.
                if (string.IsNullOrEmpty(Directorio))
                    continue;
                string Destino = Path.Combine(Directorio, Path.GetFileName(Archivo));
                // File.Move throws if the destination exists, so a same-named file already there
                // is deleted first and thus replaced.
                if (File.Exists(Destino))
                    File.Delete(Destino);
                File.Move(Archivo, Destino);
            }
        }
        /// <summary>
        /// Devuelve true cuando todas las líneas se importaron.
        /// </summary>
        private bool ImportarArchivo(string Archivo)
        {
            CLS_BitacoraPaper_BAL BitacoraBAL = new CLS_BitacoraPaper_BAL();
            CLS_Paper_BAL PaperBAL = new CLS_Paper_BAL();
            string Nombre = Path.GetFileName(Archivo);
            // The check uses only the file name, not its path. A nonzero result rejects the file
            // without reading it or writing a log, and returns false.
            if (BitacoraBAL.ValidarArchivo(Nombre) != 0)
            {
                DtResultado.Rows.Add(Nombre, 0, false, "El archivo ya fue procesado");
                return false;
            }
            // The line number stored below is the 1-based index into this array, blank lines
            // included, so it matches the line's position in the file.
            string[] Lineas = File.ReadAllLines(Archivo);
            // The login is null when there is no current user. The log and every row of this file
            // share one import timestamp.
            CLS_BitacoraPaper_Info Bitacora = new CLS_BitacoraPaper_Info { FileName = Nombre, FechaImportacion = DateTime.Now, UsuarioPaper = LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login, Procesado = true, ErrorImportacion = string.Empty, Detalles = new List<CLS_BitacoraPaperDet_Info>() };
            int Errores = 0;
            for (int i = 0; i < Lineas.Length; i++)
            {
                // Whitespace-only lines are skipped with no detail and no error count.
                if (Lineas[i].Trim().Length == 0)
                    continue;
                // A trailing tab adds an empty column: 14 values plus a trailing tab split into 15
                // and the line is rejected.
                string[] Valores = Lineas[i].Split('\t');
                CLS_BitacoraPaperDet_Info Detalle = new CLS_BitacoraPaperDet_Info { Linea = i + 1, Origen = "SAP", Importado = true, ErrorPaper = string.Empty };
                // Any failure in parsing, the duplicate check or Save is caught per line, so the
                // remaining lines still import.
                try
                {
                    if (Valores.Length != 14)
                        throw new Exception(string.Format("La línea tiene {0} columnas; se esperan 14", Valores.Length));
                    // The date must be exactly yyyy-MM-dd, and amounts are parsed with the
                    // invariant culture, so the result does not depend on the machine's regional
                    // settings.
                    CLS_Paper_Info Paper = new CLS_Paper_Info
                    {
                        CompanyCode = Valores[0], PC = Valores[1], NumProveedor = Valores[2], RFCProveedor = Valores[3], NombreProveedor = Valores[4],
                        PaymentNumRegistroSAP = Valores[5], CFDINumRegistroSAP = Valores[6], TipoDocumento = Valores[7],
                        FechaPago = DateTime.ParseExact(Valores[8], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        MontoPago = decimal.Parse(Valores[9], CultureInfo.InvariantCulture), Moneda = Valores[10],
                        TipoCambio = decimal.Parse(Valores[11], CultureInfo.InvariantCulture), MontoMN = decimal.Parse(Valores[12], CultureInfo.InvariantCulture),
                        CfdiUUID = Valores[13], UsuarioPaper = Bitacora.UsuarioPaper, FechaImportacion = Bitacora.FechaImportacion, FileName = Nombre
                    };
                    // These are copied before the duplicate check so a rejected duplicate is still
                    // identifiable in the log; lines that fail earlier leave them unset.
                    Detalle.CfdiUUID = Paper.CfdiUUID;
                    Detalle.PaymentNumRegistroSAP = Paper.PaymentNumRegistroSAP;
                    Detalle.CFDINumRegistroSAP = Paper.CFDINumRegistroSAP;
                    // A record counts as a duplicate by its pair of payment and CFDI SAP
                    // registration numbers.
                    if (PaperBAL.ExisteRegistro(Paper.PaymentNumRegistroSAP, Paper.CFDINumRegistroSAP))
                        throw new Exception("El registro ya existe en MaestraSAP");
                    PaperBAL.Save(Paper);
                }
                catch (Exception ex)
                {
                    Errores++;
                    Detalle.Importado = false;
                    Detalle.ErrorPaper = ex.Message;
                }
                // A detail is logged for both imported and failed lines.
                Bitacora.Detalles.Add(Detalle);
                DtResultado.Rows.Add(Nombre, Detalle.Linea, Detalle.Importado, Detalle.ErrorPaper);
            }
            // For example, 3 failed lines give "3 líneas con error".
            if (Errores > 0)
                Bitacora.ErrorImportacion = string.Format("{0} líneas con error", Errores);
            // The log is saved once, after all lines, while the accepted rows were saved one by
            // one inside the loop.
            BitacoraBAL.Save(Bitacora);
            // A file with no non-blank lines has zero errors and counts as successful.
            return Errores == 0;
        }
        #endregion
    }
}
