/*
 * Reads payroll parameters joined with their ledger account and supplier, and exposes them as a
 * composable query, a lookup by id and a full list.
 */
using DataAccess.Entity;
using DataTransfer.DataContext;
using DataTransfer.DTO;
using Infra;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class ParametroDeFolhaDePagamentoReader : BasicReader
    {
        /// <summary>
        /// Each get builds a new deferred query, so callers can add filters that run in the
        /// database.
        /// </summary>
        public IQueryable<ParametroDeFolhaDePagamentoDTO> QueryParametros
        {
            get
            {
                // Inner joins drop any parameter whose account or supplier row does not match.
                return (from parametro in Db.GetTable<ParametroDeFolhaDePagamentoEntity>()
                        join conta in Db.GetTable<ContaContabilEntity>()
                        on parametro.IdContaContabil equals conta.Id
                        join fornecedor in Db.GetTable<ClienteFornecedorEntity>()
                        on parametro.IdFornecedor equals fornecedor.Id
                        select new ParametroDeFolhaDePagamentoDTO()
                        {
                            CodigoReduzidoDaContaContabil = conta.CodigoReduzido,
                            Id = parametro.Id,
                            IdContaContabil = parametro.IdContaContabil,
                            IdFornecedor = parametro.IdFornecedor,
                            IsAgruparPorCEI = parametro.IsAgruparPorCEI,
                            NomeDaContaContabil = conta.Nome,
                            NomeDoFornecedor = fornecedor.Nome,
                            TimeStamp = parametro.TimeStamp
                        });
            }
        }

        public ParametroDeFolhaDePagamentoDTO ConsultaParametro(int id)
        {
            // Yields null when no joined row has this id.
            return QueryParametros.FirstOrDefault(p => p.Id == id);
        }

        public List<ParametroDeFolhaDePagamentoDTO> ListaParametros()
        {
            // Runs the query with no filter, loading every joined row.
            return QueryParametros.ToList();
        }

    }
}
