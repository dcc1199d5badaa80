/*
 * Carries a list of purchase orders. Normaliza puts them in a fixed order and tidies their text.
 * It replaces the list with a new sorted one, so a reference to the old list does not see the new
 * order.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class OrdensDeComprasDTO
    {
        public List<Ordem> Ordens { get; set; }

        /// <summary>Ordens por data de elaboração e número; textos aparados e vazios no lugar de nulos.</summary>
        public void Normaliza()
        {
            // Id breaks ties between orders drawn up on the same date. For example, Ids 7 and 3
            // with equal dates come out 3, then 7.
            Ordens = (Ordens ?? new List<Ordem>()).OrderBy(o => o.DataDeElaboracao).ThenBy(o => o.Id).ToList();
            foreach (var o in Ordens)
            {
                // Only these two fields become empty strings. NomeDoFornecedor and Titulo stay
                // null when null, because ?. skips the Trim.
                o.Destinacao = o.Destinacao ?? ""; o.NumerosDasRequisicoesVinculadas = o.NumerosDasRequisicoesVinculadas ?? "";
                o.NomeDoFornecedor = o.NomeDoFornecedor?.Trim(); o.Titulo = o.Titulo?.Trim();
            }
        }

        public class Ordem
        {
            public int Id { get; set; }
            public System.DateTime DataDeElaboracao { get; set; }
            public string Titulo { get; set; }
            public int Situacao { get; set; }
            public string NumeroDoPedido { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NomeDaMoeda { get; set; }
            public decimal ValorLiquido { get; set; }
            public string Destinacao { get; set; }
            public string NumerosDasRequisicoesVinculadas { get; set; }
        }
    }
}
