/*
 * Holds the fleet integration settings. These are the stock items for parts and services, the
 * email account and recipients for notices, on/off switches and intervals for reading and for
 * returns to suppliers and clients, and one Origem per source system. It is data only, and nothing
 * here checks that an active switch has the Ids or intervals it needs.
 */
namespace DataTransfer.DTO
{
    public class ParametrosDeIntegracaoFrotasDTO
    {
        /// <summary>
        /// The three names travel beside the nullable Ids below. Nothing here keeps a name and its
        /// Id in agreement.
        /// </summary>
        public string NomeDoItemDeEstoquePecas { get; set; }
        public string NomeDoItemDeEstoqueServicos { get; set; }
        public string NomeDaContaDeEmail { get; set; }

        /// <summary>
        /// A single string. How addresses are separated is left to the code that reads it.
        /// </summary>
        public string EmailsANotificar { get; set; }
        public int? IdContaDeEmail { get; set; }
        public int? IdItemDeEstoquePecas { get; set; }
        public int? IdItemDeEstoqueServicos { get; set; }
        public int IntervaloEntreRetornosFornecedores { get; set; }
        public int IntervaloEntreRetornosClientes { get; set; }
        public int IntervaloEntreLeituras { get; set; }
        public bool LeituraAtiva { get; set; }
        public bool NotificacaoAtiva { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ParametrosDeIntegracaoFrotasDTO.Origem> Origens { get; set; }
        public bool RetornoClientesAtivo { get; set; }
        public bool RetornoFornecedoresAtivo { get; set; }

        /// <summary>
        /// One source system. It holds connection data (server, port, database, user, password),
        /// contractual discounts for parts and services, the invoice due-date rule and days,
        /// accounts and cost centres for postings, and counters of orders, budgets and admin fees.
        /// </summary>
        public class Origem
        {
            public decimal DescontoContratualPecas { get; set; }
            public decimal DescontoContratualServicos { get; set; }
            public int DiasVencimentoFaturas { get; set; }
            public int Id { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdCentroDeCustoValorNaoReembolsavel { get; set; }
            public int IdCliente { get; set; }
            public int? IdContaCreditoFornecedores { get; set; }
            public int? IdContaCreditoRebates { get; set; }
            public int? IdContaDebito { get; set; }
            public int? IdContaDebitoValorNaoReembolsavel { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public bool IsNomearXmlComChaveDeAcesso { get; set; }
            public bool IsNotificarFornecedores { get; set; }
            public string MetodoDeCalculoVencimentoFaturas { get; set; }
            public string NomeDoBancoDeDados { get; set; }
            public string NomeDoServidor { get; set; }
            public string NomeDoUsuario { get; set; }
            public int NumeroDeOrcamentos { get; set; }
            public int NumeroDeOrdensDeServico { get; set; }
            public int NumeroDeTaxasAdm { get; set; }
            public int Porta { get; set; }
            public string Senha { get; set; }
        }
    }
}
