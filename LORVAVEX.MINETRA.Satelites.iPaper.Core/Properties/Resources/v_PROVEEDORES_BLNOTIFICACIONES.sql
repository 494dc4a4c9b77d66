CREATE VIEW PROVEEDORES_BLACKLIST_NOTIFICACIONES
AS
-- RFC de la lista del notificaciones del artículo 69-B (#TABLE) con sus registros vigentes.
SELECT RFC, COUNT(*) AS Registros
FROM #TABLE
WHERE NUM_DOC > 0
GROUP BY RFC
