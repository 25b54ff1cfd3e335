/*
 * Location holder exposing only the free-text OtrasSenas field.
 */
namespace Model.Entities
{
    public class Ubicacion
    {
        public string OtrasSenas { get; set; }
    }
}
