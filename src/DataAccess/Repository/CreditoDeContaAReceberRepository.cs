/*
 * Reads the credits of accounts receivable, either straight from the database view or from an
 * in-memory lookup keyed by receivable id. Until CarregaPool is called, each list call runs its
 * own query. After it, both list methods answer from that loaded snapshot without going back to
 * the database. Both paths build their DTOs through QueryCreditos.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Domain.interfaces;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class CreditoDeContaAReceberRepository : RepositoryBase, ICreditoDeContaAReceberRepository
    {

        /// <summary>
        /// Deferred query projecting every row of the credit view into a DTO; nothing runs until a
        /// caller filters and materializes it.
        /// </summary>
        private IQueryable<CreditoDeContaAReceberDTO> QueryCreditos
        {
            get
            {
                IQueryable<CreditoDeContaAReceberDTO> query = Db.GetTable<CreditoDeContaAReceberDBView>()
                    .Select(credito => new CreditoDeContaAReceberDTO
                    {
                        Historico = credito.Historico,
                        IdCentroDeCusto = credito.IdCentroDeCusto,
                        IdClienteFornecedor = credito.IdClienteFornecedor,
                        IdContaAReceber = credito.IdContaAReceber,
                        IdContaContabil = credito.IdContaContabil,
                        IdImovelRural = credito.IdImovelRural,
                        IdLancamento = credito.IdLancamento,
                        IdPartida = credito.IdPartida,
                        IdUnidadeDeNegocio = credito.IdUnidadeDeNegocio,
                        NumeroDocumento = credito.NumeroDocumento,
                        Valor = credito.Valor
                    });

                return query;
            }
        }

        private ILookup<int, CreditoDeContaAReceberDTO> Pool { get; set; }

        public void CarregaPool()
        {
            // Loads all credits in one pass, drops identical DTOs and groups them by receivable
            // id, so later lookups need no round trip; a receivable with no credits gets no key.
            Pool = QueryCreditos.Distinct().ToLookup(d => d.IdContaAReceber);
        }

        public List<CreditoDeContaAReceberDTO> ListaCreditosDeContasAReceber(IEnumerable<int> idsContasAReceber)
        {
            // Without a pool, the id list goes into the query and LINQ to SQL turns Contains into
            // an IN filter. In the pool path a repeated id adds its credits again: ids [5, 5] with
            // two credits for 5 return four items.
            if (Pool == null)
                return QueryCreditos.Where(d => idsContasAReceber.Contains(d.IdContaAReceber)).Distinct().ToList();
            else
            {
                List<CreditoDeContaAReceberDTO> retorno = new List<CreditoDeContaAReceberDTO>();
                foreach (int idContaAReceber in idsContasAReceber)
                    if (!Pool.Contains(idContaAReceber))
                        continue;
                    else
                        retorno.AddRange(Pool[idContaAReceber]);

                return retorno;
            }
        }

        public List<CreditoDeContaAReceberDTO> ListaCreditosDeContaAReceber(int idContaAReceber)
        {
            // An id missing from the pool yields an empty list, not null.
            if (Pool == null)
                return QueryCreditos.Where(d => d.IdContaAReceber == idContaAReceber).Distinct().ToList();
            else
                if (!Pool.Contains(idContaAReceber))
                return new List<CreditoDeContaAReceberDTO>();
            else
                return Pool[idContaAReceber].ToList();
        }

    }

}
