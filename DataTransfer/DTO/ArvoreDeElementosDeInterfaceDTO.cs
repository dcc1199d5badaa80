/*
 * Builds a parent-child tree of interface elements in two passes. The first pass creates a node
 * for every element; the second attaches each node to its parent or makes it a root. Because every
 * node exists before linking starts, a child whose Id is lower than its parent's still attaches.
 */
namespace DataTransfer.DTO
{
    /// <summary>The interface elements as a tree: the roots (no parent among the elements given) with their children under them.</summary>
    public class ArvoreDeElementosDeInterfaceDTO
    {
        public ArvoreDeElementosDeInterfaceDTO(System.Collections.Generic.IEnumerable<ElementoDeInterfaceDTO> elementos)
        {
            // Sorting by Id makes roots and each node's children come out in ascending Id order.
            var lista = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(elementos, e => e.Id));
            // Throws if two elements share an Id, since ToDictionary does not allow duplicate
            // keys.
            var porId = System.Linq.Enumerable.ToDictionary(lista, e => e.Id, e => new Elemento { Id = e.Id, Nome = e.Nome });
            Elementos = new System.Collections.Generic.List<Elemento>();
            foreach (var e in lista)
            {
                // The parent is looked up only among the given elements. For elements 1 (no
                // parent), 2 (parent 1) and 3 (parent 9, not given), the roots are 1 and 3, and 2
                // sits under 1. Elements whose parents form a loop among themselves are never
                // roots, so they do not appear under Elementos.
                if (e.IdElementoPai != null && porId.TryGetValue(e.IdElementoPai.Value, out var pai)) pai.ElementosFilhos.Add(porId[e.Id]);
                else Elementos.Add(porId[e.Id]);
            }
        }

        /// <summary>
        /// Filled only by the constructor.
        /// </summary>
        public System.Collections.Generic.List<Elemento> Elementos { get; }

        public class Elemento
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public System.Collections.Generic.List<Elemento> ElementosFilhos { get; } = new System.Collections.Generic.List<Elemento>();
        }
    }
}
