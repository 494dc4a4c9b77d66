CREATE PROCEDURE usp_BL_ResumenLN
AS
-- Rehace el resumen del artículo @ARTICULO en @TAB_RESUMEN (book ResumenGenLN) con el último
-- registro de cada RFC y origen del book de RFCs @TAB_RFC.
DELETE FROM @TAB_RESUMEN WHERE Articulo = '@ARTICULO';
INSERT INTO @TAB_RESUMEN (CVE_BLOQ, NUM_DOC, FHA_ALTA, USUARIO, RFC, Nombre, Origen, Articulo, Tipo, EstatusInvestigacion, FechaVerificacion)
SELECT (SELECT CVE_BLOQ FROM dbCONF_BLOQ WHERE DES_BLOQ = 'ResumenGenLN' AND ESTATUS = 'A'), R.NUM_DOC, GETDATE(), R.USUARIO, R.RFC, R.@CAMPO_NOMBRE, R.Origen, '@ARTICULO', R.Tipo,
       ISNULL(R.EstatusInvestigacionGeneral, R.EstatusInvestigacion), R.FechaValidacionRFC
FROM @TAB_RFC R
WHERE R.NUM_DOC > 0 AND R.NUM_DOC = (SELECT MAX(U.NUM_DOC) FROM @TAB_RFC U WHERE U.RFC = R.RFC AND U.Origen = R.Origen);
