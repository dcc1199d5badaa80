/*
 * Maps each row of view_contratoDeVendaDeGraos to this class for LINQ to SQL queries, one
 * IdContrato with its dates, volumes and amounts. Volumes are int and amounts are decimal
 * throughout. No column is a primary key, so the type serves reads only.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    /// <summary>
    /// Column attributes carry no Name, so each property name must match a column of this view
    /// exactly.
    /// </summary>
    [Table(Name = "view_contratoDeVendaDeGraos")]
    public class ContratoDeVendaDeGraosDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContrato { get; set; }

        /// <summary>
        /// The four delivery and due dates are DateTime?, so a NULL reads as null, and a filter
        /// such as DataDeEntregaFinal == null becomes IS NULL in the SQL LINQ to SQL generates.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeEntregaInicial { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeEntregaFinal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeVencimentoInicial { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeVencimentoFinal { get; set; }

        /// <summary>
        /// VolumeEntregue, VolumeEmTransito and VolumeFaturado are non-nullable int, so the view
        /// must return a number, not NULL, for each.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeEntregue { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeEmTransito { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFaturado { get; set; }

        /// <summary>
        /// ValorAdiantamentos through ValorLiquidoRecebido are decimal and non-nullable, so a NULL
        /// amount makes materialization throw.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAdiantamentos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorBrutoFaturado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorLiquidoFaturado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrincipalRecebido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorLiquidoRecebido { get; set; }

        /// <summary>
        /// Each VolumeFixado suffix (CBOT, Premio, Custos, Cambio, FlatDolares, FlatReais) has a
        /// ValorMedio property with the same suffix below.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFixadoCBOT { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFixadoPremio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFixadoCustos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFixadoCambio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFixadoFlatDolares { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int VolumeFixadoFlatReais { get; set; }

        /// <summary>
        /// Multiplying one of the int volumes above by its decimal ValorMedio gives a decimal in
        /// C#: 1000 * 12.5m is 12500m with no rounding.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorMedioCBOT { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorMedioPremio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorMedioCustos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorMedioCambio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorMedioFlatDolares { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorMedioFlatReais { get; set; }
    }
}
