/*
 * Holds one item's stock movement at one location in one balance year: exits, entries and balance,
 * each stored as given.
 */
namespace DataTransfer.DTO
{
    public class SaldoEmEstoquePorAnoDeBalancoDTO
    {
        public int IdLocal { get; set; }
        public string NomeDoLocal { get; set; }
        public int IdItem { get; set; }
        public string NomeDoItem { get; set; }
        public int AnoDeBalanco { get; set; }
        public decimal Saidas { get; set; }

        public decimal Entradas { get; set; }
        public decimal Saldo { get; set; }
    }
}
