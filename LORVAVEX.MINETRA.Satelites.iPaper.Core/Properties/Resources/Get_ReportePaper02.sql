CREATE PROCEDURE SP_Aud_PaperComparativo02
    @FHAINI VARCHAR(20),
    @FHAFIN VARCHAR(20),
    @RFCBusqueda VARCHAR(20),
    @NumProveedor VARCHAR(20)
AS
BEGIN
    -- Comparativo de los pagos de SAP contra los complementos de pago del SAT, un renglón por pago y factura.
    -- Fechas de pago 'yyyy-mm-dd'; un filtro vacío no filtra.
    -- Se quitan los pagos excluidos (ExcluirComplementosPaper), los proveedores excluidos por completo
    -- (TipoExclusion 'Proveedor') y las facturas PUE, que no llevan complemento.
    -- Errores (catálogo de errores, "Descripcion(Motivo)" separados por ';'):
    --   001 sin complemento, 002 cancelado, 003 RFC emisor, 004 RFC receptor, 005 monto: pago rechazado (StatusP 'R');
    --   006 fecha de pago, 013 extemporáneo: pago válido con error (StatusP 'V').
    -- Los proveedores excluidos de la validación de errores no llevan errores.
    -- Notificar: rechazado, o con errores distintos de 013. Plantilla1..6 según los correos ya enviados del pago.
    SET NOCOUNT ON
    SET @FHAINI = ISNULL(@FHAINI, '')
    SET @FHAFIN = ISNULL(@FHAFIN, '')
    SET @RFCBusqueda = ISNULL(@RFCBusqueda, '')
    SET @NumProveedor = ISNULL(@NumProveedor, '')

    DECLARE @Dias INT
    SELECT @Dias = MAX(DiasLimiteComplemento) FROM ConfigP WHERE NUM_DOC > 0
    IF @Dias IS NULL OR @Dias <= 0 SET @Dias = 10

    DECLARE @E001 VARCHAR(1600), @E002 VARCHAR(1600), @E003 VARCHAR(1600), @E004 VARCHAR(1600), @E005 VARCHAR(1600), @E006 VARCHAR(1600), @E013 VARCHAR(1600)
    SELECT @E001 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '001'
    SELECT @E002 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '002'
    SELECT @E003 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '003'
    SELECT @E004 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '004'
    SELECT @E005 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '005'
    SELECT @E006 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '006'
    SELECT @E013 = Descripcion + '(' + Motivo + ')' FROM Errores_P WHERE NUM_DOC > 0 AND Codigo = '013'
    SET @E001 = ISNULL(@E001, '001')
    SET @E002 = ISNULL(@E002, '002')
    SET @E003 = ISNULL(@E003, '003')
    SET @E004 = ISNULL(@E004, '004')
    SET @E005 = ISNULL(@E005, '005')
    SET @E006 = ISNULL(@E006, '006')
    SET @E013 = ISNULL(@E013, '013')

    SELECT S.NUM_DOC AS IdSAP, S.PaymentNumRegistroSAP AS DoctodePago39, S.CFDINumRegistroSAP, S.NumProveedor AS NumeroProveedor,
        S.NombreProveedor AS Nombre, S.RFCProveedor AS RFC, S.CompanyCode, S.PC, S.FechaPago,
        CAST(YEAR(S.FechaPago) AS VARCHAR(4)) + '-' + RIGHT('0' + CAST(MONTH(S.FechaPago) AS VARCHAR(2)), 2) AS Mes,
        S.MontoPago, S.MontoMN, S.CfdiUUID,
        (SELECT MAX(D.UUID) FROM DocRel D WHERE D.NUM_DOC > 0 AND D.IdDocumento = S.CfdiUUID) AS UUIDComplemento,
        CAST('' AS VARCHAR(4000)) AS Errores, CAST(0 AS INT) AS Rechazado, CAST(0 AS INT) AS CantidadeMail
    INTO #Pagos
    FROM MaestraSAP S
    WHERE S.NUM_DOC > 0 AND ISNULL(S.ExcluirInterfase, 0) = 0
      AND (@FHAINI = '' OR S.FechaPago >= CONVERT(DATETIME, @FHAINI))
      AND (@FHAFIN = '' OR S.FechaPago < DATEADD(DAY, 1, CONVERT(DATETIME, @FHAFIN)))
      AND (@RFCBusqueda = '' OR S.RFCProveedor = @RFCBusqueda)
      AND (@NumProveedor = '' OR S.NumProveedor = @NumProveedor)

    DELETE FROM #Pagos WHERE EXISTS (SELECT 1 FROM BookExcluir X WHERE X.NUM_DOC > 0 AND X.PaymentNumRegistroSAP = #Pagos.DoctodePago39)
    DELETE FROM #Pagos WHERE EXISTS (SELECT 1 FROM ExcProvError X WHERE X.NUM_DOC > 0 AND X.TipoExclusion = 'Proveedor' AND X.RFCProveedor = #Pagos.RFC AND X.NumProveedor = #Pagos.NumeroProveedor)
    DELETE FROM #Pagos WHERE EXISTS (SELECT 1 FROM CompSAT C WHERE C.NUM_DOC > 0 AND C.UUID = #Pagos.CfdiUUID AND C.MetodoPago = 'PUE')

    UPDATE #Pagos SET Errores = @E001, Rechazado = 1 WHERE UUIDComplemento IS NULL
    UPDATE #Pagos SET Errores = Errores + CASE WHEN Errores = '' THEN '' ELSE ';' END + @E002, Rechazado = 1
        WHERE EXISTS (SELECT 1 FROM gMaestraSAT G WHERE G.NUM_DOC > 0 AND G.UUID = #Pagos.UUIDComplemento AND G.Estatus = 'Cancelado')
    UPDATE #Pagos SET Errores = Errores + CASE WHEN Errores = '' THEN '' ELSE ';' END + @E003, Rechazado = 1
        WHERE EXISTS (SELECT 1 FROM gMaestraSAT G WHERE G.NUM_DOC > 0 AND G.UUID = #Pagos.UUIDComplemento AND G.RFCEmisor <> #Pagos.RFC)
    UPDATE #Pagos SET Errores = Errores + CASE WHEN Errores = '' THEN '' ELSE ';' END + @E004, Rechazado = 1
        WHERE EXISTS (SELECT 1 FROM gMaestraSAT G WHERE G.NUM_DOC > 0 AND G.UUID = #Pagos.UUIDComplemento AND G.RFCReceptor <> 'Comp_RFC')
    UPDATE #Pagos SET Errores = Errores + CASE WHEN Errores = '' THEN '' ELSE ';' END + @E005, Rechazado = 1
        WHERE ABS((SELECT SUM(D.ImpPagado) FROM DocRel D WHERE D.NUM_DOC > 0 AND D.UUID = #Pagos.UUIDComplemento AND D.IdDocumento = #Pagos.CfdiUUID) - #Pagos.MontoPago) > 1
    UPDATE #Pagos SET Errores = Errores + CASE WHEN Errores = '' THEN '' ELSE ';' END + @E006
        WHERE EXISTS (SELECT 1 FROM DocRel D INNER JOIN PagosPP P ON P.NUM_DOC = D.IdPagoSAT
                      WHERE D.NUM_DOC > 0 AND D.UUID = #Pagos.UUIDComplemento AND D.IdDocumento = #Pagos.CfdiUUID AND DATEDIFF(DAY, P.FechaPago, #Pagos.FechaPago) <> 0)
    UPDATE #Pagos SET Errores = Errores + CASE WHEN Errores = '' THEN '' ELSE ';' END + @E013
        WHERE EXISTS (SELECT 1 FROM gMaestraSAT G WHERE G.NUM_DOC > 0 AND G.UUID = #Pagos.UUIDComplemento
                      AND (DATEDIFF(MONTH, #Pagos.FechaPago, G.FechaEmision) > 1 OR (DATEDIFF(MONTH, #Pagos.FechaPago, G.FechaEmision) = 1 AND DAY(G.FechaEmision) > @Dias)))

    UPDATE #Pagos SET Errores = '', Rechazado = 0
        WHERE EXISTS (SELECT 1 FROM ExcProvError X WHERE X.NUM_DOC > 0 AND X.TipoExclusion = '@ValorExclusion' AND X.RFCProveedor = #Pagos.RFC AND X.NumProveedor = #Pagos.NumeroProveedor)

    UPDATE #Pagos SET CantidadeMail = (SELECT COUNT(*) FROM EmailPaper O WHERE O.NUM_DOC > 0 AND O.DoctodePago39 = #Pagos.DoctodePago39)

    SELECT
        CASE WHEN P.UUIDComplemento IS NULL THEN 'Pagos Sin Complemento'
             WHEN P.Errores <> '' AND P.Errores <> @E013 THEN 'Complementos De Pagos Erroneos'
             ELSE 'Complementos De Pagos Correctos' END AS Definicion,
        P.DoctodePago39, P.CFDINumRegistroSAP, P.NumeroProveedor, P.Nombre, P.RFC, P.CompanyCode, P.PC, P.FechaPago, P.Mes,
        P.MontoPago, P.MontoMN, P.CfdiUUID, P.UUIDComplemento,
        CASE WHEN P.Rechazado = 1 THEN 'R' ELSE 'V' END AS StatusP,
        CAST(CASE WHEN P.Rechazado = 1 OR (P.Errores <> '' AND P.Errores <> @E013) THEN 1 ELSE 0 END AS BIT) AS Notificar,
        P.Errores, P.CantidadeMail,
        CASE WHEN P.CantidadeMail >= 5 THEN 5 ELSE P.CantidadeMail + 1 END AS NivelEscalacion,
        (SELECT MAX(V.Email) FROM CatProv V WHERE V.NUM_DOC > 0 AND V.Vendor = P.NumeroProveedor) AS Correo,
        CAST(CASE WHEN P.CantidadeMail = 0 THEN 1 ELSE 0 END AS BIT) AS Plantilla1,
        CAST(CASE WHEN P.CantidadeMail = 1 THEN 1 ELSE 0 END AS BIT) AS Plantilla2,
        CAST(CASE WHEN P.CantidadeMail = 2 THEN 1 ELSE 0 END AS BIT) AS Plantilla3,
        CAST(CASE WHEN P.CantidadeMail = 3 THEN 1 ELSE 0 END AS BIT) AS Plantilla4,
        CAST(CASE WHEN P.CantidadeMail = 4 THEN 1 ELSE 0 END AS BIT) AS Plantilla5,
        CAST(CASE WHEN P.CantidadeMail >= 5 THEN 1 ELSE 0 END AS BIT) AS Plantilla6
    FROM #Pagos P
    ORDER BY Definicion, P.NumeroProveedor, P.DoctodePago39

    DROP TABLE #Pagos
END
