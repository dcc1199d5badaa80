using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>The open payable titles with the supplier's advances, categories and bank, and whether a payroll title's sheets were checked.</summary>
    public class ContasAPagarDTO
    {
        public List<Item> Itens { get; set; }
        public decimal ValorTotal { get; set; }

        /// <summary>Titles by due date and supplier; the notes shown only when the user sees them; the total of the open balances.</summary>
        public void Normaliza(bool observacoesVisiveis)
        {
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataVencimento).ThenBy(i => i.NomeDoFornecedor).ThenBy(i => i.Id).ToList();
            foreach (var i in Itens)
            {
                i.SaldoAPagar = i.ValorPrincipal - i.ValorPrincipalPago;
                if (!observacoesVisiveis) i.Observacoes = null;
            }
            ValorTotal = Itens.Sum(i => i.SaldoAPagar);
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            public string Tipo { get; set; }
            public string Origem { get; set; }
            public int? IdOrigem { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
            public string NumeroDoPedido { get; set; }
            public System.DateTime? DataEmissao { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string FormaDeCobranca { get; set; }
            public string Observacoes { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorPrincipalPago { get; set; }
            public decimal SaldoAPagar { get; set; }
            public decimal SaldoDeAdiantamentos { get; set; }
            public string IdsCategorias { get; set; }
            public int? IdBanco { get; set; }
            public string CodigoDoBanco { get; set; }
            public string NomeDoBanco { get; set; }
            public bool IsOrigemConferida { get; set; } = true;

            /// <summary>The first 8 digits of the supplier's CNPJ (its company root), none for a CPF or a blank CNPJ.</summary>
            public string RaizDoCnpjDoFornecedor
            {
                get
                {
                    var digitos = new string((CnpjDoFornecedor ?? "").Where(char.IsDigit).ToArray());
                    return digitos.Length != 14 || digitos.StartsWith("00000000") ? null : digitos.Substring(0, 8);
                }
            }
        }
    }
}
