CREATE FUNCTION ufn_GET_BL_PROV (@RFC VARCHAR(20))
RETURNS @Resultado TABLE (RFC VARCHAR(20), Registros INT)
AS
BEGIN
    -- RFC del resumen de listas negras (#TABLE) con sus registros vigentes; @RFC vacío = todos.
    INSERT INTO @Resultado (RFC, Registros)
    SELECT RFC, COUNT(*)
    FROM #TABLE
    WHERE NUM_DOC > 0 AND (ISNULL(@RFC, '') = '' OR RFC = @RFC)
    GROUP BY RFC
    RETURN
END
