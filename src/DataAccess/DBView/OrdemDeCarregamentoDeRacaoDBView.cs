/*
 * Reads rows of view_ordemDeCarregamentoDeRacao as read-only LINQ to SQL objects. Both columns are
 * non-nullable and must never be NULL.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;

namespace DataAccess.DBView
{
    [Table(Name = "view_ordemDeCarregamentoDeRacao")]
    public class OrdemDeCarregamentoDeRacaoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Quantidade { get; set; }
    }
}
