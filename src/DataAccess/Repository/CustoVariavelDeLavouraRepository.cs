/*
 * Reads and saves the variable crop costs of one version by projecting the entity table into
 * business objects and mapping them back. QueryCustosVariaveis is a composable query that
 * ListaCustos filters by version. SalvaCustos loads that version's rows, updates or inserts one
 * entity per object through adapta, and queues deletion of the rows no object matched.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using d = Domain;
using g = Domain.PlanejamentoAgricola;

namespace DataAccess.Repository
{
    public class CustoVariavelDeLavouraRepository : RepositoryBase, ICustoVariavelDeLavouraRepository
    {
        /// <summary>
        /// Deferred query: each read builds a fresh projection that callers can keep composing
        /// before it runs.
        /// </summary>
        public IQueryable<g.CustoVariavelDeLavouraBO> QueryCustosVariaveis
        {
            get
            {
                return Db.GetTable<Entity.CustoVariavelDeLavouraEntity>().Select(custo => new d::PlanejamentoAgricola.CustoVariavelDeLavouraBO()
                {
                    CoeficienteDeUso = custo.CoeficienteDeUso,
                    CustoPorUnidadeDeArea = custo.CustoPorUnidadeDeArea,
                    CustoVariavelTotal = custo.CustoVariavelTotal,
                    Id = custo.Id,
                    IdContaContabil = custo.IdContaContabil,
                    IdItemDeEstoque = custo.IdItemDeEstoque,
                    IdLavoura = custo.IdLavoura,
                    IdServico = custo.IdServico,
                    IdVersao = custo.IdVersao,
                    NumeroDeAplicacoes = custo.NumeroDeAplicacoes,
                    PrecoDeCompra = custo.PrecoDeCompra,
                    TimeStamp = custo.TimeStamp
                });
            }
        }

        public List<g.CustoVariavelDeLavouraBO> ListaCustos(int idVersao)
        {
            return QueryCustosVariaveis.Where(c => c.IdVersao == idVersao).ToList();
        }

        /// <summary>
        /// Makes the stored rows of a version match the given objects, but only queues the changes
        /// on the context and writes nothing itself. Example: stored Ids 5, 6 and 7 with objects
        /// carrying Ids 0, 6 and 9 insert two rows, update 6 and delete 5 and 7.
        /// </summary>
        public void SalvaCustos(int idVersao, IEnumerable<g.CustoVariavelDeLavouraBO> custosVariaveis)
        {
            // An empty sequence returns here, so it leaves the version's rows untouched instead of
            // deleting them all.
            if (!custosVariaveis.Any())
                return;

            var table = Db.GetTable<Entity.CustoVariavelDeLavouraEntity>();
            var entities = table.Where(c => c.IdVersao == idVersao).ToDictionary(c => c.Id);

            foreach (g.CustoVariavelDeLavouraBO bo in custosVariaveis)
            {
                // An Id absent from the version becomes a new row, and so does a repeat of an Id
                // already updated and removed below.
                if (bo.Id == 0 || !entities.ContainsKey(bo.Id))
                {
                    var entity = new Entity.CustoVariavelDeLavouraEntity();
                    adapta(bo, entity);
                    // Any change the entity reports from this point on reaches bo.EntityChanged,
                    // while the copy done by adapta happens before the subscription.
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(bo.EntityChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    var entity = entities[bo.Id];
                    adapta(bo, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(bo.EntityChanged);
                    // Removing each matched row leaves in the dictionary just the rows to delete.
                    entities.Remove(entity.Id);
                }
            }

            table.DeleteAllOnSubmit(entities.Values);
        }

        private void adapta(g::CustoVariavelDeLavouraBO bo, Entity.CustoVariavelDeLavouraEntity entity)
        {
            entity.CoeficienteDeUso = bo.CoeficienteDeUso;
            entity.CustoPorUnidadeDeArea = bo.CustoPorUnidadeDeArea;
            entity.CustoVariavelTotal = bo.CustoVariavelTotal;
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdLavoura = bo.IdLavoura;
            entity.IdServico = bo.IdServico;
            entity.IdVersao = bo.IdVersao;
            entity.NumeroDeAplicacoes = bo.NumeroDeAplicacoes;
            entity.PrecoDeCompra = bo.PrecoDeCompra;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
