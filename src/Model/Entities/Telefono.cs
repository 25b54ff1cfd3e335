/*
 * Holds a phone number split into country code and number.
 */
namespace Model.Entities
{
    public class Telefono
    {
        public string CodigoPais { get; set; }
        public string NumTelefono { get; set; }
    }
}
