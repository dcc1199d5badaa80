/*
 * Holds one service still to be billed: the company, client, document number, dates and amount,
 * and the source record named by the Origem and IdOrigem pair.
 */
namespace DataTransfer.DTO
{
    public class ServicoAFaturarDTO
    {
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeVencimento { get; set; }
        public int IdCliente { get; set; }
        public int IdEmpresa { get; set; }
        public int IdOrigem { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDoCliente { get; set; }
        public int NumeroDoDocumento { get; set; }
        public string Origem { get; set; }
        public decimal ValorAFaturar { get; set; }
    }
}
