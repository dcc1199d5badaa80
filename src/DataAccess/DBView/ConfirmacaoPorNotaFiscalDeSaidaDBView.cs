/*
 * Read-only LINQ to SQL mapping of view_confirmacoesPorNFDeSaida, with one object per row holding
 * a note id, item count, net weight and total value. None of these may be NULL, since all are
 * value types.
 */
namespace DataAccess.DBView
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_confirmacoesPorNFDeSaida")]
    public class ConfirmacaoPorNotaFiscalDeSaidaDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeItens { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int PesoLiquido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }
    }
}
