/*
 * Reads the debits of accounts payable from a database view and projects each row into a DTO.
 * Results come either from a query run on each call or from an in-memory lookup keyed by account
 * id. Calling CarregaPool once fills that lookup, and from then on ListaDebitosDeContasAPagar
 * answers from memory instead of the database.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class DebitoDeContaAPagarRepository : RepositoryBase, IDebitoDeContaAPagarRepository
    {
        /// <summary>
        /// Stays null until CarregaPool runs; while it is null, every listing goes to the database.
        /// </summary>
        private ILookup<int, DebitoDeContaAPagarDTO> pool;

        private IQueryable<DebitoDeContaAPagarDTO> QueryDebitos
        {
            get
            {
                var query = Db.GetTable<DebitoDeContaAPagarDBView>().Select(debito => new DebitoDeContaAPagarDTO
                {
                    HistoricoDoLancamento = debito.HistoricoDoLancamento,
                    Historico = debito.Historico,
                    IdCentroDeCusto = debito.IdCentroDeCusto,
                    IdClienteFornecedor = debito.IdClienteFornecedor,
                    IdContaAPagar = debito.IdContaAPagar,
                    IdContaContabil = debito.IdContaContabil,
                    IdImovelRural = debito.IdImovelRural,
                    IdLancamento = debito.IdLancamento,
                    IdPartida = debito.IdPartida,
                    IdUnidadeDeNegocio = debito.IdUnidadeDeNegocio,
                    NomeDoImovelRural = debito.NomeDoImovelRural,
                    NumeroDocumento = debito.NumeroDocumento,
                    Valor = debito.Valor
                });

                return query;
            }
        }

        public void CarregaPool()
        {
            // Loads the whole view at once, drops duplicate DTOs and then groups them by
            // IdContaAPagar.
            pool = QueryDebitos.Distinct().ToLookup(d => d.IdContaAPagar);
        }

        public List<DebitoDeContaAPagarDTO> ListaDebitosDeContasAPagar(IEnumerable<int> idsContasAPagar)
        {
            // Without a pool, the id filter is applied inside the query itself, so an id repeated
            // in the input still matches each row only once.
            if (pool == null)
                return QueryDebitos.Where(d => idsContasAPagar.Contains(d.IdContaAPagar)).Distinct().ToList();

            var lista = new List<DebitoDeContaAPagarDTO>();

            foreach (var idContaAPagar in idsContasAPagar)
            {
                // Ids with no debits add nothing. On this path an id given twice adds its debits
                // twice.
                if (!pool.Contains(idContaAPagar))
                    continue;

                lista.AddRange(pool[idContaAPagar]);
            }

            return lista;
        }
    }
}
