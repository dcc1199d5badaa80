/*
 * Bundles what a batch e-mail of service invoices needs: the sending account, the message
 * template, the issuing company, and each client's recipients and invoices. Each invoice carries
 * its number, issue date, optional due date, net total, access key, verification code, company
 * CNPJ and link.
 */
namespace DataTransfer.DTO
{
    public class EnvioDeNotasFiscaisDeServicosPorEmailDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.EnvioDeNotasFiscaisDeServicosPorEmailDTO.Cliente> Clientes { get; set; }
        public DataTransfer.DTO.ContaDeEmailDTO ContaDeEmail { get; set; }
        public DataTransfer.DTO.ModeloDeEmailDTO ModeloDeEmail { get; set; }

        public class Cliente
        {
            /// <summary>
            /// Destinatarios is a single string holding all of a client's recipients, not a list.
            /// </summary>
            public string Destinatarios { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.EnvioDeNotasFiscaisDeServicosPorEmailDTO.Nota> Notas { get; set; }
        }

        public class Nota
        {
            public string ChaveDeAcesso { get; set; }
            public string CnpjDaEmpresa { get; set; }
            public string CodigoDeVerificacao { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime? DataDeVencimento { get; set; }
            public int IdNota { get; set; }
            public string LinkNFSe { get; set; }
            public int NumeroDaNota { get; set; }
            public decimal ValorTotalLiquido { get; set; }
        }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
    }
}
