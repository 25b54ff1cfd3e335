/*
 * Data object for a credit note, shaped like FacturaElectronica but with a
 * NotaCreditoElectronicaEmisor issuer and without credit term, payment method or Otros fields.
 */
namespace Model.Entities
{
    public class NotaCreditoElectronica
    {
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public System.DateTime FechaEmision { get; set; }
        public NotaCreditoElectronicaEmisor Emisor { get; set; }
        public Receptor Receptor { get; set; }
        public LineaDetalle[] DetalleServicio { get; set; }
        public ResumenFactura ResumenFactura { get; set; }
        public Normativa Normativa { get; set; }
        public string Memo { get; set; }
    }
}
