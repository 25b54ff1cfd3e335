/*
 * A credit-note issuer type that adds nothing to Emisor.
 */
namespace Model.Entities
{
    public class NotaCreditoElectronicaEmisor : Emisor
    {
    }
}
