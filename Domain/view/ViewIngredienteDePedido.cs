using System;
using System.Data.Linq.Mapping;

namespace Domain.view
{
    /// <summary>Ingredientes das rações dos pedidos (view_ingredienteDePedido), para a demanda de ingredientes por período.</summary>
    [Table(Name = "view_ingredienteDePedido")]
    public class ViewIngredienteDePedido
    {
        [Column(IsPrimaryKey = true)] public int IdPedido { get; set; }
        [Column(IsPrimaryKey = true)] public int IdIngrediente { get; set; }
        [Column] public string NumeroDoPedido { get; set; }
        [Column] public DateTime DataDeEmissaoDoPedido { get; set; }
        [Column] public string NomeDoIngrediente { get; set; }
        [Column] public decimal Quantidade { get; set; }
    }
}
