/*
 * Reads and writes livestock movements and their per-animal items through the Db context,
 * projecting entities into MovimentoDeRebanhoBO objects on read and copying them back onto
 * entities on write. Salva runs salvaMovimento and then salvaItens for each movement. Each step
 * inserts or updates depending on whether the Id is 0, and wires PropertyChanged handlers between
 * each entity and its business object. The save, delete and unlink methods only queue changes on
 * the context. Only the two Vincula methods call SubmitChanges, which also sends anything queued
 * before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Entity;
using Domain.Pecuaria;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class MovimentoDeRebanhoRepository : RepositoryBase, IMovimentoDeRebanhoRepository
    {
        /// <summary>
        /// Projects each movement row into a new MovimentoDeRebanhoBO, so results are plain objects
        /// rather than tracked entities; saving them goes through salvaMovimento, which reloads the
        /// entity by Id. The query runs only when enumerated, and each read of the property builds
        /// it again.
        /// </summary>
        private IQueryable<MovimentoDeRebanhoBO> QueryMovimentos
        {
            get
            {
                var query = Db.GetTable<MovimentoDeRebanhoEntity>()
                               .Select(movimento => new MovimentoDeRebanhoBO()
                               {
                                   Data = movimento.Data,
                                   Id = movimento.Id,
                                   IdEmpresaGTA = movimento.IdEmpresaGTA,
                                   IdLocal = movimento.IdLocal,
                                   IdPesagemVacinacao = movimento.IdPesagemVacinacao,
                                   IdTipoDeMovimento = movimento.IdTipoDeMovimento,
                                   NumeroDaGTA = movimento.NumeroDaGTA,
                                   NumeroDocumento = movimento.NumeroDocumento,
                                   PrecoUnitario = movimento.PrecoUnitario,
                                   UnidadeDoPreco = movimento.UnidadeDoPreco,
                                   TimeStamp = movimento.TimeStamp,
                               });

                return query;
            }
        }


        /// <summary>
        /// Same kind of projection for the per-animal rows; IdMovimento is carried over so callers
        /// can filter items by their movement.
        /// </summary>
        private IQueryable<MovimentoDeRebanhoBO.Item> QueryItens
        {
            get
            {
                var query = Db.GetTable<MovimentoDeAnimalEntity>()
                              .Select(movimento => new MovimentoDeRebanhoBO.Item()
                              {
                                  FaixaEtaria = movimento.FaixaEtaria,
                                  Id = movimento.Id,
                                  Idade = movimento.Idade,
                                  IdAnimal = movimento.IdAnimal,
                                  IdMovimento = movimento.IdMovimento,
                                  Observacoes = movimento.Observacoes,
                                  Peso = movimento.Peso,
                                  PesoCarcaca = movimento.PesoCarcaca,
                                  RendimentoCarcaca = movimento.RendimentoCarcaca,
                                  TimeStamp = movimento.TimeStamp,
                                  Valor = movimento.Valor,
                                  ValorFrete = movimento.ValorFrete,
                                  ValorComissao = movimento.ValorComissao,
                              });

                return query;
            }
        }


        /// <summary>
        /// Returns null when no movement has the given Id; otherwise the movement with its items
        /// attached.
        /// </summary>
        public MovimentoDeRebanhoBO Consulta(int idMovimento)
        {
            var movimento = QueryMovimentos.FirstOrDefault(m => m.Id == idMovimento);

            if (movimento == null)
                return null;

            // Passes the filtered item query rather than a list, so when the database is read
            // depends on how AdicionaItens enumerates it.
            movimento.AdicionaItens(QueryItens.Where(i => i.IdMovimento == idMovimento));

            return movimento;
        }


        /// <summary>
        /// The header must be saved first because salvaItens reads movimento.Id both to find stored
        /// items and to set IdMovimento on each item.
        /// </summary>
        public void Salva(MovimentoDeRebanhoBO movimento)
        {
            salvaMovimento(movimento);
            salvaItens(movimento);
        }

        /// <summary>
        /// Each movement goes through the same two steps in turn. Nothing is submitted here, so a
        /// failure such as an Id not found throws midway and leaves the earlier movements queued on
        /// the context.
        /// </summary>
        public void Salva(IEnumerable<MovimentoDeRebanhoBO> movimentos)
        {
            foreach (var movimento in movimentos)
            {
                salvaMovimento(movimento);
                salvaItens(movimento);
            }
        }


        /// <summary>
        /// Queues deletion of every movement whose IdPesagemVacinacao matches; no match simply
        /// queues nothing, and items and note links are not touched here.
        /// </summary>
        public void ExcluiMovimentosRelacionadosAPesagemVacinacao(int idPesagemVacinacao)
        {
            var movimentos = Db.GetTable<MovimentoDeRebanhoEntity>()
                               .Where(movimento => movimento.IdPesagemVacinacao == idPesagemVacinacao);

            Db.GetTable<MovimentoDeRebanhoEntity>().DeleteAllOnSubmit(movimentos);
        }


        /// <summary>
        /// Loads the requested movements and throws before queuing any deletion if fewer rows come
        /// back than ids were given. The count compares the raw input with distinct rows: ids [3,
        /// 3] with movement 3 present give 2 - 1 = 1, so the method throws. An empty list deletes
        /// nothing.
        /// </summary>
        public void ExcluiMovimentos(IEnumerable<int> idsMovimentos)
        {
            var movimentos = Db.GetTable<MovimentoDeRebanhoEntity>()
                               .Cast<MovimentoDeRebanhoEntity>()
                               .Where(m => idsMovimentos.Contains(m.Id))
                               .ToList();

            // Example: ids [4, 9, 12] where only 4 and 9 exist give 3 - 2 = 1 and the message "1
            // movimento(s) não encontrado(s)!".
            int qtdNaoEncontradas = idsMovimentos.Count() - movimentos.Count;
            if (qtdNaoEncontradas > 0)
                throw new Exception(string.Format("{0} movimento(s) não encontrado(s)!", qtdNaoEncontradas));

            Db.GetTable<MovimentoDeRebanhoEntity>().DeleteAllOnSubmit(movimentos);
        }


        /// <summary>
        /// Inserts one link between a movement and a supplier note and submits at once, which also
        /// flushes whatever earlier calls left queued on the same context.
        /// </summary>
        public void VinculaNotaDeFornecedor(int idMovimento, int idNota)
        {
            try
            {
                var vinculo = new MovimentoDeRebanhoNotaFiscalDeFornecedorEntity();
                vinculo.IdMovimento = idMovimento;
                vinculo.IdNota      = idNota;
                
                Db.GetTable<MovimentoDeRebanhoNotaFiscalDeFornecedorEntity>().InsertOnSubmit(vinculo);
                Db.SubmitChanges();
            }
            catch (Exception ex)
            { 
                // Existe um índice que não permite que uma nota seja vinculada duas vezes ao mesmo movimento,
                // mas aqui não faz diferença.
                if (ex.Message.ToUpper().Contains("_UK01"))
                    return;

                // The message is upper-cased before matching, so the constraint name is found
                // whatever its case; a "_FK01" match becomes a movement-not-found error.
                if (ex.Message.ToUpper().Contains("_FK01"))
                    throw new Exception(string.Format("Movimento {0} não encontrado!", idMovimento));

                if (ex.Message.ToUpper().Contains("_UK01"))
                    throw new Exception(string.Format("Nota fiscal {0} não encontrada!", idNota));

                // Any other failure is rethrown unchanged, keeping its original stack trace.
                throw;
            }
        }


        /// <summary>
        /// Same flow as VinculaNotaDeFornecedor, applied to the link table for outgoing notes.
        /// </summary>
        public void VinculaNotaDeSaida(int idMovimento, int idNota)
        {
            try
            {
                var vinculo = new MovimentoDeRebanhoNotaFiscalDeSaidaEntity();
                vinculo.IdMovimento = idMovimento;
                vinculo.IdNota      = idNota;
                
                Db.GetTable<MovimentoDeRebanhoNotaFiscalDeSaidaEntity>().InsertOnSubmit(vinculo);
                Db.SubmitChanges();
            }
            catch (Exception ex)
            { 
                // Existe um índice que não permite que uma nota seja vinculada duas vezes ao mesmo movimento,
                // mas aqui não faz diferença.
                if (ex.Message.ToUpper().Contains("_UK01"))
                    return;

                if (ex.Message.ToUpper().Contains("_FK01"))
                    throw new Exception(string.Format("Movimento {0} não encontrado!", idMovimento));

                if (ex.Message.ToUpper().Contains("_UK01"))
                    throw new Exception(string.Format("Nota fiscal {0} não encontrada!", idNota));

                throw;
            }
        }


        /// <summary>
        /// Queues removal of every supplier-note link of the movement. When there are none it
        /// returns without touching the table, and nothing is submitted here.
        /// </summary>
        public void DesvinculaNotasDeFornecedores(int idMovimento)
        {
            var table = Db.GetTable<MovimentoDeRebanhoNotaFiscalDeFornecedorEntity>();

            var vinculos = table.Where(m => m.IdMovimento == idMovimento)
                                .ToList();

            if (vinculos.Any() == false)
                return; 

            table.DeleteAllOnSubmit(vinculos);
        }


        /// <summary>
        /// Same as DesvinculaNotasDeFornecedores, applied to the outgoing-note links.
        /// </summary>
        public void DesvinculaNotasDeSaida(int idMovimento)
        {
            var table = Db.GetTable<MovimentoDeRebanhoNotaFiscalDeSaidaEntity>();

            var vinculos = table.Where(m => m.IdMovimento == idMovimento)
                                .ToList();

            if (vinculos.Any() == false)
                return; 

            table.DeleteAllOnSubmit(vinculos);
        }


        /// <summary>
        /// Id 0 means a movement not yet stored, so a new entity is filled and queued for insert.
        /// Any other Id must match an existing row or the method throws. The loaded entity is
        /// tracked, so the copied values are written on the next submit.
        /// </summary>
        private void salvaMovimento(MovimentoDeRebanhoBO movimento)
        {
            if (movimento.Id == 0)
            {
                var entity = new MovimentoDeRebanhoEntity();

                adapta(movimento, entity);

                // From here on, property changes the entity raises are passed to
                // movimento.EntityChanged.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(movimento.EntityChanged);

                Db.GetTable<MovimentoDeRebanhoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<MovimentoDeRebanhoEntity>()
                               .Cast<MovimentoDeRebanhoEntity>()
                               .Where(m => m.Id == movimento.Id)
                               .FirstOrDefault();

                if (entity == null)
                    throw new Exception("Movimento não encontrado!");

                adapta(movimento, entity);

                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(movimento.EntityChanged);
            }
        }


        /// <summary>
        /// Reconciles stored items with movimento.Itens. Existing rows are loaded into a dictionary
        /// by Id; items with Id 0 are inserted, and matched ones are updated and removed from the
        /// dictionary. Whatever remains is queued for deletion. Example: stored items 5, 6 and 7
        /// with a list holding 5 and one new item give one update (5), one insert, and deletion of
        /// 6 and 7.
        /// </summary>
        private void salvaItens(MovimentoDeRebanhoBO movimento)
        {
            var itens = Db.GetTable<MovimentoDeAnimalEntity>()
                          .Where(p => p.IdMovimento == movimento.Id)
                          .ToDictionary(i => i.Id);

            foreach (var item in movimento.Itens)
            {
                if (item.Id == 0)
                {
                    var entity = new MovimentoDeAnimalEntity();

                    adapta(movimento.Id, item, entity);

                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item.EntityChanged);
                    // For a new movement movimento.Id is still 0 here, so the item gets
                    // IdMovimento 0. Subscribing the entity to the movement's PropertyChanged lets
                    // its MovimentoDeRebanhoChanged react when the movement changes later.
                    movimento.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.MovimentoDeRebanhoChanged);

                    Db.GetTable<MovimentoDeAnimalEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // An item with a nonzero Id that is not among this movement's stored items,
                    // including one that belongs to another movement, makes the save throw.
                    var entity = (itens.ContainsKey(item.Id) ? itens[item.Id] : null);

                    if (entity == null)
                        throw new Exception(string.Format("Item {0} não encontrado!", item.Id));

                    adapta(movimento.Id, item, entity);

                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item.EntityChanged);
                    movimento.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.MovimentoDeRebanhoChanged);

                    // Removing the matched Id keeps this row out of the deletion after the loop.
                    itens.Remove(item.Id);
                }
            }

            // Runs after the loop, so stored items left out of movimento.Itens are deleted; an
            // empty Itens list deletes every stored item of the movement.
            Db.GetTable<MovimentoDeAnimalEntity>().DeleteAllOnSubmit(itens.Values);
        }


        /// <summary>
        /// Copies every header field including Id onto the entity; on an insert that Id is 0.
        /// </summary>
        private void adapta(MovimentoDeRebanhoBO bo, MovimentoDeRebanhoEntity entity)
        {
            entity.Data                 = bo.Data;
            entity.Id                   = bo.Id;
            entity.IdEmpresaGTA         = bo.IdEmpresaGTA;
            entity.IdLocal              = bo.IdLocal;
            entity.IdPesagemVacinacao   = bo.IdPesagemVacinacao;
            entity.IdTipoDeMovimento    = bo.IdTipoDeMovimento;
            entity.NumeroDaGTA          = bo.NumeroDaGTA;
            entity.NumeroDocumento      = bo.NumeroDocumento;
            entity.PrecoUnitario        = bo.PrecoUnitario;
            entity.UnidadeDoPreco       = bo.UnidadeDoPreco;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }


        /// <summary>
        /// Copies the item fields but neither Id nor TimeStamp, so a new entity keeps its default
        /// key and a loaded one keeps its own. IdMovimento comes from the parameter rather than
        /// from the item.
        /// </summary>
        private void adapta(int idMovimentoDeRebanho, MovimentoDeRebanhoBO.Item bo, MovimentoDeAnimalEntity entity)
        {
            entity.FaixaEtaria          = bo.FaixaEtaria;
            entity.Idade                = bo.Idade;
            entity.IdAnimal             = bo.IdAnimal;
            entity.IdMovimento          = idMovimentoDeRebanho;
            entity.Observacoes          = bo.Observacoes;
            entity.Peso                 = bo.Peso;
            entity.PesoCarcaca          = bo.PesoCarcaca;
            entity.RendimentoCarcaca    = bo.RendimentoCarcaca;
            entity.Valor                = bo.Valor;
            entity.ValorFrete           = bo.ValorFrete;
            entity.ValorComissao        = bo.ValorComissao;
        }
    }
}
