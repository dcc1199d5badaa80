/*
 * Maps rows of view_integracaoConsolidadaDeNotaFiscalDeFornecedor to IdNotaFiscal and decimal
 * ValorIntegrado pairs for LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_integracaoConsolidadaDeNotaFiscalDeFornecedor")]
    public class IntegracaoConsolidadaDeNotaFiscalDeFornecedorDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNotaFiscal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorIntegrado { get; set; }
    }
}
