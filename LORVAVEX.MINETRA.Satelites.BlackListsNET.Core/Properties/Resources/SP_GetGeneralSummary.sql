CREATE PROCEDURE SP_GetGeneralSummary @ORIGEN int, @RFCS nvarchar(max)
AS
-- Por cada proveedor (@ORIGEN 1) o cliente (@ORIGEN 2) de @RFCS (separados por comas): sus
-- comprobantes emitidos o recibidos (un RFC repetido en el catálogo cuenta una vez). @TAB_ENC_COMP es gComprobanteSATENC.
SELECT P.RFC, COUNT(C.UUID) AS Facturas, ISNULL(SUM(C.Total), 0) AS Total
FROM (SELECT DISTINCT RFC FROM @TAB_ENC_SUPPLIER) P LEFT OUTER JOIN @TAB_ENC_COMP C ON C.RFCEmisor = P.RFC
WHERE @ORIGEN = 1 AND CHARINDEX(',' + P.RFC + ',', ',' + @RFCS + ',') > 0
GROUP BY P.RFC
UNION ALL
SELECT K.RFC, COUNT(C.UUID) AS Facturas, ISNULL(SUM(C.Total), 0) AS Total
FROM (SELECT DISTINCT RFC FROM @TAB_ENC_CLIENT) K LEFT OUTER JOIN @TAB_ENC_COMP C ON C.RFCReceptor = K.RFC
WHERE @ORIGEN = 2 AND CHARINDEX(',' + K.RFC + ',', ',' + @RFCS + ',') > 0
GROUP BY K.RFC
