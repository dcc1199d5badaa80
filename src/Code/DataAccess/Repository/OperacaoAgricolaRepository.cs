/*
 * Reads agricultural operations from the OperacaoAgricolaEntity table and maps each row to an
 * OperacaoAgricolaBO through one shared query, which both public methods extend before running it.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.ControleAgricola;
using System.Linq;
using System.Collections.Generic;

namespace DataAccess.Repository
{
    public class OperacaoAgricolaRepository : RepositoryBase, IOperacaoAgricolaRepository
    {
        /// <summary>
        /// Lista de operações da produção agrícola
        /// </summary>
        private IQueryable<OperacaoAgricolaBO> QueryOperacoesBO
        {
            get
            {
                // Each property read builds a new deferred query, and nothing runs until it is
                // enumerated.
                var tryQueryOperacoes = Db.GetTable<OperacaoAgricolaEntity>();
                var queryOperacoes = from operacao in tryQueryOperacoes
                                     select new OperacaoAgricolaBO()
                                     {
                                         Ativa = operacao.Ativa,
                                         Id = operacao.Id,
                                         IdUnidadeDeMedida = operacao.IdUnidadeDeMedida,
                                         Nome = operacao.Nome,
                                         TimeStamp = operacao.TimeStamp
                                     };
                return queryOperacoes;
            }
        }

        public List<OperacaoAgricolaBO> Lista()
        {
            // The query has no filter on Ativa, so inactive operations are listed too, and an
            // empty table gives an empty list.
            var opercaoes = QueryOperacoesBO.ToList();

            return opercaoes;
        }

        public OperacaoAgricolaBO Consulta(int idOperacao)
        {
            // Returns null when no operation has this id.
            var operacao = QueryOperacoesBO.FirstOrDefault(o => o.Id == idOperacao);
            return operacao;
        }
    }
}
