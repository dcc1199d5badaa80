/*
 * Invoice items with their confirmation, bill and contract appropriations, for listing. The loader
 * fills the rows, and Normaliza then orders them and works out the appropriated and remaining
 * quantities, so it must run before the totals are read. Items without a confirmation stay in the
 * list with nothing left to appropriate.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>The items of the sales invoices with what the customer confirmed receiving, the bill that charged them and their share in sales contracts.</summary>
    public class ConfirmacoesDeEntregaDTO
    {
        public List<Confirmacao> Confirmacoes { get; set; }

        /// <summary>In the order of the invoices; each confirmed item shows how much of it is still not appropriated to a contract.</summary>
        public void Normaliza()
        {
            // A null list becomes empty. Rows sort by exit date, then invoice, then invoice item,
            // so the items of one invoice stay together.
            Confirmacoes = (Confirmacoes ?? new List<Confirmacao>()).OrderBy(c => c.DataDeSaida).ThenBy(c => c.IdNota).ThenBy(c => c.IdItemDeNota).ToList();
            foreach (var c in Confirmacoes)
            {
                // A null Apropriacoes counts as zero appropriated.
                c.QuantidadeApropriada = c.Apropriacoes?.Sum(a => a.Quantidade) ?? 0;
                // Only confirmed items have anything to appropriate. For example, 100 delivered
                // with 60 appropriated leaves 40. An unconfirmed item gets 0. A confirmed item
                // with a null QuantidadeEntregue and 60 appropriated gives -60.
                c.QuantidadeAApropriar = c.IdItemDeConfirmacao.HasValue ? c.QuantidadeEntregue.GetValueOrDefault() - c.QuantidadeApropriada : 0;
            }
        }

        public class Confirmacao
        {
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeSaida { get; set; }
            public string NumeroNFSaida { get; set; }
            public string SerieNFSaida { get; set; }
            public decimal QuantidadeFaturada { get; set; }
            public int? IdConfirmacao { get; set; }
            /// <summary>
            /// Null when the item has no confirmation; Normaliza tests this to choose the case.
            /// </summary>
            public int? IdItemDeConfirmacao { get; set; }
            public System.DateTime? DataDaEntrega { get; set; }
            public string NumeroNFEntrada { get; set; }
            public string NumeroRomaneioEntrada { get; set; }
            public string NumeroTicketEntrada { get; set; }
            public decimal? QuantidadeEntregue { get; set; }
            public decimal? PesoLiquidoEntregue { get; set; }
            /// <summary>
            /// Null while no bill has charged the item.
            /// </summary>
            public int? IdFatura { get; set; }
            public List<Apropriacao> Apropriacoes { get; set; }
            public decimal QuantidadeApropriada { get; set; }
            public decimal QuantidadeAApropriar { get; set; }
        }

        public class Apropriacao
        {
            public int Id { get; set; }
            public int IdItemDeConfirmacaoDeEntrega { get; set; }
            public int IdContrato { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Percentagem { get; set; }
        }
    }
}
