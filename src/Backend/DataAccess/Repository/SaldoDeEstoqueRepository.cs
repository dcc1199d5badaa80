/*
 * Computes the current stock balance per location, item and lot from stock movements limited to
 * the given location and item ids. One grouped query nets quantities and values per key, and the
 * loaded rows are then indexed into a dictionary that uses the key's own comparer.
 */
using DataAccess.Context.MySql;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
    {
        public Dictionary<SaldoDeEstoqueDTO.ChaveLocalItem, SaldoDeEstoqueDTO> ListaSaldosAtuais(IEnumerable<int> idsLocais, IEnumerable<int> idsItens)
        {
            var queryGroupedByKey =
                from m in Db.GetTable<Domain.entity.MovimentoDeEstoque>()
                where idsLocais.Contains(m.IdLocal)
                   && idsItens.Contains(m.IdItem)
                group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote } into g
                select new SaldoDeEstoqueDTO
                {
                    IdLocal = g.Key.IdLocal,
                    IdItem = g.Key.IdItem,
                    NumeroDoLote = g.Key.NumeroDoLote,
                    DataReferencia = g.Max(m => m.DataReferencia.Value),
                    Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                    Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                };

            // The query runs against the database here.
            var listaSaldosDTO = queryGroupedByKey.ToList();

            // Retorna o resultado como um Dictionary
            var retorno = new Dictionary<SaldoDeEstoqueDTO.ChaveLocalItem, SaldoDeEstoqueDTO>(new SaldoDeEstoqueDTO.ChaveLocalItem.EqualityComparer());

            foreach (var item in listaSaldosDTO)
            {
                var chave = new SaldoDeEstoqueDTO.ChaveLocalItem(item.IdLocal, item.IdItem, item.NumeroDoLote);
                // Add throws if the comparer judges two keys equal.
                retorno.Add(chave, item);
            }

            return retorno;
        }
    }
}
