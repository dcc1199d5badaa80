/*
 * Read-only LINQ to SQL mapping of view_ultimaOrdemDeCompraPorRequisicao, pairing a requisition id
 * with an elaboration date that must not be NULL in the view.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_ultimaOrdemDeCompraPorRequisicao")]
    public class UltimaOrdemDeCompraPorRequisicaoDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRequisicaoDeCompra { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeElaboracao { get; set; }
    }
}
