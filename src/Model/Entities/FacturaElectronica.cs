/*
 * Mutable data object that gathers an invoice's key, consecutive number, emission date, parties,
 * credit term, payment method, detail lines, totals and memo. It has no logic, so every
 * consistency rule is left to whoever fills it.
 */
namespace Model.Entities
{
    public class FacturaElectronica
    {
        public string Clave { get; set; }
        public string NumeroConsecutivo { get; set; }
        public System.DateTime FechaEmision { get; set; }
        public Emisor Emisor { get; set; }
        public Receptor Receptor { get; set; }
        public string PlazoCredito { get; set; }
        public string MedioPago { get; set; }
        public LineaDetalle[] DetalleServicio { get; set; }
        public ResumenFactura ResumenFactura { get; set; }
        public Normativa Normativa { get; set; }
        public Otros Otros { get; set; }
        public string Memo { get; set; }
    }
}
