/*
 * Holds a purchase order with its currency, company, supplier, optional approval, items and
 * installments. The order total is the sum of the item totals, and each item total is its quantity
 * times its unit price, both computed on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class OrdemDeCompraDTO
    {
        public DataTransfer.DTO.DocumentoEmMoedaEstrangeiraDTO DocumentoEmMoedaEstrangeira { get; set; }
        public int IdMoeda { get; set; }
        public int IdOrdem { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public DateTime? DataDeElaboracao { get; set; }
        public AprovacaoDTO Aprovacao { get; set; }
        public List<Item> Itens { get; set; }
        public List<Parcela> Parcelas { get; set; }
        /// <summary>
        /// A null Itens gives 0 instead of throwing. For example, items of 2 × 10.50 and 3 × 4 give
        /// 21 + 12 = 33.
        /// </summary>
        public decimal ValorTotal => Itens == null ? 0M : Itens.Sum(i => i.ValorTotal);

        public class AprovacaoDTO
        {
            public int IdOrdem { get; set; }
            public DateTime Data { get; set; }
            public string NomeDoAprovador { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
            public int IdOrdem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public decimal Quantidade { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal ValorTotal => Quantidade * PrecoUnitario;
            /// <summary>
            /// Origens can be null; no member of this class reads it.
            /// </summary>
            public List<OrigemDeItem> Origens { get; set; }
        }
    }
}
