/*
 * Document totals as settable decimals plus a currency code. No property derives from another, so
 * TotalVenta, TotalVentaNeta, TotalImpuesto and TotalComprobante must be filled consistently by
 * whoever builds the object.
 */
namespace Model.Entities
{
    public class ResumenFactura
    {
        public string CodigoMoneda { get; set; }
        public decimal TipoCambio { get; set; }
        public decimal TotalServGravados { get; set; }
        public decimal TotalServExentos { get; set; }
        public decimal TotalMercanciasGravadas { get; set; }
        public decimal TotalMercanciasExentas { get; set; }
        public decimal TotalGravado { get; set; }
        public decimal TotalExento { get; set; }
        public decimal TotalVenta { get; set; }
        public decimal TotalDescuentos { get; set; }
        public decimal TotalVentaNeta { get; set; }
        public decimal TotalImpuesto { get; set; }
        public decimal TotalComprobante { get; set; }
    }
}
