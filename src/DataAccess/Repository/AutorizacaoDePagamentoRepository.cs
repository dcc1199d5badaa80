/*
 * Loads payment authorizations with their items as business objects and saves them back as LINQ to
 * SQL entities. The two private queries project table rows into AutorizacaoDePagamentoBO and its
 * Item type. Each read method fetches the header rows first, then the items for the matching ids,
 * and hands those items to AdicionaItens. Salva writes the header before the items, and the adapta
 * overloads link entity and BO change notifications. Nothing here calls SubmitChanges, so inserts,
 * updates and deletes stay queued in Db until it is submitted.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using DataAccess.Entity;
using Domain.Financeiro;
using Domain;

namespace DataAccess.Repository
{
    public class AutorizacaoDePagamentoRepository : RepositoryBase, Domain.interfaces.IAutorizacaoDePagamentoRepository
    {
        /// <summary>
        /// Projection only: the BOs it yields are not tracked by Db, so saving has to fetch or
        /// create the entities again.
        /// </summary>
        private IQueryable<AutorizacaoDePagamentoBO> QueryAutorizacoes
        {
            get
            {
                return from autorizacao in Db.GetTable<AutorizacaoDePagamentoEntity>()
                       select new AutorizacaoDePagamentoBO()
                       {
                           DataDeReferencia = autorizacao.DataDeReferencia,
                           Id = autorizacao.Id,
                           IdContaCorrente = autorizacao.IdContaCorrente,
                           PagamentoAutorizado = autorizacao.PagamentoAutorizado,
                           TimeStamp = autorizacao.TimeStamp
                       };
            }
        }

        private IQueryable<AutorizacaoDePagamentoBO.Item> QueryItens
        {
            get
            {
                return from item in Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>()
                       select new AutorizacaoDePagamentoBO.Item()
                       {
                           Id = item.Id,
                           IdAutorizacao = item.IdAutorizacao,
                           IdContaAPagar = item.IdContaAPagar,
                           ValorAutorizado = item.ValorAutorizado
                       };
            }
        }

        public List<AutorizacaoDePagamentoBO> Lista(IEnumerable<int> idsAutorizacoes)
        {
            // Contains on the id list becomes an IN filter in SQL. ToLookup returns an empty
            // sequence for a missing key, so an authorization with no items still gets a call to
            // AdicionaItens with an empty sequence.
            List<AutorizacaoDePagamentoBO> autorizacoes = QueryAutorizacoes.Where(a => idsAutorizacoes.Contains(a.Id)).ToList();

            var itens = QueryItens.Where(i => idsAutorizacoes.Contains(i.IdAutorizacao)).ToLookup(i => i.IdAutorizacao);

            foreach (AutorizacaoDePagamentoBO autorizacao in autorizacoes)
                autorizacao.AdicionaItens(itens[autorizacao.Id]);

            return autorizacoes;
        }

        public List<AutorizacaoDePagamentoBO> Lista(int idContaCorrente, DateTime dataDeReferencia)
        {
            var autorizacoes = QueryAutorizacoes.Where(autorizacao => autorizacao.IdContaCorrente == idContaCorrente && autorizacao.DataDeReferencia == dataDeReferencia);

            List<AutorizacaoDePagamentoBO> retorno = autorizacoes.ToList();

            // Skips the item query when nothing matched, avoiding an IN over an empty list.
            if (retorno.Any())
            {
                List<int> idsAutorizacoes = retorno.Select(a => a.Id).Distinct().ToList();

                var itens = QueryItens.Where(item => idsAutorizacoes.Contains(item.IdAutorizacao));

                var lookupItens = itens.ToLookup(i => i.IdAutorizacao);

                foreach (AutorizacaoDePagamentoBO autorizacao in retorno)
                    autorizacao.AdicionaItens(lookupItens[autorizacao.Id]);
            }

            return retorno;
        }

        public AutorizacaoDePagamentoBO Consulta(int idAutorizacao)
        {
            // Returns null for an unknown Id without querying items.
            AutorizacaoDePagamentoBO bo = QueryAutorizacoes.FirstOrDefault(a => a.Id == idAutorizacao);

            if (bo == null)
                return null;

            var itens = QueryItens.Where(i => i.IdAutorizacao == idAutorizacao);

            bo.AdicionaItens(itens.ToList());

            return bo;
        }

        public AutorizacaoDePagamentoBO ConsultaAutorizacaoQueContemContaAPagar(int idContaAPagar)
        {
            // One payable may appear in several authorizations, and the one with the highest Id is
            // chosen. For example, items in authorizations 3 and 7 yield 7.
            var idsAutorizacoes = QueryItens.Where(i => i.IdContaAPagar == idContaAPagar).Select(i => i.IdAutorizacao).Distinct().ToList();

            if (!idsAutorizacoes.Any())
                return null;

            var autorizacao = QueryAutorizacoes.Where(a => idsAutorizacoes.Contains(a.Id)).OrderByDescending(a => a.Id).FirstOrDefault();

            // Null here means item rows point to an authorization id with no matching row.
            if (autorizacao == null)
                return null;

            var itens = QueryItens.Where(i => i.IdAutorizacao == autorizacao.Id);

            autorizacao.AdicionaItens(itens);

            return autorizacao;
        }

        public void Salva(AutorizacaoDePagamentoBO autorizacao)
        {
            salvaAutorizacao(autorizacao);
            salvaItens(autorizacao);
        }

        public void Salva(IEnumerable<AutorizacaoDePagamentoBO> autorizacoes)
        {
            // Each authorization is saved in turn; an exception part-way leaves the earlier ones
            // queued in Db.
            foreach (AutorizacaoDePagamentoBO autorizacao in autorizacoes)
                Salva(autorizacao);
        }

        public void Exclui(IEnumerable<int> idsAutorizacoes)
        {
            List<AutorizacaoDePagamentoEntity> autorizacoes =
                Db.GetTable<AutorizacaoDePagamentoEntity>().Where(a => idsAutorizacoes.Contains(a.Id)).ToList();

            // Any id without a row throws before anything is queued. A repeated id also throws:
            // for example, [4, 4] loads one row against a count of 2.
            if (autorizacoes.Count != idsAutorizacoes.Count())
                throw new Exception("Autorização não encontrada!");

            // Only the header rows are queued for deletion; their item rows are not touched here.
            Db.GetTable<AutorizacaoDePagamentoEntity>().DeleteAllOnSubmit(autorizacoes);
        }

        #region Métodos Privados

        private void salvaAutorizacao(AutorizacaoDePagamentoBO autorizacao)
        {
            // Id 0 marks a new authorization; any other Id must already exist or an exception is
            // thrown.
            if (autorizacao.Id == 0)
            {
                AutorizacaoDePagamentoEntity entity = new AutorizacaoDePagamentoEntity();
                
                adapta(autorizacao, entity);

                Db.GetTable<AutorizacaoDePagamentoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var temporaria = Db.GetTable<AutorizacaoDePagamentoEntity>().Cast<AutorizacaoDePagamentoEntity>()
                    .Where(a => a.Id == autorizacao.Id).FirstOrDefault();

                if (temporaria == null)
                    throw new Exception("Autorização não encontrada!");

                adapta(autorizacao, temporaria);
            }
        }

        private void salvaItens(AutorizacaoDePagamentoBO autorizacao)
        {
            // Holds the stored items of this authorization keyed by Id. Every key left after the
            // loop belongs to an item the BO no longer holds.
            Dictionary<int, ItemDeAutorizacaoDePagamentoEntity> itensTemporarios =
                Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>().Where(i => i.IdAutorizacao == autorizacao.Id).ToDictionary(i => i.Id);

            foreach (AutorizacaoDePagamentoBO.Item item in autorizacao.Itens)
            {
                // Matched items are removed from the map and updated in place; unmatched ones,
                // such as those with Id 0, are queued as inserts.
                if (itensTemporarios.ContainsKey(item.Id))
                {
                    ItemDeAutorizacaoDePagamentoEntity itemTemporario = itensTemporarios[item.Id];

                    itensTemporarios.Remove(item.Id);

                    adapta(item, itemTemporario);
                }
                else
                {
                    ItemDeAutorizacaoDePagamentoEntity entity = new ItemDeAutorizacaoDePagamentoEntity();

                    adapta(item, entity);
                    
                    Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>().InsertOnSubmit(entity);
                }
            }

            // Example: stored items 1, 2 and 3 with BO items 1, 3 and a new one give updates to 1
            // and 3, one insert, and the deletion of 2.
            if(itensTemporarios.Any())
                Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>().DeleteAllOnSubmit(itensTemporarios.Values);
        }

        private void adapta(AutorizacaoDePagamentoBO bo, AutorizacaoDePagamentoEntity entity)
        {
            entity.DataDeReferencia = bo.DataDeReferencia;
            entity.Id = bo.Id;
            entity.IdContaCorrente = bo.IdContaCorrente;
            entity.PagamentoAutorizado = bo.PagamentoAutorizado;
            Copia(bo.TimeStamp, entity.TimeStamp);

            // Subscribes the BO's EntityChanged to the entity's PropertyChanged, so the BO is
            // notified of later changes to the entity.
            entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
        }

        private void adapta(AutorizacaoDePagamentoBO.Item bo, ItemDeAutorizacaoDePagamentoEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdAutorizacao = bo.IdAutorizacao;
            entity.IdContaAPagar = bo.IdContaAPagar;
            entity.ValorAutorizado = bo.ValorAutorizado;

            // Items are linked both ways: entity changes reach the BO's EntityChanged, and BO
            // changes reach the entity's BOChanged.
            entity.PropertyChanged += new PropertyChangedEventHandler(bo.EntityChanged);
            bo.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
        }

        #endregion
    }
}
