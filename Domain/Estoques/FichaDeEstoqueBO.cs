/*
 * Recomputes one stock ledger at weighted average cost. A caller sets the starting balance and
 * Itens, then calls CalculaSaldos. CalculaSaldos replaces Itens with a sorted copy and writes each
 * movement's balance and average cost, and for issues its value. MovimentosDeEstoque then builds a
 * fresh list of MovimentoDeEstoqueBO on every read, covering only the items whose ValorMovimento
 * differs from ValorOriginalMovimento. Read before CalculaSaldos, it reflects the values as
 * loaded.
 */
using System.Linq;

namespace Domain.Estoques
{
    public class FichaDeEstoqueBO
    {
        /// <summary>
        /// No initializer, so it is null until set; both CalculaSaldos and MovimentosDeEstoque
        /// treat null as an empty list.
        /// </summary>
        public System.Collections.Generic.List<Domain.Estoques.FichaDeEstoqueBO.Item> Itens { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NumeroDoLote { get; set; }
        public decimal QuantidadeInicial { get; set; }
        public decimal ValorInicial { get; set; }

        /// <summary>
        /// Runs the weighted-average cost over the movements (by date, entries before issues, then by id): an entry adds its
        /// quantity and value; an issue is valued at the average cost of the balance before it (rounded to cents). Each item
        /// takes the balance and the average cost after it.
        /// </summary>
        public void CalculaSaldos()
        {
            // Assigns a new sorted list, so a caller still holding the old list sees the old
            // order; OrderBy is stable and Id breaks any remaining ties.
            Itens = (Itens ?? new System.Collections.Generic.List<Item>()).OrderBy(i => i.DataReferencia).ThenBy(i => i.Natureza).ThenBy(i => i.Id).ToList();
            decimal quantidade = QuantidadeInicial, valor = ValorInicial;
            foreach (var item in Itens)
            {
                // Exact, case-sensitive match: any other Natureza, including null, is treated as
                // an issue.
                if (item.Natureza == "ENTRADA")
                {
                    quantidade += item.QuantidadeMovimento;
                    valor += item.ValorMovimento;
                }
                else
                {
                    // For example, with a balance of 100 units worth 1000.00, an issue of 30 gives
                    // 30 * 1000 / 100 = 300.00, leaving 70 units worth 700.00. The rate comes from
                    // the unrounded balance, not from CustoMedio, and Math.Round rounds halves to
                    // even by default. With zero units on hand, the issue is valued at 0; the
                    // quantity is not kept from going negative.
                    item.ValorMovimento = quantidade == 0 ? 0 : System.Math.Round(item.QuantidadeMovimento * valor / quantidade, 2);
                    quantidade -= item.QuantidadeMovimento;
                    valor -= item.ValorMovimento;
                }
                item.QuantidadeSaldo = quantidade;
                item.ValorSaldo = valor;
                // Rounded to six places and never fed back into the running values; continuing the
                // example, 700.00 / 70 gives 10.000000, and a zero balance gives 0 instead of a
                // division error.
                item.CustoMedio = quantidade == 0 ? 0 : System.Math.Round(valor / quantidade, 6);
            }
        }

        /// <summary>The movements whose value the calculation changed, ready to be saved.</summary>
        public System.Collections.Generic.List<MovimentoDeEstoqueBO> MovimentosDeEstoque =>
            (Itens ?? new System.Collections.Generic.List<Item>()).Where(i => i.ValorMovimento != i.ValorOriginalMovimento).Select(i => new MovimentoDeEstoqueBO
            {
                Id = i.Id, IdItem = i.IdItemDeEstoque, IdLocal = i.IdLocalDeArmazenagem, NumeroDoLote = i.NumeroDoLote, IdUsuario = i.IdUsuario,
                DataReferencia = i.DataReferencia, DataEHora = i.DataEHora, Historico = i.Historico, Natureza = i.Natureza,
                NumeroDocumento = i.NumeroDocumento, Quantidade = i.QuantidadeMovimento, Valor = i.ValorMovimento, CustoMedio = i.CustoMedio,
                Origem = i.Origem, IdOrigem = i.IdOrigem, IdUnidadeDeMedida = i.IdUnidadeDeMedida, Multiplo = i.Multiplo,
                NumeroDeVolumes = i.NumeroDeVolumes, IdUnidadeDeVolume = i.IdUnidadeDeVolume, IdPesagem = i.IdPesagem
            }).ToList();

        /// <summary>
        /// Holds the same three values that identify the ficha: item, storage place and lot.
        /// </summary>
        public class Chave
        {
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NumeroDoLote { get; set; }
        }

        public class Item
        {
            public decimal CustoMedio { get; set; }
            public decimal QuantidadeSaldo { get; set; }
            public decimal ValorSaldo { get; set; }
            /// <summary>
            /// Never written here; an item left at 0 with a nonzero ValorMovimento is always
            /// included in MovimentosDeEstoque.
            /// </summary>
            public decimal ValorOriginalMovimento { get; set; }
            /// <summary>
            /// For entries, an input that CalculaSaldos adds unchanged; for issues, overwritten
            /// with the computed value.
            /// </summary>
            public decimal ValorMovimento { get; set; }
            public decimal QuantidadeMovimento { get; set; }
            public string NumeroDocumento { get; set; }
            public decimal? NumeroDeVolumes { get; set; }
            public int? IdUnidadeDeVolume { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public int? IdPesagem { get; set; }
            public string Historico { get; set; }
            public string Origem { get; set; }
            public string NumeroDoLote { get; set; }
            public string Natureza { get; set; }
            public decimal Multiplo { get; set; }
            public int IdUsuario { get; set; }
            public int IdOrigem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// Main sort key; DataEHora plays no part in the order.
            /// </summary>
            public System.DateTime DataReferencia { get; set; }
            public System.DateTime DataEHora { get; set; }
        }
    }
}
