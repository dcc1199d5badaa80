/*
 * Maps each row of view_ingredienteDeBatelada to this class for LINQ to SQL queries, pairing a
 * NumeroDaBatelada with its product, its order, a granja and an ingredient. Each of those comes as
 * an id next to its name, and product and ingredient also carry their unit. No column is a key, so
 * the type serves reads only.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_ingredienteDeBatelada")]
    public class IngredienteDeBateladaDBView
    {
        /// <summary>
        /// The three DateTime properties are non-nullable, so a NULL date in the view throws when
        /// the row is read.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeProducao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataAtualizacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDaBatelada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdProduto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoProduto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdUnidadeDoProduto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AbreviaturaDaUnidadeDoProduto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDoPedido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeEmissaoDoPedido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdGranja { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaGranja { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdIngrediente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoIngrediente { get; set; }

        /// <summary>
        /// IdUnidadeDoIngrediente is a string, while IdUnidadeDoProduto is int, so convert before
        /// comparing the two.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string IdUnidadeDoIngrediente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AbreviaturaDaUnidadeDoIngrediente { get; set; }

        /// <summary>
        /// QuantidadeProduzida, QuantidadeDestinada and QuantidadePedida are int, while
        /// QuantidadeDeIngredienteUtilizada is decimal and can carry a fractional part.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int QuantidadeProduzida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int QuantidadeDestinada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int QuantidadePedida { get; set; }

        /// <summary>
        /// Mixing it with the int quantities above gives decimal in C#: 100 * 0.25m is 25.00m.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeDeIngredienteUtilizada { get; set; }
    }
}
