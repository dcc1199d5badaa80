/*
 * Maps each row of the database view view_LancamentoCaixa to an object for LINQ to SQL queries,
 * with one property per column. No Column attribute sets Name, so each column name is taken from
 * its property name. No property is marked IsPrimaryKey, so LINQ to SQL has no identity for these
 * rows and cannot insert, update or delete through this type; it only reads them. Every column
 * uses UpdateCheck.Never, which keeps it out of any optimistic concurrency comparison.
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
    [Table(Name = "view_LancamentoCaixa")]
    public class LancamentoCaixaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaCorrente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeConta { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataReferencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdMovimentacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLancamentoContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeFavorecido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Natureza { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        /// <summary>
        /// The nullable ids here accept NULL from the view. The non-nullable int, DateTime and
        /// decimal properties need the view never to return NULL, because LINQ to SQL cannot assign
        /// NULL to them and fails while reading the row.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeMae { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdCentroDeCusto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Classificacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int CodigoReduzido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContraPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ClassificacaoContraPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaContraPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int CodigoReduzidoDaContraPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Historico { get; set; }

        /// <summary>
        /// Entry and exit amounts are both nullable, so a row may carry NULL in either, and any sum
        /// over them must decide how NULL is treated.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorSaida { get; set; }
    }
}
