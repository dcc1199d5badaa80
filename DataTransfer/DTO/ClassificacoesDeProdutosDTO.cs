/*
 * A list of product classifications for display, each with crop, supplier, weighing and
 * quantities. Normaliza must run before the list is shown. It fills in the net quantity, which the
 * loader does not provide.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ClassificacoesDeProdutosDTO
    {
        public List<Item> Itens { get; set; }

        /// <summary>Orders the classifications by date and gives each its weight net of the discounts.</summary>
        public void Normaliza()
        {
            // A null list becomes empty, so callers can always enumerate. Ties on DataEHora are
            // ordered by Id, so two classifications made at the same moment keep a fixed order.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataEHora).ThenBy(i => i.Id).ToList();
            // A null base counts as zero. For example, a base of 30000 and a discount of 450 give
            // 29550; a null base with a 200 discount gives -200.
            foreach (var i in Itens) i.QuantidadeLiquida = i.QuantidadeBase.GetValueOrDefault() - i.QuantidadeDesconto;
        }

        public class Item
        {
            public int Id { get; set; }
            public System.DateTime DataEHora { get; set; }
            public string Tipo { get; set; }
            public string PlacaDoVeiculo { get; set; }
            public int IdCultura { get; set; }
            public string NomeDaCultura { get; set; }
            public int? IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public int? IdPesagem { get; set; }
            public int? QuantidadeBase { get; set; }
            public int QuantidadeDesconto { get; set; }
            /// <summary>
            /// Set only by Normaliza; before it runs this reads 0.
            /// </summary>
            public int QuantidadeLiquida { get; set; }
        }
    }
}
