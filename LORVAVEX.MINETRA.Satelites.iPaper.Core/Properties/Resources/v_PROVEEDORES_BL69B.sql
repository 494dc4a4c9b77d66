CREATE VIEW PROVEEDORES_BLACKLIST_69B
AS
-- RFC de la lista del artículo 69-B (#TABLE) con sus registros vigentes.
SELECT RFC, COUNT(*) AS Registros
FROM #TABLE
WHERE NUM_DOC > 0
GROUP BY RFC
