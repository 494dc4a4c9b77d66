CREATE PROCEDURE usp_BL_VerificacionDOFA69B @ORIGEN int, @RFCS nvarchar(max)
AS
-- RFCs de la lista LN69BDOF que son proveedores (@ORIGEN 0 o 1) o clientes (@ORIGEN 0 o 2);
-- con @RFCS (separados por comas) solo esos RFCs, con origen 'Individual'.
-- @TAB_SUPPLIER y @TAB_CLIENT son las tablas de encabezado de eSupplier y eClient.
SELECT L.RFC, L.Nombre AS RazonSocial, L.Tipo AS TIPO, L.NUM_OFICIO, L.FechaDePublicacion, L.FhaAltaDoc, L.URL_doc, R.Origen AS ORIGEN
FROM LN69BDOF L
INNER JOIN (SELECT RFC, 'Proveedores' AS Origen FROM @TAB_SUPPLIER WHERE @ORIGEN IN (0, 1) AND @RFCS = ''
            UNION SELECT RFC, 'Clientes' AS Origen FROM @TAB_CLIENT WHERE @ORIGEN IN (0, 2) AND @RFCS = ''
            UNION SELECT RFC, 'Individual' AS Origen FROM LN69BDOF WHERE @RFCS <> '' AND CHARINDEX(',' + RFC + ',', ',' + @RFCS + ',') > 0) R ON R.RFC = L.RFC
WHERE L.NUM_DOC > 0
ORDER BY L.RFC
