/*
 * Maps view_VinculoOrdemDeServicoRequisicaoDeMaterial as query-only pairs of IdOrdem and
 * IdRequisicao. Neither is nullable and neither is declared as key.
 */
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_VinculoOrdemDeServicoRequisicaoDeMaterial")]
    public class VinculoOrdemDeServicoRequisicaoDeMaterialView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRequisicao { get; set; }
    }
}
