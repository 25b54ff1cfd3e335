/*
 * Wraps the identification number as a plain string, with no format checks.
 */
namespace Model.Entities
{
    public class Identificacion
    {
        public string Numero { get; set; }
    }
}
