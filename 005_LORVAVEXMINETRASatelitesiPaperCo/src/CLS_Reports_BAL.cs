using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using System;
using System.Collections.Generic;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer
{
	public class CLS_Reports_BAL
	{
		#region Propiedades
		/// <summary>
		/// Cadena de conexión (asignada en el constructor).
		/// </summary>
		public string ConnectionString { get; set; }
		/// <summary>
		/// Default constructor.
		/// </summary>
		public CLS_Reports_BAL()
		{
			ConnectionString = CONFIG.SystemConnectionString;

		}
		#endregion

		public void VerifyDefaultProceduresPaper()
		{

			CLS_MAESTRA cmaestra = new CLS_MAESTRA();

			//Nombre tablas
			var _TABLENOTA = cmaestra.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
			var _TABLEPAGO = cmaestra.GetHeaderTableName("ComplementosPagosPagoSAT");
			var _TABLECFDI = cmaestra.GetHeaderTableName("gMaestraSAT");
			var _TABLESAP = cmaestra.GetHeaderTableName("MaestraSAP");
			var _TABLEB2B = cmaestra.GetHeaderTableName("MaestraB2B");



			string Result = "";
			// Placeholders are swapped by plain text replacement, in order, across the whole
			// script. Any identifier or text that merely contains a placeholder word is rewritten
			// too, and a later replacement can also hit text inserted by an earlier one.
			Result = Properties.Resources.Get_ReportePaper.Replace("gMaestraSAT", _TABLECFDI);
			Result = Result.Replace("DocRel", _TABLENOTA);
			Result = Result.Replace("PagosPago", _TABLEPAGO);
			Result = Result.Replace("TEMP_B2BPaper", _TABLEB2B);
			Result = Result.Replace("TEMP_MaestraPaper", _TABLESAP);

			// Turns the script into an update when the procedure already exists. Every "CREATE
			// PROCEDURE" in the text is replaced, so the script must hold only one such header;
			// running an unaltered CREATE against an existing procedure fails.
			if (verifyIfStoredExists("SP_Audi_ReportesPaper")) Result = Result.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");

			SqlHelper.ExecuteNonQuery(Result, ConnectionString);

		}
		public void VerifyDefaultProcedurePaper02()
		{

			CLS_MAESTRA cmaestra = new CLS_MAESTRA();

			//Nombre tablas
			var _TABLENOTA = cmaestra.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
			var _TABLEPAGO = cmaestra.GetHeaderTableName("ComplementosPagosPagoSAT");
			var _TABLECFDI = cmaestra.GetHeaderTableName("gMaestraSAT");
			var _TABLESAP = cmaestra.GetHeaderTableName("MaestraSAP");
			var _TABLEDIRCON = cmaestra.GetHeaderTableName("PContacto");
			var _TABLECATPROV = cmaestra.GetHeaderTableName("PProveedor");
			var _TABLECONFIG = cmaestra.GetHeaderTableName("Config_Paper");
			var _TABLEOutBox = cmaestra.GetHeaderTableName("OutBoxIPaper");
			var _TABLECOMPSAT = cmaestra.GetHeaderTableName("gComprobanteSATENC");
			var _TABLEERRORES = cmaestra.GetHeaderTableName("Errores_Paper");
			var _TABLE_COMPLEMENTOS = cmaestra.GetHeaderTableName("ExcluirComplementosPaper");
			var _TABLE_EXCLUDEPROVERROR = cmaestra.GetHeaderTableName("ExcluirProveedoresAndErrores");


			// RFC Emisor.
			CLS_CompaniaBAL CompaniaBal = new CLS_CompaniaBAL();
			CLS_CompaniaInfo CompaniaInfo = new CLS_CompaniaInfo();
			CompaniaInfo = CompaniaBal.GetCompaniaInfo();
			string rfcemisor = CompaniaInfo.Rfc;

			string Result = "";
			// The order matters here: "gMaestraSAT" is replaced before "MaestraSAP", and the
			// configured names are inserted before the shorter tokens run over the script, so a
			// configured name that contains a later token would be rewritten again.
			Result = Properties.Resources.Get_ReportePaper02.Replace("gMaestraSAT", _TABLECFDI);
			Result = Result.Replace("DocRel", _TABLENOTA);
			Result = Result.Replace("PagosPP", _TABLEPAGO);
			Result = Result.Replace("MaestraSAP", _TABLESAP);
			Result = Result.Replace("ConfigP", _TABLECONFIG);
			Result = Result.Replace("EmailPaper", _TABLEOutBox);
			Result = Result.Replace("DirCon", _TABLEDIRCON);
			Result = Result.Replace("CatProv", _TABLECATPROV);
			Result = Result.Replace("CompSAT", _TABLECOMPSAT);
			Result = Result.Replace("Errores_P", _TABLEERRORES);
			Result = Result.Replace("BookExcluir", _TABLE_COMPLEMENTOS);
			Result = Result.Replace("ExcProvError", _TABLE_EXCLUDEPROVERROR);
			// The exclusion type is written into the script as the enum member name (its ToString
			// text), not as its numeric value, so the script must compare against that name.
			Result = Result.Replace("@ValorExclusion", CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.ExcluirProveedor.ToString());


			// The company RFC goes straight into the procedure text, so the procedure holds one
			// company's RFC. It must be installed again if the company changes.
			Result = Result.Replace("Comp_RFC", rfcemisor);

			if (verifyIfStoredExists("SP_Aud_PaperComparativo02")) Result = Result.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");

			SqlHelper.ExecuteNonQuery(Result, ConnectionString);

		}
		public void VerifyTruncateTableSP()
		{
			var ScriptPaper = Properties.Resources.usp_TruncateTable;
			// The procedure is created on the first run and altered on later runs, so calling this
			// repeatedly is harmless.
			if (verifyIfStoredExists(TruncateTableSpName)) ScriptPaper = ScriptPaper.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
			SqlHelper.ExecuteNonQuery(ScriptPaper, ConnectionString);
		}
		private bool verifyIfStoredExists(string StoredName)
		{
			try
			{
				StringBuilder Query = new StringBuilder();
				// The name is joined into the SQL text without parameters, so it must not contain
				// a single quote. The query checks sysobjects by name only, so any object type
				// with that name counts as existing.
				Query.AppendLine("IF EXISTS (SELECT * FROM sysobjects WHERE name='" + StoredName + "') BEGIN");
				Query.AppendLine("SELECT 1");
				Query.AppendLine("END");
				Query.AppendLine("ELSE BEGIN");
				Query.AppendLine("SELECT 0");
				Query.AppendLine("END");
				// The batch always returns a single 0 or 1, which Convert.ToBoolean maps to false
				// or true.
				return Convert.ToBoolean(SqlHelper.ExecuteScalar(Query.ToString(), ConnectionString));
			}
			catch (Exception ex)
			{
				// Rethrowing keeps only the message; the original exception type and stack trace
				// are lost.
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// getCreateReportPaper.
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getCreateReportPaper()
		{
			int result = 0;
			// Each @Name=@Name pair must match one FilterName in the questions below, or that
			// argument is never supplied.
			string procedureName = "EXEC [DBO].[SP_Audi_ReportesPaper] @FHAINI=@FHAINI,@FHAFIN=@FHAFIN,@CampoFecha=@CampoFecha,@RFCBusqueda=@RFCBusqueda,@UUIDBusqueda=@UUIDBusqueda,@NumRegistroBusqueda=@NumRegistroBusqueda,@Tipo=@Tipo,@Usuario=@Usuario,@TIPOUUID=@TIPOUUID,@TIPOREGBUS=@TIPOREGBUS";
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "ReportePaper";
			var _report = _reportbal.GetReport(_reportName);

			// A missing report, or one with no positive Id, is replaced by a new entity, so saving
			// creates it.
			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "ReportePaper";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			_report.SQLStatement = procedureName;
			var _reportQuestions = new List<CLS_ReportQuestionInfo>();

			var fhaini = new CLS_ReportQuestionInfo();
			fhaini.FilterName = "@FHAINI";
			fhaini.FilterPrompt = "FechaInicio";
			fhaini.FieldType = "TEXTO";
			fhaini.CompareOperator = "=";
			_reportQuestions.Add(fhaini);

			var fhafin = new CLS_ReportQuestionInfo();
			fhafin.FilterName = "@FHAFIN";
			fhafin.FilterPrompt = "FechaFin";
			fhafin.FieldType = "TEXTO";
			fhafin.CompareOperator = "=";
			_reportQuestions.Add(fhafin);

			var campoFecha = new CLS_ReportQuestionInfo();
			campoFecha.FilterName = "@CampoFecha";
			campoFecha.FilterPrompt = "CampoFecha";
			campoFecha.FieldType = "TEXTO";
			campoFecha.CompareOperator = "=";
			_reportQuestions.Add(campoFecha);

			var rfc = new CLS_ReportQuestionInfo();
			rfc.FilterName = "@RFCBusqueda";
			rfc.FilterPrompt = "RFC";
			rfc.FieldType = "TEXTO";
			rfc.CompareOperator = "=";
			_reportQuestions.Add(rfc);

			var uuid = new CLS_ReportQuestionInfo();
			uuid.FilterName = "@UUIDBusqueda";
			uuid.FilterPrompt = "UUID";
			uuid.FieldType = "TEXTO";
			uuid.CompareOperator = "=";
			_reportQuestions.Add(uuid);

			var numRegistroBusqueda = new CLS_ReportQuestionInfo();
			numRegistroBusqueda.FilterName = "@NumRegistroBusqueda";
			numRegistroBusqueda.FilterPrompt = "NumRegistroBusqueda";
			numRegistroBusqueda.FieldType = "TEXTO";
			numRegistroBusqueda.CompareOperator = "=";
			_reportQuestions.Add(numRegistroBusqueda);

			var tipo = new CLS_ReportQuestionInfo();
			tipo.FilterName = "@Tipo";
			tipo.FilterPrompt = "TipoReporte";
			tipo.FieldType = "TEXTO";
			tipo.CompareOperator = "=";
			_reportQuestions.Add(tipo);

			var usuario = new CLS_ReportQuestionInfo();
			usuario.FilterName = "@Usuario";
			usuario.FilterPrompt = "NombreUsuario";
			usuario.FieldType = "TEXTO";
			usuario.CompareOperator = "=";
			_reportQuestions.Add(usuario);

			var TipoUUID = new CLS_ReportQuestionInfo();
			TipoUUID.FilterName = "@TIPOUUID";
			TipoUUID.FilterPrompt = "TipoUUID";
			TipoUUID.FieldType = "TEXTO";
			TipoUUID.CompareOperator = "=";
			_reportQuestions.Add(TipoUUID);

			var TipoNumReferencia = new CLS_ReportQuestionInfo();
			TipoNumReferencia.FilterName = "@TIPOREGBUS";
			TipoNumReferencia.FilterPrompt = "TipoNumeroReferencia";
			TipoNumReferencia.FieldType = "TEXTO";
			TipoNumReferencia.CompareOperator = "=";
			_reportQuestions.Add(TipoNumReferencia);

			// The definition and questions are written only when ActualizarPorChk is set.
			// Otherwise an existing report keeps its stored definition, and a new one returns 0.
			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			// The Id of the entity takes precedence over the value returned by Save whenever it is
			// positive.
			if (_report.Id > 0) result = _report.Id;

			// The layout file is attached under the id in result. If that is still 0, the file is
			// stored with IdSec 0.
			if (_report.ActualizarPorChk)
			{
				byte[] fileData = Properties.Resources.RPT_Paper14;
				CLS_FileAttach _file = new CLS_FileAttach();
				CLS_FileAttachInfo _fileInfo = _file.GetFileAttach("dbCONF_REPORTES", result, false);
				// The initializer values are set again just below, so the assignments hold for
				// both new and existing attachments.
				if (_fileInfo == null || _fileInfo.Id <= 0) _fileInfo = new CLS_FileAttachInfo()
				{
					ProgramSec = "dbCONF_REPORTES",
					IdSec = result
				};
				_fileInfo.ProgramSec = "dbCONF_REPORTES";
				_fileInfo.IdSec = result;
				// The attach date moves to the current time on every update, even when the file
				// bytes have not changed.
				_fileInfo.AttachDate = DateTime.Now;
				_fileInfo.FileName = "RPT_Paper14.rpt";
				_fileInfo.FileData = fileData;
				_file.Save(_fileInfo);
			}


			return result;
		}


		/// <summary>
		/// getOrCreateReportBitacoraExclusiones.<br />
		/// Motivo: Crear el reporte de la bitácora de exclusiones de pagos (bookExcluirComp)
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getOrCreateReportBitacoraExclusiones()
		{
			int result = 0;
			var _CLS_Bitacora_UpdateAndExclude_PaperBAL = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "ReporteBitacoraExclusiones";
			var _report = _reportbal.GetReport(_reportName);

			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "Bitacora de Exclusiones de Pagos Paper";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			// The statement text comes from the bitácora component; its parameters must match the
			// six FilterNames added below.
			_report.SQLStatement = _CLS_Bitacora_UpdateAndExclude_PaperBAL.ScriptsBitacoraExclusiones();

			var _reportQuestions = new List<CLS_ReportQuestionInfo>();
			var FHAINI = new CLS_ReportQuestionInfo();
			var FHAFIN = new CLS_ReportQuestionInfo();
			var CFDINUM = new CLS_ReportQuestionInfo();
			var PAYMENTNUM = new CLS_ReportQuestionInfo();
			var FXFECHAS = new CLS_ReportQuestionInfo();
			var UUID = new CLS_ReportQuestionInfo();

			FHAINI.FilterName = "@FHAINI";
			FHAINI.FilterPrompt = "Fecha Inicial";
			FHAINI.FieldType = "FECHA";
			FHAINI.CompareOperator = "Mayor Igual a";
			_reportQuestions.Add(FHAINI);

			FHAFIN.FilterName = "@FHAFIN";
			FHAFIN.FilterPrompt = "Fecha Final";
			FHAFIN.FieldType = "FECHA";
			FHAFIN.CompareOperator = "Menor Igual a";
			_reportQuestions.Add(FHAFIN);

			CFDINUM.FilterName = "@CFDINUM";
			CFDINUM.FilterPrompt = "CfdiNumRegistroSAP";
			CFDINUM.FieldType = "TEXTO";
			CFDINUM.CompareOperator = "Igual a";
			_reportQuestions.Add(CFDINUM);

			PAYMENTNUM.FilterName = "@PAYMENTNUM";
			PAYMENTNUM.FilterPrompt = "PaymentNumRegistroSAP";
			PAYMENTNUM.FieldType = "TEXTO";
			PAYMENTNUM.CompareOperator = "Igual a";
			_reportQuestions.Add(PAYMENTNUM);

			FXFECHAS.FilterName = "@FXFECHAS";
			FXFECHAS.FilterPrompt = "Filtrar por Fechas (S ó N)";
			FXFECHAS.FieldType = "TEXTO";
			FXFECHAS.CompareOperator = "Igual a";
			// "S" turns date filtering on by default. Per the prompt, the expected values are S or
			// N.
			FXFECHAS.DefaultValue = "S";
			_reportQuestions.Add(FXFECHAS);

			UUID.FilterName = "@UUID";
			UUID.FilterPrompt = "CfdiUUID";
			UUID.FieldType = "TEXTO";
			UUID.CompareOperator = "Igual a";
			_reportQuestions.Add(UUID);


			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			if (_report.Id > 0) result = _report.Id;

			return result;
		}


		/// <summary>
		/// getOrCreateReportBitacoraExclusionesCreditMemo.<br />
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getOrCreateReportBitacoraExclusionesCreditMemo()
		{
			int result = 0;
			var _CLS_Bitacora_UpdateAndExclude_PaperBAL = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "ReporteBitacoraExclusionesNotasCredito";
			var _report = _reportbal.GetReport(_reportName);

			// This follows the same create-or-update rule as the exclusions report, but stores the
			// credit note script.
			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "Bitacora de Exclusiones de Notas de Credito";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			_report.SQLStatement = _CLS_Bitacora_UpdateAndExclude_PaperBAL.ScriptsBitacoraExclusionesCreditMemo();

			var _reportQuestions = new List<CLS_ReportQuestionInfo>();
			var FHAINI = new CLS_ReportQuestionInfo();
			var FHAFIN = new CLS_ReportQuestionInfo();
			var CFDINUM = new CLS_ReportQuestionInfo();
			var PAYMENTNUM = new CLS_ReportQuestionInfo();
			var FXFECHAS = new CLS_ReportQuestionInfo();
			var UUID = new CLS_ReportQuestionInfo();

			FHAINI.FilterName = "@FHAINI";
			FHAINI.FilterPrompt = "Fecha Inicial";
			FHAINI.FieldType = "FECHA";
			FHAINI.CompareOperator = "Mayor Igual a";
			_reportQuestions.Add(FHAINI);

			FHAFIN.FilterName = "@FHAFIN";
			FHAFIN.FilterPrompt = "Fecha Final";
			FHAFIN.FieldType = "FECHA";
			FHAFIN.CompareOperator = "Menor Igual a";
			_reportQuestions.Add(FHAFIN);

			CFDINUM.FilterName = "@CFDINUM";
			CFDINUM.FilterPrompt = "CfdiNumRegistroSAP";
			CFDINUM.FieldType = "TEXTO";
			CFDINUM.CompareOperator = "Igual a";
			_reportQuestions.Add(CFDINUM);

			PAYMENTNUM.FilterName = "@PAYMENTNUM";
			PAYMENTNUM.FilterPrompt = "PaymentNumRegistroSAP";
			PAYMENTNUM.FieldType = "TEXTO";
			PAYMENTNUM.CompareOperator = "Igual a";
			_reportQuestions.Add(PAYMENTNUM);

			FXFECHAS.FilterName = "@FXFECHAS";
			FXFECHAS.FilterPrompt = "Filtrar por Fechas (S ó N)";
			FXFECHAS.FieldType = "TEXTO";
			FXFECHAS.CompareOperator = "Igual a";
			FXFECHAS.DefaultValue = "S";
			_reportQuestions.Add(FXFECHAS);

			UUID.FilterName = "@UUID";
			UUID.FilterPrompt = "CfdiUUID";
			UUID.FieldType = "TEXTO";
			UUID.CompareOperator = "Igual a";
			_reportQuestions.Add(UUID);


			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			if (_report.Id > 0) result = _report.Id;

			return result;
		}
		/// <summary>
		/// getOrCreateReportBitacoraModificaciones.<br />
		/// Motivo: Crear el reporte de la bitácora de modificaciones de pagos SAP paper (Tabla ModifyLogSAP)
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getOrCreateReportBitacoraModificaciones()
		{
			int result = 0;
			var _CLS_Bitacora_UpdateAndExclude_PaperBAL = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "BitacoradeModificacionesInterfaseSAP";
			var _report = _reportbal.GetReport(_reportName);

			// This follows the same create-or-update rule as the other log reports, with the
			// modifications script.
			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "Bitacora de Modificaciones de registros SAP Paper";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			_report.SQLStatement = _CLS_Bitacora_UpdateAndExclude_PaperBAL.ScriptsBitacoraModificaciones();

			var _reportQuestions = new List<CLS_ReportQuestionInfo>();
			var FHAINI = new CLS_ReportQuestionInfo();
			var FHAFIN = new CLS_ReportQuestionInfo();
			var CFDINUM = new CLS_ReportQuestionInfo();
			var PAYMENTNUM = new CLS_ReportQuestionInfo();
			var FXFECHAS = new CLS_ReportQuestionInfo();
			var UUID = new CLS_ReportQuestionInfo();

			FHAINI.FilterName = "@FHAINI";
			FHAINI.FilterPrompt = "Fecha Inicial";
			FHAINI.FieldType = "FECHA";
			FHAINI.CompareOperator = "Mayor Igual a";
			_reportQuestions.Add(FHAINI);

			FHAFIN.FilterName = "@FHAFIN";
			FHAFIN.FilterPrompt = "Fecha Final";
			FHAFIN.FieldType = "FECHA";
			FHAFIN.CompareOperator = "Menor Igual a";
			_reportQuestions.Add(FHAFIN);

			CFDINUM.FilterName = "@CFDINUM";
			CFDINUM.FilterPrompt = "CfdiNumRegistroSAP";
			CFDINUM.FieldType = "TEXTO";
			CFDINUM.CompareOperator = "Igual a";
			_reportQuestions.Add(CFDINUM);

			PAYMENTNUM.FilterName = "@PAYMENTNUM";
			PAYMENTNUM.FilterPrompt = "PaymentNumRegistroSAP";
			PAYMENTNUM.FieldType = "TEXTO";
			PAYMENTNUM.CompareOperator = "Igual a";
			_reportQuestions.Add(PAYMENTNUM);

			FXFECHAS.FilterName = "@FXFECHAS";
			FXFECHAS.FilterPrompt = "Filtrar por Fechas (S ó N)";
			FXFECHAS.FieldType = "TEXTO";
			FXFECHAS.CompareOperator = "Igual a";
			FXFECHAS.DefaultValue = "S";
			_reportQuestions.Add(FXFECHAS);

			UUID.FilterName = "@UUID";
			UUID.FilterPrompt = "CfdiUUID";
			UUID.FieldType = "TEXTO";
			UUID.CompareOperator = "Igual a";
			_reportQuestions.Add(UUID);


			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			if (_report.Id > 0) result = _report.Id;

			return result;
		}
		public void VerifyDefaultViewPaper01()
		{
			try
			{
				CLS_MAESTRA cmaestra = new CLS_MAESTRA();

				//Nombre tablas
				var _TABLENOTASCRED = cmaestra.GetHeaderTableName("gMaestraSAT");
				var _TABLEPAGOSSAP = cmaestra.GetHeaderTableName("MaestraSAP");

				// The view is built only when both table names are configured. Otherwise the
				// method does nothing and raises no error.
				if (!String.IsNullOrWhiteSpace(_TABLENOTASCRED) && !String.IsNullOrWhiteSpace(_TABLEPAGOSSAP))
				{

					string result = Properties.Resources.v_COMPROBANTES_CANCELADOS_PROVEEDORES.Replace("#TABLE", _TABLENOTASCRED);
					result = result.Replace("#TBL", _TABLEPAGOSSAP);
					// The existence check asks OBJECT_ID for type 'V', so a view-only check. An
					// object of another type with the same name makes the CREATE fail.
					if (verifyIfViewExists("vw_FACTURAS_CANCELADAS_PROVEEDORES")) result = result.Replace("CREATE VIEW", "ALTER VIEW");

					SqlHelper.ExecuteNonQuery(result, ConnectionString);
				}
			}
			catch(Exception ex)
			{
				// The method name is put in front of the message so the caller can tell which view
				// failed; the inner stack trace is dropped.
				throw new Exception("VerifyDefaultViewPaper01: " + ex.Message);
			}
		}
		public void VerifyDefaultViewPaper02()
		{

			CLS_MAESTRA cmaestra = new CLS_MAESTRA();

			var _rfcArticulo69 = cmaestra.GetHeaderTableName("RFCArticulo69");

			string result = "";
			// No check for an empty name is made here, unlike in the DOF and notification views.
			// An empty or null table name still runs the script.
			result = Properties.Resources.v_PROVEEDORES_BL69.Replace("#TABLE", _rfcArticulo69);
			if (verifyIfViewExists("PROVEEDORES_BLACKLIST_69")) result = result.Replace("CREATE VIEW", "ALTER VIEW");

			SqlHelper.ExecuteNonQuery(result, ConnectionString);

		}
		public void VerifyDefaultViewPaper03()
		{

			CLS_MAESTRA cmaestra = new CLS_MAESTRA();

			var _rfcArticulo69B = cmaestra.GetHeaderTableName("RFCArticulo69B");

			string result = "";
			result = Properties.Resources.v_PROVEEDORES_BL69B.Replace("#TABLE", _rfcArticulo69B);
			if (verifyIfViewExists("PROVEEDORES_BLACKLIST_69B")) result = result.Replace("CREATE VIEW", "ALTER VIEW");

			SqlHelper.ExecuteNonQuery(result, ConnectionString);

		}
		public void VerifyDefaultViewPaper04()
		{

			CLS_MAESTRA cmaestra = new CLS_MAESTRA();

			var _rfcDof = cmaestra.GetHeaderTableName("RFCDOF69B");

			string result = "";
			// When the table name is empty, the view is skipped quietly.
			if (!string.IsNullOrEmpty(_rfcDof))
			{
				result = Properties.Resources.v_PROVEEDORES_BLDOF.Replace("#TABLE", _rfcDof);
				if (verifyIfViewExists("PROVEEDORES_BLACKLIST_DOF")) result = result.Replace("CREATE VIEW", "ALTER VIEW");

				SqlHelper.ExecuteNonQuery(result, ConnectionString);
			}
		}

		public void VerifyDefaultViewPaper05()
		{

			CLS_MAESTRA cmaestra = new CLS_MAESTRA();

			var _rfcNotificaciones = cmaestra.GetHeaderTableName("RFCNotificaciones69B");

			string result = "";

			if (!string.IsNullOrEmpty(_rfcNotificaciones))
			{
				result = Properties.Resources.v_PROVEEDORES_BLNOTIFICACIONES.Replace("#TABLE", _rfcNotificaciones);
				if (verifyIfViewExists("PROVEEDORES_BLACKLIST_NOTIFICACIONES")) result = result.Replace("CREATE VIEW", "ALTER VIEW");

				SqlHelper.ExecuteNonQuery(result, ConnectionString);
			}
		}


		public void VerifyDefaultViewPaper001()
		{
			try
			{
				CLS_MAESTRA cmaestra = new CLS_MAESTRA();

				var tableResumen = cmaestra.GetHeaderTableName("ResumenGenLN");

				var tableVerifica = cmaestra.GetHeaderTableName("HistorialVerificacionArticulo69");

				string result = string.Empty;

				// Both names are required, because the script uses #TABLE for the summary table
				// and #TBL for the verification table.
				if (!string.IsNullOrWhiteSpace(tableResumen) && !string.IsNullOrWhiteSpace(tableVerifica))
				{
					// "#TABLE" is replaced before "#TBL". Doing it the other way round would leave
					// only "LE" after the table name wherever #TABLE appears.
					result = Properties.Resources.vw_GET_BL_PROV.Replace("#TABLE", tableResumen);
					result = result.Replace("#TBL", tableVerifica);

					if (verifyIfViewExists("vw_GET_BL_PROV")) result = result.Replace("CREATE VIEW", "ALTER VIEW");

					SqlHelper.ExecuteNonQuery(result, ConnectionString);
				}
			}
			catch(Exception ex)
			{
				throw new Exception("VerifyDefaultViewPaper001: " + ex.Message);
			}
		}

		public void VerifyDefaultFunctionBL_ALL()
		{
			try
			{
				CLS_MAESTRA cmaestra = new CLS_MAESTRA();

				var _tableResumen = cmaestra.GetHeaderTableName("ResumenGenLN");

				string result = "";

				if (!string.IsNullOrEmpty(_tableResumen))
				{
					result = Properties.Resources.ufn_GET_BL_PROV.Replace("#TABLE", _tableResumen);
					// The check asks for OBJECT_ID type 'TF', so a table-valued function. If the
					// script defines another kind of function, an existing copy is not found and
					// CREATE fails.
					if (verifyIfFunctionExists("ufn_GET_BL_PROV")) result = result.Replace("CREATE FUNCTION", "ALTER FUNCTION");

					SqlHelper.ExecuteNonQuery(result, ConnectionString);
				}
			}
			catch (Exception) { }
			
		}

		private bool verifyIfViewExists(string ViewName)
		{
			try
			{
				StringBuilder Query = new StringBuilder();

				// The view name is joined into the text without parameters, so it must not contain
				// a single quote.
				Query.AppendLine("IF OBJECT_ID('"+ ViewName +"', 'V') IS NOT NULL BEGIN");
				Query.AppendLine("    SELECT 1 AS [RES];");
				Query.AppendLine("END ELSE BEGIN");
				Query.AppendLine("    SELECT 0 AS [RES];");
				Query.AppendLine("END");

				return Convert.ToBoolean(SqlHelper.ExecuteScalar(Query.ToString(), ConnectionString));
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		private bool verifyIfFunctionExists(string FunctName)
		{
			try
			{
				StringBuilder Query = new StringBuilder();

				// The function name is joined into the text without parameters, so it must not
				// contain a single quote.
				Query.AppendLine("IF OBJECT_ID('" + FunctName + "', 'TF') IS NOT NULL BEGIN");
				Query.AppendLine("    SELECT 1 AS [RES];");
				Query.AppendLine("END ELSE BEGIN");
				Query.AppendLine("    SELECT 0 AS [RES];");
				Query.AppendLine("END");

				return Convert.ToBoolean(SqlHelper.ExecuteScalar(Query.ToString(), ConnectionString));
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// This name must match the procedure that the usp_TruncateTable script creates, or the
		/// existence check looks at the wrong object.
		/// </summary>
		public const string TruncateTableSpName = "usp_TruncateTable";
	}
}
