/*
 * Reads rows of view_rateioLancamentoCaixa as read-only LINQ to SQL objects, one property per
 * column of the same name.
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
    [Table(Name = "view_rateioLancamentoCaixa")]
    public class RateioLancamentoCaixaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCentroDeCusto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataReferencia { get; set; }

        /// <summary>
        /// Debits and credits are separate non-nullable decimals. No net figure is mapped, so one
        /// must be derived from the two, and a NULL in either column makes loading the row fail.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDebitos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorCreditos { get; set; }
    }
}
