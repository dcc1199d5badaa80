/*
 * Links a supplier invoice to another record through IdObjeto and a type string. It holds a date,
 * an optional due date, the amount, the linked record's amount and the amount paid, none of them
 * computed here.
 */
namespace DataTransfer.DTO
{
    public class IntegracaoDeNotaFiscalDeFornecedorDTO
    {
        public System.DateTime Data { get; set; }
        public System.DateTime? DataVencimento { get; set; }
        public int Id { get; set; }
        public int IdNotaFiscal { get; set; }
        public int IdObjeto { get; set; }
        public string TipoDeIntegracao { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorDoObjeto { get; set; }
        public decimal ValorPago { get; set; }
    }
}
