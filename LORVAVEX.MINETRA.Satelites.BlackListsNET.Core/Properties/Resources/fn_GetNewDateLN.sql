CREATE FUNCTION fn_GetNewDateLN (@Fecha nvarchar(500))
RETURNS datetime
AS
BEGIN
    -- Fecha de un texto de la lista (FHA_CAMBIO_SAT / FHA_CAMBIO_DOC); NULL si no es fecha.
    RETURN CASE WHEN ISDATE(@Fecha) = 1 THEN CONVERT(datetime, @Fecha) ELSE NULL END
END
