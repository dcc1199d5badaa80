/*
 * Carries a list of title payments together with lookup lists of companies, current accounts and
 * suppliers. Each Item repeats the names of its company, account and supplier next to their Ids,
 * so a row can be shown without the lookup lists. There is no behaviour, and all four lists stay
 * null until set.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PagamentosDeTitulosDTO
    {
        public List<Item> Itens { get; set; }
        public List<Empresa> Empresas { get; set; }
        public List<ContaCorrente> ContasCorrentes { get; set; }
        public List<Fornecedor> Fornecedores { get; set; }

        /// <summary>One payment of a title (conta a pagar).</summary>
        public class Item
        {
            public int Id { get; set; }
            public int IdContaAPagar { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            /// <summary>
            /// The item carries both a CPF and a CNPJ field. Nothing here decides which one
            /// applies.
            /// </summary>
            public string CpfDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            /// <summary>
            /// Nullable, so a payment with no current account carries null here.
            /// </summary>
            public int? IdContaCorrente { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
            public string FormaPagamento { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public System.DateTime DataPagamento { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDaMulta { get; set; }
            public decimal ValorDeOutrosAcrescimos { get; set; }
            public decimal ValorDaVariacaoCambial { get; set; }
            public decimal ValorDosDescontos { get; set; }
            /// <summary>
            /// Stored as given. It is not computed from the parts above.
            /// </summary>
            public decimal ValorPago { get; set; }
        }

        /// <summary>
        /// ContaCorrente and Empresa are bare Id and name pairs for the lookup lists. Fornecedor
        /// adds the two document numbers.
        /// </summary>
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

        public class Fornecedor
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string Cpf { get; set; }
            public string Cnpj { get; set; }
        }
    }
}
