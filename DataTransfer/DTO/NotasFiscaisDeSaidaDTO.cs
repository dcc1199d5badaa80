/*
 * Carries outgoing invoices together with dictionaries of products, storage locations and
 * contracts keyed by int, which the invoices point to through their id lists. Normaliza puts the
 * invoices in a fixed order and replaces null id lists with empty ones, so it should run after
 * Notas is filled and before anything walks the lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeSaidaDTO
    {
        public List<Nota> Notas { get; set; }
        /// <summary>
        /// Normaliza leaves these three dictionaries as they are, so they can still be null after
        /// it runs.
        /// </summary>
        public Dictionary<int, Produto> Produtos { get; set; }
        public Dictionary<int, LocalDeArmazenagem> LocaisDeArmazenagem { get; set; }
        public Dictionary<int, Contrato> Contratos { get; set; }

        /// <summary>Notas por data de emissão e número; listas vazias no lugar de nulas.</summary>
        public void Normaliza()
        {
            // A null Notas becomes an empty list. Invoices on the same emission date are ordered
            // by their number compared as text, so "10" comes before "9", and then by Id, which
            // keeps equal rows in a fixed order.
            Notas = (Notas ?? new List<Nota>()).OrderBy(n => n.DataDeEmissao).ThenBy(n => n.NumeroNotaFiscal).ThenBy(n => n.Id).ToList();
            foreach (var n in Notas)
            {
                // Only the five id lists get empty defaults; text fields such as NomeDoCliente or
                // SituacaoNFe can remain null.
                n.IdsProdutos = n.IdsProdutos ?? new List<int>(); n.IdsLocaisDeArmazenagem = n.IdsLocaisDeArmazenagem ?? new List<int>();
                n.IdsContratos = n.IdsContratos ?? new List<int>(); n.Cfops = n.Cfops ?? new List<int>(); n.IdsFaturas = n.IdsFaturas ?? new List<int>();
            }
        }

        public class Nota
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeSaida { get; set; }
            public string NomeDoTipo { get; set; }
            public string SituacaoNFe { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal? Quantidade { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public decimal QuantidadeConfirmada { get; set; }
            public decimal ValorLiquidoConfirmado { get; set; }
            public List<int> IdsProdutos { get; set; }
            public List<int> IdsLocaisDeArmazenagem { get; set; }
            public List<int> IdsContratos { get; set; }
            public List<int> Cfops { get; set; }
            /// <summary>
            /// IdFatura is a single optional id kept beside the IdsFaturas list; Normaliza defaults
            /// only the list.
            /// </summary>
            public int? IdFatura { get; set; }
            public List<int> IdsFaturas { get; set; }
            public System.DateTime? DataRecebimento { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal ValorTotalDasDuplicatas { get; set; }
        }

        public class Contrato
        {
            public int Id { get; set; }
            public string Numero { get; set; }
        }

        public class LocalDeArmazenagem
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Produto
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
