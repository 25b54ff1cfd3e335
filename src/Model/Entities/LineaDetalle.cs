/*
 * One detail line of a document; MontoTotalLinea is stored as given, not computed from Cantidad
 * times PrecioUnitario.
 */
namespace Model.Entities
{
    public class LineaDetalle
    {
        public int NumeroLinea { get; set; }
        public decimal Cantidad { get; set; }
        public string UnidadMedida { get; set; }
        public string Detalle { get; set; }
        public decimal PrecioUnitario { get; set; }
        public decimal MontoTotalLinea { get; set; }
    }
}
