/*
 * Reads and writes rows of the FaturavelEntity table through the LINQ to SQL context Db, and links
 * each row to a source through the Origem text and IdOrigem and to documents through
 * IdItemDeNotaFiscal or IdItemDeRecibo. Reads go through QueryFaturaveis, which projects the
 * FaturavelDBView view into FaturavelBO, so every list comes back in the same order. Writes load
 * or create FaturavelEntity instances and fill them with one of the adapta overloads. Salva,
 * Exclui and AlteraValores only queue changes in Db and leave SubmitChanges to the caller, while
 * the other writing methods submit before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using DataAccess.DBView;
using Domain.Vendas;
using Domain.interfaces;
using DataAccess.Entity;
using DataTransfer.DTO;
using Constants.VO;
using System.Data.Linq.SqlClient;
using Domain.entity;
using Domain.Compras;

namespace DataAccess.Repository
{
    public partial class FaturavelRepository : RepositoryBase, IFaturavelRepository
    {
        /// <summary>
        /// Deferred query over the view, never run here. Callers add filters to it, so the ordering
        /// by due date, then NomeDoSacado, then Id applies to every result built on it.
        /// </summary>
        private IQueryable<FaturavelBO> QueryFaturaveis
        {
            get
            {
                var queryFaturaveis = Db.GetTable<FaturavelDBView>()
                                        .OrderBy(faturavel => faturavel.DataDeVencimento)
                                        .ThenBy(faturavel => faturavel.NomeDoSacado)
                                        .ThenBy(faturavel => faturavel.Id);
                // View-only columns such as SaldoFaturamentoAntecipado and NomeDoSacado reach the
                // BO only through this projection, which is why the lookup methods below end by
                // calling Lista instead of returning entities.
                return
                    from faturavel in queryFaturaveis
                    select new FaturavelBO
                    {
                        DataDeVencimento = faturavel.DataDeVencimento,
                        Descricao = faturavel.Descricao,
                        Id = faturavel.Id,
                        IdCliente = faturavel.IdCliente,
                        IdEmpresa = faturavel.IdEmpresa,
                        IdItemDeNotaFiscal = faturavel.IdItemDeNotaFiscal,
                        IdOrigem = faturavel.IdOrigem,
                        Origem = faturavel.Origem,
                        Quantidade = faturavel.Quantidade,
                        Situacao = faturavel.Situacao,
                        TimeStamp = faturavel.TimeStamp,
                        UnidadeDeMedida = faturavel.UnidadeDeMedida,
                        ValorTotal = faturavel.ValorTotal,
                        ValorUnitario = faturavel.ValorUnitario,                        
                        IdSacado = faturavel.IdSacado,
                        IdServico = faturavel.IdServico,
                        IdUnidadeDeNegocio = faturavel.IdUnidadeDeNegocio,
                        IdContaDeReceita = faturavel.IdContaDeReceita,
                        IdContrato = faturavel.IdContrato,
                        SaldoFaturamentoAntecipado = faturavel.SaldoFaturamentoAntecipado,
                        ValorMateriais = faturavel.ValorMateriais,
                        ValorServicos = faturavel.ValorServicos,
                        NumeroDaDotacao = faturavel.NumeroDaDotacao,
                        NumeroDaNotaDeEmpenho = faturavel.NumeroDaNotaDeEmpenho,
                        NomeDoDepartamento = faturavel.NomeDoDepartamento,
                        NomeDaUnidade = faturavel.NomeDaUnidade,
                        NomeDoCentroDeCustos = faturavel.NomeDoCentroDeCustos,
                        PlacaOuIdentificacao = faturavel.PlacaOuIdentificacao,
                        DataDeCriacao = faturavel.DataDeCriacao,
                        Observacoes = faturavel.Observacoes,
                        ValorAjuste = faturavel.ValorAjuste
                    };
            }
        }
        /// <summary>
        /// The in-memory id list becomes part of the SQL filter, and the rows keep the view's
        /// ordering.
        /// </summary>
        public List<FaturavelBO> Lista(IEnumerable<int> idsFaturaveis)
        {
            return
                (from faturavel in this.QueryFaturaveis
                 where idsFaturaveis.Contains(faturavel.Id)
                 select faturavel).ToList();
        }
        public List<FaturavelBO> ListaFaturaveisRelacionadosANotaDeDebito(int idNotaDeDebito)
        {
            // IdOrigem of a debit-note item is used as a row Id, but only for items whose Origem
            // is "Fila de Faturamento".
            var queryItensDeNota = from itemDeNota in this.Db.GetTable<ItemDeNotaDeDebitoEntity>()
                                   where itemDeNota.IdNota == idNotaDeDebito
                                         && itemDeNota.Origem == "Fila de Faturamento"
                                   select itemDeNota.IdOrigem;
            var idsFaturaveis = queryItensDeNota.ToList();
            // Returns an empty list without a second query when the note has no matching items.
            return (idsFaturaveis.Any()) ? this.Lista(idsFaturaveis) : new List<FaturavelBO>();
        }
        public List<FaturavelBO> ListaFaturaveisRelacionadosANotaDeServicos(
            int idNotaDeServico)
        {
            // The join casts item.Id to int? because IdItemDeNotaFiscal is nullable, so rows with
            // no link can never match.
            var queryItensDeNota = from item in Db.GetTable<ItemDeNotaFiscalDeServicosEntity>()
                                   join faturavel in Db.GetTable<FaturavelEntity>()
                                   on (int?)item.Id equals faturavel.IdItemDeNotaFiscal
                                   where item.IdNota == idNotaDeServico
                                   select faturavel.Id;
            // The query is not run here. Any runs it once as an existence check, and Lista then
            // embeds the same query inside its own filter.
            var query = queryItensDeNota.Distinct();
            return query.Any() ? this.Lista(query)
                               : new List<FaturavelBO>();
        }
        public List<FaturavelBO> ListaFaturaveisRelacionadosAOrdemDeServicoFrotas(OrdemDeServicoFrotasBO ordemDeServico)
        {
            // Matches on client, the "Ordem de serviço" origin and IdOrigem equal to NumeroDaOS,
            // then reloads the matches through the view with Lista.
            var queryFaturaveis = from faturavel in Db.GetTable<FaturavelEntity>()
                                  where faturavel.IdCliente == ordemDeServico.IdCliente
                                        && faturavel.Origem == "Ordem de serviço"
                                        && faturavel.IdOrigem == ordemDeServico.NumeroDaOS
                                  select faturavel.Id;
            var idsFaturaveis = queryFaturaveis.ToList();
            return (idsFaturaveis.Any()) ? this.Lista(idsFaturaveis) : new List<FaturavelBO>();
        }
         public List<FaturavelBO> ListaFaturaveisDasOrigens(
            string origem,
            IEnumerable<int> idsOrigens)
        {
            // The result has no empty-input shortcut, so an empty idsOrigens still sends a query.
            var query = from faturavel in QueryFaturaveis
                        where faturavel.Origem == origem
                              && idsOrigens.Contains(faturavel.IdOrigem)
                        select faturavel;
            return query.ToList();
        }
        /// <summary>
        /// Returns null when no row has this Id.
        /// </summary>
        public FaturavelBO Consulta(int idFaturavel)
        {
            return (from f in QueryFaturaveis
                    where f.Id == idFaturavel
                    select f).FirstOrDefault();
        }
        public List<GenericoVO> ListaClientesRelacionadosAFaturaveis()
        {
            // Only rows whose IdEmpresa is in the list from EmpresaRepository are considered, so
            // clients known only through other companies are left out.
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            var query = from faturavel in Db.GetTable<FaturavelEntity>()
                        join cliente in Db.GetTable<ClienteFornecedorEntity>()
                        on faturavel.IdCliente equals cliente.Id
                        where idsEmpresas.Contains(faturavel.IdEmpresa)
                        select new GenericoVO
                        {
                            Id = faturavel.IdCliente,
                            Nome = cliente.NomeFantasia
                        };
            // Distinct runs over the Id and Nome pair in SQL before sorting, so one client appears
            // once per distinct NomeFantasia.
            return query.Distinct().OrderBy(c => c.Nome).ToList();
        }
        /// <summary>
        /// Queues an insert or an update but does not call SubmitChanges, so nothing is written
        /// until the caller submits Db.
        /// </summary>
        public void Salva(FaturavelBO faturavel)
        {
            var tabela = this.Db.GetTable<FaturavelEntity>();
            // An Id of 0 marks a new row; any other value must already exist or the method throws.
            if (faturavel.Id == 0)
            {
                var entity = new FaturavelEntity();
                this.adapta(faturavel, entity);
                // The handler is attached after adapta has filled the entity, so adapta's own
                // assignments are not reported to faturavel; only property changes made later
                // reach EntityChanged.
                entity.PropertyChanged +=
                    new PropertyChangedEventHandler(faturavel.EntityChanged);
                tabela.InsertOnSubmit(entity);
            }
            else
            {
                // An existing row is loaded into the context so that the changes made by adapta
                // are tracked as an update.
                var entity = 
                    (from e in tabela.Cast<FaturavelEntity>()
                     where e.Id == faturavel.Id
                     select e).FirstOrDefault();
                if (entity == null)
                    throw new Exception(
                            string.Format(
                                "Faturável {0} não encontrado!",
                                faturavel.Id));
                this.adapta(faturavel, entity);
                entity.PropertyChanged +=
                    new PropertyChangedEventHandler(faturavel.EntityChanged);
            }
            
        }
        /// <summary>
        /// Batch form of Salva that loads every existing row in one query instead of one query per
        /// item; like Salva, it does not submit.
        /// </summary>
        public void Salva(IEnumerable<FaturavelBO> faturaveis)
        {
            // A null or empty input returns before any query is run.
            if (faturaveis == null || !faturaveis.Any()) return;
            var tabela = this.Db.GetTable<FaturavelEntity>();
            // Only positive Ids are fetched. A negative Id is therefore never loaded and reaches
            // the throw below; for example, Id -1 is not 0, is missing from entities, and raises
            // "Faturável -1 não encontrado!".
            var ids =
                (from f in faturaveis
                 where f.Id > 0
                 select f.Id).ToList();
            // ToDictionary keys on Id, which gives constant-time lookup in the loop.
            var entities =
                (from f in tabela
                 where ids.Contains(f.Id)
                 select f).ToDictionary(i => i.Id);
            foreach(FaturavelBO faturavel in faturaveis)
                if (faturavel.Id == 0)
                {
                    var entity = new FaturavelEntity();
                    this.adapta(faturavel, entity);
                    entity.PropertyChanged +=
                        new PropertyChangedEventHandler(faturavel.EntityChanged);
                    tabela.InsertOnSubmit(entity);
                }
                else
                {
                    // If an Id is missing, the loop throws midway, and the items handled before it
                    // stay adapted or queued for insert in Db.
                    var entity = entities.ContainsKey(faturavel.Id)
                                    ? entities[faturavel.Id]
                                    : null;
                    if (entity == null)
                        throw new Exception(
                                string.Format(
                                    "Faturável {0} não encontrado!",
                                    faturavel.Id));
                    this.adapta(faturavel, entity); 
                    entity.PropertyChanged +=
                        new PropertyChangedEventHandler(faturavel.EntityChanged);
                }
        }
        /// <summary>
        /// Unlike Salva, this DTO path submits immediately and attaches no change handler.
        /// </summary>
        public void SalvaFaturavel(FaturavelDTO faturavel)
        {
            // Loads the existing row when Id is non-zero; a new entity is created otherwise.
            FaturavelEntity entity = (faturavel.Id == 0) ? new FaturavelEntity() :
                (from f in Db.GetTable<FaturavelEntity>().Cast<FaturavelEntity>()
                 where f.Id == faturavel.Id
                 select f).FirstOrDefault();
            if (entity == null)
                throw new Exception(String.Format("Faturável {0} não encontrado!",
                    faturavel.Id));
            // The adapta overload for FaturavelDTO leaves Observacoes untouched, so an update
            // through this path keeps the stored value.
            this.adapta(faturavel, entity);

            // adapta never sets Id, so a new entity still has Id 0 here, and only new entities are
            // queued for insert.
            if (entity.Id == 0) Db.GetTable<FaturavelEntity>().InsertOnSubmit(entity);
            Db.SubmitChanges();
        }
        /// <summary>
        /// Queues deletion of every row whose Id is listed; ids with no row are ignored, and the
        /// caller must submit.
        /// </summary>
        public void Exclui(IEnumerable<int> ids)
        {
            var tabela = this.Db.GetTable<FaturavelEntity>();
            var entities =
                (from f in tabela 
                where ids.Contains(f.Id)
                select f).ToList();
            tabela.DeleteAllOnSubmit(entities);
        }
        /// <summary>
        /// Removes the rows generated from the given service-contract items, but only when none of
        /// them has Situacao "Faturado".
        /// </summary>
        public void ExcluiFaturaveis(IEnumerable<ContratoDeServicosDTO.Item> itensDeContratoDeServicos)
        {
            var idsItens = itensDeContratoDeServicos.Select(i => i.Id).ToList();
            var queryFaturaveis = from faturavel in Db.GetTable<FaturavelEntity>()
                                  where faturavel.Origem == "Item de contrato de serviços"
                                        && idsItens.Contains(faturavel.IdOrigem)
                                  select faturavel;
            var faturaveis = queryFaturaveis.ToList();
            // The check runs on the whole set before any delete is queued, so either every
            // matching row is deleted or none is.
            var faturaveisEmitidos =
                faturaveis.Where(faturavel => faturavel.Situacao == "Faturado").ToList();
            if (faturaveisEmitidos.Any())
                throw new Exception("Item do contrato possui faturas emitidas e não pode ser excluído!");
            // The query is passed again rather than the loaded list; the context resolves it to
            // the same tracked instances.
            Db.GetTable<FaturavelEntity>().DeleteAllOnSubmit(queryFaturaveis);
            Db.SubmitChanges();
        }
        /// <summary>
        /// Frees the rows attached to the items of a service note: the link is cleared and the
        /// state returns to "Faturamento autorizado".
        /// </summary>
        public void DesvinculaFaturaveisDeNotaFiscalDeServicos(
            NotaFiscalDeServicosDTO nota)
        {
            var idsItensDeNota = nota.Itens.Select(i => i.Id).ToList();
            // A note with no items returns at once, without opening a query or submitting.
            if (!idsItensDeNota.Any()) return;
            var queryFaturaveis = from f in Db.GetTable<FaturavelEntity>()
                                  where f.IdItemDeNotaFiscal != null
                                        && idsItensDeNota.Contains(f.IdItemDeNotaFiscal.Value)
                                  select f;
            var itensEmitidos = queryFaturaveis.ToList();
            foreach(FaturavelEntity faturavel in itensEmitidos)
            {
                if (faturavel.IdItemDeNotaFiscal == null) continue;
                faturavel.IdItemDeNotaFiscal = null;
                faturavel.Situacao = "Faturamento autorizado";
            }
            Db.SubmitChanges();
        }
        /// <summary>
        /// Creates or refreshes the single row for a whole FolhaDeServicos, found by the "Folha de
        /// serviços" origin and the folha Id, and submits it.
        /// </summary>
        public void GeraFaturavel(FolhaDeServicos folha)
        {
            var faturavel =
                (from f in Db.GetTable<FaturavelEntity>()
                 where f.Origem == "Folha de serviços"
                 && f.IdOrigem == folha.Id
                 select f).FirstOrDefault();
            // Only a new row gets the "Aguardando autorização" state; an existing row keeps its
            // current Situacao while its other fields are refreshed.
            if (faturavel == null)
            {
                faturavel = new FaturavelEntity();
                faturavel.IdOrigem = folha.Id;
                faturavel.Origem = "Folha de serviços";
                faturavel.Situacao = "Aguardando autorização";
                Db.GetTable<FaturavelEntity>().InsertOnSubmit(faturavel);
            }
            // An explicit due date on the folha wins; otherwise CalculaVencimento supplies one.
            faturavel.DataDeVencimento = (folha.DataDeVencimento == null)
                                            ? folha.CalculaVencimento()
                                            : folha.DataDeVencimento.Value;
            // Description falls back in order: DescricaoParaNF, then DescricaoDosServicos, then a
            // generated text. For example, with both empty and folha Id 42, it becomes "Folha de
            // Serviços Número 42".
            faturavel.Descricao = (!String.IsNullOrEmpty(folha.DescricaoParaNF))
                                    ? folha.DescricaoParaNF
                                    : (!String.IsNullOrEmpty(folha.DescricaoDosServicos))
                                        ? folha.DescricaoDosServicos
                                        : String.Format("Folha de Serviços Número {0}", folha.Id);
            // IdCliente.Value throws InvalidOperationException when the folha has no client.
            faturavel.IdCliente = folha.IdCliente.Value;
            // The sacado defaults to the client when none is set.
            faturavel.IdSacado = (folha.IdSacado == null) ? folha.IdCliente.Value
                                    : folha.IdSacado.Value;
            faturavel.IdEmpresa = folha.IdEmpresa;
            faturavel.UnidadeDeMedida = folha.NomeDaUnidade;
            // Sums every item's quantity, including items marked IsTotal. Quantities 2 and 3 give
            // 5, and a folha with no items gives 0.
            faturavel.Quantidade = folha.Itens.Select(i => i.Quantidade).Sum();
            faturavel.ValorTotal = folha.ValorTotal;
            faturavel.ValorUnitario = folha.ValorUnitario;
            Db.SubmitChanges();
        }
        /// <summary>
        /// Creates or refreshes one row per non-total folha item, found by the "Item de folha de
        /// serviços" origin and the item Id, and writes all of them with one SubmitChanges.
        /// </summary>
        public void GeraFaturaveis(FolhaDeServicos folha)
        {
            var idsItensDeFolha = folha.Itens.Where(i => i.IsTotal == false)
                                        .Select(i => i.Id)
                                        .ToList();
            var query = from f in Db.GetTable<FaturavelEntity>()
                        where f.Origem == "Item de folha de serviços"
                        && idsItensDeFolha.Contains(f.IdOrigem)
                        select f;
            // ToDictionary throws if two rows share the same IdOrigem for this origin.
            var entities = query.ToDictionary(f => f.IdOrigem);
            // Only items currently in the folha are visited; existing rows for items that are no
            // longer present are not changed.
            foreach (ItemDeFolhaDeServicos item in folha.Itens.Where(i => i.IsTotal == false))
            {
                FaturavelEntity faturavel;
                if (entities.ContainsKey(item.Id))
                    faturavel = entities[item.Id];
                else
                {
                    faturavel = new FaturavelEntity();
                    faturavel.IdOrigem = item.Id;
                    faturavel.Origem = "Item de folha de serviços";
                    faturavel.Situacao = "Aguardando autorização";
                    Db.GetTable<FaturavelEntity>().InsertOnSubmit(faturavel);
                }

                // Without an explicit folha due date, each item computes its own from the folha's
                // final reference date and opening date.
                faturavel.DataDeVencimento =
                    (folha.DataDeVencimento == null)
                        ? item.CalculaVencimento(folha.DataDeReferenciaFinal, folha.DataDeAbertura)
                        : folha.DataDeVencimento.Value;
                faturavel.Descricao = item.DescricaoParaNF;
                faturavel.IdCliente = item.IdCliente.Value;
                // Here the sacado has no fallback to the client, so a null IdSacado throws
                // InvalidOperationException.
                faturavel.IdSacado = item.IdSacado.Value;
                faturavel.IdEmpresa = folha.IdEmpresa;
                faturavel.UnidadeDeMedida = item.NomeDaUnidade;
                faturavel.Quantidade = item.Quantidade;
                faturavel.ValorTotal = item.Valor;
                faturavel.ValorUnitario = item.ValorUnitario;
            }
            Db.SubmitChanges();
        }
        /// <summary>
        /// Sets the Situacao of the folha-level row and submits; throws when the folha has no such
        /// row.
        /// </summary>
        public void AtualizaSituacaoDeFaturavel(
            FolhaDeServicos folha,
            string situacao)
        {
            var faturavel =
                (from f in Db.GetTable<FaturavelEntity>()
                 where f.Origem == "Folha de serviços"
                 && f.IdOrigem == folha.Id
                 select f).FirstOrDefault();
            if (faturavel == null) throw new Exception("Faturável não encontrado!");
            faturavel.Situacao = situacao;
            Db.SubmitChanges();
        }
        /// <summary>
        /// Sets the same Situacao on the row of every non-total item, and every such item must have
        /// a row.
        /// </summary>
        public void AtualizaSituacaoDeFaturaveis(
            FolhaDeServicos folha,
            string situacao)
        {
            var idsItensDeFolha = folha.Itens.Where(i => i.IsTotal == false)
                                            .Select(i => i.Id)
                                            .ToList();
            var query = from f in Db.GetTable<FaturavelEntity>()
                        where f.Origem == "Item de folha de serviços"
                        && idsItensDeFolha.Contains(f.IdOrigem)
                        select f;
            var entities = query.ToDictionary(f => f.IdOrigem);
            foreach (ItemDeFolhaDeServicos item in folha.Itens.Where(i => i.IsTotal == false))
            {
                // Throwing on the first missing row happens before SubmitChanges, so this call
                // writes nothing in that case.
                if (!entities.ContainsKey(item.Id)) throw new Exception("Faturável não encontrado!");
                FaturavelEntity faturavel = entities[item.Id];
                faturavel.Situacao = situacao;
            }
            Db.SubmitChanges();
        }
        /// <summary>
        /// Deletes the row of each non-total folha item and submits the deletions together.
        /// </summary>
        public void AtualizaFaturaveis(
            FolhaDeServicos folha,
            string situacao)
        {
            var idsItensDeFolha = folha.Itens.Where(i => i.IsTotal == false)
                                            .Select(i => i.Id)
                                            .ToList();
            var query = from f in Db.GetTable<FaturavelEntity>()
                        where f.Origem == "Item de folha de serviços"
                        && idsItensDeFolha.Contains(f.IdOrigem)
                        select f;
            var entities = query.ToDictionary(f => f.IdOrigem);
            foreach (ItemDeFolhaDeServicos item in folha.Itens.Where(i => i.IsTotal == false))
            {
                // A missing row throws before SubmitChanges, so this call writes no deletions in
                // that case.
                if (!entities.ContainsKey(item.Id)) throw new Exception("Faturável não encontrado!");
                FaturavelEntity faturavel = entities[item.Id];
                Db.GetTable<FaturavelEntity>().DeleteOnSubmit(faturavel);
            }
            Db.SubmitChanges();
            
        }
        /// <summary>
        /// Frees the rows attached to the items of a service receipt: the link is cleared and the
        /// state returns to "Faturamento autorizado". The join casts item.Id to int? to match the
        /// nullable IdItemDeRecibo.
        /// </summary>
        public void DesvinculaFaturaveisDeReciboDeServicos(
            int idRecibo)
        {
            var faturaveis = (from item in this.Db.GetTable<ItemDeReciboDeServicosEntity>()
                              join faturavel in this.Db.GetTable<FaturavelEntity>()
                              on (int?)item.Id equals faturavel.IdItemDeRecibo
                              where item.IdRecibo == idRecibo
                              select faturavel).ToList();
            foreach (var faturavel in faturaveis)
            {
                faturavel.IdItemDeRecibo = null;
                faturavel.Situacao = "Faturamento autorizado";
            }
            this.Db.SubmitChanges();
        }
        /// <summary>
        /// Changes only the three monetary values and the timestamp of one row; the update is
        /// queued and the caller must submit.
        /// </summary>
        public void AlteraValores(ValoresDeFaturavelDTO valores)
        {
            var entity =
                (from f in this.Db.GetTable<FaturavelEntity>().Cast<FaturavelEntity>()
                 where f.Id == valores.IdFaturavel
                 select f).FirstOrDefault();
            if (entity == null) throw new Exception("Item não encontrado!");
            this.adapta(valores, entity);
            // The handler is attached after adapta, so the value assignments above are not
            // reported to it; only later changes reach it.
            entity.PropertyChanged +=
                    new PropertyChangedEventHandler(valores.Entity_PropertyChanged);
        }
        /// <summary>
        /// Appends the cancelled note's number to the NumerosNFsCanceladas text of every row that
        /// recuperaFaturaveisVinculadosANotaFiscalDeFornecedor returns, then submits.
        /// </summary>
        public void RegistraCancelamentoDeNotaFiscalDeCompra(NotaFiscalDeCompraDTO nota)
        {
            var faturaveis = this.recuperaFaturaveisVinculadosANotaFiscalDeFornecedor(nota.Id);
            var entities = faturaveis.ToList();
            foreach (var faturavel in entities)
            {
                // Skips rows whose text already contains the number, so repeating the call does
                // not duplicate it.
                if (faturavel.NumerosNFsCanceladas != null
                    && faturavel.NumerosNFsCanceladas.Contains(nota.NumeroNotaFiscal.ToString()))
                    continue;
                // An empty value takes the bare number; otherwise the number is joined with ", ".
                // For example, null then note 15 gives "15", and a later note 20 gives "15, 20".
                faturavel.NumerosNFsCanceladas =
                    (String.IsNullOrEmpty(faturavel.NumerosNFsCanceladas))
                    ? nota.NumeroNotaFiscal.ToString()
                    : faturavel.NumerosNFsCanceladas + ", " + nota.NumeroNotaFiscal.ToString();
            }
            this.Db.SubmitChanges();
        }
        /// <summary>
        /// Copies the DTO fields onto the entity but not Id, so the entity keeps its own key;
        /// Observacoes is not among the copied fields.
        /// </summary>
        private void adapta(FaturavelDTO bo, FaturavelEntity entity)
        {
            entity.DataDeVencimento = bo.DataDeVencimento;
            entity.Descricao = bo.Descricao;
            entity.IdCliente = bo.IdCliente;
            entity.IdSacado = bo.IdSacado;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdItemDeNotaFiscal = bo.IdItemDeNotaFiscal;
            entity.IdOrigem = bo.IdOrigem;
            entity.Origem = bo.Origem;
            entity.Quantidade = bo.Quantidade;
            entity.Situacao = bo.Situacao;
            entity.UnidadeDeMedida = bo.UnidadeDeMedida;
            entity.ValorTotal = bo.ValorTotal;
            entity.ValorUnitario = bo.ValorUnitario;
            entity.IdItemDeRecibo = bo.IdItemDeRecibo;
            entity.ValorMateriais = bo.ValorMateriais;
            entity.ValorServicos = bo.ValorServicos;
            entity.NumeroDaNotaDeEmpenho = bo.NumeroDaNotaDeEmpenho;
            entity.NumeroDaDotacao = bo.NumeroDaDotacao;
            entity.NomeDoDepartamento = bo.NomeDoDepartamento;
            entity.NomeDaUnidade = bo.NomeDaUnidade;
            entity.NomeDoCentroDeCustos = bo.NomeDoCentroDeCustos;
            entity.PlacaOuIdentificacao = bo.PlacaOuIdentificacao;
            entity.DataDeCriacao = bo.DataDeCriacao;
            entity.ValorAjuste = bo.ValorAjuste;
            this.Copia(bo.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// Same copy for FaturavelBO, but Observacoes is also copied; Id is again left alone.
        /// </summary>
        private void adapta(FaturavelBO bo, FaturavelEntity entity)
        {
            entity.DataDeVencimento = bo.DataDeVencimento;
            entity.Descricao = bo.Descricao;
            entity.IdCliente = bo.IdCliente;
            entity.IdSacado = bo.IdSacado;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdItemDeNotaFiscal = bo.IdItemDeNotaFiscal;
            entity.IdOrigem = bo.IdOrigem;
            entity.Origem = bo.Origem;
            entity.Quantidade = bo.Quantidade;
            entity.Situacao = bo.Situacao;
            entity.UnidadeDeMedida = bo.UnidadeDeMedida;
            entity.ValorTotal = bo.ValorTotal;
            entity.ValorUnitario = bo.ValorUnitario;
            entity.IdItemDeRecibo = bo.IdItemDeRecibo;
            entity.ValorMateriais = bo.ValorMateriais;
            entity.ValorServicos = bo.ValorServicos;
            entity.NumeroDaNotaDeEmpenho = bo.NumeroDaNotaDeEmpenho;
            entity.NumeroDaDotacao = bo.NumeroDaDotacao;
            entity.NomeDoDepartamento = bo.NomeDoDepartamento;
            entity.NomeDaUnidade = bo.NomeDaUnidade;
            entity.NomeDoCentroDeCustos = bo.NomeDoCentroDeCustos;
            entity.Observacoes = bo.Observacoes;
            entity.PlacaOuIdentificacao = bo.PlacaOuIdentificacao;
            entity.DataDeCriacao = bo.DataDeCriacao;
            entity.ValorAjuste = bo.ValorAjuste;
            this.Copia(bo.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// Copies only the three values and the timestamp, leaving every other column as loaded.
        /// </summary>
        private void adapta(ValoresDeFaturavelDTO valores, FaturavelEntity entity)
        {
            entity.ValorMateriais = valores.ValorMateriais;
            entity.ValorServicos = valores.ValorServicos;
            entity.ValorTotal = valores.ValorTotal;
            this.Copia(valores.TimeStamp, entity.TimeStamp);
        }
    }
}
