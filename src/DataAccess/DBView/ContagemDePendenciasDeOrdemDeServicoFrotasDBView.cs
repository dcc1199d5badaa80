/*
 * Maps view_contagemDePendenciasDeOrdemDeServicoDORNEVO, whose name differs from the class name.
 * NumeroDePendencias is int?, so a NULL count arrives as null, not zero.
 */
namespace DataAccess.DBView
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_contagemDePendenciasDeOrdemDeServicoDORNEVO")]
    public class ContagemDePendenciasDeOrdemDeServicoFrotasDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDePendencias { get; set; }
    }
}
