/*
 * Holds two string constants for the credit and debit sides and no state.
 */
namespace DataTransfer.DTO
{
    public class NaturezaIRPF
    {
        public const string CREDITO = "CREDITO";
        public const string DEBITO = "DEBITO";
    }
}
