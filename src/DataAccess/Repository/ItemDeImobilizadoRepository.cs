/*
 * Reads and writes fixed-asset items through the LINQ to SQL context Db. Reads go through
 * QueryItens, which projects table rows into ItemDeImobilizadoBO objects. Writes copy those
 * objects back onto entities with adapta and stage them on Db. Items form a parent/component
 * hierarchy linked by IdItemPrincipal: reading attaches components to their parent, saving
 * reconciles a parent's component list with the stored rows, and deleting removes the components
 * before the parent. Once CriaPool has filled the shared pool field, Consulta answers from memory
 * instead of querying.
 */
#region Uses

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Helper;

using Domain.Imobilizado;
using Domain.interfaces;

#endregion Uses

namespace DataAccess.Repository
{
    public class ItemDeImobilizadoRepository : RepositoryBase, IItemDeImobilizadoRepository
    {
        #region Attributes (são os parâmetros internos de uma classe. Não são visualizados por outras classes. Quando begin por underline por exemplo _usuario, é para visualização, geralmente quando usa em classes estáticas)
        /// <summary>
        /// Null until CriaPool runs; after that, Consulta looks items up only here, so rows changed
        /// in the database later are not seen through Consulta.
        /// </summary>
        private Dictionary<int, ItemDeImobilizadoBO> pool;
        #endregion Attributes

        #region Properties de acesso ao poll (properties que conversam com o BD)

        /// <summary>
        /// Each access builds a new query that projects rows into business objects inside the
        /// expression, so callers can still add Where clauses that run in the database. The objects
        /// it yields are not entities, which is why saving goes through adapta onto a separately
        /// fetched or new entity.
        /// </summary>
        private IQueryable<ItemDeImobilizadoBO> QueryItens => Db.GetTable<ItemDeImobilizadoEntity>()
			.Select(item => new ItemDeImobilizadoBO
			{
				Adquirido = item.Adquirido,
				AnoDeFabricacao = item.AnoDeFabricacao,
				Ativo = item.Ativo,
				Capacidade = item.Capacidade,
				Chassi = item.Chassi,
				Codigo = item.Codigo,
				CodigoDeFrota = item.CodigoDeFrota,
				ConsomeCombustivel = item.ConsomeCombustivel,
				Cor = item.Cor,
				CpfCnpj = item.CpfCnpj,
				DataDeAquisicao = item.DataDeAquisicao,
				DataDaReforma = item.DataDaReforma,
				Descricao = item.Descricao,
				DescricaoDetalhada = item.DescricaoDetalhada,
				FrequenciaDeDepreciacao = item.FrequenciaDeDepreciacao,
				Funcao = item.Funcao,
				Id = item.Id,
				IdCategoria = item.IdCategoria,
				IdCentroDeCustoDepreciacao = item.IdCentroDeCustoDepreciacao,
				IdContaContabil = item.IdContaContabil,
				IdContaContabilDepreciacao = item.IdContaContabilDepreciacao,
				IdEmpresa = item.IdEmpresa,
				IdFazenda = item.IdFazenda,
				IdInscricaoEstadual = item.IdInscricaoEstadual,
				IdItemDeNotaFiscalDeFornecedor = item.IdItemDeNotaFiscalDeFornecedor,
				IdItemPrincipal = item.IdItemPrincipal,
				IdUnidadeDeMedida = item.IdUnidadeDeMedida,
				IdUnidadeDeNegocio = item.IdUnidadeDeNegocio,
				Localizacao = item.Localizacao,
				Marca = item.Marca,
				Modelo = item.Modelo,
				NumeroDeSerie = item.NumeroDeSerie,
				NumeroParcelasCiap = item.NumeroParcelasCiap,
				Observacoes = item.Observacoes,
				Placa = item.Placa,
				Potencia = item.Potencia,
				Quantidade = item.Quantidade,
				RelacaoDePosse = item.RelacaoDePosse,
				Renavam = item.Renavam,
				TaxaDeValorResidual = item.TaxaDeValorResidual,
				TipoDeUso = item.TipoDeUso,
                TimeStamp = item.TimeStamp,
				UnidadeDeTrabalho = item.UnidadeDeTrabalho,
				ValorAtual = item.ValorAtual,
				ValorDeAquisicao = item.ValorDeAquisicao,
				ValorDeMercado = item.ValorDeMercado,
				VidaUtil = item.VidaUtil
			});

        /* Cria um pool em memória indexado pelo Id
             * Todos os itens de imobilizado em memória
             */
        public void CriaPool()
        {
            //Todos os itens
            var itens = QueryItens.Select(item => item);
            //Items de segundo nivel = Componentes ou Equipamentos
            var componentes = QueryItens
							.Where(i => i.IdItemPrincipal != null);
            //Os itens vao para o pool indexado pelo seu Id (como o item será procurado)
            pool = itens.ToDictionary(i => i.Id);
            //Montar as referencias bidirecionais
            carregaComponentes(pool.Values, componentes);
        }

        /// <summary>
        /// The Ativo filter is applied in the query, so only active rows are loaded; components
        /// come back as plain items, not attached to their parents.
        /// </summary>
        public List<ItemDeImobilizadoBO> ListaItensAtivos()
        {
            var itens = QueryItens
				.Where(item => item.Ativo);
            return itens.ToList();
        }

        public List<ItemDeImobilizadoBO> ListaItensProprios(int idInscricaoEstadual)
        {
            // RelacaoDePosse must equal "Próprio" exactly, accent included, and the item must
            // belong to the given state registration; both conditions are applied in the query.
            var itens = QueryItens
							.Where(item => item.RelacaoDePosse == "Próprio"
                    && item.IdInscricaoEstadual == idInscricaoEstadual);
            return itens.ToList();
        }

		/// <summary>
		/// Recupera o item com seus eventuais componentes
		/// </summary>
		/// <param name="idItem"></param>
		/// <returns></returns>
		public ItemDeImobilizadoBO Consulta(int idItem)
		{
            // With a pool, a missing Id gives null without querying. Without a pool, the item and
            // its direct components are read in two queries.
            if (pool != null) return pool.ContainsKey(idItem) ? pool[idItem] : null;
                        var item = QueryItens.FirstOrDefault(i => i.Id == idItem);
            if (item == null) return null;
            // Components are the rows whose IdItemPrincipal is this item's Id; an item with none
            // receives an empty list.
            item.AdicionaComponentes(QueryItens
                .Where(i => i.IdItemPrincipal == idItem).ToList());
            return item;
		}

		/// <summary>
		/// Retorna o horimetro ou odometro de maior valor da tela de leituras de horimetro/odometro
		/// </summary>
		/// <param name="idItem"></param>
		/// <returns></returns>
		public int ConsultaUltimaLeituraDeHorimetroOdometro(int idItem)
		{
			// Any exception during the query or the conversion yields 0, so a caller gets 0 both
			// when the item has no readings and when reading fails.
			try
			{
				//Recupera das leituras o horimetro maximo
				var leituras = Db.GetTable<UltimaLeituraDeHorimetroOdometroDBView>()
					.Where(leitura => leitura.IdItemDeImobilizado == idItem)
					.Select(leitura => leitura.Valor);
				// Max runs over the readings view filtered by item, and its result is then
				// converted to int.
				return Convert.ToInt32(leituras.Max());
			}
			catch (Exception)
			{
				return 0;
			}
		}

        /// <summary>
        /// Salva um item de imobilizado e seus eventuais componentes
        /// </summary>
        /// <param name="item"></param>
        public void Salva(ItemDeImobilizadoBO item)
		{
			// salvaItem only stages the insert or update; in this method nothing is submitted
			// unless the item is new and has components, so other saves stay pending on Db until a
			// later SubmitChanges.
			salvaItem(item);
            // A new parent is submitted before its components, because salvaComponentes uses
            // item.Id as IdItemPrincipal for new components, and the entity's PropertyChanged is
            // wired to item.EntityChanged in salvaItem.
            if (item.Id == 0 && item.Componentes != null) Db.SubmitChanges();
            // Existing and new items with components both reach here; a null Componentes list
            // leaves stored components untouched, whereas an empty list deletes them all.
            if (item.Componentes != null) salvaComponentes(item);
		}

		/// <summary>
		/// Salva a frequência de depreciação em itens de imobilizado
		/// </summary>
		/// <param name="idsItens"></param>
		public void SalvaFrequenciaDeDepreciacao(IEnumerable<int> idsItens, string frequencia)
		{
			// idsItens is translated to an IN list in the query; ids with no row are ignored, and
			// an empty list changes nothing but SubmitChanges is still called.
			var itens = Db.ItensDeImobilizado.Where(i => idsItens.Contains(i.Id)).ToList();
			foreach (var item in itens)
			{
				item.FrequenciaDeDepreciacao = frequencia;
			}
			Db.SubmitChanges();
		}

		/// <summary>
		/// Salva a vida util em itens de imobilizado
		/// </summary>
		/// <param name="idsItens"></param>
		public void SalvaVidaUtil(IEnumerable<int> idsItens, int? vidaUtil)
		{
			// Same pattern as the frequency update; a null vidaUtil clears the value on every
			// matched row.
			var itens = Db.ItensDeImobilizado.Where(i => idsItens.Contains(i.Id)).ToList();
			foreach (var item in itens)
			{
				item.VidaUtil = vidaUtil;
			}
			Db.SubmitChanges();
		}

		/// <summary>
		/// Salva a taxa de valor residual em itens de imobilizado
		/// </summary>
		/// <param name="idsItens"></param>
		public void SalvaTaxaDeValorResidual(IEnumerable<int> idsItens, decimal? taxaDeValorResidual)
		{
			// Same pattern; a null rate clears it on every matched row.
			var itens = Db.ItensDeImobilizado.Where(i => idsItens.Contains(i.Id)).ToList();
			foreach (var item in itens)
			{
				item.TaxaDeValorResidual = taxaDeValorResidual;
			}
			Db.SubmitChanges();
		}

		/// <summary>
		/// Salva a conta contábil de depreciação em itens de imobilizado
		/// </summary>
		/// <param name="idsItens"></param>
		public void SalvaContaContabilDepreciacao(IEnumerable<int> idsItens, int? idContaContabilDepreciacao)
		{
			// Same pattern for the depreciation account id.
			var itens = Db.ItensDeImobilizado.Where(i => idsItens.Contains(i.Id)).ToList();
			foreach (var item in itens)
			{
				item.IdContaContabilDepreciacao = idContaContabilDepreciacao;
			}
			Db.SubmitChanges();
		}

		/// <summary>
		/// Salva um centro de custo na depreciação dos itens de imobilizado
		/// </summary>
		/// <param name="idsItens"></param>
		public void SalvaCentroDeCustoDepreciacao(IEnumerable<int> idsItens, int? idCentroDeCustoDepreciacao)
		{
			// Same pattern for the depreciation cost centre id.
			var itens = Db.ItensDeImobilizado.Where(i => idsItens.Contains(i.Id)).ToList();
			foreach (var item in itens)
			{
				item.IdCentroDeCustoDepreciacao = idCentroDeCustoDepreciacao;
			}
			Db.SubmitChanges();
		}

		/// <summary>
		/// Exclui um item de imobilizado com seus componentes, se existir
		/// </summary>
		/// <param name="idItem"></param>
		public void ExcluiItem(int idItem)
		{
			// Components are deleted and submitted first so that no row still points to the parent
			// through IdItemPrincipal. The two deletions use separate SubmitChanges calls, so
			// components stay deleted if the parent's deletion then fails.
			excluiComponentes(idItem);
			excluiItem(idItem);
		}

        /// <summary>
        /// Carrega os Componentes de Um item de Imobilizado
        /// </summary>
        /// <param name="itens"></param>
        /// <param name="componentes"></param>
        private void carregaComponentes(IEnumerable<ItemDeImobilizadoBO> itens,
                IEnumerable<ItemDeImobilizadoBO> componentes)
        {
            // The lookup returns an empty sequence for a key it lacks. With components whose
            // parents are 5, 5 and 7, item 5 gets two, item 7 one, and item 9 an empty list.
            var dic = componentes.ToLookup(c => c.IdItemPrincipal);
            foreach (var item in itens)
            {
                item.AdicionaComponentes(dic[item.Id].ToList());
            }
        }

        private void salvaItem(ItemDeImobilizadoBO item)
        {
            // An Id of 0 marks a new item; any other value must already exist, or an exception is
            // thrown.
            if (item.Id == 0)
            {
                var entity = new ItemDeImobilizadoEntity();
                adapta(item, entity);
                // The subscription lets the business object react to changes the context makes on
                // the entity during submit.
                entity.PropertyChanged += item.EntityChanged;
				Db.GetTable<ItemDeImobilizadoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // The tracked entity is loaded so that adapta overwrites its fields and the update
                // is picked up on the next SubmitChanges.
                var entity = Db.GetTable<ItemDeImobilizadoEntity>().Cast<ItemDeImobilizadoEntity>()
								.Where(i => i.Id == item.Id).FirstOrDefault();
                if (entity == null) throw new Exception(String.Format("Item {0} não encontrado!", item.Id));
				adapta(item, entity);
				entity.PropertyChanged += item.EntityChanged;
            }
        }

        /// <summary>
        /// Existing components are loaded into a dictionary, and each one matched below is removed
        /// from it; whatever is left is deleted. Example: stored components 10, 11 and 12; the list
        /// holds a new one, 10 still under this item and 12 with IdItemPrincipal null; the new one
        /// is inserted, 10 updated, 12 kept with no parent, and 11 deleted.
        /// </summary>
        private void salvaComponentes(ItemDeImobilizadoBO item)
        {
            /*Existentes */
            var componentes = Db.GetTable<ItemDeImobilizadoEntity>()
                .Where(p => p.IdItemPrincipal == item.Id).ToDictionary(i => i.Id);
            /*Novos ou alterados */
            foreach (var componente in item.Componentes)
            {
                if (componente.Id == 0) //Novo
                {
                    var entity = new ItemDeImobilizadoEntity();
                    // The parent link is set before adapta so the new row is inserted under this
                    // item.
                    componente.IdItemPrincipal = item.Id;
                    adapta(componente, entity);
                    entity.PropertyChanged += componente.EntityChanged;
                    // Events are wired both ways, so changes on either the entity or the component
                    // reach the other side.
                    componente.PropertyChanged += entity.BOChanged;
					Db.GetTable<ItemDeImobilizadoEntity>().InsertOnSubmit(entity);
                }
                else if (componente.Id > 0 && componente.IdItemPrincipal == item.Id &&
                   (componentes.ContainsKey(componente.Id))) // Algo foi alterado
                {
                    // A component that stays under this item is updated in place and taken out of
                    // the deletion set.
                    var entity = componentes[componente.Id];
                    adapta(componente, entity);
                    entity.PropertyChanged += componente.EntityChanged;
                    componente.PropertyChanged += entity.BOChanged;
                    componentes.Remove(componente.Id);
                }
                else if (componente.Id > 0 && componente.IdItemPrincipal != item.Id &&
                    !componentes.ContainsKey(componente.Id)) //Era um componente de outro
                {
                    // A component that came from another parent is loaded on its own; if its row
                    // no longer exists it is skipped, and otherwise it is moved under this item.
                    var entity = Db.GetTable<ItemDeImobilizadoEntity>().Cast<ItemDeImobilizadoEntity>()
                                    .Where(i => i.Id == componente.Id).FirstOrDefault();
                    if (entity == null) continue;
                    componente.IdItemPrincipal = item.Id;
                    adapta(componente, entity);
                    entity.PropertyChanged += componente.EntityChanged;
                    componente.PropertyChanged += entity.BOChanged;
                }
                else if (componente.Id > 0 && componente.IdItemPrincipal == null &&
                    componentes.ContainsKey(componente.Id)) //Nao é mais um componente
                {
                    // A component detached from this item is saved with no parent and removed from
                    // the deletion set, so its row is kept.
                    var entity = componentes[componente.Id];
					adapta(componente, entity);
					entity.PropertyChanged += componente.EntityChanged;
                    componente.PropertyChanged += entity.BOChanged;
                    componentes.Remove(componente.Id);
                }
            }
            //Itens removidos
            if (componentes.Any()) Db.GetTable<ItemDeImobilizadoEntity>().DeleteAllOnSubmit(componentes.Values);
        }

        private void excluiItem(int idItem)
        {
            try
            {
                // A missing row raises an exception inside the try; its message does not contain
                // "_FK", so it is rethrown unchanged.
                var item = Db.GetTable<ItemDeImobilizadoEntity>().Cast<ItemDeImobilizadoEntity>()
                    .Where(i => i.Id == idItem).FirstOrDefault();
                if (item == null) throw new Exception(String.Format("Item {0} não encontrado!", idItem));
                Db.GetTable<ItemDeImobilizadoEntity>().DeleteOnSubmit(item);
                Db.SubmitChanges();

            }
            catch (Exception e)
            {
                // A foreign key violation is recognised only by "_FK" appearing in the upper-cased
                // message and is replaced by a message saying the item has history; any other
                // error is rethrown with its original stack.
                if (e.Message.ToUpper().Contains("_FK")) throw new Exception("Item possui histórico. Exclusão não permitida!");
                throw;
            }
        }

        private void excluiComponentes(int idItem)
        {
            var componentes = Db.GetTable<ItemDeImobilizadoEntity>()
                            .Where(i => i.IdItemPrincipal == idItem)
                            .ToList();
            // Returning early skips a SubmitChanges when the item has no components.
            if (!componentes.Any()) return;
			Db.GetTable<ItemDeImobilizadoEntity>().DeleteAllOnSubmit(componentes);
			Db.SubmitChanges();
        }

        /// <summary>
        /// Copies every field from the business object onto the entity, Id and IdItemPrincipal
        /// included, so the object's values fully replace the entity's.
        /// </summary>
        private void adapta(ItemDeImobilizadoBO bo, ItemDeImobilizadoEntity entity)
        {
            entity.Adquirido = bo.Adquirido;
            entity.AnoDeFabricacao = bo.AnoDeFabricacao;
            entity.Ativo = bo.Ativo;
            entity.Capacidade = bo.Capacidade;
            entity.Chassi = bo.Chassi;
            entity.Codigo = bo.Codigo;
            entity.CodigoDeFrota = bo.CodigoDeFrota;
            entity.ConsomeCombustivel = bo.ConsomeCombustivel;
            entity.Cor = bo.Cor;
            entity.CpfCnpj = bo.CpfCnpj;
            entity.DataDeAquisicao = bo.DataDeAquisicao;
            entity.DataDaReforma = bo.DataDaReforma;
            entity.Descricao = bo.Descricao;
            entity.DescricaoDetalhada = bo.DescricaoDetalhada;
            entity.FrequenciaDeDepreciacao = bo.FrequenciaDeDepreciacao;
            entity.Funcao = bo.Funcao;
            entity.Id = bo.Id;
            entity.IdCategoria = bo.IdCategoria;
            entity.IdCentroDeCustoDepreciacao = bo.IdCentroDeCustoDepreciacao;
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdContaContabilDepreciacao = bo.IdContaContabilDepreciacao;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdFazenda = bo.IdFazenda;
            entity.IdInscricaoEstadual = bo.IdInscricaoEstadual;
            entity.IdItemDeNotaFiscalDeFornecedor = bo.IdItemDeNotaFiscalDeFornecedor;
            entity.IdItemPrincipal = bo.IdItemPrincipal;
            entity.IdUnidadeDeMedida = bo.IdUnidadeDeMedida;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.Localizacao = bo.Localizacao;
            entity.Marca = bo.Marca;
            entity.Modelo = bo.Modelo;
            entity.NumeroDeSerie = bo.NumeroDeSerie;
            entity.NumeroParcelasCiap = bo.NumeroParcelasCiap;
            entity.Observacoes = bo.Observacoes;
            entity.Placa = bo.Placa;
            entity.Potencia = bo.Potencia;
            entity.Quantidade = bo.Quantidade;
            entity.RelacaoDePosse = bo.RelacaoDePosse;
            entity.Renavam = bo.Renavam;
            entity.TaxaDeValorResidual = bo.TaxaDeValorResidual;
            entity.TipoDeUso = bo.TipoDeUso;
            entity.UnidadeDeTrabalho = bo.UnidadeDeTrabalho;
            entity.ValorAtual = bo.ValorAtual;
            entity.ValorDeAquisicao = bo.ValorDeAquisicao;
            entity.ValorDeMercado = bo.ValorDeMercado;
            entity.VidaUtil = bo.VidaUtil;
            // Unlike every other field, TimeStamp is passed to Copia instead of being assigned.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
        #endregion Methods
    }
}
