/*
 * Loads and saves feed batches, with their ingredient and destination rows, through the Db data
 * context. Reads project entity rows into new business objects and attach each batch's children;
 * ListaBateladas queries ids group by group and throws if any id is not found. Once CriaPool has
 * run, ConsultaBatelada answers from the preloaded dictionary only. SalvaBatelada writes the batch
 * row, then its ingredients, then its destinations, queuing inserts, updates and deletes on the
 * context and wiring PropertyChanged handlers between entities and business objects; none of these
 * methods submits the queued changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain;
using Domain.interfaces;
using DataAccess.Entity;
using Infra.TypeExtension;
using System.Linq.Expressions;
using Domain.Racoes;

namespace DataAccess.Repository
{
    public class BateladaDeRacaoRepository : RepositoryBase, IBateladaDeRacaoRepository
    {
        /// <summary>
        /// Stays null until CriaPool runs. Once set, ConsultaBatelada reads only from it and
        /// returns null for an id that was not preloaded, even if that batch exists in the
        /// database.
        /// </summary>
        private Dictionary<int, BateladaDeRacaoBO> pool;
        #region queries
        /// <summary>
        /// A deferred query that builds a new BO per row with no children attached; a Where or
        /// FirstOrDefault applied to it is run by the database.
        /// </summary>
        private IQueryable<BateladaDeRacaoBO> QueryBateladas
        {
            get
            {
                return from batelada in Db.GetTable<BateladaDeRacaoEntity>() select new BateladaDeRacaoBO() { Id = batelada.Id, DataDeProducao = batelada.DataDeProducao, IdItemDeEstoque = batelada.IdItemDeEstoque, IsAvulsa = batelada.IsAvulsa, NumeroDaBatelada = batelada.NumeroDaBatelada, Observacoes = batelada.Observacoes, QuantidadeAProduzir = batelada.QuantidadeAProduzir, QuantidadeProduzida = batelada.QuantidadeProduzida, TimeStamp = batelada.TimeStamp };
            }
        }

        private IQueryable<BateladaDeRacaoBO.Ingrediente> QueryIngredientes
        {
            get
            {
                return from ingrediente in Db.GetTable<IngredienteDeBateladaEntity>() select new BateladaDeRacaoBO.Ingrediente() { CustoMedio = ingrediente.CustoMedio, Id = ingrediente.Id, IdBatelada = ingrediente.IdBatelada, IdProduto = ingrediente.IdProduto, Quantidade = ingrediente.Quantidade, TimeStamp = ingrediente.TimeStamp };
            }
        }

        private IQueryable<BateladaDeRacaoBO.Destino> QueryDestinos
        {
            get
            {
                return from destino in Db.GetTable<DestinoDeBateladaEntity>() select new BateladaDeRacaoBO.Destino() { Id = destino.Id, IdBatelada = destino.IdBatelada, IdItemDePedido = destino.IdItemDePedido, Quantidade = destino.Quantidade, TimeStamp = destino.TimeStamp };
            }
        }
        #endregion

        /// <summary>
        /// Fails, through ListaBateladas, if any id is missing or repeated, so the pool either
        /// holds every requested batch or is left unchanged.
        /// </summary>
        public void CriaPool(IEnumerable<int> idsBateladas)
        {
            pool = ListaBateladas(idsBateladas).ToDictionary(b => b.Id);
        }

        public BateladaDeRacaoBO ConsultaBatelada(int idBatelada)
        {
            if (pool != null)
                return (pool.ContainsKey(idBatelada) ? pool[idBatelada] : null);
            // Without a pool, a lookup costs three queries: the batch row, then its ingredients,
            // then its destinations.
            BateladaDeRacaoBO batelada = QueryBateladas.FirstOrDefault(o => o.Id == idBatelada);
            if (batelada == null)
                return null;
            batelada.AdicionaIngredientes(QueryIngredientes.Where(d => d.IdBatelada == idBatelada));
            batelada.AdicionaDestinos(QueryDestinos.Where(d => d.IdBatelada == idBatelada));
            return batelada;
        }

        public List<BateladaDeRacaoBO> ListaBateladas(IEnumerable<int> idsBateladas)
        {
            var retorno = new List<BateladaDeRacaoBO>();
            // Ids are queried group by group, as Split returns them, so each Contains below covers
            // only one group's ids.
            var gruposDeIds = idsBateladas.ToList().Split(2000);
            foreach (var grupoDeIds in gruposDeIds)
            {
                var bateladas = QueryBateladas.Where(o => grupoDeIds.Contains(o.Id)).ToList();
                // A missing id or an id repeated within a group makes these counts differ. For
                // example, ids {4, 4, 9}, both existing, return 2 rows against 3 ids and throw.
                if (bateladas.Count != grupoDeIds.Count)
                    throw new Exception("Uma ou mais bateladas não foram encontradas!");
                // Children are fetched with one query per table per group, not per batch. A lookup
                // gives an empty sequence for a batch with no rows, so the Adiciona calls below
                // never receive null.
                var ingredientes = QueryIngredientes.Where(i => grupoDeIds.Contains(i.IdBatelada)).ToLookup(d => d.IdBatelada);
                var destinos = QueryDestinos.Where(d => grupoDeIds.Contains(d.IdBatelada)).ToLookup(d => d.IdBatelada);
                foreach (var batelada in bateladas)
                {
                    batelada.AdicionaIngredientes(ingredientes[batelada.Id]);
                    batelada.AdicionaDestinos(destinos[batelada.Id]);
                }
                retorno.AddRange(bateladas);
            }
            return retorno;
        }

        /// <summary>
        /// The batch row is handled before its child rows. Every change is only queued on the
        /// context.
        /// </summary>
        public void SalvaBatelada(BateladaDeRacaoBO batelada)
        {
            salvaBatelada(batelada);
            salvaIngredientes(batelada);
            salvaDestinos(batelada);
        }

        /// <summary>
        /// Only batch rows are queued for deletion here; their ingredient and destination rows are
        /// not touched. The same count check applies, so a missing or repeated id throws and
        /// nothing is queued.
        /// </summary>
        public void ExcluiBateladas(IEnumerable<int> idsBateladas)
        {
            var bateladas = Db.GetTable<BateladaDeRacaoEntity>().Cast<BateladaDeRacaoEntity>().Where(b => idsBateladas.Contains(b.Id)).ToList();
            if (bateladas.Count != idsBateladas.Count())
                throw new Exception("Uma ou mais bateladas a excluir não foram encontradas!");
            Db.GetTable<BateladaDeRacaoEntity>().DeleteAllOnSubmit(bateladas);
        }

        #region métodos privados
        /// <summary>
        /// Id 0 marks a batch not yet stored, which is inserted. Any other Id must match an
        /// existing row, or the method throws. Only the entity's PropertyChanged is forwarded to
        /// the BO; the BO's changes are not forwarded to the batch entity.
        /// </summary>
        private void salvaBatelada(BateladaDeRacaoBO batelada)
        {
            if (batelada.Id == 0)
            {
                var entity = new BateladaDeRacaoEntity();
                adapta(batelada, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(batelada.EntityChanged);
                Db.GetTable<BateladaDeRacaoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<BateladaDeRacaoEntity>().Cast<BateladaDeRacaoEntity>().FirstOrDefault(o => o.Id == batelada.Id);
                if (entity == null)
                    throw new Exception(string.Format("Batelada {0} não encontrada!", batelada.Id));
                adapta(batelada, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(batelada.EntityChanged);
            }
        }

        /// <summary>
        /// Syncs the stored ingredient rows with batelada.Ingredientes. Rows with Id 0 are
        /// inserted, and rows with other ids are updated. Stored rows left unmatched are deleted.
        /// For example, if the database holds 1, 2 and 3 and the BO holds 2 plus a new one, row 2
        /// is updated, the new row is inserted, and 1 and 3 are deleted.
        /// </summary>
        private void salvaIngredientes(BateladaDeRacaoBO batelada)
        {
            var tabelaIngredientes = Db.GetTable<IngredienteDeBateladaEntity>();
            var ingredientesEntities = tabelaIngredientes.Where(d => d.IdBatelada == batelada.Id).ToDictionary(d => d.Id);
            foreach (var ingrediente in batelada.Ingredientes)
            {
                if (ingrediente.Id == 0)
                {
                    var entity = new IngredienteDeBateladaEntity();
                    adapta(ingrediente, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ingrediente.EntityChanged);
                    // Handlers run both ways: entity changes reach the BO through EntityChanged,
                    // and BO changes reach the entity through BOChanged.
                    ingrediente.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
                    tabelaIngredientes.InsertOnSubmit(entity);
                }
                else
                {
                    // An id that belongs to another batch, or that already matched earlier in this
                    // loop, is not in the dictionary and throws.
                    if (!ingredientesEntities.ContainsKey(ingrediente.Id))
                        throw new Exception(string.Format("Ingrediente de batelada {0} não encontrado!", ingrediente.Id));
                    var entity = ingredientesEntities[ingrediente.Id];
                    // Removing the matched row leaves only the rows no longer in the BO, which are
                    // deleted after the loop.
                    ingredientesEntities.Remove(ingrediente.Id);
                    adapta(ingrediente, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ingrediente.EntityChanged);
                    ingrediente.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
                }
            }
            if (ingredientesEntities.Values.Any())
                tabelaIngredientes.DeleteAllOnSubmit(ingredientesEntities.Values);
        }

        /// <summary>
        /// Uses the same insert, update and delete rules as salvaIngredientes, applied to the
        /// destination rows.
        /// </summary>
        private void salvaDestinos(BateladaDeRacaoBO batelada)
        {
            var tabelaDestinos = Db.GetTable<DestinoDeBateladaEntity>();
            var destinoEntities = tabelaDestinos.Where(d => d.IdBatelada == batelada.Id).ToDictionary(d => d.Id);
            foreach (var destino in batelada.Destinos)
            {
                if (destino.Id == 0)
                {
                    var entity = new DestinoDeBateladaEntity();
                    adapta(destino, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(destino.EntityChanged);
                    destino.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
                    tabelaDestinos.InsertOnSubmit(entity);
                }
                else
                {
                    if (!destinoEntities.ContainsKey(destino.Id))
                        throw new Exception(string.Format("Destino de batelada {0} não encontrado!", destino.Id));
                    var entity = destinoEntities[destino.Id];
                    destinoEntities.Remove(destino.Id);
                    adapta(destino, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(destino.EntityChanged);
                    destino.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
                }
            }
            if (destinoEntities.Values.Any())
                tabelaDestinos.DeleteAllOnSubmit(destinoEntities.Values);
        }

        /// <summary>
        /// Id is never copied, so an existing entity keeps its own key. DataDeProducao.Value throws
        /// for a batch without a production date.
        /// </summary>
        private void adapta(BateladaDeRacaoBO batelada, BateladaDeRacaoEntity entity)
        {
            Copia(batelada.TimeStamp, entity.TimeStamp);
            entity.DataDeProducao = batelada.DataDeProducao.Value;
            entity.IsAvulsa = batelada.IsAvulsa;
            entity.NumeroDaBatelada = batelada.NumeroDaBatelada;
            entity.Observacoes = batelada.Observacoes;
            entity.QuantidadeAProduzir = batelada.QuantidadeAProduzir;
            entity.QuantidadeProduzida = batelada.QuantidadeProduzida;
            entity.IdItemDeEstoque = batelada.IdItemDeEstoque;
        }

        private void adapta(BateladaDeRacaoBO.Ingrediente ingrediente, IngredienteDeBateladaEntity entity)
        {
            entity.CustoMedio = ingrediente.CustoMedio;
            // The child's own IdBatelada is written as given, so it decides which batch the row is
            // stored under. TimeStamp and Id are not copied for children.
            entity.IdBatelada = ingrediente.IdBatelada;
            entity.IdProduto = ingrediente.IdProduto;
            entity.Quantidade = ingrediente.Quantidade;
        }

        private void adapta(BateladaDeRacaoBO.Destino destino, DestinoDeBateladaEntity entity)
        {
            // As with ingredients, the destination row is linked to whatever batch its IdBatelada
            // names.
            entity.IdBatelada = destino.IdBatelada;
            entity.IdItemDePedido = destino.IdItemDePedido;
            entity.Quantidade = destino.Quantidade;
        }
        #endregion
    }
}
