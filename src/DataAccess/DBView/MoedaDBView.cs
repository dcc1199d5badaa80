/*
 * Reads rows of view_moeda as read-only LINQ to SQL objects, one property per column of the same
 * name.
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
    [Table(Name = "view_moeda")]
    public class MoedaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Id { get; set; }

        /// <summary>
        /// This is mapped as a plain byte array column. It is not flagged IsVersion, so LINQ to SQL
        /// treats it as ordinary data and not as a row version.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public byte[] TimeStamp { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Nome { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Simbolo { get; set; }

        /// <summary>
        /// The quote dates and values are nullable, so a row can carry NULL in any of the four
        /// quote columns.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaPrimeiraCotacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDaUltimaCotacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDaUltimaCotacaoCompra { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDaUltimaCotacaoVenda { get; set; }
    }
}
