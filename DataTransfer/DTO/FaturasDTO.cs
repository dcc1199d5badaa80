/*
 * Builds an invoice report. Invoices arrive each carrying its own client and company objects, and
 * Normaliza pulls these into shared dictionaries keyed by id, sorts the invoices and totals them.
 * Clientes, Empresas and Faturas are not created here, so all three must be set before Normaliza
 * runs or it throws. Each invoice also lists its products, due dates and billing forms.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class FaturasDTO
    {
        public Dictionary<int, Cliente> Clientes { get; set; }
        public Dictionary<int, Empresa> Empresas { get; set; }
        public List<Fatura> Faturas { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorTotalLiquido { get; set; }

        /// <summary>Moves the client and the company each invoice came with into the report's dictionaries (each one once,
        /// the invoice keeping their ids), puts the invoices in order of issue and sums up their values.</summary>
        public void Normaliza()
        {
            foreach (var fatura in Faturas)
            {
                if (fatura.Cliente != null)
                {
                    // The first object seen for an id is kept; a later invoice with the same
                    // client id but a different name or document is not added again, and its copy
                    // is dropped.
                    if (!Clientes.ContainsKey(fatura.Cliente.Id)) Clientes.Add(fatura.Cliente.Id, fatura.Cliente);
                    fatura.IdCliente = fatura.Cliente.Id;
                    // With Cliente cleared, a second call to Normaliza skips this invoice's
                    // client.
                    fatura.Cliente = null;
                }
                if (fatura.Empresa != null)
                {
                    if (!Empresas.ContainsKey(fatura.Empresa.Id)) Empresas.Add(fatura.Empresa.Id, fatura.Empresa);
                    fatura.IdEmpresa = fatura.Empresa.Id;
                    fatura.Empresa = null;
                }
            }
            // Invoices issued on the same date with ids 12 and 5 come out as 5 then 12.
            Faturas = Faturas.OrderBy(f => f.DataDeEmissao).ThenBy(f => f.Id).ToList();
            // Totals are taken over the whole list, and an empty list gives zero.
            ValorTotalBruto = Faturas.Sum(f => f.ValorTotalBruto);
            ValorTotalLiquido = Faturas.Sum(f => f.ValorTotalLiquido);
        }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string CnpjCpf { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Fatura
        {
            public int Id { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public int IdCliente { get; set; }
            public int IdEmpresa { get; set; }
            public string TipoDeFatura { get; set; }
            public string Observacoes { get; set; }
            public decimal ValorTotalBruto { get; set; }
            public decimal ValorTotalLiquido { get; set; }
            /// <summary>The client and the company as read; Normaliza moves them into the report's dictionaries.</summary>
            public Cliente Cliente { get; set; }
            public Empresa Empresa { get; set; }
            public List<Produto> Produtos { get; set; }
            public List<System.DateTime> Vencimentos { get; set; }
            public List<string> FormasDeCobranca { get; set; }
        }

        public class Produto
        {
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public string NomeDoProduto { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
