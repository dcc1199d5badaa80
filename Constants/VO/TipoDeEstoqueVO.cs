/*
 * Defines the fixed stock-item kinds as shared instances and finds one by its id.
 */
using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>The kinds of stock item (ItemDeEstoque.IdTipo).</summary>
    public class TipoDeEstoqueVO
    {
        public static readonly TipoDeEstoqueVO Insumo = new TipoDeEstoqueVO { Id = 1, Nome = "Insumo" };
        public static readonly TipoDeEstoqueVO Produto = new TipoDeEstoqueVO { Id = 2, Nome = "Produto" };
        public static readonly TipoDeEstoqueVO ProdutoAgricola = new TipoDeEstoqueVO { Id = 3, Nome = "Produto agrícola" };
        public static readonly TipoDeEstoqueVO Combustivel = new TipoDeEstoqueVO { Id = 4, Nome = "Combustível" };
        public static readonly TipoDeEstoqueVO Racao = new TipoDeEstoqueVO { Id = 5, Nome = "Ração" };

        /// <summary>
        /// Tipo searches only this list, so a kind declared above but left out of it can't be found
        /// by id.
        /// </summary>
        public static readonly List<TipoDeEstoqueVO> Tipos = new List<TipoDeEstoqueVO> { Insumo, Produto, ProdutoAgricola, Combustivel, Racao };

        public int Id { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Returns null for an id that isn't in Tipos, such as 6, so a caller must check the result
        /// before reading Nome.
        /// </summary>
        public static TipoDeEstoqueVO Tipo(int id) => Tipos.FirstOrDefault(t => t.Id == id);

        public override string ToString() => Nome;
    }
}
