/*
 * A financing contract as listed: number, contracting date, currency, a CNPJ/CPF, and the company
 * and supplier by id and name.
 */
namespace DataTransfer.Proxy
{
    public class ContratoDeFinanciamentoProxy
    {
        public string CnpjCpf { get; set; }
        public System.DateTime DataDaContratacao { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public int IdMoeda { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDoFornecedor { get; set; }
        public string NumeroDoContrato { get; set; }
    }
}
