CREATE PROCEDURE SP_GetInvoicesSummary @ORIGEN int, @RFC nvarchar(50), @FECHAS nvarchar(max)
AS
-- Comprobantes del RFC en cada fecha de @FECHAS (aaaa-mm-dd separadas por comas): los que emitió
-- (@ORIGEN 1, proveedor) o los que recibió (@ORIGEN 2, cliente). @TAB_ENC es gComprobanteSATENC.
SELECT CONVERT(nvarchar(10), Fecha, 120) AS Fecha, COUNT(*) AS Facturas, SUM(Total) AS Total
FROM @TAB_ENC
WHERE ((@ORIGEN = 1 AND RFCEmisor = @RFC) OR (@ORIGEN = 2 AND RFCReceptor = @RFC))
  AND CHARINDEX(',' + CONVERT(nvarchar(10), Fecha, 120) + ',', ',' + @FECHAS + ',') > 0
GROUP BY CONVERT(nvarchar(10), Fecha, 120)
ORDER BY Fecha
