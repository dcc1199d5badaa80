/*
 * Reads fleet readings and their exceptions as proxy lists, and queues inserts, updates and
 * deletes of readings and exceptions on the shared Db context without submitting them. Reading
 * queries go through the view and are projected by montaLeiturasProxy. Exception queries are
 * handed to montaExcecoesProxy. Writes go through the adapta overloads, which copy fields,
 * including Id, from a business object or proxy onto an entity. The caller must submit Db
 * afterwards for any queued change to reach the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.Proxy;
using Domain;
using Domain.Frotas;
using Domain.interfaces;

namespace DataAccess.Repository
{
#pragma warning disable 1591 // disable warning on missing comments
    public partial class LeituraFrotasRepository : RepositoryBase, ILeituraFrotasRepository
    {
        public List<LeituraFrotasProxy> ListaLeiturasProxy(DateTime dataInicial, DateTime dataFinal)
        {
            // The filter compares only the date part of each reading, and both ends are inclusive.
            // For example, with dataInicial on the 1st and dataFinal on the 10th, both at
            // midnight, a reading at 18:30 on the 10th has Date equal to the 10th and is kept.
            var lleiturasBase = from leitura in Db.GetTable<LeituraJMKDBView>()
                where leitura.DataEHora.Date >= dataInicial
                      && leitura.DataEHora.Date <= dataFinal
                select leitura;

            return montaLeiturasProxy(lleiturasBase);
        }

        public List<ExcecaoFrotasProxy> ListaExcecoesProxy()
        {
            // The inner join keeps only exceptions whose IdLeitura matches an existing reading.
            var lexecoesBase = from excecao in Db.GetTable<ExcecaoFrotasEntity>()
                join leitura in Db.GetTable<LeituraFrotasEntity>()
                    on excecao.IdLeitura equals leitura.Id
                select excecao;

            return montaExcecoesProxy(lexecoesBase);
        }

        public List<ExcecaoFrotasProxy> ListaExcecoesProxy(IEnumerable<int> idsExcecoes)
        {
            // The id list is translated into the query, so an empty list returns an empty result.
            var lexecoesBase = from excecao in Db.GetTable<ExcecaoFrotasEntity>()
                where idsExcecoes.Contains(excecao.Id)
                select excecao;

            return montaExcecoesProxy(lexecoesBase);
        }
#pragma warning restore 1591 // restore warning on missing comments

        /// <summary>
        /// Método para inclusão de nova leitura de frotas sem submeter alterações.
        /// Recomendável utilizar este método apenas para persistencias em bloco,
        /// com urilização de um objeto DataBase Intermediario.
        /// </summary>
        /// <param name="leitura">objeto para persistência</param>
        public void Inclui(LeituraFrotasBO leitura)
        {
            var leituraEntity = new LeituraFrotasEntity();
            adapta(leitura, leituraEntity);
            // From here on, changes to the entity are reported to the business object through
            // EntityChanged.
            leituraEntity.PropertyChanged += leitura.EntityChanged;

            Db.GetTable<LeituraFrotasEntity>().InsertOnSubmit(leituraEntity);

            // Each exception is queued in the same context as its reading. Exceptions are wired
            // both ways: entity changes reach the business object, and business object changes
            // reach the entity through BOChanged.
            foreach (var excecao in leitura.Excecoes)
            {
                var excecaoEntity = new ExcecaoFrotasEntity();
                adapta(excecao, excecaoEntity);
                excecaoEntity.PropertyChanged += excecao.EntityChanged;
                excecao.PropertyChanged += excecaoEntity.BOChanged;

                Db.GetTable<ExcecaoFrotasEntity>().InsertOnSubmit(excecaoEntity);
            }
        }

        public void AtualizaExcecoes(IEnumerable<ExcecaoFrotasProxy> excecoes)
        {
            // All persisted exceptions for the given ids are loaded in one query and keyed by Id,
            // so the loop below needs no query per item.
            var idsExcecoes = excecoes.Select(e => e.Id).ToList();
            var excecoesPersistidas = Db.GetTable<ExcecaoFrotasEntity>().Cast<ExcecaoFrotasEntity>()
                .Where(e => idsExcecoes.Contains(e.Id)).ToDictionary(e => e.Id);

            foreach (var excecao in excecoes)
            {
                // Id 0 marks a new exception to insert. A nonzero Id that is not in the database
                // is skipped without error.
                if (excecao.Id == 0)
                {
                    var excecaoEntity = new ExcecaoFrotasEntity();
                    adapta(excecao, excecaoEntity);
                    Db.GetTable<ExcecaoFrotasEntity>().InsertOnSubmit(excecaoEntity);
                }
                else
                {
                    if (!excecoesPersistidas.ContainsKey(excecao.Id))
                        continue;

                    var excecaoEntity = excecoesPersistidas[excecao.Id];
                    // The fields are copied onto an entity loaded from Db, so the context sees the
                    // change at the next submit.
                    adapta(excecao, excecaoEntity);
                }
            }
        }

        public void ExcluiExcecoes(IEnumerable<ExcecaoFrotasProxy> excecoes)
        {
            var idsExcecoes = excecoes.Select(e => e.Id).ToList();
            // Only ids that exist are deleted, and ids that are not found are ignored.
            var excecoesPersistidas = Db.GetTable<ExcecaoFrotasEntity>().Cast<ExcecaoFrotasEntity>()
                .Where(e => idsExcecoes.Contains(e.Id)).ToList();

            Db.GetTable<ExcecaoFrotasEntity>().DeleteAllOnSubmit(excecoesPersistidas);
        }

        #region auxiliares

        /// <summary>
        /// Método auxiliar para geração de listas de leituras proxy
        /// a partir de uma query definida.
        /// </summary>
        private List<LeituraFrotasProxy> montaLeiturasProxy(IQueryable<LeituraJMKDBView> queryBase)
        {
            // The result is ordered by Id, and ToList runs the query right away instead of
            // returning a deferred query.
            var lleiturasProxy = from leitura in queryBase.OrderBy(leitura => leitura.Id)
                select new LeituraFrotasProxy
                {
                    DataEHora = leitura.DataEHora,
                    Id = leitura.Id,
                    IdCliente = leitura.IdCliente,
                    NumeroDeExcecoes = leitura.NumeroDeExcecoes,
                    NumeroDeOrcamentos = leitura.NumeroDeOrcamentos,
                    NumeroDeOrdensDeServico = leitura.NumeroDeOrdensDeServico,
                    NumeroDeTaxasDeManutencao = leitura.NumeroDeTaxasDeManutencao
                };

            return lleiturasProxy.ToList();
        }

        private void adapta(LeituraFrotasBO bo, LeituraFrotasEntity entity)
        {
            entity.DataEHora = bo.DataEHora;
            entity.Id = bo.Id;
            entity.IdCliente = bo.IdCliente;
            entity.NumeroDeOrdensDeServico = bo.NumeroDeOrdensDeServico;
            entity.NumeroDeOrcamentos = bo.NumeroDeOrcamentos;
            entity.NumeroDeTaxasDeManutencao = bo.NumeroDeTaxasDeManutencao;
        }

        private void adapta(LeituraFrotasBO.Excecao bo, ExcecaoFrotasEntity entity)
        {
            entity.Descricao = bo.Descricao;
            entity.Id = bo.Id;
            entity.IdLeitura = bo.IdLeitura;
            entity.Numero = bo.Numero;
            entity.Objeto = bo.Objeto;
            entity.IdObjeto = bo.IdObjeto;
        }

        private void adapta(ExcecaoFrotasProxy proxy, ExcecaoFrotasEntity entity)
        {
            entity.Descricao = proxy.Descricao;
            entity.Id = proxy.Id;
            entity.IdLeitura = proxy.IdLeitura;
            entity.Numero = proxy.Numero;
            entity.Objeto = proxy.Objeto;
            entity.IdObjeto = proxy.IdObjeto;
        }

        #endregion
    }
}
