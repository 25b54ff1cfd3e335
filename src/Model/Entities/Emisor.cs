/*
 * Plain data holder for an issuer's name, identification, phone, email and location;
 * FacturaElectronica references it.
 */
namespace Model.Entities
{
    public class Emisor
    {
        public string Nombre { get; set; }
        public Identificacion Identificacion { get; set; }
        public Telefono Telefono { get; set; }
        public string CorreoElectronico { get; set; }
        public Ubicacion Ubicacion { get; set; }
    }
}
