/*
 * Holds receipts of receivable titles for a report. Itens has one row per receipt, with company,
 * client and checking account names copied onto it. Empresas, ContasCorrentes and Clientes are
 * separate lists of Ids and names for those same dimensions.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RecebimentosDeTitulosDTO
    {
        public List<Item> Itens { get; set; }
        public List<Empresa> Empresas { get; set; }
        public List<ContaCorrente> ContasCorrentes { get; set; }
        public List<Cliente> Clientes { get; set; }

        /// <summary>One receipt of a title (conta a receber).</summary>
        public class Item
        {
            public int Id { get; set; }
            public int IdContaAReceber { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            /// <summary>
            /// Both CPF and CNPJ fields are kept on each receipt, copied like the client name.
            /// </summary>
            public string CpfDoCliente { get; set; }
            public string CnpjDoCliente { get; set; }
            /// <summary>
            /// Nullable, so a receipt can have no checking account Id, and then NomeDaContaCorrente
            /// has no account behind it.
            /// </summary>
            public int? IdContaCorrente { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public System.DateTime DataRecebimento { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDaMulta { get; set; }
            public decimal ValorDeOutrosAcrescimos { get; set; }
            public decimal ValorDaVariacaoCambial { get; set; }
            public decimal ValorDosDescontos { get; set; }
            /// <summary>
            /// A stored field of its own. Nothing here adds principal, interest, fine, other
            /// additions, exchange variation and discounts to produce it.
            /// </summary>
            public decimal ValorRecebido { get; set; }
        }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// The same CPF and CNPJ pair that each receipt row carries.
            /// </summary>
            public string Cpf { get; set; }
            public string Cnpj { get; set; }
        }

        public class ContaCorrente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
