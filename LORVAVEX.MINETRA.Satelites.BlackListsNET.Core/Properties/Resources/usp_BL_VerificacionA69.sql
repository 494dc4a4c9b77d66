CREATE PROCEDURE usp_BL_VerificacionA69 @ORIGEN int, @RFCS nvarchar(max)
AS
-- RFCs de la lista LN69 que son proveedores (@ORIGEN 0 o 1) o clientes (@ORIGEN 0 o 2);
-- con @RFCS (separados por comas) solo esos RFCs, con origen 'Individual'.
-- @TAB_SUPPLIER y @TAB_CLIENT son las tablas de encabezado de eSupplier y eClient.
SELECT L.RFC, L.Nombre, L.Tipo AS TIPO, L.SubTipo, L.FechaPub AS FechaPublicacion, L.FechaInicialCorregida, L.Motivo, L.Monto, L.EntidadFederativa, L.FechaCancelacionCSD, L.AdministracionCancelacion, L.Ejercicio, L.Periodo, R.Origen AS ORIGEN
FROM LN69 L
INNER JOIN (SELECT RFC, 'Proveedores' AS Origen FROM @TAB_SUPPLIER WHERE @ORIGEN IN (0, 1) AND @RFCS = ''
            UNION SELECT RFC, 'Clientes' AS Origen FROM @TAB_CLIENT WHERE @ORIGEN IN (0, 2) AND @RFCS = ''
            UNION SELECT RFC, 'Individual' AS Origen FROM LN69 WHERE @RFCS <> '' AND CHARINDEX(',' + RFC + ',', ',' + @RFCS + ',') > 0) R ON R.RFC = L.RFC
WHERE L.NUM_DOC > 0
ORDER BY L.RFC
