/*
 * Builds each location, item and lot's stock balance as of a reference date by totalling movements
 * in the database, then indexes the results by a location-item-lot key for lookup.
 */
using Domain.entity;
using Domain.interfaces;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using static DataTransfer.DTO.SaldoDeEstoqueDTO;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public Dictionary<ChaveLocalItem, SaldoDeEstoqueDTO> ListaSaldos(IEnumerable<int> idsLocais, IEnumerable<int> idsItens, System.DateTime dataReferencia)
        {
            // Movements named "ENTRADA" add and any other nature subtracts, so inputs of 10 and 4
            // with an output of 3 give 11. The balance date is the group's latest movement date.
            var query = Db.GetTable<MovimentoDeEstoque>()
                .Where(m => idsLocais.Contains(m.IdLocal) && idsItens.Contains(m.IdItem) && m.DataReferencia <= dataReferencia)
                .GroupBy(m => new { m.IdLocal, m.IdItem, m.NumeroDoLote })
                .Select(g => new SaldoDeEstoqueDTO
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                });

            // The query executes here, once, before the results are indexed.
            var lista = query.ToList();
            // The key's own comparer lets lookups match on field values.
            var retorno = new Dictionary<ChaveLocalItem, SaldoDeEstoqueDTO>(new ChaveLocalItem.EqualityComparer());
            foreach(var item in lista)
            {
                var chave = new ChaveLocalItem(item.IdLocal, item.IdItem, item.NumeroDoLote);
                retorno.Add(chave, item);
            }
            return retorno;
        }
    }
}
