CREATE FUNCTION fn_DiferenciaFechaDOF (@Fecha datetime)
RETURNS int
AS
BEGIN
    -- Días transcurridos desde una fecha de publicación del DOF.
    RETURN DATEDIFF(day, @Fecha, GETDATE())
END
