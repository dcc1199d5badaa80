/*
 * Maps view_consumoDeCombustivelPorOrdemDeServico through LINQ to SQL, pairing a service-order id
 * with the fuel quantity the view reports.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_consumoDeCombustivelPorOrdemDeServico")]
  public class ConsumoDeCombustivelPorOrdemDeServicoDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdOrdemDeServico { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal QuantidadeDeCombustivel { get; set; }
  }
}
