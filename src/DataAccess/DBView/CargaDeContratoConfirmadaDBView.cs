/*
 * Read-only LINQ to SQL mapping of view_cargaDeContratoConfirmada: each row carries a contract id,
 * a document type and id, and a decimal quantity, bound by property name.
 */
namespace DataAccess.DBView
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_cargaDeContratoConfirmada")]
    public class CargaDeContratoConfirmadaDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContrato { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string TipoDeDocumento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdDocumento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Quantidade { get; set; }
    }
}
