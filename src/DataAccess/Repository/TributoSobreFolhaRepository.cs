/*
 * Maps tax-on-payroll rows, their items and the items' rateios into the TributoSobreFolhaBO object
 * graph and saves that graph back. The three Query properties project table rows into BOs. The
 * read methods each run one query per level and join the levels in memory through lookups.
 * SalvaTributo reconciles the stored rows with the BO graph level by level, and only queues
 * inserts, updates and deletes on the tables Db returns.
 */
using DataAccess.Entity;
using Domain;
using Domain.Financeiro;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Repository
{
    public class TributoSobreFolhaRepository : RepositoryBase, ITributoSobreFolhaRepository
    {
        /// <summary>
        /// Deferred projection of every tribute row into a new BO; callers add Where clauses that
        /// are translated into the query before it executes.
        /// </summary>
        public IQueryable<TributoSobreFolhaBO> QueryTributos
        {
            get
            {
                return Db.GetTable<TributoSobreFolhaEntity>()
                    .Select(tributo => new TributoSobreFolhaBO()
                    {
                        AnoDeCompetencia = tributo.AnoDeCompetencia,
                        DataDeLancamento = tributo.DataDeLancamento,
                        DataDeVencimento = tributo.DataDeVencimento,
                        Id = tributo.Id,
                        IdEmpresa = tributo.IdEmpresa,
                        MesDeCompetencia = tributo.MesDeCompetencia,
                        TimeStamp = tributo.TimeStamp,
                        Valor = tributo.Valor
                    });
            }
        }

        public IQueryable<TributoSobreFolhaBO.Item> QueryItens
        {
            get
            {
                return Db.GetTable<ItemDeTributoSobreFolhaEntity>()
                    .Select(item => new TributoSobreFolhaBO.Item()
                    {
                        Id = item.Id,
                        IdReceitaESocial = item.IdReceitaESocial,
                        IdTributoSobreFolha = item.IdTributoSobreFolha,
                        TimeStamp = item.TimeStamp,
                        Valor = item.Valor
                    });
            }
        }

        /// <summary>
        /// A rateio row has no tribute id of its own, so it is joined to its item to take
        /// IdTributoSobreFolha; this lets callers filter rateios by tribute without a separate item
        /// query.
        /// </summary>
        public IQueryable<TributoSobreFolhaBO.Rateio> QueryRateios
        {
            get
            {
                return from item in Db.GetTable<ItemDeTributoSobreFolhaEntity>()
                       join rateio in Db.GetTable<RateioDeItemDeTributoSobreFolhaEntity>() on item.Id equals rateio.IdItemDeTributoSobreFolha
                       select new TributoSobreFolhaBO.Rateio
                       {
                           Id = rateio.Id,
                           IdCentroDeCustos = rateio.IdCentroDeCustos,
                           IdItemDeTributoSobreFolha = rateio.IdItemDeTributoSobreFolha,
                           IdTributoSobreFolha = item.IdTributoSobreFolha,
                           TimeStamp = rateio.TimeStamp,
                           Valor = rateio.Valor
                       };
            }
        }

        /// <summary>
        /// Runs three queries: tributes, then their items, then their rateios. It nests the results
        /// in memory, so the query count does not grow with the number of tributes; idsTributos is
        /// enumerated by each query.
        /// </summary>
        public List<TributoSobreFolhaBO> ListaTributos(IEnumerable<int> idsTributos)
        {
            var queryTributos = QueryTributos.Where(t => idsTributos.Contains(t.Id));

            var lstTributos = queryTributos.ToList();

            var queryItens = QueryItens.Where(i => idsTributos.Contains(i.IdTributoSobreFolha));

            // ToLookup returns an empty sequence for a missing key, so a tribute with no items
            // gets an empty set instead of an exception; for example, ids {1,2} with items only
            // under 1 give 2 an empty list.
            var lookupItens = queryItens.ToLookup(i => i.IdTributoSobreFolha);

            foreach (var tributo in lstTributos)
            {
                tributo.AdicionaItens(lookupItens[tributo.Id]);
            }

            // Rateios are keyed by item id rather than tribute id because each one is attached to
            // its own item in the loop below.
            var queryRateios = QueryRateios.Where(r => idsTributos.Contains(r.IdTributoSobreFolha));

            var lookupRateios = queryRateios.ToLookup(i => i.IdItemDeTributoSobreFolha);

            // This second pass must come after AdicionaItens above, since it walks tributo.Itens
            // to find where each rateio goes.
            foreach (var tributo in lstTributos)
            {
                foreach (var item in tributo.Itens)
                {
                    item.AdicionaRateios(lookupRateios[item.Id]);
                }
            }

            return lstTributos;
        }

        /// <summary>
        /// Same three-step load as the id-based overload, but the tribute ids come from the
        /// tributes found for the company and competence month.
        /// </summary>
        public List<TributoSobreFolhaBO> ListaTributos(int idEmpresa, int anoDeCompetencia, int mesDeCompetencia)
        {
            var queryTributos = QueryTributos.Where(t => t.IdEmpresa == idEmpresa && t.AnoDeCompetencia == anoDeCompetencia && t.MesDeCompetencia == mesDeCompetencia);

            var lstTributos = queryTributos.ToList();

            // Materialized to a list so the item and rateio queries filter on a fixed id set; if
            // no tribute matches, the set is empty and both later queries return nothing.
            var idsTributos = lstTributos.Select(t => t.Id).ToList();

            var queryItens = QueryItens.Where(i => idsTributos.Contains(i.IdTributoSobreFolha));

            var lookupItens = queryItens.ToLookup(i => i.IdTributoSobreFolha);

            foreach (var tributo in lstTributos)
            {
                tributo.AdicionaItens(lookupItens[tributo.Id]);
            }

            var queryRateios = QueryRateios.Where(r => idsTributos.Contains(r.IdTributoSobreFolha));

            var lookupRateios = queryRateios.ToLookup(i => i.IdItemDeTributoSobreFolha);

            foreach (var tributo in lstTributos)
            {
                foreach (var item in tributo.Itens)
                {
                    item.AdicionaRateios(lookupRateios[item.Id]);
                }
            }

            return lstTributos;
        }

        /// <summary>
        /// Returns null when no tribute has idTributo; otherwise loads its items and rateios with
        /// two more queries.
        /// </summary>
        public TributoSobreFolhaBO ConsultaTributo(int idTributo)
        {
            var tributo = QueryTributos.FirstOrDefault(a => a.Id == idTributo);

            if (tributo == null)
            {
                return null;
            }

            // The item query is passed unexecuted, so it runs when AdicionaItens enumerates it;
            // the loop below depends on the items being in tributo.Itens by then.
            tributo.AdicionaItens(QueryItens.Where(i => i.IdTributoSobreFolha == idTributo));

            var queryRateios = QueryRateios.Where(r => r.IdTributoSobreFolha == idTributo);

            var lookupRateios = queryRateios.ToLookup(i => i.IdItemDeTributoSobreFolha);

            foreach (var item in tributo.Itens)
            {
                item.AdicionaRateios(lookupRateios[item.Id]);
            }

            return tributo;
        }

        /// <summary>
        /// Tribute first, then items, then rateios; each step only queues changes, and none of them
        /// calls a submit.
        /// </summary>
        public void SalvaTributo(TributoSobreFolhaBO tributo)
        {
            salvaTributo(tributo);

            salvaItens(tributo);

            salvaRateios(tributo);
        }

        /// <summary>
        /// Id 0 marks a tribute that is not stored yet, which gets a new queued entity; any other
        /// id must match a stored row or an exception is thrown.
        /// </summary>
        private void salvaTributo(TributoSobreFolhaBO tributo)
        {
            var tabelaTributos = Db.GetTable<TributoSobreFolhaEntity>();

            if (tributo.Id == 0)
            {
                var entity = new TributoSobreFolhaEntity
                {
                    AnoDeCompetencia = tributo.AnoDeCompetencia,
                    DataDeLancamento = tributo.DataDeLancamento,
                    DataDeVencimento = tributo.DataDeVencimento,
                    IdEmpresa = tributo.IdEmpresa,
                    MesDeCompetencia = tributo.MesDeCompetencia,
                    Valor = tributo.Valor,
                };

                Copia(tributo.TimeStamp, entity.TimeStamp);

                // Forwards the entity's PropertyChanged to the BO's EntityChanged, so later
                // changes the entity raises reach the BO.
                entity.PropertyChanged += tributo.EntityChanged;

                tabelaTributos.InsertOnSubmit(entity);
            }
            else
            {
                // The entity is loaded from the table so that setting its properties below is what
                // changes the stored row.
                var entity = tabelaTributos.Cast<TributoSobreFolhaEntity>().Where(a => a.Id == tributo.Id).FirstOrDefault();

                if (entity == null)
                    throw new System.Exception(string.Format("Tributo {0} não encontrado!", tributo.Id));

                entity.AnoDeCompetencia = tributo.AnoDeCompetencia;
                entity.DataDeLancamento = tributo.DataDeLancamento;
                entity.DataDeVencimento = tributo.DataDeVencimento;
                entity.IdEmpresa = tributo.IdEmpresa;
                entity.MesDeCompetencia = tributo.MesDeCompetencia;
                entity.Valor = tributo.Valor;

                Copia(tributo.TimeStamp, entity.TimeStamp);

                entity.PropertyChanged += tributo.EntityChanged;
            }
        }

        /// <summary>
        /// Reconciles stored items with tributo.Itens. Stored items matched by id are updated,
        /// items with Id 0 are inserted, and stored items left unmatched are deleted. For example,
        /// stored items 5, 6 and 7 against BO items 5, 7 and a new one give two updates, one insert
        /// and a delete of 6.
        /// </summary>
        private void salvaItens(TributoSobreFolhaBO tributo)
        {
            var tabelaItens = Db.GetTable<ItemDeTributoSobreFolhaEntity>();

            // Loads every stored item of this tribute once, keyed by id, so each BO item is
            // matched without a separate query.
            var dicItens = tabelaItens.Where(i => i.IdTributoSobreFolha == tributo.Id).ToDictionary(i => i.Id);

            foreach (var item in tributo.Itens)
            {
                if (item.Id == 0)
                {
                    var entity = new ItemDeTributoSobreFolhaEntity
                    {
                        IdReceitaESocial = item.IdReceitaESocial,
                        IdTributoSobreFolha = item.IdTributoSobreFolha,
                        Valor = item.Valor,
                    };

                    Copia(item.TimeStamp, entity.TimeStamp);

                    entity.PropertyChanged += item.EntityChanged;
                    // Unlike the tribute, items are linked in both directions: BO changes reach
                    // the entity through BOChanged as well.
                    item.PropertyChanged += entity.BOChanged;

                    tabelaItens.InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero id not found among this tribute's stored items throws, including
                    // an item that belongs to another tribute.
                    if (!dicItens.ContainsKey(item.Id))
                        throw new System.Exception("Item de não encontrado!");

                    var entity = dicItens[item.Id];

                    entity.IdReceitaESocial = item.IdReceitaESocial;
                    entity.IdTributoSobreFolha = item.IdTributoSobreFolha;
                    entity.Valor = item.Valor;

                    Copia(item.TimeStamp, entity.TimeStamp);

                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;

                    // Removing matched ids leaves only stored items that have no BO counterpart;
                    // those are the ones deleted below.
                    dicItens.Remove(item.Id);
                }
            }

            tabelaItens.DeleteAllOnSubmit(dicItens.Values);
        }

        private void salvaRateios(TributoSobreFolhaBO tributo)
        {
            var tabelaRateios = Db.GetTable<RateioDeItemDeTributoSobreFolhaEntity>();

            var tabelaItens = Db.GetTable<ItemDeTributoSobreFolhaEntity>();

            // Stored rateios are found through the item join on the tribute id, so rateios under
            // items the BO no longer has are also in the dictionary, and they are deleted at the
            // end because no BO rateio removes them.
            var dicRateios = (from i in tabelaItens
                              join r in tabelaRateios on i.Id equals r.IdItemDeTributoSobreFolha
                              where i.IdTributoSobreFolha == tributo.Id
                              select r).ToDictionary(i => i.Id);

            foreach (var item in tributo.Itens)
            {
                foreach (var rateio in item.Rateios)
                {
                    // Same rule as for items: Id 0 inserts, a known id updates and is removed from
                    // the dictionary, and an unknown id throws.
                    if (rateio.Id == 0)
                    {
                        var entity = new RateioDeItemDeTributoSobreFolhaEntity
                        {
                            IdCentroDeCustos = rateio.IdCentroDeCustos,
                            IdItemDeTributoSobreFolha = rateio.IdItemDeTributoSobreFolha,
                            Valor = rateio.Valor,
                        };

                        Copia(rateio.TimeStamp, entity.TimeStamp);

                        entity.PropertyChanged += rateio.EntityChanged;
                        rateio.PropertyChanged += entity.BOChanged;

                        tabelaRateios.InsertOnSubmit(entity);
                    }
                    else
                    {
                        if (!dicRateios.ContainsKey(rateio.Id))
                            throw new System.Exception("Rateio de não encontrado!");

                        var entity = dicRateios[rateio.Id];

                        entity.IdCentroDeCustos = rateio.IdCentroDeCustos;
                        entity.IdItemDeTributoSobreFolha = rateio.IdItemDeTributoSobreFolha;
                        entity.Valor = rateio.Valor;

                        Copia(rateio.TimeStamp, entity.TimeStamp);

                        entity.PropertyChanged += rateio.EntityChanged;
                        rateio.PropertyChanged += entity.BOChanged;

                        dicRateios.Remove(rateio.Id);
                    }
                }
            }

            // Whatever is still in the dictionary had no matching BO rateio.
            tabelaRateios.DeleteAllOnSubmit(dicRateios.Values);
        }

        /// <summary>
        /// Queues deletion of the tribute rows whose ids are listed; this method queues no deletes
        /// for items or rateios, and ids with no row are ignored by the Contains filter.
        /// </summary>
        public void ExcluiTributos(IEnumerable<int> idsTributos)
        {
            var tabelaTributos = Db.GetTable<TributoSobreFolhaEntity>();

            var tributosQuery = tabelaTributos.Where(t => idsTributos.Contains(t.Id));

            tabelaTributos.DeleteAllOnSubmit(tributosQuery);
        }
    }
}
