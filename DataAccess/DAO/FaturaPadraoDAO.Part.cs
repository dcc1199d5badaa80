using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class FaturaPadraoDAO
    {
        /// <summary>Loads the standard invoices, by name, with their discounts (DescontoEmFaturaPadrao). Ordering also keeps a
        /// query by Id off LINQ to SQL's identity-cache lookup, which can't map the key declared on BasicEntity.</summary>
        private List<FaturaPadrao> montaFaturasPadrao(IQueryable<FaturaPadrao> faturas)
        {
            var lista = faturas.OrderBy(fatura => fatura.Nome).ToList();
            var ids = lista.Select(fatura => fatura.Id).ToList();
            var descontos = ids.Any()
                ? db.GetTable<DescontoEmFaturaPadrao>().Where(desconto => ids.Contains(desconto.IdFaturaPadrao)).ToList()
                : new List<DescontoEmFaturaPadrao>();
            foreach (var fatura in lista)
                fatura.Descontos = descontos.Where(desconto => desconto.IdFaturaPadrao == fatura.Id).ToList();
            return lista;
        }
    }
}
