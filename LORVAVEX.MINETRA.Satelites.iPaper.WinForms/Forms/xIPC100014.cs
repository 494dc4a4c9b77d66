/*
 * Imports B2B vouchers from XML files, either picked by the user or taken from the configured
 * import directory. Each voucher is saved through CLS_PaperB2B_BAL, and each file gets one log
 * entry with a detail per voucher. ImportarArchivo does the per-file work and reports success, and
 * ImportarDirectorio uses that result to choose where to move the file. Every outcome is appended
 * to DtResultado, the grid's source, so results accumulate until the form closes.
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
using System.Xml.Linq;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Importación B2B: cada elemento hijo de la raíz de un archivo .xml es un comprobante cuyos elementos
    /// llevan los nombres de CLS_PaperB2B_Info (FechaEmision yyyy-MM-dd, Total con punto); se guarda en
    /// MaestraB2B y queda en la bitácora.
    /// </summary>
    public partial class xIPC100014 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// true: importa los archivos del directorio de importación sin preguntar y cierra.
        /// </summary>
        public bool InicioAutomatico { get; set; }
        /// <summary>
        /// One row per voucher, or a single row with Linea 0 for a file rejected before any voucher
        /// is read. Column order must match the positional values in every Rows.Add call.
        /// </summary>
        private DataTable DtResultado = new DataTable();
        public xIPC100014()
        {
            InitializeComponent();
            DtResultado.Columns.Add("Archivo");
            DtResultado.Columns.Add("Linea", typeof(int));
            DtResultado.Columns.Add("Importado", typeof(bool));
            DtResultado.Columns.Add("Error");
        }
        #endregion
        #region Form Events
        private void xIPC100014_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            gridControl1.DataSource = DtResultado;
            // In automatic mode the directory import runs inside Load, before the form is shown,
            // and the form closes right after.
            if (InicioAutomatico)
            {
                ImportarDirectorio();
                Close();
            }
        }
        private void barButtonItemImportar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OpenFileDialog Openfile = new OpenFileDialog { Filter = "XML|*.xml", Multiselect = true })
            {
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
        /// Importa los .xml del directorio de importación y los mueve al de procesados o, si algún
        /// comprobante falló o el archivo ya estaba procesado, al de error.
        /// </summary>
        private void ImportarDirectorio()
        {
            CLS_ConfPaper_Info ConfPaper = new CLS_ConfPaper_BAL().GetConfig();
            // With no import directory configured, nothing is read. This also ends automatic mode,
            // which then just closes.
            if (ConfPaper == null || string.IsNullOrEmpty(ConfPaper.DirImportacionB2B))
            {
                MessageBox.Show("No se ha configurado el directorio de importación B2B", "Importar", MessageBoxButtons.OK);
                return;
            }
            foreach (string Archivo in Directory.GetFiles(ConfPaper.DirImportacionB2B, "*.xml"))
            {
                // A file goes to the processed directory only when ImportarArchivo returns true.
                // An already-logged file, an unreadable file or a file with any failed voucher
                // goes to the error directory. If the chosen directory is not configured, the file
                // stays where it is.
                string Directorio = ImportarArchivo(Archivo) ? ConfPaper.DirProcesadosB2B : ConfPaper.DirErrorB2B;
                if (string.IsNullOrEmpty(Directorio))
                    continue;
                string Destino = Path.Combine(Directorio, Path.GetFileName(Archivo));
                // File.Move does not overwrite, so a same-named file already in the destination is
                // deleted first.
                if (File.Exists(Destino))
                    File.Delete(Destino);
                File.Move(Archivo, Destino);
            }
        }
        /// <summary>
        /// Devuelve true cuando todos los comprobantes se importaron.
        /// </summary>
        private bool ImportarArchivo(string Archivo)
        {
            CLS_BitacoraPaper_BAL BitacoraBAL = new CLS_BitacoraPaper_BAL();
            CLS_PaperB2B_BAL PaperB2BBAL = new CLS_PaperB2B_BAL();
            string Nombre = Path.GetFileName(Archivo);
            // A nonzero ValidarArchivo result rejects the file by name without reading it, and no
            // new log entry is written.
            if (BitacoraBAL.ValidarArchivo(Nombre) != 0)
            {
                DtResultado.Rows.Add(Nombre, 0, false, "El archivo ya fue procesado");
                return false;
            }
            CLS_BitacoraPaper_Info Bitacora = new CLS_BitacoraPaper_Info { FileName = Nombre, FechaImportacion = DateTime.Now, UsuarioPaper = LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login, Procesado = true, ErrorImportacion = string.Empty, Detalles = new List<CLS_BitacoraPaperDet_Info>() };
            int Errores = 0;
            int Linea = 0;
            XElement Raiz;
            try { Raiz = XElement.Load(Archivo); }
            catch (Exception ex)
            {
                // An unloadable file still gets a log entry, holding the exception message and no
                // details.
                Bitacora.ErrorImportacion = ex.Message;
                BitacoraBAL.Save(Bitacora);
                DtResultado.Rows.Add(Nombre, 0, false, ex.Message);
                return false;
            }
            // Only direct children of the root are vouchers. Linea counts them from 1 in document
            // order, so the third child is Linea 3.
            foreach (XElement Comprobante in Raiz.Elements())
            {
                // The explicit string cast of a missing element yields null instead of throwing,
                // so absent text fields are stored as null.
                CLS_BitacoraPaperDet_Info Detalle = new CLS_BitacoraPaperDet_Info { Linea = ++Linea, Origen = "B2B", Importado = true, ErrorPaper = string.Empty, CfdiUUID = (string)Comprobante.Element("CfdiUUID") };
                try
                {
                    // A missing or malformed FechaEmision or Total makes the parse throw, which
                    // fails only this voucher. Total needs a period as decimal separator, e.g.
                    // 1234.50.
                    CLS_PaperB2B_Info PaperB2B = new CLS_PaperB2B_Info
                    {
                        NumProveedor = (string)Comprobante.Element("NumProveedor"), RFCProveedor = (string)Comprobante.Element("RFCProveedor"),
                        NombreProveedor = (string)Comprobante.Element("NombreProveedor"), CfdiUUID = Detalle.CfdiUUID,
                        Serie = (string)Comprobante.Element("Serie"), Folio = (string)Comprobante.Element("Folio"), TipoComprobante = (string)Comprobante.Element("TipoComprobante"),
                        FechaEmision = DateTime.ParseExact((string)Comprobante.Element("FechaEmision"), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                        Total = decimal.Parse((string)Comprobante.Element("Total"), CultureInfo.InvariantCulture), Moneda = (string)Comprobante.Element("Moneda"),
                        MetodoPago = (string)Comprobante.Element("MetodoPago"), Estatus = (string)Comprobante.Element("Estatus"),
                        UsuarioPaper = Bitacora.UsuarioPaper, FechaImportacion = Bitacora.FechaImportacion, FileName = Nombre
                    };
                    // When ExisteUUID returns true, this voucher is marked as an error and is not
                    // saved.
                    if (PaperB2BBAL.ExisteUUID(PaperB2B.CfdiUUID))
                        throw new Exception("El UUID ya existe en MaestraB2B");
                    PaperB2BBAL.Save(PaperB2B);
                }
                catch (Exception ex)
                {
                    Errores++;
                    Detalle.Importado = false;
                    Detalle.ErrorPaper = ex.Message;
                }
                Bitacora.Detalles.Add(Detalle);
                DtResultado.Rows.Add(Nombre, Detalle.Linea, Detalle.Importado, Detalle.ErrorPaper);
            }
            // For example, two failures out of five give "2 comprobantes con error" and a false
            // return, while the other three stay saved.
            if (Errores > 0)
                Bitacora.ErrorImportacion = string.Format("{0} comprobantes con error", Errores);
            BitacoraBAL.Save(Bitacora);
            return Errores == 0;
        }
        #endregion
    }
}
