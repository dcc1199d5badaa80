/*
 * Reads rows of view_projecaoDeValorDeEstoque as read-only LINQ to SQL objects, one property per
 * column of the same name. Every amount is a non-nullable decimal, so the view must supply each
 * one on every row, or loading it fails.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_projecaoDeValorDeEstoque")]
    public class ProjecaoDeValorDeEstoqueDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCenario { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCenario { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLocal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoLocal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        /// <summary>
        /// IdUnidadeDeNegocio is the only nullable column, so it is the only one that may come back
        /// NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoItem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeAtual { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Custo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal PrecoBruto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal PercentagemDeDesconto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal DescontoPorSaca { get; set; }

        /// <summary>
        /// ReceitaBruta and DescontosDaReceitaBruta arrive already computed by the view. This type
        /// stores them without recalculating them from QuantidadeAtual, PrecoBruto or the discount
        /// columns.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ReceitaBruta { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal DescontosDaReceitaBruta { get; set; }
    }
}
