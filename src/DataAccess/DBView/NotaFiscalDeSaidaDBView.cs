/*
 * Reads rows of view_NotaFiscalDeSaida as read-only LINQ to SQL objects with same-named columns.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_NotaFiscalDeSaida")]
    public class NotaFiscalDeSaidaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotalDasDuplicatas { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRecebido { get; set; }

        /// <summary>
        /// Only IdFatura is nullable. The two decimal totals must never be NULL in the view, or
        /// loading the row fails.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdFatura { get; set; }
    }
}
