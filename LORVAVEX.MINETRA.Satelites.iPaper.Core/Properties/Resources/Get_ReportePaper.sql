CREATE PROCEDURE SP_Audi_ReportesPaper
    @FHAINI VARCHAR(20),
    @FHAFIN VARCHAR(20),
    @CampoFecha VARCHAR(50),
    @RFCBusqueda VARCHAR(20),
    @UUIDBusqueda VARCHAR(50),
    @NumRegistroBusqueda VARCHAR(50),
    @Tipo VARCHAR(10),
    @Usuario VARCHAR(50),
    @TIPOUUID VARCHAR(20),
    @TIPOREGBUS VARCHAR(20)
AS
BEGIN
    -- Reporte del buzón tributario: pagos de SAP (MaestraSAP) y facturas del portal B2B (MaestraB2B) con el
    -- complemento de pago del SAT que relaciona la factura (DoctoRelacionado, Pago y maestra del SAT).
    -- Un filtro vacío no filtra. @Tipo: SAP, B2B o vacío (ambos). @CampoFecha: FechaPago (vacío),
    -- FechaComplemento o FechaImportacion. @TIPOUUID y @TIPOREGBUS: PAGO busca el UUID del complemento /
    -- el documento de pago de SAP; cualquier otro valor, el UUID / el documento de la factura.
    SET NOCOUNT ON
    SET @FHAINI = ISNULL(@FHAINI, '')
    SET @FHAFIN = ISNULL(@FHAFIN, '')
    SET @CampoFecha = ISNULL(@CampoFecha, '')
    SET @RFCBusqueda = ISNULL(@RFCBusqueda, '')
    SET @UUIDBusqueda = ISNULL(@UUIDBusqueda, '')
    SET @NumRegistroBusqueda = ISNULL(@NumRegistroBusqueda, '')
    SET @Tipo = ISNULL(@Tipo, '')
    SET @Usuario = ISNULL(@Usuario, '')
    SET @TIPOUUID = ISNULL(@TIPOUUID, '')
    SET @TIPOREGBUS = ISNULL(@TIPOREGBUS, '')

    SELECT 'SAP' AS Origen, S.NumProveedor, S.RFCProveedor, S.NombreProveedor, S.PaymentNumRegistroSAP, S.CFDINumRegistroSAP,
        S.TipoDocumento, S.FechaPago AS Fecha, S.MontoPago AS Monto, S.Moneda, S.MontoMN, S.CfdiUUID,
        D.UUID AS UUIDComplemento, G.FechaEmision AS FechaComplemento, P.FechaPago AS FechaPagoComplemento,
        D.ImpPagado AS MontoComplemento, G.Estatus AS EstatusSAT, S.UsuarioPaper, S.FechaImportacion, S.FileName
    INTO #Reporte
    FROM TEMP_MaestraPaper S
    LEFT JOIN DocRel D ON D.IdDocumento = S.CfdiUUID AND D.NUM_DOC > 0
    LEFT JOIN PagosPago P ON P.NUM_DOC = D.IdPagoSAT
    LEFT JOIN gMaestraSAT G ON G.UUID = D.UUID AND G.NUM_DOC > 0
    WHERE S.NUM_DOC > 0 AND @Tipo IN ('', 'SAP')

    INSERT INTO #Reporte
    SELECT 'B2B', B.NumProveedor, B.RFCProveedor, B.NombreProveedor, NULL, NULL,
        B.TipoComprobante, B.FechaEmision, B.Total, B.Moneda, B.Total, B.CfdiUUID,
        D.UUID, G.FechaEmision, P.FechaPago,
        D.ImpPagado, G.Estatus, B.UsuarioPaper, B.FechaImportacion, B.FileName
    FROM TEMP_B2BPaper B
    LEFT JOIN DocRel D ON D.IdDocumento = B.CfdiUUID AND D.NUM_DOC > 0
    LEFT JOIN PagosPago P ON P.NUM_DOC = D.IdPagoSAT
    LEFT JOIN gMaestraSAT G ON G.UUID = D.UUID AND G.NUM_DOC > 0
    WHERE B.NUM_DOC > 0 AND @Tipo IN ('', 'B2B')

    SELECT * FROM #Reporte R
    WHERE (@RFCBusqueda = '' OR R.RFCProveedor = @RFCBusqueda)
      AND (@Usuario = '' OR R.UsuarioPaper = @Usuario)
      AND (@UUIDBusqueda = '' OR (@TIPOUUID = 'PAGO' AND R.UUIDComplemento = @UUIDBusqueda) OR (@TIPOUUID <> 'PAGO' AND R.CfdiUUID = @UUIDBusqueda))
      AND (@NumRegistroBusqueda = '' OR (@TIPOREGBUS = 'PAGO' AND R.PaymentNumRegistroSAP = @NumRegistroBusqueda) OR (@TIPOREGBUS <> 'PAGO' AND R.CFDINumRegistroSAP = @NumRegistroBusqueda))
      AND (@FHAINI = '' OR (CASE @CampoFecha WHEN 'FechaComplemento' THEN R.FechaComplemento WHEN 'FechaImportacion' THEN R.FechaImportacion ELSE R.Fecha END) >= CONVERT(DATETIME, @FHAINI))
      AND (@FHAFIN = '' OR (CASE @CampoFecha WHEN 'FechaComplemento' THEN R.FechaComplemento WHEN 'FechaImportacion' THEN R.FechaImportacion ELSE R.Fecha END) < DATEADD(DAY, 1, CONVERT(DATETIME, @FHAFIN)))
    ORDER BY R.Origen, R.Fecha

    DROP TABLE #Reporte
END
