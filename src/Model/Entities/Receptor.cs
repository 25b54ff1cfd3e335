/*
 * Data holder for the receiving party: name, identification, email and a free-text OtrasSenas
 * field.
 */
namespace Model.Entities
{
    public class Receptor
    {
        public string Nombre { get; set; }
        public Identificacion Identificacion { get; set; }
        public string CorreoElectronico { get; set; }
        public string OtrasSenas { get; set; }
    }
}
