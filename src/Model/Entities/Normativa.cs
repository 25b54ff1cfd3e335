/*
 * Holds a resolution number and its date, both kept as strings.
 */
namespace Model.Entities
{
    public class Normativa
    {
        public string NumeroResolucion { get; set; }
        public string FechaResolucion { get; set; }
    }
}
