/*
 * Reads rows of view_movimentoConsolidadoDeAnimal as LINQ to SQL objects, one property per column
 * of the same name. No member is marked IsPrimaryKey, so LINQ to SQL treats the type as query-only
 * and cannot insert, update or delete through it. UpdateCheck.Never on each column keeps it out of
 * concurrency checks.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_movimentoConsolidadoDeAnimal")]
    public class MovimentoConsolidadoDeAnimalDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLocal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnimal { get; set; }

        /// <summary>
        /// IdCentroDeCusto is a non-nullable int here, so a NULL in the view makes loading the row
        /// fail.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCentroDeCusto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoLocal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CodigoDoAnimal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Codigo2DoAnimal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Codigo3DoAnimal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CodigoAntigo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CategoriaDoAnimal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRaca { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaRaca { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Procedencia { get; set; }

        /// <summary>
        /// The entry date, weight and value are non-nullable. Every exit and last-weighing column
        /// below is nullable, so a row with NULL in DataDaSaida still loads, and callers must check
        /// HasValue before reading those columns.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDaEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal PesoDeEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDeEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaSaida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeSaida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? PesoDeSaida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDeSaida { get; set; }

        /// <summary>
        /// DataDaUltimaPesagem and UltimoPeso are separate nullable columns; nothing in this
        /// mapping ties one being set to the other.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaUltimaPesagem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? UltimoPeso { get; set; }
    }
}
