/*
 * Maps a database view into rows of planned and used quantities and values per lavoura and stock
 * item. The six properties without [Column] are not read from the view and stay 0 until code
 * assigns them.
 */
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>Insumos planejados e utilizados por lavoura (view_insumoUtilizadoPorLavoura); os custos médios são calculados pelo relatório.</summary>
    [Table(Name = "view_insumoUtilizadoPorLavoura")]
    public class ViewInsumoUtilizadoPorLavoura
    {
        /// <summary>
        /// IdLavoura and IdItemDeEstoque together form the key, so each row is one item within one
        /// lavoura.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int IdLavoura { get; set; }
        [Column(IsPrimaryKey = true)] public int IdItemDeEstoque { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public string Safra { get; set; }
        [Column] public int IdFazenda { get; set; }
        [Column] public string NomeDaFazenda { get; set; }
        [Column] public string CodigoDoTalhao { get; set; }
        [Column] public string NomeDoItemDeEstoque { get; set; }
        [Column] public decimal Area { get; set; }
        [Column] public decimal QuantidadePlanejada { get; set; }
        [Column] public decimal ValorPlanejado { get; set; }
        [Column] public decimal QuantidadeUtilizada { get; set; }
        [Column] public decimal ValorUtilizado { get; set; }
        public decimal CustoUnitarioMedioPlanejado { get; set; }
        public decimal DoseMediaPlanejada { get; set; }
        public decimal CustoMedioPorUnidadeDeAreaPlanejado { get; set; }
        public decimal CustoUnitarioMedio { get; set; }
        public decimal DoseMedia { get; set; }
        public decimal CustoMedioPorUnidadeDeArea { get; set; }
    }
}
