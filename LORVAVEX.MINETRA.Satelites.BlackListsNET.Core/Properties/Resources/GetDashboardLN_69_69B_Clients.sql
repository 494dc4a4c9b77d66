--Version:!v1.0.0
-- RFCs de clientes en listas negras por artículo, tipo y estatus. {0}: eClient; {1}: ResumenGenLN.
SELECT R.Articulo, R.Tipo, ISNULL(R.EstatusInvestigacion, '') AS EstatusInvestigacion, COUNT(DISTINCT R.RFC) AS RFCs
FROM {1} R
INNER JOIN {0} E ON E.RFC = R.RFC
WHERE R.NUM_DOC > 0 AND R.Origen = 'Clientes'
GROUP BY R.Articulo, R.Tipo, ISNULL(R.EstatusInvestigacion, '')
