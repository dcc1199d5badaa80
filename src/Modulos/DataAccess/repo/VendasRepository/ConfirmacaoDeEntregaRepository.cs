/*
 * Maps delivery confirmations between the database tables and the ConfirmacaoDeEntregaBO
 * aggregate, for both reading and saving. Five IQueryable properties project each table into its
 * BO type. The read methods compose filters on those properties, then attach items and volumes to
 * each confirmation, and apropriations and classification readings to each item, using groups
 * keyed by parent Id. SalvaConfirmacao writes the header, then each item with its own children,
 * then the volumes. Each child set is reconciled against the rows already stored: matching Ids are
 * updated, unmatched BOs are inserted and leftover rows are deleted. Inserts and deletes are only
 * queued on the shared Db context with InsertOnSubmit or DeleteOnSubmit, and they reach the
 * database when that context submits its changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Vendas;

namespace DataAccess.Repository
{
    /// <summary>
    /// Read methods return null for single lookups or an empty list for the batch lookup when
    /// nothing matches. Write methods throw a plain Exception when an Id to update or delete has no
    /// stored row.
    /// </summary>
    public class ConfirmacaoDeEntregaRepository : RepositoryBase, IConfirmacaoDeEntregaRepository
    {
        /// <summary>
        /// Projects confirmation rows into BOs without running anything yet. Filters that callers
        /// add with Where or FirstOrDefault become part of the same database query, so only
        /// matching rows are read.
        /// </summary>
        public IQueryable<ConfirmacaoDeEntregaBO> QueryConfirmacoes
        {
            get
            {
                return from confirmacao in Db.GetTable<ConfirmacaoDeEntregaEntity>()
                       select new ConfirmacaoDeEntregaBO
                       {
                           DataDaEntrega = confirmacao.DataDaEntrega,
                           Id = confirmacao.Id,
                           IdNota = confirmacao.IdNota,
                           NumeroNFEntrada = confirmacao.NumeroNFEntrada,
                           NumeroRomaneioEntrada = confirmacao.NumeroRomaneioEntrada,
                           NumeroTicketEntrada = confirmacao.NumeroTicketEntrada,
                           TimeStamp = confirmacao.TimeStamp
                       };
            }
        }

        /// <summary>
        /// The inner join with the confirmation table gives each item its confirmation's IdNota,
        /// which lets callers filter items by note. An item row whose IdConfirmacao has no
        /// confirmation row is left out.
        /// </summary>
        public IQueryable<ConfirmacaoDeEntregaBO.Item> QueryItens
        {
            get
            {
                return from item in Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>()
                       join confirmacao in Db.GetTable<ConfirmacaoDeEntregaEntity>()
                       on item.IdConfirmacao equals confirmacao.Id
                       select new ConfirmacaoDeEntregaBO.Item 
                       {
                           Id = item.Id,
                           IdConfirmacao = item.IdConfirmacao,
                           IdItemDeNota = item.IdItemDeNota,
                           IdTabelaDeClassificacao = item.IdTabelaDeClassificacao,
                           QuantidadeBaseClassificacao = item.QuantidadeBaseClassificacao,
                           IdNota = confirmacao.IdNota,
                           PesoBruto = item.PesoBruto,
                           PesoLiquido = item.PesoLiquido,
                           Quantidade = item.Quantidade,
                           Tara = item.Tara,
                           TimeStamp = item.TimeStamp,
                           ValorTotal = item.ValorTotal,
                           ValorUnitario = item.ValorUnitario,
                       };
            }
        }

        /// <summary>
        /// Same shape as QueryItens: the join supplies IdNota to each volume and drops volumes that
        /// have no confirmation row.
        /// </summary>
        public IQueryable<ConfirmacaoDeEntregaBO.Volume> QueryVolumes
        {
            get
            {
                return from volume in Db.GetTable<VolumeDeConfirmacaoDeEntregaEntity>()
                       join confirmacao in Db.GetTable<ConfirmacaoDeEntregaEntity>()
                       on volume.IdConfirmacao equals confirmacao.Id
                       select new ConfirmacaoDeEntregaBO.Volume 
                       {
                           Id = volume.Id,
                           IdConfirmacao = volume.IdConfirmacao,
                           IdNota = confirmacao.IdNota,
                           IdVolumeDeNota = volume.IdVolumeDeNota,
                           PesoBruto = volume.PesoBruto,
                           PesoLiquido = volume.PesoLiquido,
                           Quantidade = volume.Quantidade,
                           TimeStamp = volume.TimeStamp,
                       };
            }
        }

        /// <summary>
        /// Projects apropriation rows without a join, so the read methods can only filter them by
        /// item Id.
        /// </summary>
        public IQueryable<ConfirmacaoDeEntregaBO.ApropriacaoPorContrato> QueryApropriacoes  {
            get
            {
                return from apropriacao in Db.GetTable<ApropriacaoDeEntregaAContratoDeVendaEntity>()
                       select new ConfirmacaoDeEntregaBO.ApropriacaoPorContrato
                       {
                           Id = apropriacao.Id,
                           IdContrato = apropriacao.IdContrato,
                           IdItemDeConfirmacaoDeEntrega = apropriacao.IdItemDeConfirmacaoDeEntrega,
                           Percentagem = apropriacao.Percentagem,
                           Quantidade = apropriacao.Quantidade,
                           TimeStamp = apropriacao.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Projects classification readings without a join; they belong to the aggregate only
        /// through IdItemDeConfirmacaoDeEntrega.
        /// </summary>
        public IQueryable<ConfirmacaoDeEntregaBO.ItemDeClassificacao> QueryItensDeClassificacao
        {
            get
            {
                return from classificacao in Db.GetTable<ItemDeClassificacaoNoDestinoEntity>()
                       select new ConfirmacaoDeEntregaBO.ItemDeClassificacao
                       {
                           Id = classificacao.Id,
                           IdItemDeConfirmacaoDeEntrega = classificacao.IdItemDeConfirmacaoDeEntrega,
                           IdVariavel = classificacao.IdVariavel,
                           IsDescontoFixado = classificacao.IsDescontoFixado,
                           Leitura = classificacao.Leitura,
                           PercentagemDesconto = classificacao.PercentagemDesconto,
                           QuantidadeBase = classificacao.QuantidadeBase,
                           QuantidadeDesconto = classificacao.QuantidadeDesconto,
                           TimeStamp = classificacao.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Loads full aggregates for a set of notes with a fixed number of queries: one for the
        /// headers, then one each for items, volumes, apropriations and classifications, however
        /// many notes are passed. A note may yield several confirmations, and all of them are
        /// returned. An empty or unmatched idsNotas returns an empty list without running the child
        /// queries.
        /// </summary>
        public List<ConfirmacaoDeEntregaBO> ListaConfirmacoesDasNotas(IEnumerable<int> idsNotas)
        {
            // Contains on the in-memory id collection is translated into an IN list inside the
            // query. ToList materializes the rows, so the same BO instances are filled below and
            // returned.
            var confirmacoes = (from confirmacao in QueryConfirmacoes
                                where idsNotas.Contains(confirmacao.IdNota)
                                select confirmacao).ToList();
            if(confirmacoes.Any())
            {
                // Example: confirmations 10 and 11 give idsConfirmacoes [10, 11]. Items 100 and
                // 101 under 10, plus 102 under 11, then give idsItens [100, 101, 102], which fetch
                // the per-item children in one query each.
                var idsConfirmacoes = confirmacoes.Select(c => c.Id).Distinct().ToList();
                var itens = QueryItens.Where(i => idsConfirmacoes.Contains(i.IdConfirmacao)).ToList();

                var idsItens = itens.Select(i => i.Id).ToList();
                // A lookup returns an empty sequence for a missing key. A confirmation without
                // items or volumes, or an item without apropriations or classifications, therefore
                // just receives nothing instead of failing.
                var itensPorConfirmacao = itens.ToLookup(i => i.IdConfirmacao);
                var volumesPorConfirmacao = QueryVolumes.Where(v => idsConfirmacoes.Contains(v.IdConfirmacao)).ToLookup(v => v.IdConfirmacao);

                var apropriacoesPorItem = QueryApropriacoes.Where(a => idsItens.Contains(a.IdItemDeConfirmacaoDeEntrega)).ToLookup(a => a.IdItemDeConfirmacaoDeEntrega);
                var classificacoesPorItem = QueryItensDeClassificacao.Where(c => idsItens.Contains(c.IdItemDeConfirmacaoDeEntrega)).ToLookup(c => c.IdItemDeConfirmacaoDeEntrega);
                // Attaches the grouped children in memory; this loop issues no further queries.
                foreach (var confirmacao in confirmacoes) {
					confirmacao.AdicionaItens(itensPorConfirmacao[confirmacao.Id].ToList());
					confirmacao.AdicionaVolumes(volumesPorConfirmacao[confirmacao.Id].ToList());

					// This loop reads confirmacao.Itens, so it is placed after AdicionaItens, and
					// the lookups are applied to the items just attached.
					foreach (var item in confirmacao.Itens)
					{
						item.AdicionaApropriacoes(apropriacoesPorItem[item.Id]);
						item.ItensDeClassificacao.AddRange(classificacoesPorItem[item.Id]);
					}
                }
            }
            return confirmacoes;
        }

        /// <summary>
        /// Loads one aggregate by confirmation Id and returns null when no row matches. Unlike the
        /// batch method, it passes items and volumes to AdicionaItens and AdicionaVolumes as
        /// unexecuted queries filtered by IdConfirmacao.
        /// </summary>
        public ConfirmacaoDeEntregaBO ConsultaConfirmacao(int idConfirmacao) {
            var confirmacao = QueryConfirmacoes.FirstOrDefault(c => c.Id == idConfirmacao);

            if (confirmacao != null) {
                confirmacao.AdicionaItens(QueryItens.Where(i => i.IdConfirmacao == idConfirmacao));
                confirmacao.AdicionaVolumes(QueryVolumes.Where(v => v.IdConfirmacao == idConfirmacao));
                
                // idsItens is a deferred projection over the attached items. It is evaluated when
                // the two queries below are translated, which gives one query for apropriations
                // and one for classifications.
                var idsItens = confirmacao.Itens.Select(i => i.Id);
                var apropriacoesPorItem = QueryApropriacoes.Where(a => idsItens.Contains(a.IdItemDeConfirmacaoDeEntrega)).ToLookup(a => a.IdItemDeConfirmacaoDeEntrega);
                var classificacoesPorItem = QueryItensDeClassificacao.Where(c => idsItens.Contains(c.IdItemDeConfirmacaoDeEntrega)).ToLookup(c => c.IdItemDeConfirmacaoDeEntrega);

                foreach (var item in confirmacao.Itens){
                    item.AdicionaApropriacoes(apropriacoesPorItem[item.Id]);
                    item.ItensDeClassificacao.AddRange(classificacoesPorItem[item.Id]);
                }
            }
            return confirmacao;
        }

        /// <summary>
        /// Loads the first confirmation whose IdNota matches, or returns null if there is none.
        /// </summary>
        public ConfirmacaoDeEntregaBO ConsultaConfirmacaoDaNota(int idNota)
        {
            var confirmacao = QueryConfirmacoes.FirstOrDefault(c => c.IdNota == idNota);

            if (confirmacao != null)
            {
                // Items and volumes are selected by the note Id that QueryItens and QueryVolumes
                // get through their join, not by the confirmation's Id.
                confirmacao.AdicionaItens(QueryItens.Where(i => i.IdNota == idNota));
                confirmacao.AdicionaVolumes(QueryVolumes.Where(v => v.IdNota == idNota));

                var idsItens = confirmacao.Itens.Select(i => i.Id);
                var apropriacoesPorItem = QueryApropriacoes.Where(a => idsItens.Contains(a.IdItemDeConfirmacaoDeEntrega)).ToLookup(a => a.IdItemDeConfirmacaoDeEntrega);
                var classificacoesPorItem = QueryItensDeClassificacao.Where(c => idsItens.Contains(c.IdItemDeConfirmacaoDeEntrega)).ToLookup(c => c.IdItemDeConfirmacaoDeEntrega);

                foreach (var item in confirmacao.Itens)
                {
                    item.AdicionaApropriacoes(apropriacoesPorItem[item.Id]);
                    item.ItensDeClassificacao.AddRange(classificacoesPorItem[item.Id]);
                }
            }
            return confirmacao;
        }

        /// <summary>
        /// Persists the aggregate in a fixed order: the header, then the items (each followed by
        /// its classifications and apropriations), then the volumes. An Exception from the header
        /// step stops the method before any child rows are processed.
        /// </summary>
        public void SalvaConfirmacao(ConfirmacaoDeEntregaBO confirmacao) {
            salvaConfirmacao(confirmacao);
            salvaItens(confirmacao);
            salvaVolumes(confirmacao);
        }
        
        /// <summary>
        /// Queues deletion of the confirmation row with this Id. It throws an Exception naming the
        /// Id when no row matches, so nothing is queued in that case.
        /// </summary>
        public void ExcluiConfirmacao(int id) {
            var tableConfirmacoes = Db.GetTable<ConfirmacaoDeEntregaEntity>();

            var confirmacaoRemover = tableConfirmacoes.Cast<ConfirmacaoDeEntregaEntity>()
					                     .Where(c => c.Id == id).FirstOrDefault();

            if (confirmacaoRemover == null) throw new Exception(string.Format("Confirmação de entrega {0} não encontrada!", id));

            tableConfirmacoes.DeleteOnSubmit(confirmacaoRemover);
        }

        /// <summary>
        /// Writes the header fields onto a table entity. Id 0 means a new confirmation, queued for
        /// insert. Any other Id must already exist in the table, otherwise an Exception is thrown
        /// before anything is queued.
        /// </summary>
        private void salvaConfirmacao(ConfirmacaoDeEntregaBO confirmacao) {
            var table = Db.GetTable<ConfirmacaoDeEntregaEntity>();

            if (confirmacao.Id == 0) {
                var entity = new ConfirmacaoDeEntregaEntity();
                copiaParaSalvar(entity);
                // Routes the entity's PropertyChanged notifications to the BO's EntityChanged
                // handler. The header is wired only in this direction, while the child rows below
                // are also wired from BO to entity.
                entity.PropertyChanged += confirmacao.EntityChanged;
                table.InsertOnSubmit(entity);
            }
            else {
                var entity = table.Cast<ConfirmacaoDeEntregaEntity>().Where(c => c.Id == confirmacao.Id).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Confirmação {0} não encontrada!", confirmacao.Id));

                copiaParaSalvar(entity);
                entity.PropertyChanged += confirmacao.EntityChanged;
            }

            // A local function that captures confirmacao. It copies the editable fields but not
            // Id, so an existing entity keeps its stored Id and a new one keeps its default.
            void copiaParaSalvar(ConfirmacaoDeEntregaEntity entity)
            {
                entity.DataDaEntrega = confirmacao.DataDaEntrega;
                entity.IdNota = confirmacao.IdNota;
                entity.NumeroNFEntrada = confirmacao.NumeroNFEntrada;
                entity.NumeroRomaneioEntrada = confirmacao.NumeroRomaneioEntrada;
                entity.NumeroTicketEntrada = confirmacao.NumeroTicketEntrada;

                Copia(confirmacao.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Reconciles the stored item rows of this confirmation with confirmacao.Itens, and saves
        /// each item's own children in the same pass.
        /// </summary>
        private void salvaItens(ConfirmacaoDeEntregaBO confirmacao) {
            var tableItens = Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>();
            
            // Every stored item of the confirmation starts as a deletion candidate keyed by Id.
            // Example: rows 5, 6 and 7 with BOs of Ids 5, 7 and 0 give updates to 5 and 7, an
            // insert for the BO with Id 0, and a deletion for row 6. For a new confirmation (Id
            // 0), the dictionary holds only rows whose IdConfirmacao is 0.
            var itensRemover = tableItens
                .Cast<ItemDeConfirmacaoDeEntregaEntity>()
				.Where(i => i.IdConfirmacao == confirmacao.Id)
				.ToDictionary(i => i.Id);

            foreach (var item in confirmacao.Itens) {
                // The matched key is removed, so a second BO with the same Id is not matched again
                // and goes to the insert branch. Several new BOs with Id 0 are each inserted.
                if (itensRemover.ContainsKey(item.Id)) {
                    var entity = itensRemover[item.Id];
                    copiaParaSalvar(item, entity);
                    // Two-way wiring: entity changes reach the BO through EntityChanged, and BO
                    // changes reach the entity through BOChanged.
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                    itensRemover.Remove(item.Id);
                } 
                else {
                    var entity = new ItemDeConfirmacaoDeEntregaEntity();
                    copiaParaSalvar(item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                    tableItens.InsertOnSubmit(entity);
                }

                // Runs for updated and new items alike, and uses the item's current Id to find its
                // stored classification and apropriation rows.
                salvaItensDeClassificacao(item);
                salvaApropriacoesAContratos(item);
            }

            // Rows still in the dictionary had no BO with their Id, so they are queued for
            // deletion.
            if (itensRemover.Count > 0) tableItens.DeleteAllOnSubmit(itensRemover.Values);

            // Copies every field except Id. IdConfirmacao is taken from the BO as it stands at
            // this moment.
            void copiaParaSalvar(ConfirmacaoDeEntregaBO.Item bo, ItemDeConfirmacaoDeEntregaEntity entity)
            {
                entity.IdConfirmacao = bo.IdConfirmacao;
                entity.IdItemDeNota = bo.IdItemDeNota;
                entity.IdTabelaDeClassificacao = bo.IdTabelaDeClassificacao;
                entity.PesoBruto = bo.PesoBruto;
                entity.PesoLiquido = bo.PesoLiquido;
                entity.Quantidade = bo.Quantidade;
                entity.QuantidadeBaseClassificacao = bo.QuantidadeBaseClassificacao;
                entity.Tara = bo.Tara;
                entity.ValorTotal = bo.ValorTotal;
                entity.ValorUnitario = bo.ValorUnitario;

                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Applies the same update, insert and delete reconciliation as salvaItens to the volumes.
        /// Volumes have no child rows, so nothing more is saved for each one.
        /// </summary>
        private void salvaVolumes(ConfirmacaoDeEntregaBO confirmacao) {
            var tableVolumes = Db.GetTable<VolumeDeConfirmacaoDeEntregaEntity>();
            
            var itensRemover = tableVolumes
				.Cast<VolumeDeConfirmacaoDeEntregaEntity>()
				.Where(i => i.IdConfirmacao == confirmacao.Id)
				.ToDictionary(i => i.Id);

            foreach (var volume in confirmacao.Volumes) {
                if (itensRemover.ContainsKey(volume.Id)) {
                    var entity = itensRemover[volume.Id];
                    copiaParaSalvar(volume, entity);
                    entity.PropertyChanged += volume.EntityChanged;
                    volume.PropertyChanged += entity.BOChanged;
                    itensRemover.Remove(volume.Id);
                } 
                else {
                    var entity = new VolumeDeConfirmacaoDeEntregaEntity();
                    copiaParaSalvar(volume, entity);
                    entity.PropertyChanged += volume.EntityChanged;
                    volume.PropertyChanged += entity.BOChanged;
                    tableVolumes.InsertOnSubmit(entity);
                }
            }

            // Stored volumes of this confirmation whose Id is not among confirmacao.Volumes are
            // queued for deletion.
            if (itensRemover.Count > 0) tableVolumes.DeleteAllOnSubmit(itensRemover.Values);

            void copiaParaSalvar(ConfirmacaoDeEntregaBO.Volume bo, VolumeDeConfirmacaoDeEntregaEntity entity)
            {
                entity.IdConfirmacao = bo.IdConfirmacao;
                entity.IdVolumeDeNota = bo.IdVolumeDeNota;
                entity.PesoBruto = bo.PesoBruto;
                entity.PesoLiquido = bo.PesoLiquido;
                entity.Quantidade = bo.Quantidade;

                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Reconciles the classification readings stored for one item with
        /// item.ItensDeClassificacao: it updates matches by Id, inserts the rest and deletes the
        /// leftovers.
        /// </summary>
        private void salvaItensDeClassificacao(ConfirmacaoDeEntregaBO.Item itemDeConfirmacao)
        {
            var tableClassificacao = Db.GetTable<ItemDeClassificacaoNoDestinoEntity>();

            var itensRemover = tableClassificacao
                .Where(i => i.IdItemDeConfirmacaoDeEntrega == itemDeConfirmacao.Id)
                .ToDictionary(i => i.Id);

            foreach (var classificacao in itemDeConfirmacao.ItensDeClassificacao)
            {
                if (itensRemover.ContainsKey(classificacao.Id))
                {
                    var entity = itensRemover[classificacao.Id];
                    copiaParaSalvar(classificacao, entity);
                    entity.PropertyChanged += classificacao.EntityChanged;
                    classificacao.PropertyChanged += entity.BOChanged;
                    itensRemover.Remove(classificacao.Id);
                }
                else
                {
                    var entity = new ItemDeClassificacaoNoDestinoEntity();
                    copiaParaSalvar(classificacao, entity);
                    entity.PropertyChanged += classificacao.EntityChanged;
                    classificacao.PropertyChanged += entity.BOChanged;
                    tableClassificacao.InsertOnSubmit(entity);
                }
            }

            // Readings of this item that no BO claimed are queued for deletion.
            if (itensRemover.Count > 0) tableClassificacao.DeleteAllOnSubmit(itensRemover.Values);

            void copiaParaSalvar(ConfirmacaoDeEntregaBO.ItemDeClassificacao bo, ItemDeClassificacaoNoDestinoEntity entity)
            {
                entity.IdItemDeConfirmacaoDeEntrega = bo.IdItemDeConfirmacaoDeEntrega;
                entity.IdVariavel = bo.IdVariavel;
                entity.IsDescontoFixado = bo.IsDescontoFixado;
                entity.Leitura = bo.Leitura;
                entity.PercentagemDesconto = bo.PercentagemDesconto;
                entity.QuantidadeBase = bo.QuantidadeBase;
                entity.QuantidadeDesconto = bo.QuantidadeDesconto;

                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }

        /// <summary>
        /// Applies the same reconciliation to the item's apropriations to sale contracts, matched
        /// by apropriation Id among the rows stored for this item.
        /// </summary>
        private void salvaApropriacoesAContratos(ConfirmacaoDeEntregaBO.Item itemDeConfirmacao)
        {
            var tableApropriacoes = Db.GetTable<ApropriacaoDeEntregaAContratoDeVendaEntity>();

            var itensRemover = tableApropriacoes
                .Cast<ApropriacaoDeEntregaAContratoDeVendaEntity>()
				.Where(i => i.IdItemDeConfirmacaoDeEntrega == itemDeConfirmacao.Id)
				.ToDictionary(i => i.Id);

            // If ApropriacoesAContratos is empty, every stored row stays in the dictionary, and
            // all of them are deleted below.
            foreach (var apropriacao in itemDeConfirmacao.ApropriacoesAContratos)
            {
                if (itensRemover.ContainsKey(apropriacao.Id))
                {
                    var entity = itensRemover[apropriacao.Id];
                    copiaParaSalvar(apropriacao, entity);
                    entity.PropertyChanged += apropriacao.EntityChanged;
                    apropriacao.PropertyChanged += entity.BOChanged;
                    itensRemover.Remove(apropriacao.Id);
                }
                else
                {
                    var entity = new ApropriacaoDeEntregaAContratoDeVendaEntity();
                    copiaParaSalvar(apropriacao, entity);
                    entity.PropertyChanged += apropriacao.EntityChanged;
                    apropriacao.PropertyChanged += entity.BOChanged;
                    tableApropriacoes.InsertOnSubmit(entity);
                }
            }

            if (itensRemover.Count > 0) tableApropriacoes.DeleteAllOnSubmit(itensRemover.Values);

            // Copies contract, item link, percentage and quantity. Id stays as the entity already
            // has it.
            void copiaParaSalvar(ConfirmacaoDeEntregaBO.ApropriacaoPorContrato bo, ApropriacaoDeEntregaAContratoDeVendaEntity entity)
            {
                entity.IdContrato = bo.IdContrato;
                entity.IdItemDeConfirmacaoDeEntrega = bo.IdItemDeConfirmacaoDeEntrega;
                entity.Percentagem = bo.Percentagem;
                entity.Quantidade = bo.Quantidade;

                Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }
    }
}
