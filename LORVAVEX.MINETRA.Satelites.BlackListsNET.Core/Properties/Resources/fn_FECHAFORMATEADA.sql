CREATE FUNCTION fn_FECHAFORMATEADA (@Fecha datetime)
RETURNS nvarchar(10)
AS
BEGIN
    -- Fecha como aaaa/mm/dd, el formato de las pantallas.
    RETURN CONVERT(nvarchar(10), @Fecha, 111)
END
