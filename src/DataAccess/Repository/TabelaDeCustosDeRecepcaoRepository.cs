/*
 * Reads and writes cost tables through `Db` and translates each row into business objects, proxies
 * or DTOs. A cost table owns a set of faixas, each holding a moisture value (Umidade) and a cost
 * per ton. Reads return a table with its faixas sorted by Umidade, or null when the id is absent.
 * Saving goes table first, then faixas, because the faixas need the table's id. Database errors
 * that name known constraints are rethrown with user-facing messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Graos;
using Domain.interfaces;
using System.Data.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Repository
{
    public class TabelaDeCustosDeRecepcaoRepository :
        RepositoryBase,
        ITabelaDeCustosDeRecepcaoRepository
    {
        /// <summary>
        /// Composable query that projects each table row into a business object without its faixas;
        /// nothing runs until a caller enumerates or filters it.
        /// </summary>
        public IQueryable<TabelaDeCustosDeRecepcaoBO> QueryTabelas
        {
            get { 
                return from tabela in Db.GetTable<TabelaDeCustosDeRecepcaoEntity>()
                            select new TabelaDeCustosDeRecepcaoBO {
                              Ativa = tabela.Ativa,
                              Id = tabela.Id,
                              IdItemDeEstoque = tabela.IdItemDeEstoque,
                              Nome = tabela.Nome,
                              TimeStamp = tabela.TimeStamp
                          };
            }
        }

        /// <summary>
        /// Covers faixas of every table, so callers must filter by IdTabela themselves.
        /// </summary>
        public IQueryable<TabelaDeCustosDeRecepcaoBO.Faixa> QueryFaixas
        {
            get
            {
                return from faixa in Db.GetTable<FaixaDeCustoDeRecepcaoEntity>()
                       select new TabelaDeCustosDeRecepcaoBO.Faixa
                       {
                           CustoPorTonelada = faixa.CustoPorTonelada,
                           Id = faixa.Id,
                           IdTabela = faixa.IdTabela,
                           TimeStamp = faixa.TimeStamp,
                           Umidade = faixa.Umidade
                       };
            }
        }

        /// <summary>
        /// Runs two queries: one for the table, then, only if the table exists, one for its faixas.
        /// </summary>
        public TabelaDeCustosDeRecepcaoBO Consulta(int idTabela)
        {
            var q = QueryTabelas.Where(t => t.Id == idTabela);

            var r = q.FirstOrDefault();

            if (r == null)
                return null;

            // Sorting by Umidade ascending means AdicionaFaixas receives the faixas in moisture
            // order.
            var ql = QueryFaixas.Where(f => f.IdTabela == idTabela)
                                .OrderBy(f => f.Umidade);

            r.AdicionaFaixas(ql.ToList());

            return r;
        }

        /// <summary>
        /// Lightweight listing sorted by Nome; unlike the BO and DTO reads, the proxy carries no
        /// TimeStamp.
        /// </summary>
        public List<TabelaDeCustosDeRecepcaoProxy> ListaTabelas ()
        {
            var q = from tabela in Db.GetTable<TabelaDeCustosDeRecepcaoEntity>()
                      orderby tabela.Nome
                      select new TabelaDeCustosDeRecepcaoProxy{
                                  Ativa = tabela.Ativa,
                                  Id = tabela.Id,
                                  IdItemDeEstoque = tabela.IdItemDeEstoque,
                                  Nome = tabela.Nome
                              };

            return q.ToList();
        }

        /// <summary>
        /// Does the same work as Consulta but builds a DTO, and its faixas carry only Id, Umidade
        /// and CustoPorTonelada.
        /// </summary>
        public TabelaDeCustosDeRecepcaoDTO ConsultaTabela(int idTabela)
        {

            var q = from t in Db.GetTable<TabelaDeCustosDeRecepcaoEntity>().Cast<TabelaDeCustosDeRecepcaoEntity>()
                      where t.Id == idTabela
                      select new TabelaDeCustosDeRecepcaoDTO{
                                  Ativa = t.Ativa,
                                  Id = t.Id,
                                  IdItemDeEstoque = t.IdItemDeEstoque,
                                  Nome = t.Nome,
                                  TimeStamp = t.TimeStamp
                          };

            var r = q.FirstOrDefault();

            if (r == null)
                return null;

            var qf = from f in Db.GetTable<FaixaDeCustoDeRecepcaoEntity>()
                       where f.IdTabela == idTabela
                       orderby f.Umidade 
                       select new TabelaDeCustosDeRecepcaoDTO.Faixa{
                                  Id = f.Id,
                                  Umidade = f.Umidade,
                                  CustoPorTonelada = f.CustoPorTonelada,
                              };

            r.Faixas = qf.ToList();

            return r;
        }

        /// <summary>
        /// Order matters: for a new table, salvaTabela writes the generated Id back into the DTO,
        /// and salvaFaixas then uses it as the faixas' IdTabela.
        /// </summary>
        public void SalvaTabela(TabelaDeCustosDeRecepcaoDTO tabela)
        {
            salvaTabela(tabela);

            salvaFaixas(tabela);
        }

        /// <summary>
        /// Throws instead of returning quietly when the id matches no row.
        /// </summary>
        public void ExcluiTabela(int idTabela)
        {
            var tabela = Db.GetTable<TabelaDeCustosDeRecepcaoEntity>()
                          .Cast<TabelaDeCustosDeRecepcaoEntity>()
                          .Where(t => t.Id == idTabela)
                          .FirstOrDefault();

            if (tabela == null)
                throw new Exception(string.Format("Tabela {0} não encontrada!", idTabela));

            Db.GetTable<TabelaDeCustosDeRecepcaoEntity>().DeleteOnSubmit(tabela);

            Db.SubmitChanges();
        }

        private void salvaTabela(TabelaDeCustosDeRecepcaoDTO tabela)
        {
            try
            {
                // An Id of 0 marks a table that is not yet stored, so it is inserted instead of
                // updated.
                if (tabela.Id == 0)
                {
                    var t = new TabelaDeCustosDeRecepcaoEntity();

                    adapta(tabela, t);

                    Db.GetTable<TabelaDeCustosDeRecepcaoEntity>().InsertOnSubmit(t);

                    Db.SubmitChanges();

                    // Id and TimeStamp are read back only after SubmitChanges, since the database
                    // generates them on insert.
                    tabela.Id = t.Id;

                    tabela.TimeStamp = t.TimeStamp;
                }
                else
                {
                    var t = Db.GetTable<TabelaDeCustosDeRecepcaoEntity>()
                              .Cast<TabelaDeCustosDeRecepcaoEntity>()
                              .Where(tabel => tabel.Id == tabela.Id)
                              .FirstOrDefault();

                    if (t == null)
                        throw new Exception(string.Format("Tabela {0} não encontrada!", tabela.Id));

                    adapta(tabela, t);

                    Db.SubmitChanges();

                    tabela.TimeStamp = t.TimeStamp;
                }
            }
            catch (Exception e)
            {
                // A message containing a constraint name ending in _UK01 is mapped to a
                // duplicate-table message; any other error is rethrown unchanged.
                if (e.Message.ToUpper().Contains("_UK01"))
                    throw new Exception("Tabela já existe!");

                throw;
            }
        }

        private void salvaFaixas(TabelaDeCustosDeRecepcaoDTO tabela)
        {
            try
            {
                // Maps the table's stored faixas by Id; whatever is still in the map after the
                // loop is treated as removed by the caller.
                var mapaFaixa = new Dictionary<int, FaixaDeCustoDeRecepcaoEntity>(Db.GetTable<FaixaDeCustoDeRecepcaoEntity>()
                                          .Where(p => p.IdTabela == tabela.Id)
                                          .ToDictionary(i => i.Id));

                var lisFaixas = new List<FaixaDeCustoDeRecepcaoEntity>();

                foreach (var f in tabela.Faixas)
                {
                    FaixaDeCustoDeRecepcaoEntity fx;

                    // Matching faixas are taken out of the map so they are not deleted. If two DTO
                    // faixas share an Id, only the first reuses the row and the second is inserted
                    // as new.
                    if (mapaFaixa.ContainsKey(f.Id))
                    {
                        fx = mapaFaixa[f.Id];

                        mapaFaixa.Remove(f.Id);
                    }
                    else
                    {
                        // A new entity is queued for insert before adapta fills it; its fields are
                        // set before SubmitChanges sends it.
                        fx = new FaixaDeCustoDeRecepcaoEntity();

                        Db.GetTable<FaixaDeCustoDeRecepcaoEntity>()
                          .InsertOnSubmit(fx);
                    }

                    adapta(f, fx, tabela.Id);

                    // lisFaixas stays index-aligned with tabela.Faixas, which the Id copy-back
                    // after submit depends on.
                    lisFaixas.Add(fx);
                }

                // Example: stored Ids {5, 7}, DTO Ids [5, 0]. Row 5 is updated, a new row is
                // inserted, and 7 is left in the map, so it is deleted here.
                if (mapaFaixa.Any())
                    Db.GetTable<FaixaDeCustoDeRecepcaoEntity>()
                      .DeleteAllOnSubmit(mapaFaixa.Values);

                Db.SubmitChanges();

                // After submit, inserted faixas hold their generated Ids; in the example,
                // Faixas[1].Id changes from 0 to the new row's Id.
                for (int i = 0; i < tabela.Faixas.Count; i++)
                {
                    tabela.Faixas[i].Id = lisFaixas[i].Id;
                }
            }
            catch (Exception e)
            {
                // Maps constraint violations to messages: a repeated moisture value within a
                // table, or a faixa pointing at a missing table.
                if (e.Message.ToUpper().Contains("FAIXADECUSTODERECEPCAO_UK01"))
                    throw new Exception("Repetição de umidade!");

                if (e.Message.ToUpper().Contains("FAIXADECUSTODERECEPCAO_FK01"))
                    throw new Exception("Tabela inexistente!");

                throw;
            }
        }

        private void adapta(TabelaDeCustosDeRecepcaoDTO dto, TabelaDeCustosDeRecepcaoEntity entity)
        {
            entity.Ativa = dto.Ativa;
            entity.Id = dto.Id;
            entity.IdItemDeEstoque = dto.IdItemDeEstoque;
            entity.Nome = dto.Nome;
            
            Copia(dto.TimeStamp, entity.TimeStamp);
        }

        private void adapta(TabelaDeCustosDeRecepcaoDTO.Faixa bo, FaixaDeCustoDeRecepcaoEntity entity, int idTabela)
        {
            entity.CustoPorTonelada = bo.CustoPorTonelada;
            // IdTabela comes from the parameter rather than from the faixa DTO, so every faixa is
            // attached to the table being saved.
            entity.IdTabela = idTabela;
            entity.Umidade = bo.Umidade;
        }
    }
}
