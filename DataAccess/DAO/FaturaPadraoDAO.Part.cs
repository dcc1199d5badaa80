using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class FaturaPadraoDAO
    {
        /// <summary>Loads the standard invoices with their discounts (DescontoEmFaturaPadrao).</summary>
        private List<FaturaPadrao> montaFaturasPadrao(IQueryable<FaturaPadrao> faturas)
        {
            var lista = faturas.ToList();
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
