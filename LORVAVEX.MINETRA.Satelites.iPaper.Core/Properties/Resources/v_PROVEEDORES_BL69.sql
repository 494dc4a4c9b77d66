CREATE VIEW PROVEEDORES_BLACKLIST_69
AS
-- RFC de la lista del artículo 69 (#TABLE) con sus registros vigentes.
SELECT RFC, COUNT(*) AS Registros
FROM #TABLE
WHERE NUM_DOC > 0
GROUP BY RFC
