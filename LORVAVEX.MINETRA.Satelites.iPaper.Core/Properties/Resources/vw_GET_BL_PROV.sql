CREATE VIEW vw_GET_BL_PROV
AS
-- RFC del resumen de listas negras (#TABLE) con sus registros vigentes y la fecha de la última verificación (#TBL).
SELECT R.RFC, COUNT(*) AS Registros, (SELECT MAX(H.FechaVerificacion) FROM #TBL H WHERE H.NUM_DOC > 0) AS UltimaVerificacion
FROM #TABLE R
WHERE R.NUM_DOC > 0
GROUP BY R.RFC
