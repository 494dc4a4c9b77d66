CREATE PROCEDURE SP_GetFacturasEventos @ORIGEN int, @RFC nvarchar(50), @FI nvarchar(10), @FF nvarchar(10)
AS
-- Comprobantes del RFC entre @FI y @FF (aaaa-mm-dd): emitidos (@ORIGEN 1) o recibidos (@ORIGEN 2).
SELECT UUID, Fecha, RFCEmisor, RFCReceptor, Total
FROM @TAB_ENC
WHERE ((@ORIGEN = 1 AND RFCEmisor = @RFC) OR (@ORIGEN = 2 AND RFCReceptor = @RFC))
  AND CONVERT(nvarchar(10), Fecha, 120) >= @FI AND CONVERT(nvarchar(10), Fecha, 120) <= @FF
ORDER BY Fecha
