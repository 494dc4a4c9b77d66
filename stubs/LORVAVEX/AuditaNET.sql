-- Stand-in for the AuditaNET satellite (not part of this project): creates its four tables that iPaper's SQL
-- reads (gMaestraSAT, gComprobanteSATENC, ComplementosPagosPagoSAT, ComplementosPagosDoctoRelacionadoSAT), with the
-- columns iPaper uses, and registers each as a book (dbCONF_BLOQ / DBMAESTRA of the framework stand-in, table name =
-- book name) so that CLS_MAESTRA.GetHeaderTableName finds them.
-- Embedded in LORVAVEX (LORVAVEX.AuditaNET.sql); CLS_AssemblyStructure's installer step runs it after Schema.sql on the
-- eBook (system) database, so IPAA and BLAA create these tables when missing before iPaper's procedures (SP_Audi_ReportesPaper
-- and SP_Aud_PaperComparativo02 name them) are installed. The registry tables come from Schema.sql. Batches are separated by lines "GO".
-- Rows carry NUM_DOC > 0 like any book row; gMaestraSAT.Estatus is 'Vigente' or 'Cancelado', Efecto 'I', 'E' or 'P';
-- ComplementosPagosDoctoRelacionadoSAT.UUID is the complement's UUID, IdDocumento the paid invoice's UUID and
-- IdPagoSAT the NUM_DOC of its ComplementosPagosPagoSAT row.
IF OBJECT_ID('gMaestraSAT') IS NULL
CREATE TABLE gMaestraSAT (CVE_ENC INT IDENTITY(1,1) PRIMARY KEY, CVE_BLOQ INT NULL, NUM_DOC INT NULL, FHA_ALTA DATETIME NULL, USUARIO NVARCHAR(50) NULL,
  UUID NVARCHAR(50) NULL, RFCEmisor NVARCHAR(20) NULL, NombreEmisor NVARCHAR(250) NULL, RFCReceptor NVARCHAR(20) NULL, NombreReceptor NVARCHAR(250) NULL, FechaEmision DATETIME NULL, Monto DECIMAL(18,4) NULL, Efecto NVARCHAR(5) NULL, Estatus NVARCHAR(20) NULL, FechaCancelacion DATETIME NULL, IdPayment INT NULL)
GO
IF NOT EXISTS (SELECT 1 FROM dbCONF_BLOQ WHERE DES_BLOQ = 'gMaestraSAT')
INSERT INTO dbCONF_BLOQ (DES_BLOQ, DESCRIPCION, FOL_ACT, FOL_INI, ESTATUS, MODULO, ISFORMODULE, FHA_ALTA)
  VALUES ('gMaestraSAT', 'Maestra de CFDI descargados del SAT', 1, 1, 'A', 'AuditaNET', 1, GETDATE())
GO
IF NOT EXISTS (SELECT 1 FROM DBMAESTRA WHERE TAB_ENC = 'gMaestraSAT')
INSERT INTO DBMAESTRA (CVE_BLOQ, TAB_ENC, TAB_DET) SELECT CVE_BLOQ, 'gMaestraSAT', '' FROM dbCONF_BLOQ WHERE DES_BLOQ = 'gMaestraSAT'
GO
IF OBJECT_ID('gComprobanteSATENC') IS NULL
CREATE TABLE gComprobanteSATENC (CVE_ENC INT IDENTITY(1,1) PRIMARY KEY, CVE_BLOQ INT NULL, NUM_DOC INT NULL, FHA_ALTA DATETIME NULL, USUARIO NVARCHAR(50) NULL,
  UUID NVARCHAR(50) NULL, Serie NVARCHAR(25) NULL, Folio NVARCHAR(40) NULL, Fecha DATETIME NULL, TipoDeComprobante NVARCHAR(5) NULL, MetodoPago NVARCHAR(5) NULL, FormaPago NVARCHAR(5) NULL, Moneda NVARCHAR(5) NULL, TipoCambio DECIMAL(18,4) NULL, SubTotal DECIMAL(18,4) NULL, Total DECIMAL(18,4) NULL, RFCEmisor NVARCHAR(20) NULL, RFCReceptor NVARCHAR(20) NULL)
GO
IF NOT EXISTS (SELECT 1 FROM dbCONF_BLOQ WHERE DES_BLOQ = 'gComprobanteSATENC')
INSERT INTO dbCONF_BLOQ (DES_BLOQ, DESCRIPCION, FOL_ACT, FOL_INI, ESTATUS, MODULO, ISFORMODULE, FHA_ALTA)
  VALUES ('gComprobanteSATENC', 'Encabezado de los CFDI del SAT', 1, 1, 'A', 'AuditaNET', 1, GETDATE())
GO
IF NOT EXISTS (SELECT 1 FROM DBMAESTRA WHERE TAB_ENC = 'gComprobanteSATENC')
INSERT INTO DBMAESTRA (CVE_BLOQ, TAB_ENC, TAB_DET) SELECT CVE_BLOQ, 'gComprobanteSATENC', '' FROM dbCONF_BLOQ WHERE DES_BLOQ = 'gComprobanteSATENC'
GO
IF OBJECT_ID('ComplementosPagosPagoSAT') IS NULL
CREATE TABLE ComplementosPagosPagoSAT (CVE_ENC INT IDENTITY(1,1) PRIMARY KEY, CVE_BLOQ INT NULL, NUM_DOC INT NULL, FHA_ALTA DATETIME NULL, USUARIO NVARCHAR(50) NULL,
  UUID NVARCHAR(50) NULL, FechaPago DATETIME NULL, FormaDePagoP NVARCHAR(5) NULL, MonedaP NVARCHAR(5) NULL, TipoCambioP DECIMAL(18,4) NULL, Monto DECIMAL(18,4) NULL, NumOperacion NVARCHAR(100) NULL)
GO
IF NOT EXISTS (SELECT 1 FROM dbCONF_BLOQ WHERE DES_BLOQ = 'ComplementosPagosPagoSAT')
INSERT INTO dbCONF_BLOQ (DES_BLOQ, DESCRIPCION, FOL_ACT, FOL_INI, ESTATUS, MODULO, ISFORMODULE, FHA_ALTA)
  VALUES ('ComplementosPagosPagoSAT', 'Pagos de los complementos de pago del SAT', 1, 1, 'A', 'AuditaNET', 1, GETDATE())
GO
IF NOT EXISTS (SELECT 1 FROM DBMAESTRA WHERE TAB_ENC = 'ComplementosPagosPagoSAT')
INSERT INTO DBMAESTRA (CVE_BLOQ, TAB_ENC, TAB_DET) SELECT CVE_BLOQ, 'ComplementosPagosPagoSAT', '' FROM dbCONF_BLOQ WHERE DES_BLOQ = 'ComplementosPagosPagoSAT'
GO
IF OBJECT_ID('ComplementosPagosDoctoRelacionadoSAT') IS NULL
CREATE TABLE ComplementosPagosDoctoRelacionadoSAT (CVE_ENC INT IDENTITY(1,1) PRIMARY KEY, CVE_BLOQ INT NULL, NUM_DOC INT NULL, FHA_ALTA DATETIME NULL, USUARIO NVARCHAR(50) NULL,
  UUID NVARCHAR(50) NULL, IdPagoSAT INT NULL, IdDocumento NVARCHAR(50) NULL, Serie NVARCHAR(25) NULL, Folio NVARCHAR(40) NULL, MonedaDR NVARCHAR(5) NULL, MetodoDePagoDR NVARCHAR(5) NULL, NumParcialidad INT NULL, ImpSaldoAnt DECIMAL(18,4) NULL, ImpPagado DECIMAL(18,4) NULL, ImpSaldoInsoluto DECIMAL(18,4) NULL)
GO
IF NOT EXISTS (SELECT 1 FROM dbCONF_BLOQ WHERE DES_BLOQ = 'ComplementosPagosDoctoRelacionadoSAT')
INSERT INTO dbCONF_BLOQ (DES_BLOQ, DESCRIPCION, FOL_ACT, FOL_INI, ESTATUS, MODULO, ISFORMODULE, FHA_ALTA)
  VALUES ('ComplementosPagosDoctoRelacionadoSAT', 'Documentos relacionados de los complementos de pago del SAT', 1, 1, 'A', 'AuditaNET', 1, GETDATE())
GO
IF NOT EXISTS (SELECT 1 FROM DBMAESTRA WHERE TAB_ENC = 'ComplementosPagosDoctoRelacionadoSAT')
INSERT INTO DBMAESTRA (CVE_BLOQ, TAB_ENC, TAB_DET) SELECT CVE_BLOQ, 'ComplementosPagosDoctoRelacionadoSAT', '' FROM dbCONF_BLOQ WHERE DES_BLOQ = 'ComplementosPagosDoctoRelacionadoSAT'
GO
