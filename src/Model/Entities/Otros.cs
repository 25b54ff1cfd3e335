/*
 * Holds purchase-order, receipt, shipping and terms values as plain settable properties without
 * logic.
 */
namespace Model.Entities
{
    public class Otros
    {
        public string OrdenCompra { get; set; }
        public System.DateTime FechaOrdenCompra { get; set; }
        public string NoRecibo { get; set; }
        public string ShipMethod { get; set; }
        public string Terminos { get; set; }
    }
}
