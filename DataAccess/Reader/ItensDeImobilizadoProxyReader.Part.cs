/*
 * Projects every fixed-asset item, with no company filter or order, onto a short proxy with its
 * codes, description, brand, model and active flag.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class ItensDeImobilizadoProxyReader
    {
        private IQueryable<ItemDeImobilizadoProxy> QueryItens =>
            Db.GetTable<ItemDeImobilizadoEntity>().Select(item => new ItemDeImobilizadoProxy
            {
                Id = item.Id,
                IdEmpresa = item.IdEmpresa,
                Codigo = item.Codigo,
                CodigoDeFrota = item.CodigoDeFrota,
                Descricao = item.Descricao,
                Marca = item.Marca,
                Modelo = item.Modelo,
                Ativo = item.Ativo
            });
    }
}
