CREATE PROCEDURE usp_TruncateTable
    @TableName VARCHAR(128)
AS
BEGIN
    -- Vacía la tabla indicada.
    EXEC ('TRUNCATE TABLE [' + @TableName + ']')
END
