-- Resultados de la verificación general DOF A69B. @VERIFICAR 0 la última verificación, 1 todo;
-- @ORIGEN 0 todos, 1 proveedores, 2 clientes. Documentos: los digitalizados del RFC.
SELECT D.RFC, D.RazonSocial, D.Tipo, D.NUM_OFICIO, D.FechaDePublicacion, D.FhaAltaDoc, D.URL_doc, D.Origen, D.FechaValidacionRFC,
       D.EstatusInvestigacion, D.EstatusInvestigacionGeneral, (SELECT COUNT(*) FROM @DIGARTICULO69 G WHERE G.RFC = D.RFC AND G.NUM_DOC > 0) AS Documentos
FROM @RFCDOF69B D
WHERE D.NUM_DOC > 0
  AND (@ORIGEN = 0 OR (@ORIGEN = 1 AND D.RFC IN (SELECT RFC FROM @PROVEEDOR)) OR (@ORIGEN = 2 AND D.RFC IN (SELECT RFC FROM @ECLIENT)))
  AND (@VERIFICAR = 1 OR D.FechaValidacionRFC = (SELECT MAX(FechaValidacionRFC) FROM @RFCDOF69B))
ORDER BY D.RFC
