--Version:!v1.0.0
-- RFCs en listas negras con su estatus de incidencia. @ORIGEN 'PROVEEDORES' o 'CLIENTES';
-- @TIPOSAT y @TIPOART ('69', '69B') vacíos = todos.
SELECT RFC, Nombre, Origen, Articulo, Tipo, ISNULL(EstatusInvestigacion, '') AS EstatusInvestigacion, FechaVerificacion
FROM ResumenGenLN
WHERE NUM_DOC > 0 AND UPPER(Origen) = UPPER(@ORIGEN)
  AND (@TIPOSAT = '' OR Tipo = @TIPOSAT) AND (@TIPOART = '' OR Articulo = @TIPOART)
ORDER BY RFC
