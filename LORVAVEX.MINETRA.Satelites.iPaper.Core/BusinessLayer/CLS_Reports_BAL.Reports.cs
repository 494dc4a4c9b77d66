/*
 * Registers four report definitions in a report catalog, each looked up by a fixed name. Each one
 * is reused when a stored record with a positive Id is found, and created blank otherwise. Each
 * method fills in the name, description, stored-procedure SQL text and the list of filter
 * questions. It then saves them through CLS_ReportBAL only when the report's ActualizarPorChk flag
 * is set, and returns the report Id. The paper report also stores an embedded binary resource as a
 * file attachment keyed by that Id. The three log reports differ only in name, description and the
 * script they take from CLS_Bitacora_UpdateAndExclude_PaperBAL.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using System;
using System.Collections.Generic;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer
{
	public partial class CLS_Reports_BAL
	{
		/// <summary>
		/// getOrCreateReportPaper.
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getOrCreateReportPaper()
		{
			// Stays 0 when ActualizarPorChk is false and the report object has no positive Id.
			int result = 0;
			// Each named argument is bound to a placeholder of the same name, so every FilterName
			// added below must match one of these ten placeholders.
			string procedureName = "EXEC [DBO].[SP_Audi_ReportesPaper] @FHAINI=@FHAINI,@FHAFIN=@FHAFIN,@CampoFecha=@CampoFecha,@RFCBusqueda=@RFCBusqueda,@UUIDBusqueda=@UUIDBusqueda,@NumRegistroBusqueda=@NumRegistroBusqueda,@Tipo=@Tipo,@Usuario=@Usuario,@TIPOUUID=@TIPOUUID,@TIPOREGBUS=@TIPOREGBUS";
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "ReportePaper";
			// The report name is the lookup key, so renaming it makes later calls miss the stored
			// definition.
			var _report = _reportbal.GetReport(_reportName);

			// A null result or an Id of zero or less counts as absent. The fields set below
			// overwrite whatever a loaded record held.
			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "ReportePaper";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			_report.SQLStatement = procedureName;
			// All ten questions, including the two date bounds, are declared as TEXTO with "=".
			// The log reports below instead use FECHA with range operators.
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

			// Saving happens only under ActualizarPorChk, and Save's return becomes the
			// provisional result.
			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			// A positive Id on the report object overrides Save's return. For example, a loaded
			// report with Id 42 yields 42 even if Save returned 1.
			if (_report.Id > 0) result = _report.Id;

			// The attachment is refreshed under the same flag. It runs after result is settled
			// because result is the key that ties the file to the report.
			if (_report.ActualizarPorChk)
			{
				byte[] fileData = Properties.Resources.RPT_Paper14;
				CLS_FileAttach _file = new CLS_FileAttach();
				// Looks up the attachment by the section name and the report Id.
				CLS_FileAttachInfo _fileInfo = _file.GetFileAttach("dbCONF_REPORTES", result, false);
				// When nothing is found, a new attachment is created with the same section and Id.
				if (_fileInfo == null || _fileInfo.Id <= 0) _fileInfo = new CLS_FileAttachInfo()
				{
					ProgramSec = "dbCONF_REPORTES",
					IdSec = result
				};
				// Reassigned so that a loaded attachment is also bound to the current report Id.
				_fileInfo.ProgramSec = "dbCONF_REPORTES";
				_fileInfo.IdSec = result;
				// The attach date is reset to the local time on every refresh.
				_fileInfo.AttachDate = DateTime.Now;
				_fileInfo.FileName = "RPT_Paper14.rpt";
				// The embedded resource bytes replace any stored file data each time this block
				// runs.
				_fileInfo.FileData = fileData;
				_file.Save(_fileInfo);
			}


			// Returns the Id taken from the report object, or Save's return, or 0, in that order
			// of precedence.
			return result;
		}


		/// <summary>
		/// getOrCreateReportBitacoraExclusiones.<br />
		/// Motivo: Crear el reporte de la bitácora de exclusiones de pagos (bookExcluirComp)
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getOrCreateReportBitacoraExclusiones()
		{
			// Follows the same get, fill, conditionally save and return pattern as the paper
			// report, but attaches no file.
			int result = 0;
			var _CLS_Bitacora_UpdateAndExclude_PaperBAL = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "ReporteBitacoraExclusiones";
			var _report = _reportbal.GetReport(_reportName);

			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "Bitacora de Exclusiones de Pagos Paper";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			// The SQL text comes from CLS_Bitacora_UpdateAndExclude_PaperBAL rather than an inline
			// EXEC string.
			_report.SQLStatement = _CLS_Bitacora_UpdateAndExclude_PaperBAL.ScriptsBitacoraExclusiones();

			// The six questions map to the @FHAINI, @FHAFIN, @CFDINUM, @PAYMENTNUM, @FXFECHAS and
			// @UUID placeholders in that script.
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
			// The two FECHA questions form an inclusive range: "Mayor Igual a" for the start and
			// "Menor Igual a" for the end.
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
			// Defaults to "S", and the prompt offers S or N as the values for whether the date
			// range applies.
			FXFECHAS.DefaultValue = "S";
			_reportQuestions.Add(FXFECHAS);

			UUID.FilterName = "@UUID";
			UUID.FilterPrompt = "CfdiUUID";
			UUID.FieldType = "TEXTO";
			UUID.CompareOperator = "Igual a";
			_reportQuestions.Add(UUID);


			// Save runs only when ActualizarPorChk is true.
			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			// A positive Id on the report object takes precedence over Save's return value.
			if (_report.Id > 0) result = _report.Id;

			return result;
		}


		/// <summary>
		/// getOrCreateReportBitacoraExclusionesCreditMemo.<br />
		/// </summary>
		/// <returns>Id del reporte</returns>
		public int getOrCreateReportBitacoraExclusionesCreditMemo()
		{
			// Matches getOrCreateReportBitacoraExclusiones except for the report name, the
			// description and the script method.
			int result = 0;
			var _CLS_Bitacora_UpdateAndExclude_PaperBAL = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "ReporteBitacoraExclusionesNotasCredito";
			var _report = _reportbal.GetReport(_reportName);

			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "Bitacora de Exclusiones de Notas de Credito";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			// The script comes from the credit-memo variant of the exclusion log.
			_report.SQLStatement = _CLS_Bitacora_UpdateAndExclude_PaperBAL.ScriptsBitacoraExclusionesCreditMemo();

			var _reportQuestions = new List<CLS_ReportQuestionInfo>();
			var FHAINI = new CLS_ReportQuestionInfo();
			var FHAFIN = new CLS_ReportQuestionInfo();
			var CFDINUM = new CLS_ReportQuestionInfo();
			var PAYMENTNUM = new CLS_ReportQuestionInfo();
			var FXFECHAS = new CLS_ReportQuestionInfo();
			var UUID = new CLS_ReportQuestionInfo();

			// Uses the same inclusive FECHA range and the same four text filters as the payment
			// exclusion report.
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
			// Date filtering is on by default with "S".
			FXFECHAS.DefaultValue = "S";
			_reportQuestions.Add(FXFECHAS);

			UUID.FilterName = "@UUID";
			UUID.FilterPrompt = "CfdiUUID";
			UUID.FieldType = "TEXTO";
			UUID.CompareOperator = "Igual a";
			_reportQuestions.Add(UUID);


			// Same precedence as above: Save's return is used only while the report object lacks a
			// positive Id.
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
			// Matches the two exclusion reports except for the name, the description and the
			// modification-log script.
			int result = 0;
			var _CLS_Bitacora_UpdateAndExclude_PaperBAL = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
			var _reportbal = new CLS_ReportBAL();
			var _reportName = "BitacoradeModificacionesInterfaseSAP";
			var _report = _reportbal.GetReport(_reportName);

			if (_report == null || _report.Id <= 0) _report = new CLS_ReportInfo();

			_report.Name = _reportName;
			_report.Description = "Bitacora de Modificaciones de registros SAP Paper";
			_report.ReportType = CLS_ReportInfo.eReportType.SP;
			// The SQL text comes from ScriptsBitacoraModificaciones, and the question placeholders
			// below must match the parameters it expects.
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
			// As in the other log reports, date filtering defaults to "S".
			FXFECHAS.DefaultValue = "S";
			_reportQuestions.Add(FXFECHAS);

			UUID.FilterName = "@UUID";
			UUID.FilterPrompt = "CfdiUUID";
			UUID.FieldType = "TEXTO";
			UUID.CompareOperator = "Igual a";
			_reportQuestions.Add(UUID);


			// The definition and its questions are written only when ActualizarPorChk is true. The
			// returned value is the report's own Id when it is positive.
			if (_report.ActualizarPorChk) result = _reportbal.Save(_report, _reportQuestions);
			if (_report.Id > 0) result = _report.Id;

			return result;
		}
	}
}
