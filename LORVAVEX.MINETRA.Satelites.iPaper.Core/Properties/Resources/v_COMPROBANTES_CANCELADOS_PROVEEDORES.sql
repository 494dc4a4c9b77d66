CREATE VIEW vw_FACTURAS_CANCELADAS_PROVEEDORES
AS
-- Facturas de proveedores pagadas en SAP (#TBL) que están canceladas en la maestra del SAT (#TABLE).
SELECT S.NumProveedor, S.RFCProveedor, S.NombreProveedor, S.PaymentNumRegistroSAP, S.CFDINumRegistroSAP, S.CfdiUUID,
    S.FechaPago, S.MontoMN, G.FechaCancelacion
FROM #TBL S
INNER JOIN #TABLE G ON G.UUID = S.CfdiUUID
WHERE S.NUM_DOC > 0 AND G.NUM_DOC > 0 AND G.Estatus = 'Cancelado'
