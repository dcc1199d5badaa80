/*
 * Maps a database view with one row per IdRomaneio, its only key, giving the net weight and the
 * weight of discounts per carga. IdEmpresa is nullable, so a row may have no empresa.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.interfaces
{
    /// <summary>Descontos de classificação por carga expedida (view_descontoPorCarga).</summary>
    [Table(Name = "view_descontoPorCarga")]
    public class ViewDescontoPorCarga
    {
        [Column(IsPrimaryKey = true)] public int IdRomaneio { get; set; }
        [Column] public string NumeroDoRomaneio { get; set; }
        [Column] public DateTime DataDaSaida { get; set; }
        [Column] public int? IdEmpresa { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public int IdCultura { get; set; }
        [Column] public decimal PesoLiquido { get; set; }
        [Column] public decimal PesoDosDescontos { get; set; }
    }
}
