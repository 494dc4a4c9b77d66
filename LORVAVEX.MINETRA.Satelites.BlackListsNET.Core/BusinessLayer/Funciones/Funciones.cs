/*
 * General helpers for this satellite module: they register a book structure for a module, turn
 * free-form date text into DateTime values or fixed strings, resolve a project and its eBook
 * connection string, export DataTables and DataSets to .xlsx with ClosedXML and zip them with
 * Ionic.Zip, open a stored document, create saved filters, and pass database calls through to
 * CLS_FuncionesDAL. The shared CLS_FuncionesDAL field is the only state the methods have in
 * common. Some methods depend on others here: NewConnectionString calls ProjectPrincipal,
 * ExportExcelDetails calls ToCombinedatatable, GetDateFormattedByInfoSAT calls
 * GetFormattedDateByInfoSAT, and AyudaOrigenFiltrado calls GetOrCreateFilterId. Most methods catch
 * errors and throw a new Exception that carries only the message, often with the method name in
 * front.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using ClosedXML.Excel;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.EntityObjects.BinaryFile;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Funciones;
using System.Globalization;
using System.Diagnostics;
using System.Text.RegularExpressions;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Digitalizador;
using CLS_ProjectInfo = LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones
{
    public partial class Funciones
    {
        /// <summary>
        /// One data-layer instance per Funciones object; the stored-procedure, temp-table and
        /// bulk-insert wrappers below all delegate to it.
        /// </summary>
        CLS_FuncionesDAL FuncionesDAL = new CLS_FuncionesDAL();

        /// <summary>
        /// Merges a module's book definition with the one stored under the same name, verifies it
        /// and registers it for AssemblyName. It always returns 0; the id that VerifyBookStruct
        /// produces is used only for the registration.
        /// </summary>
        public int VerificarCamposLN(CLS_BookStructure AssemblyBookStruct, string AssemblyName, string ConnectionStringNew)
        {
            int id;
            bool ReloadLogForm = false;
            CLS_Book oBook = new CLS_Book { ConnectionString = ConnectionStringNew };
            CLS_BookInfo oBookInfo = oBook.GetBook(AssemblyBookStruct.Book.Name);
            // The copy is taken before the stored book can replace AssemblyBookStruct.Book, so the
            // mandatory parameters and process set below come from the module's own definition.
            CLS_BookInfo Book = (CLS_BookInfo)CLS_Reflection.CopyPropertyValues(AssemblyBookStruct.Book);

            if (oBookInfo != null)
            {
                // When a book with this name already exists in the database, the stored definition
                // is used from here on instead of the module's.
                AssemblyBookStruct.Book = oBookInfo;
            }

            AssemblyBookStruct.Book.IsForModule = true;
            AssemblyBookStruct.Template.TemplateType = CLS_TemplateInfo.eType.Asistente;
            AssemblyBookStruct.Book.ModuleName = AssemblyName;
            AssemblyBookStruct.Book.MandatoryParameters = Book.MandatoryParameters;
            AssemblyBookStruct.Book.MandatoryProcess = Book.MandatoryProcess;
            // ReloadLogForm is passed by ref as VerifyBookStruct requires, but its value is not
            // read after the call.
            id = oBook.VerifyBookStruct(AssemblyBookStruct.Book, AssemblyBookStruct.Template, ref ReloadLogForm);
            CLS_AppExtAssemblyBookConfig.RegisterBookStruct(AssemblyName, id, AssemblyBookStruct);
            return 0;
        }


        /// <summary>
        /// Parses _strXML to check that it is well-formed before writing it. Whitespace is kept
        /// exactly as given. Any error is rethrown with a "SaveXML: " prefix.
        /// </summary>
        public void SaveXML(string _FileName, string _Path, string _strXML)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.PreserveWhitespace = true;
                xDoc.LoadXml(_strXML);
                // The path is built by plain concatenation, so _Path must end with a directory
                // separator.
                xDoc.Save(_Path + _FileName);
            }
            catch (Exception x)
            {
                throw new Exception("SaveXML: " + x.Message);
            }
        }
        /// <summary>
        /// Reads a day, month and year out of free text and falls back to 1900-01-01 on any
        /// failure. Only the first space-separated token that contains "/" or "-" is used; for
        /// example "3/7/2021 10:00" uses "3/7/2021".
        /// </summary>
        public DateTime FormatDateStandard(string Fecha)
        {
            try
            {
                string[] Arr_Fecha = { };
                string _fechaISO = string.Empty;
                Arr_Fecha = Fecha.Split(' ');
                foreach (string Fecha_Tipo in Arr_Fecha)
                {
                    if (Fecha_Tipo.Contains("/") || Fecha_Tipo.Contains("-"))
                    {
                        _fechaISO = Fecha_Tipo;
                        break;
                    }
                }
                // The token is split on "/" only. A dash-separated token stays whole,
                // Convert.ToInt32 fails on it, and the fallback date is returned.
                string[] PartesFecha = _fechaISO.Split('/');
                int _dia = 0, _mes = 0, _año = 0, _conta = 0;

                // When no token had "/" or "-", the split yields one empty part. The whole input
                // is then read as a number. The goto runs even when the year test fails, so "1999"
                // gives 1999-01-01, while "1800" leaves the year at 0; the DateTime constructor
                // then throws and the fallback date is returned.
                if (PartesFecha[0] == "" || PartesFecha[0] == " ")
                {
                    if (PartesFecha.Length == 1)
                    {
                        if (Convert.ToInt32(Fecha) > 1900) _año = Convert.ToInt32(Fecha); goto finf;
                    }
                }
                // Only the first four parts are considered. The first part from 1 to 31 becomes
                // the day. A later part up to 12 becomes the month, and a part of 1900 or more
                // becomes the year. A two-digit year leaves the year at 0, and the fallback date
                // is returned.
                foreach (string Parte in PartesFecha)
                {
                    if (_conta > 3) break;
                    if (_dia == 0 && Convert.ToInt32(Parte) <= 31 && Convert.ToInt32(Parte) > 0)
                        _dia = Convert.ToInt32(Parte);
                    else if (_mes == 0 && Convert.ToInt32(Parte) <= 12 && _dia != 0 && _conta <= 3)
                        _mes = Convert.ToInt32(Parte);
                    else if (_dia != 0 && _mes == 0 && Convert.ToInt32(Parte) > 12 && Convert.ToInt32(Parte) <= 31 && _conta <= 3)
                    {
                        // A second part between 13 and 31 shows that the first part was the month,
                        // so the two are swapped. For example, parts 12, 25 and 2020 give day 25,
                        // month 12 and year 2020.
                        _mes = _dia;
                        _dia = Convert.ToInt32(Parte);
                    }
                    else if (_dia != 0 && _mes != 0 && Convert.ToInt32(Parte) >= 1900 && _conta <= 3)
                        _año = Convert.ToInt32(Parte);
                    _conta++;
                }
                finf:
                if (_dia == 0) _dia = 1;
                if (_mes == 0) _mes = 1;
                // A missing day or month defaults to 1. A year that was never found (0) makes the
                // constructor throw, and the fallback is returned.
                return new DateTime(_año, _mes, _dia);
            }
            catch
            {
                return new DateTime(1900, 01, 01);
            }
        }

        /// <summary>
        /// Rewrites a date string as two-digit fields with a trailing space. The order and the
        /// parsing culture depend on the format CLS_DateTime reports. Any parse failure returns
        /// "01/01/1900", which has no trailing space.
        /// </summary>
        public string FormatDateStandard2(string iDate)
        {
            try
            {
                string _Fecha = string.Empty;
                // With any other format, the input is read as en-US and written month first. For
                // example, "3/7/2021" becomes "03/07/2021 ".
                if (CLS_DateTime.GetCurrentDateFormatsCustom() != "dd/MM/yyyy")
                {
                    CultureInfo culture = new CultureInfo("en-US");
                    DateTime DateNew;
                    try
                    {
                        DateNew = DateTime.Parse(iDate, culture);
                        // Argument {1} is the month and {0} is the day, so the output is
                        // month/day/year.
                        string Format = @"{1}/{0}/{2} ";
                        _Fecha = string.Format(Format, DateNew.Day >= 10 ? DateNew.Day.ToString() : "0" + DateNew.Day, DateNew.Month >= 10 ? DateNew.Month.ToString() : "0" + DateNew.Month, DateNew.Year.ToString());
                        return _Fecha;
                    }
                    catch
                    {
                        return "01/01/1900";
                    }
                }
                else
                {
                    CultureInfo culture = new CultureInfo("es-MX");
                    // es-MX parsing does not accept these Spanish a.m. and p.m. spellings as
                    // written, so they are mapped to "AM" and "PM" first.
                    iDate = iDate.Replace("a.m.", "AM");
                    iDate = iDate.Replace("a. m.", "AM");
                    iDate = iDate.Replace("p.m.", "PM");
                    iDate = iDate.Replace("p. m.", "PM");
                    // With the dd/MM/yyyy format, the input is read as es-MX and written day
                    // first. A parse failure here is caught by the outer catch.
                    DateTime DateNew = DateTime.Parse(iDate, culture);
                    string Format = @"{0}/{1}/{2} ";
                    _Fecha = string.Format(Format, DateNew.Day >= 10 ? DateNew.Day.ToString() : "0" + DateNew.Day, DateNew.Month >= 10 ? DateNew.Month.ToString() : "0" + DateNew.Month, DateNew.Year.ToString());
                    return _Fecha;
                }

            }
            catch
            {
                return "01/01/1900";
            }
        }


        //-----------------------FUNCIONES ASOCIADAS A STORE-----------
        public bool VerifyIfStoredExists(string StoredName, string ConnectionString)
        {
            try
            {
                // Delegates to the data layer. On failure only the message is kept; the exception
                // type and stack are not.
                return FuncionesDAL.VerifyIfStoredExists(StoredName, ConnectionString);
            }
            catch (Exception x)
            {
                throw new Exception(x.Message);
            }
        }
        //-------------------------FUNCIONES PARA COMBOS-----------------------------
        public List<CLS_ProjectInfo> ProjectsCatalog()
        {
            try
            {
                // Returns null both when no projects are found and when deserialising fails, so a
                // non-null result always has at least one project.
                List<CLS_ProjectInfo> Projects = new CLS_Project().DeserializeProjects();
                if (Projects != null && Projects.Count > 0)
                {
                    return Projects;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Looks the project up locally first and asks the license web service only when that
        /// returns null. Any exception, including reading fields from a null service reply, returns
        /// null.
        /// </summary>
        public CLS_ProjectInfo ProjectPrincipal(int idProject)
        {
            try
            {
                CLS_ProjectInfo Project = new CLS_Project().GetProjectFromSys(idProject);

                if (Project == null)
                {
                    // The SOAP header carries the user name and password as CLS_Encryption.Encrypt
                    // produces them.
                    using (var minetraLicenseService = new Service())
                    {
                        minetraLicenseService.AuthSoapHdValue = new AuthSoapHd();
                        minetraLicenseService.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt("service_user");
                        minetraLicenseService.AuthSoapHdValue.Password = CLS_Encryption.Encrypt("PASSWORD_PLACEHOLDER");

                        var project = minetraLicenseService.GetProject(idProject);
                        Project = new CLS_ProjectInfo();
                        // Fields the service reply does not supply are set explicitly: IdSerial is
                        // 0 and LicenseSerial is empty.
                        Project = new CLS_ProjectInfo { EstuderDatabase = project.EstuderDatabsase, EstuderServer = project.EstuderServer, EstuderPassword = project.EstuderPassword, EstuderUser = project.EstuderUser, PasswordDatabase = project.PasswordDatabase, PasswordServer = project.PasswordServer, PasswordPassword = project.PasswordPassword, PasswordUser = project.PasswordUser, EbookDatabase = project.EbookDatabase, EbookServer = project.EbookServer, EbookUser = project.EbookUser, EbookPassword = project.EbookPassword, ConfigurationName = project.ConfigurationName, IdSerial = 0, Id = project.Id, LicenseObjectId = project.LicenseObjectId, LicenseSerial = string.Empty };
                    }
                }
                return Project;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Builds a connection string from the project's eBook server, database, user and password.
        /// ProjectPrincipal returns null on failure, and this method does not check for it, so an
        /// unknown project surfaces as a NullReferenceException.
        /// </summary>
        public string NewConnectionString(int IdProject)
        {
            CLS_Project Project = new CLS_Project();
            Funciones Funcion = new Funciones();
            var project = Funcion.ProjectPrincipal(IdProject);

            CLS_DatabaseConnectionInfo setting = new CLS_DatabaseConnectionInfo();
            setting.Server = project.EbookServer;
            setting.Database = project.EbookDatabase;
            setting.UserName = project.EbookUser;
            setting.Password = project.EbookPassword;
            return new CLS_DatabaseConnection().GetConnectionString(setting);
        }
        /// <summary>
        /// Writes the table to a one-sheet workbook at FileName, which must already include its
        /// extension.
        /// </summary>
        public void ExportExcelXLSX(DataTable dt, string FileName)
        {
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    DataTable table = dt;
                    // This renames the caller's own DataTable, since table is the same object as
                    // dt. The sheet takes the name "Result".
                    table.TableName = "Result";
                    workbook.Worksheets.Add(table);

                    workbook.SaveAs(FileName);
                }
            }
            catch (Exception x)
            {
                throw new Exception(x.Message);
            }
        }
        /// <summary>
        /// Builds a combo source with Id and Name columns. An "N/A" row with Id 0 is added first,
        /// but only when there is at least one project; a null or empty list gives a table with
        /// columns and no rows.
        /// </summary>
        public DataTable ProjectsToDataTable(List<CLS_ProjectInfo> Projects)
        {
            DataTable Dt = new DataTable("Proyectos disponibles");
            Dt.Columns.Add(new DataColumn() { ColumnName = "Id", DataType = typeof(int) });
            Dt.Columns.Add(new DataColumn() { ColumnName = "Name", DataType = typeof(string) });
            if (Projects != null && Projects.Count > 0)
            {
                DataRow Row = Dt.NewRow();
                Row["Id"] = 0;
                Row["Name"] = "N/A";
                Dt.Rows.Add(Row);

                foreach (CLS_ProjectInfo O_project in Projects)
                {
                    Row = Dt.NewRow();
                    Row["Id"] = O_project.Id;
                    Row["Name"] = O_project.ConfigurationName;
                    Dt.Rows.Add(Row);
                }
            }
            return Dt;
        }

        //------------------------ EBook---------------------------
        public string GetResourceIcon_Path(string btnIcon)
        {
            try
            {
                // Saves the icon for a known button name as a new file under CXCTmp next to the
                // executable and returns its path. The timestamp goes down to the second, so two
                // calls for the same icon in one second use the same file name.
                DirectoryInfo di = new DirectoryInfo(Path.Combine(Application.StartupPath, "CXCTmp"));
                string fileName = btnIcon + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".PNG";
                string filepath = Path.Combine(di.FullName, fileName);

                if (!Directory.Exists(di.FullName))
                {
                    Directory.CreateDirectory(di.FullName);
                }

                System.Drawing.Bitmap img = null;

                // A button name not listed here leaves img null, so the Save call below throws.
                // The error is rethrown as a plain Exception.
                switch (btnIcon)
                {
                    case "BtnVerXML_New":
                        img = Properties.Resources.ExportXML;
                        break;
                    case "BtnDescXML_New":
                        img = DevExpress.Images.ImageResourceCache.Default.GetImage("images/export/exporttoxml_32x32.png") as System.Drawing.Bitmap;
                        break;
                    case "BtnVerPDF_New":
                        img = Properties.Resources.icons8_pdf_2_48;
                        break;
                    case "BtnDescPDF_New":
                        img = DevExpress.Images.ImageResourceCache.Default.GetImage("images/export/exporttopdf_32x32.png") as System.Drawing.Bitmap;
                        break;
                    case "BtnPagosLN_New":
                        img = DevExpress.Images.ImageResourceCache.Default.GetImage("grayscaleimages/miscellaneous/currency_32x32.png") as System.Drawing.Bitmap;
                        break;
                    case "BtnVer69":
                        img = Properties.Resources.RFCX32_2;
                        break;
                }

                img.Save(filepath);

                return filepath;

            }
            catch (Exception x)
            {
                throw new Exception(x.Message);
            }

        }
        //-------------Exportar a excel una matriz de datatables como un libro---------------------
        public bool ExportarExcel(DataSet dsXls, string Path, string FileName)
        {
            // Writes every table in the DataSet to its own sheet, named after the table, and saves
            // the result as Path + FileName + ".xlsx". It returns false when the DataSet, Path or
            // FileName is null or FileName is blank. An empty Path is not rejected.
            try
            {
                if (dsXls != null && Path != null && FileName != null && FileName.Trim() != "")
                {

                    var workbook = new XLWorkbook();
                    foreach (DataTable table1 in dsXls.Tables)
                    {
                        IXLWorksheet worksheet = workbook.Worksheets.Add(table1.TableName);

                        IXLCell cell1 = worksheet.Cell(1, 1);
                        IXLRange range1 = cell1.Worksheet.Range(1, 1, 1, table1.Columns.Count);

                        // InsertTable puts the DataTable at A1 as an Excel table, with the column
                        // names as its header row.
                        cell1.InsertTable(table1);
                        cell1.Worksheet.Columns().AdjustToContents();
                    }

                    // PROCNASA.Funciones.mod_path_ is applied to Path before the file name and
                    // extension are appended.
                    string FullPath = PROCNASA.Funciones.mod_path_(Path) + FileName + ".xlsx";

                    workbook.SaveAs(FullPath);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception x)
            {
                throw new Exception("ExportarExcel: " + x.Message);
            }
        }
        /// <summary>
        /// Same as ExportarExcel, but for one DataTable on a sheet named "Resultados". FileName is
        /// used as given, so the caller must include the extension.
        /// </summary>
        public bool ExportarExcel2(DataTable dsXls, string Path, string FileName)
        {
            try
            {
                if (dsXls != null && Path != null && FileName != null && FileName.Trim() != "")
                {

                    var workbook = new XLWorkbook();

                    IXLWorksheet worksheet = workbook.Worksheets.Add("Resultados");

                    IXLCell cell1 = worksheet.Cell(1, 1);
                    IXLRange range1 = cell1.Worksheet.Range(1, 1, 1, dsXls.Columns.Count);

                    cell1.InsertTable(dsXls);
                    cell1.Worksheet.Columns().AdjustToContents();

                    string FullPath = PROCNASA.Funciones.mod_path_(Path) + FileName;

                    workbook.SaveAs(FullPath);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception x)
            {
                throw new Exception("ExportarExcel2: " + x.Message);
            }
        }

        /// <summary>
        /// Writes one sheet per supplier table. Each sheet is left-joined by RFC = RFC_LN with the
        /// invoice table of the same name in DsFacturas. ToCombinedatatable removes columns from
        /// those invoice tables, so DsFacturas is changed by this call.
        /// </summary>
        public bool ExportExcelDetails(DataSet DsProveedores, DataSet DsFacturas, string Path, string FileName, String Modulo)
        {
            try
            {
                if (DsProveedores != null && DsFacturas != null && Path != null && FileName != null && FileName.Trim() != "")
                {
                    var workbook = new XLWorkbook();
                    DataTable Dt = new DataTable();
                    DataTable xDt = new DataTable();
                    Dt = DsProveedores.Tables[0].Clone();
                    DataTable Dtemp = new DataTable();
                    String TableName = string.Empty;

                    foreach (DataTable table1 in DsProveedores.Tables)
                    {

                        TableName = table1.TableName;

                        IXLWorksheet worksheet = workbook.Worksheets.Add(TableName);
                        // DsFacturas.Tables[TableName] is null when no table has that name; the
                        // join then throws, and the error is rethrown with the ExportExcelDetails
                        // prefix.
                        Dtemp = ToCombinedatatable(table1, "RFC", DsFacturas.Tables[TableName], "RFC_LN");
                        var RowsFound = 0;
                        if (Dtemp.Rows.Count > 0)
                        {
                            // Modulo is upper-cased and quoted in the filter, so "cxp" matches
                            // rows where MODULO='CXP'. When no row matches, every joined row is
                            // exported instead.
                            var RowsDt = Dtemp.Select("MODULO='" + Modulo.ToUpper() + "'");
                            RowsFound = RowsDt.Length;
                            if (RowsFound > 0)
                            {
                                xDt = RowsDt.CopyToDataTable();
                                // The MODULO column is dropped on every path, so the joined table
                                // must have one; otherwise Remove throws.
                                xDt.Columns.Remove("MODULO");
                            }
                            else
                            {
                                xDt = Dtemp.Copy();
                                xDt.Columns.Remove("MODULO");
                            }
                        }
                        else
                        {
                            xDt = Dtemp.Copy();
                            xDt.Columns.Remove("MODULO");
                        }
                        if (RowsFound > 0)
                        {
                            worksheet.Cell(1, 1).InsertTable(xDt);
                        }
                        else
                        {
                            worksheet.Cell(1, 1).InsertTable(xDt);
                        }
                        xDt.Clear();
                        Dt.Clear();
                        worksheet.Columns().AdjustToContents();
                        xDt = Dtemp.Clone();
                    }

                    string FullPath = PROCNASA.Funciones.mod_path_(Path) + FileName + ".xlsx";

                    workbook.SaveAs(FullPath);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception x)
            {
                throw new Exception("ExportExcelDetails: " + x.Message);
            }
        }

        /// <summary>
        /// Zips the whole directory Path into an archive inside that same directory. The archive
        /// name is FullName with ".XLSX" or ".xlsx" replaced by ".zip"; other casings of the
        /// extension are not replaced. Returns the archive path.
        /// </summary>
        public string ComprimirXLSX(string FullName, string Path)
        {
            try
            {
                string strZipPath = System.IO.Path.Combine(Path, FullName.Replace(".XLSX", ".zip").Replace(".xlsx", ".zip"));
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddDirectory(Path);
                    zip.Save(strZipPath);
                }
                return strZipPath;
            }
            catch (Exception x)
            {
                throw new Exception("ComprimirXLSX: " + x.Message);
            }
        }
        /// <summary>
        /// Left-joins TableHeader to TableDetail where HeaderField equals FieldDetail. The result
        /// has every header column, then every detail column whose name is not already in the
        /// header. Each match gives one output row, and a header row with no match gets empty
        /// detail values.
        /// </summary>
        public DataTable ToCombinedatatable(DataTable TableHeader, String HeaderField, DataTable TableDetail, String FieldDetail)
        {
            try
            {
                DataTable DtCombine = new DataTable();
                DataTable Dt_Temp = new DataTable();
                DtCombine = TableHeader.Clone();

                // Only the name, type, expression and column mapping of each detail column are
                // copied into the result schema.
                var query = (TableDetail.Columns.OfType<DataColumn>().Select(dc => new DataColumn(dc.ColumnName, dc.DataType, dc.Expression, dc.ColumnMapping)))
                               .Where(dc => !DtCombine.Columns.Contains(dc.ColumnName));

                DtCombine.Columns.AddRange(query.ToArray());

                List<DataColumn> colsToRemove = new List<DataColumn>();
                foreach (DataColumn col in TableDetail.Columns)
                {
                    if (TableHeader.Columns.Contains(col.ColumnName))
                    {
                        colsToRemove.Add(col);
                    }
                }

                // These columns are removed from the caller's TableDetail itself. After that, each
                // detail row's values line up with the columns added above. For example, header
                // [RFC, Nombre] and detail [RFC_LN, Importe, Nombre] give result [RFC, Nombre,
                // RFC_LN, Importe]. If FieldDetail has the same name as a header column, it is
                // removed too and the join fails.
                foreach (DataColumn col in colsToRemove)
                {
                    TableDetail.Columns.Remove(col);

                }


                // The copy is made after the removal, so its NewRow has exactly as many values as
                // the detail columns that remain. That row fills the detail side for header rows
                // with no match.
                Dt_Temp = TableDetail.Copy();

                // The keys are compared with object equality, so they must have the same runtime
                // type to match: a string key never equals an int key.
                var query2 = from Left in TableHeader.AsEnumerable()
                             join Right in TableDetail.AsEnumerable() on Left[HeaderField] equals Right[FieldDetail] into temp
                             from r in temp.DefaultIfEmpty()
                             select Left.ItemArray.Concat((r != null) ? r.ItemArray.Where(r2 => !Left.ItemArray.Equals(r2)) : Dt_Temp.NewRow().ItemArray).ToArray();

                foreach (object[] values in query2)
                    DtCombine.Rows.Add(values);

                return DtCombine;

            }
            catch (Exception x)
            {
                throw new Exception("ToCombinedatatable: " + x.Message);
            }
        }
        public void OpenDocumentFile(int DocumentoId)
        {
            using (System.Diagnostics.Process MyProcess = new System.Diagnostics.Process())
            try
            {
                CLS_Digitalizador_BAL DigitalizadorBAL = new CLS_Digitalizador_BAL();
                var digitalizador = DigitalizadorBAL.GetEntityObject(DocumentoId);
                if (digitalizador != null)
                {
                    // Path donde se va a almacenar
                    string Path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, @"MINETRAFILETEMP\");
                    string FileName = digitalizador.FileName;
                    string FileType = digitalizador.FileType;
                    // The file is named Path + yyyyMMdd + "_" + FileName + FileType. FileType is
                    // appended with no separator of its own, so it must carry one. An older copy
                    // with the same name is deleted before the new one is written.
                    string FullName = string.Format("{0}{2}_{1}{3}", Path, FileName, DateTime.Now.ToString("yyyyMMdd"), FileType);
                    if (File.Exists(FullName))
                    {
                        File.Delete(FullName);
                    }
                    if (!string.IsNullOrEmpty(FullName))
                    {

                        DirectoryInfo DirDownload = new DirectoryInfo(Path);
                        if (!DirDownload.Exists)
                        {
                            DirDownload.Create();
                        }

                        // Creamos un Arreglo de tipo byte para almacenar los datos del archivo
                        byte[] content;
                        // Obtenermos el Arreglo de tipo byte
                        content = DigitalizadorBAL.GetDocumentFileFromDb(digitalizador.FileDataId);
                        if (content != null)
                        {
                            // The bytes read from the database are written to the temp file, and
                            // the file is then started with its own directory as the working
                            // directory.
                            CLS_FileAccess.WriteFile(FullName, content);
                            ProcessStartInfo info = new ProcessStartInfo(FullName);
                            info.WorkingDirectory = Path;
                            MyProcess.StartInfo = info;
                            MyProcess.Start();
                        }

                    }

                }
            }
            catch (Exception x)
            {
                // Errors are shown to the user in a message box and not thrown, so callers are not
                // told that opening failed.
                MessageBox.Show("Error en la función OpenFile(): " + x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Zips a single file into an archive next to it, with the same name ending in ".zip"
        /// instead of ".XLSX" or ".xlsx". The file sits at the root of the archive.
        /// </summary>
        public string ComprimirXLSXFile(string FullName)
        {
            try
            {
                string strZipPath = FullName.Replace(".XLSX", ".zip").Replace(".xlsx", ".zip");
                using (ZipFile zip = new ZipFile())
                {
                    zip.AddFile(FullName, "");
                    zip.Save(strZipPath);
                }
                return strZipPath;
            }
            catch (Exception x)
            {
                throw new Exception("ComprimirXLSXFile: " + x.Message);
            }
        }


        /// <summary>
        /// This wrapper and the four below it call the matching CLS_FuncionesDAL method and rethrow
        /// any failure with a "Funciones.&lt;method&gt;" prefix. The connection is passed by ref
        /// straight through.
        /// </summary>
        public List<CLS_ProceduresDbInfo> GetProcedures()
        {
            try
            {
                return FuncionesDAL.GetProcedures();
            }
            catch (Exception x)
            {
                throw new Exception("Funciones.GetProcedures: " + x.Message);
            }

        }

        public CLS_ProceduresDbInfo GetProcedurebyName(string Name)
        {
            try
            {
                return FuncionesDAL.GetProcedurebyName(Name);
            }
            catch (Exception x)
            {
                throw new Exception("Funciones.GetProcedurebyName: " + x.Message);
            }

        }
        public void CreateTableNOT_TMP(string TableName, ref System.Data.SqlClient.SqlConnection Connection)
        {
            try
            {
                FuncionesDAL.CreateTableNOT_TMP(TableName, ref Connection);
            }
            catch (Exception x)
            {
                throw new Exception("Funciones.CreateTableNOT_TMP: " + x.Message);
            }
        }

        public void BulkIns(DataTable dt, string TableName, ref System.Data.SqlClient.SqlConnection Connection)
        {
            try
            {
                FuncionesDAL.BulkIns(dt, TableName, ref Connection);
            }
            catch (Exception x)
            {
                throw new Exception("Funciones.BulkIns: " + x.Message);
            }
        }
        public void DeleteTable(string TableName, ref System.Data.SqlClient.SqlConnection Connection)
        {
            try
            {
                FuncionesDAL.DeleteTable(TableName, ref Connection);
            }
            catch (Exception x)
            {
                throw new Exception("Funciones.DeleteTable: " + x.Message);
            }
        }

        //-------------------------FILTROS Y AYUDAS--------------------------
        public int GetOrCreateFilterId(string filterName, string templateName = null, List<CLS_TemplateFilters_Detail> filterData = null)
        {
            // Returns the id of the saved filter named filterName. The filter is saved only when
            // both templateName and filterData are given; otherwise this is a lookup.
            try
            {
                int filterId = CLS_TemplateFilters.GetFilterId(filterName);

                if (templateName != null && filterData != null)
                {
                    int correlativo = 1;
                    List<CLS_TemplateFilters_Detail> RenumberedFilterData = new List<CLS_TemplateFilters_Detail>();
                    foreach (CLS_TemplateFilters_Detail item in filterData)
                    {
                        // Variables are renumbered in list order, whatever names the items had:
                        // two items become @ftro1 and @ftro2.
                        RenumberedFilterData.Add(new CLS_TemplateFilters_Detail { VariableName = "@ftro" + correlativo++, Concatena = item.Concatena, FieldName = item.FieldName, FieldDescription = item.FieldDescription, FieldBookType = item.FieldBookType, SectionType = item.SectionType, Operator = item.Operator, DefValue = item.DefValue });
                    }

                    // The filter string is generated from the renumbered list. The template id is
                    // resolved from templateName, and the id looked up above is passed along with
                    // the filter.
                    new CLS_TemplateFilters { FilterDescription = filterName, FilterSelection = CLS_TemplateFilters.GenerateFilterString(RenumberedFilterData, true), TemplateId = new CLS_Template(templateName).Id, FilterCollection = RenumberedFilterData, FilterId = filterId }.Save();
                    // The id is read again by name after saving, so a newly created filter's id is
                    // what gets returned.
                    filterId = CLS_TemplateFilters.GetFilterId(filterName);
                }

                return filterId;
            }
            catch (Exception x)
            {
                throw new Exception(string.Format(x.TargetSite.Name + "(): " + x.Message));
            }
        }

        public void AyudaOrigenFiltrado()
        {
            // The arguments are evaluated before GetOrCreateHelpId runs, so the
            // "LN_FilterSinNomina" filter on template "gOrigen" is saved first. Its two conditions
            // compare Nombre with "Clientes" and "Proveedores".
            GetOrCreateHelpId("gOrigen",

            new CLS_TabEstInfo
            {
                Header1 = "ORIGEN",
                Field1 = "Nombre",
                Header2 = "DESCRIPCION",
                Field2 = "Descripcion",
                FilterId = GetOrCreateFilterId("LN_FilterSinNomina", "gOrigen",

                new List<CLS_TemplateFilters_Detail>
                {
                    new CLS_TemplateFilters_Detail { FieldName="Nombre", FieldDescription="Nombre", FieldBookType="TEXTO", DefValue="Clientes", SectionType="E", Concatena="O", Operator="="},
                    new CLS_TemplateFilters_Detail { FieldName="Nombre", FieldDescription="Nombre", FieldBookType="TEXTO", DefValue="Proveedores", SectionType="E", Concatena="O", Operator="="}
                }
                )
            }, "LN_FilteredSinNomina");
        }

        /// <summary>
        /// Finds "&lt;day&gt; &lt;Spanish month name&gt; &lt;four-digit year&gt;" anywhere in the
        /// text and swaps the month name for its number before converting. The month name is read
        /// as a full es-ES month name, and the date, day first, as es-ES. No match or any failure
        /// returns DateTime.MinValue.
        /// </summary>
        public DateTime GetFormattedDateByInfoSAT(string cadena)
        {
            DateTime date = DateTime.MinValue;
            try
            {
                // Every "de" and "DE" is stripped, even inside words. "15 de enero de 2021"
                // becomes "15  enero  2021", which the pattern matches. A mixed-case "De" is kept
                // and stops the match, because only whitespace may sit between the day and the
                // month.
                cadena = cadena.Replace("de", "").Replace("DE", "");
                var regexSearchDate = new Regex(@"\d{1,2}\s*(?:enero|febrero|marzo|abril|mayo|junio|julio|agosto|septiembre|octubre|noviembre|diciembre)\s*\d{4}", RegexOptions.IgnoreCase);
                Match Strdate = regexSearchDate.Match(cadena);
                if (!string.IsNullOrWhiteSpace(Strdate?.Value))
                {
                    // The first run of characters that are neither digits nor whitespace is the
                    // month name. In "15  enero  2021" that is "enero".
                    var regexSearchMonth = new Regex(@"[^0-9\s]+", RegexOptions.IgnoreCase);
                    var monthString = regexSearchMonth.Match(Strdate.Value)?.Value;
                    if (!string.IsNullOrWhiteSpace(monthString))
                    {
                        CultureInfo provider = new CultureInfo("es-ES", false);
                        var month = DateTime.ParseExact(monthString, "MMMM", provider).Month;
                        // The month name is swapped for its number before converting, so "15
                        // enero  2021" becomes "15  1  2021" and is read as es-ES.
                        date = Convert.ToDateTime(Regex.Replace(Strdate.Value.Replace(monthString, month.ToString()), @"\b(?<yyyy>\d{4})-(?<mm>\d{1,2})-(?<dd>\d{1,2})\b", "${dd}/${mm}/${yyyy}"), provider);
                    }

                }
                return date;
            }
            catch
            {
                return date;
            }
        }
        /// <summary>
        /// Returns the date found in InfoSAT text as "yyyy-MM-dd H:mm:ss", or an empty string for
        /// blank input, no readable date or any error.
        /// </summary>
        public string GetDateFormattedByInfoSAT(string fechaInfoSat)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(fechaInfoSat))
                {
                    return string.Empty;
                }
                var formattedDate = "";
                // Several dates joined by "//" collapse to the earliest one. An unreadable part
                // parses to DateTime.MinValue and so always wins the sort, which gives an empty
                // result below, as text with no readable date does.
                var numDateStrings = fechaInfoSat.Split(new string[] { "//" }, StringSplitOptions.None);
                if (numDateStrings.Length > 1)
                {
                    var listDates = new List<DateTime>();
                    foreach (var item in numDateStrings)
                    {
                        listDates.Add(GetFormattedDateByInfoSAT(item));
                    }
                    // The list is sorted in ascending order, so First() is the earliest date.
                    listDates = listDates.OrderBy(f => f).ToList();
                    formattedDate = listDates.First().ToString("yyyy-MM-dd");
                }
                else
                    formattedDate = GetFormattedDateByInfoSAT(fechaInfoSat).ToString("yyyy-MM-dd");
                formattedDate = formattedDate.Replace(" p. m.", "").Replace(" P. M.", "").Replace(" a. m.", "").Replace(" A. M.", "");
                // DateTime.MinValue is the value GetFormattedDateByInfoSAT gives when it finds no
                // date, so it is turned into an empty result here.
                if (string.IsNullOrEmpty(formattedDate) || formattedDate == DateTime.MinValue.ToString("yyyy-MM-dd"))
                {
                    return string.Empty;
                }
                CultureInfo provider = CultureInfo.CreateSpecificCulture("es-MX");
                var date = Convert.ToDateTime(formattedDate, provider);
                // The value parsed here has no time of day, so the output always ends in "
                // 0:00:00".
                return date.ToString("yyyy-MM-dd H:mm:ss");
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
