/*
 * Computes the stock balance of one location as of a date by netting its movements per item and
 * lot, then indexes the results by a location-item-lot key. A grouped LINQ query does the netting,
 * the results are materialized, and a dictionary is filled using the key type's own equality
 * comparer.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository : RepositoryBase, Domain.interfaces.ISaldoDeEstoqueRepository
    {
        public Dictionary<SaldoDeEstoqueDTO.ChaveLocalItem, SaldoDeEstoqueDTO> ListaSaldos(int idLocal, System.DateTime dataReferencia)
        {

            // Movements dated after dataReferencia are left out; e.g. an ENTRADA of 10 and any
            // other nature of 4 for one lot give Quantidade 6.
            var query = (from m in Db.GetTable<Domain.entity.MovimentoDeEstoque>()
                         where m.IdLocal == idLocal && m.DataReferencia <= dataReferencia
                         group m by new { m.IdLocal, m.IdItem, m.NumeroDoLote } into g
                         select new SaldoDeEstoqueDTO
                         {
                             IdLocal = g.Key.IdLocal,
                             IdItem = g.Key.IdItem,
                             NumeroDoLote = g.Key.NumeroDoLote,
                             DataReferencia = g.Max(m => m.DataReferencia.Value),
                             Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                             Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
                         });

            List<SaldoDeEstoqueDTO> dtos = query.ToList();
            
            // Add throws ArgumentException if this comparer treats two grouped rows as equal keys.
            var dic = new Dictionary<SaldoDeEstoqueDTO.ChaveLocalItem, SaldoDeEstoqueDTO>(new SaldoDeEstoqueDTO.ChaveLocalItem.EqualityComparer());

            foreach (var dto in dtos)
            {
                SaldoDeEstoqueDTO.ChaveLocalItem k = new SaldoDeEstoqueDTO.ChaveLocalItem(dto.IdLocal, dto.IdItem, dto.NumeroDoLote);
                dic.Add(k, dto);
            }
         
            return dic;
        }
    }
}
