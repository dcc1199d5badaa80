/*
 * Lists purchase-invoice lines. Each line names the invoice, entry date, company and supplier,
 * with an optional stock item, a quantity, a unit value and a net value.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class HistoricoDeComprasDTO
    {
        public class Item
        {
            public int IdNota { get; set; }
            public DateTime DataDeEntrada { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public int? IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            /// <summary>
            /// IdEmpresa and IdItemDeEstoque are nullable, while IdFornecedor always holds a
            /// number.
            /// </summary>
            public int? IdItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
            public decimal ValorUnitario { get; set; }
            /// <summary>
            /// Stored as given, not computed here from Quantidade times ValorUnitario.
            /// </summary>
            public decimal ValorLiquido { get; set; }
        }

        public List<Item> Itens { get; set; }
    }
}
