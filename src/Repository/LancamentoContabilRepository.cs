/*
 * Reads and writes accounting entries (LancamentoContabilBO) and their debit/credit lines
 * (partidas) through LINQ to SQL. Every read method filters or joins rows of
 * PartidaContabilDBView, groups them by LancamentoId with ToLookup and passes the groups to
 * criaLancamentos, which builds one business object per entry. Writes map business objects onto
 * LancamentoContabilEntity and PartidaContabil rows through the two adapta overloads. They only
 * queue inserts, updates and deletes on Db's tables, and no method here submits them. Several
 * delete overloads call LancamentoContabilValidator before queuing the deletes.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    /// <summary>
    /// Every operation works against the shared Db context from RepositoryBase, so tracked entities
    /// and pending changes from one call are visible to the next until the context submits.
    /// </summary>
    public class LancamentoContabilRepository : RepositoryBase, ILancamentoContabilRepository
    {
        /// <summary>
        /// Each read yields a new, still unexecuted query. Callers add Where clauses or joins to it
        /// before it runs.
        /// </summary>
        private IQueryable<PartidaContabilDBView> QueryViewPartida
        {
            get { return from partida in Db.GetTable<PartidaContabilDBView>() select partida; }
        }

        /// <summary>
        /// ToLookup runs the query once and groups its rows by entry. An empty id list matches no
        /// rows and returns an empty list.
        /// </summary>
        public List<LancamentoContabilBO> Lista(IEnumerable<int> idsLancamentos)
        {
            var query = QueryViewPartida;
            query = query.Where(p => idsLancamentos.Contains(p.LancamentoId));

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Filters rows by origin name and a set of origin ids, so several source documents of one
        /// kind can be loaded in one query.
        /// </summary>
        public List<LancamentoContabilBO> Lista(string origem, IEnumerable<int> idsOrigens)
        {
            var query = QueryViewPartida;
            query = query.Where(p => p.LancamentoOrigem == origem);
            query = query.Where(p => idsOrigens.Contains(p.LancamentoIdOrigem));

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        public List<LancamentoContabilBO> Lista(string origem, int idOrigem)
        {
            var query = QueryViewPartida;
            query = query.Where(p => p.LancamentoOrigem == origem);
            query = query.Where(p => p.LancamentoIdOrigem == idOrigem);

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Both conditions must hold: the origin is one of the given names and the reference date
        /// is on or after dataInicial.
        /// </summary>
        public List<LancamentoContabilBO> Lista(List<string> origens, DateTime dataInicial)
        {
            var query = QueryViewPartida;
            query = query.Where(p => origens.Contains(p.LancamentoOrigem));
            query = query.Where(p => p.LancamentoDataReferencia >= dataInicial);

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Both date bounds are inclusive. If dataFinal carries no time part, rows later in that
        /// day fall outside the range.
        /// </summary>
        public List<LancamentoContabilBO> Lista(int idEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var query = QueryViewPartida;
            query = query.Where(p => p.LancamentoIdEmpresa == idEmpresa);
            query = query.Where(p => p.LancamentoDataReferencia >= dataInicial);
            query = query.Where(p => p.LancamentoDataReferencia <= dataFinal);

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Loads entries whose origin id is the id of a foreign-currency document of the given type
        /// and currency, under the caller-supplied origin name.
        /// </summary>
        public List<LancamentoContabilBO> ListaLancamentosDeVariacaoCambialARealizar(
            string tipoDeDocumento,
            string origem,
            int idMoeda)
        {
            var documentos = Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>();
            var partidas = QueryViewPartida;

            // The two anonymous types in the join key must have the same property names and types,
            // or the equality never holds. The origin is a constant on the document side. ToLookup
            // keeps keys in first-seen order, so the orderby makes the result come out sorted by
            // LancamentoId.
            var query =
                from documento in documentos
                join partida in partidas on new { Origem = origem, IdOrigem = documento.IdDocumento }
                    equals new { Origem = partida.LancamentoOrigem, IdOrigem = partida.LancamentoIdOrigem }
                    where documento.TipoDeDocumento == tipoDeDocumento
                          && documento.IdMoeda == idMoeda
                    orderby partida.LancamentoId
                    select partida;

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Same grouping as the previous overload, but the outer sequence is an in-memory
        /// collection of receivables, and the origin name is fixed in the join key.
        /// </summary>
        public List<LancamentoContabilBO> ListaLancamentosDeVariacaoCambialARealizar(IEnumerable<ContaAReceber> contasAReceber)
        {
            var contaAReceberQueryable = contasAReceber.AsQueryable();

            IQueryable<PartidaContabilDBView> partidas = this.QueryViewPartida;
            var query =
                from contaAReceber in contaAReceberQueryable
                join partida in partidas on new { Origem = "Variação cambial de conta a receber", IdOrigem = contaAReceber.Id }
                    equals new { Origem = partida.LancamentoOrigem, IdOrigem = partida.LancamentoIdOrigem }
                orderby partida.LancamentoId
                select partida;

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Finds the entries for feed batches that produced stock at the given storage location for
        /// the given item. A null dataInicial or dataFinal leaves that side of the date range open.
        /// </summary>
        public List<LancamentoContabilBO> ListaLancamentosDeBateladasDeRacao(
            int idLocalDeArmazenagem,
            int idItemDeEstoque,
            DateTime? dataInicial,
            DateTime? dataFinal)
        {
            // Stock movements carry the origin "ProducaoDeRacao", but their IdOrigem is matched
            // against entries whose origin is "BateladaDeRacao". Both sides therefore point at the
            // same batch id under different origin names.
            var query = from movimento in Db.GetTable<MovimentoDeEstoque>()
                        join partida in this.QueryViewPartida
                            on
                            new
                                {
                                    // Constant origin name on the movement side of the composite
                                    // join key.
                                    Origem = "BateladaDeRacao",
                                    IdOrigem = movimento.IdOrigem
                                }
                            equals new
                                {
                                    // Partidas whose entry history contains "Estorno" are filtered
                                    // out by the where clause below, so reversal entries are left
                                    // out of the result.
                                    Origem = partida.LancamentoOrigem,
                                    IdOrigem = partida.LancamentoIdOrigem
                                }
                        where movimento.Origem == "ProducaoDeRacao"
                            && movimento.IdLocal == idLocalDeArmazenagem
                            && movimento.IdItem == idItemDeEstoque
                            && (dataInicial == null || movimento.DataReferencia >= dataInicial)
                            && (dataFinal == null || movimento.DataReferencia <= dataFinal)
                            && !partida.LancamentoHistorico.Contains("Estorno")
                        orderby partida.LancamentoId
                        select partida;

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Combines two sources for one financing contract: entries posted directly against the
        /// contract's principal, and entries posted for accounts payable linked to the contract.
        /// </summary>
        public List<LancamentoContabilBO> ListaProvisoesDoFinanciamento(int idContratoDeFinanciamento)
        {
            // Direct entries whose origin is the principal of the contract, keyed by the contract
            // id.
            var query1 = from lancamento in QueryViewPartida
                         where lancamento.LancamentoOrigem == "Financiamento - Valor principal"
                            && lancamento.LancamentoIdOrigem == idContratoDeFinanciamento
                         select lancamento;

            var contasAPagar = Db.GetTable<ContaAPagar>();
            var partidas = QueryViewPartida;
            // Payable-side entries: joins each payable of the contract to the entries whose origin
            // is "ContasAPagar" and whose origin id is the payable's Id.
            var query2 = from contaAPagar in contasAPagar
                         join lancamento in partidas
                         on new { Origem = "ContasAPagar", contaAPagar.Id }
                         equals new { Origem = lancamento.LancamentoOrigem, Id = lancamento.LancamentoIdOrigem }
                         where contaAPagar.IdContratoDeFinanciamento == idContratoDeFinanciamento
                         orderby lancamento.PartidaNatureza descending
                         select lancamento;

            // Union drops duplicate rows, so a partida matched by both queries appears only once
            // in its entry.
            var query = query1.Union(query2);

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Entries for the financial movements tied to the contract, matched by the origin
        /// "MovimentacaoFinanceira" and the movement Id.
        /// </summary>
        public List<LancamentoContabilBO> ListaLiberacoesDoFinanciamento(int idContratoDeFinanciamento)
        {
            var movimentacoesFinanceiras = Db.GetTable<MovimentacaoFinanceiraEntity>();
            var partidas = QueryViewPartida;
            var query = from movimentacaoFinanceira in movimentacoesFinanceiras
                        join lancamento in partidas
                        on new { Origem = "MovimentacaoFinanceira", movimentacaoFinanceira.Id }
                        equals new { Origem = lancamento.LancamentoOrigem, Id = lancamento.LancamentoIdOrigem }
                        where movimentacaoFinanceira.IdContratoDeFinanciamento == idContratoDeFinanciamento
                        orderby lancamento.PartidaNatureza descending
                        select lancamento;

            var lancamentos = query.ToLookup(p => p.LancamentoId);
            return criaLancamentos(lancamentos);
        }

        /// <summary>
        /// Reads the entry table directly rather than the view, so only ids come back and no
        /// partidas are loaded.
        /// </summary>
        public List<int> ListaIds(string origem, IEnumerable<int> idsOrigens)
        {
            var lancamentos = Db.GetTable<LancamentoContabilEntity>();
            var query = from lancamento in lancamentos
                        where lancamento.Origem == origem
                            && idsOrigens.Contains(lancamento.IdOrigem)                            
                        select lancamento.Id;

            return query.ToList();
        }

        /// <summary>
        /// The view rows are ordered by nature before they are grouped. Returns null when the id
        /// has no rows, because criaLancamento needs at least one row.
        /// </summary>
        public LancamentoContabilBO Consulta(int id)
        {
            var query = QueryViewPartida
                .Where(p => p.LancamentoId == id)
                .OrderByDescending(p => p.PartidaNatureza);

            var rows = query.ToList();
            // The Any guard keeps criaLancamento's First() from throwing on an empty result.
            return rows.Any() ? criaLancamento(rows) : null;
        }

        /// <summary>
        /// If the origin pair matches more than one entry, all of their rows are merged into a
        /// single object built from the first row's header.
        /// </summary>
        public LancamentoContabilBO Consulta(string origem, int idOrigem)
        {
            var query = QueryViewPartida
                .Where(p => p.LancamentoOrigem == origem && p.LancamentoIdOrigem == idOrigem)
                .OrderByDescending(p => p.PartidaNatureza);

            var rows = query.ToList();
            return rows.Any() ? criaLancamento(rows) : null;
        }

        /// <summary>
        /// Queues the entry and then its partidas. salvaPartidas reads lancamento.Id to find the
        /// stored partidas, so the entry must be handled first.
        /// </summary>
        public void Salva(LancamentoContabilBO lancamento)
        {
            this.salvaLancamento(lancamento);
            this.salvaPartidas(lancamento);
        }

        /// <summary>
        /// Batches of at most 2000 entries keep each Contains list in the lookup queries within
        /// that many ids. SQL Server allows at most 2100 parameters per command.
        /// </summary>
        public void Salva(IEnumerable<LancamentoContabilBO> lancamentos)
        {
            // ToList is needed because divideEmLotes takes ranges of a List.
            var batchs = divideEmLotes(lancamentos.ToList());
            foreach (var batch in batchs)
            {
                salvaLancamentos(batch);
                salvaPartidas(batch);
            }
        }

        /// <summary>
        /// Only the rural-property id of partidas that already exist is changed. The tracked
        /// entities pick up the change and write it on submit.
        /// </summary>
        public void AtualizaImovelRural(IEnumerable<LancamentoContabilBO.Partida> partidas)
        {
            var idsPartidas = partidas.Select(p => p.Id).Distinct();
            // Loads every partida named in the input in one query, keyed by id. Duplicate input
            // ids are removed first, so ToDictionary cannot hit a repeated key.
            var partidasDB = Db.GetTable<PartidaContabil>().Cast<PartidaContabil>().Where(p => idsPartidas.Contains(p.Id)).ToDictionary(p => p.Id);
            foreach (var param in partidas)
            {
                // Ids that are not in the database are skipped without error. If an id appears
                // twice in the input, the last value assigned wins.
                if (!partidasDB.ContainsKey(param.Id)) continue;

                var partidaDB = partidasDB[param.Id];
                partidaDB.IdImovelRural = param.IdImovelRural;
            }
        }

        /// <summary>
        /// Deletes every entry with the given origin and origin id. Non-forecast entries outside
        /// the fiscal-year closing origin are validated before the delete is queued.
        /// </summary>
        public void Exclui(string origem, int idOrigem)
        {
            var lancamentos = Db.GetTable<LancamentoContabilEntity>();
            var query = from lancamento in lancamentos
                        where lancamento.Origem == origem && lancamento.IdOrigem == idOrigem
                        select lancamento;

            var lancamentosExcluir = query.ToList();
            // Nothing matched, so there is nothing to validate or delete.
            if (!lancamentosExcluir.Any()) return;
            // Forecast entries and fiscal-year closing entries are left out of the validation.
            // Only the remaining entries decide the date that is checked.
            var lancamentosValidar =
                lancamentosExcluir.Where(l => l.Origem != "EncerramentoDeExercicio" && !l.IsPrevisao).ToList();
            if (lancamentosValidar.Any())
            {
                // Min takes the earliest DataReferencia. For entries dated 10 March and 2 April,
                // 10 March is the date passed to Valida.
                var dataHoraUltimoLancamento = lancamentosValidar.Min(l => l.DataReferencia);
                var realizado = lancamentosExcluir.All(l => l.IsPrevisao);
                new LancamentoContabilValidator(new Repositorio()).Valida(dataHoraUltimoLancamento, Db.IdUsuario, realizado);
            }

            Db.GetTable<LancamentoContabilEntity>().DeleteAllOnSubmit(lancamentosExcluir);
        }

        /// <summary>
        /// Same rules as the single-id overload, except that the closing check looks at the origin
        /// parameter. Since every loaded row has that origin, the result is the same.
        /// </summary>
        public void Exclui(string origem, IEnumerable<int> idsOrigens)
        {
            var lancamentos = Db.GetTable<LancamentoContabilEntity>();
            var query =
                from lancamento in lancamentos
                where lancamento.Origem == origem && idsOrigens.Contains(lancamento.IdOrigem)
                select lancamento;

            var lancamentosExcluir = query.ToList();
            if (!lancamentosExcluir.Any()) return;
            // Closing entries skip validation entirely and go straight to deletion.
            if (origem != "EncerramentoDeExercicio")
            {
                var lancamentosFiltrados = lancamentosExcluir.Where(l => !l.IsPrevisao).ToList();
                if (lancamentosFiltrados.Any())
                {
                    var dataHoraUltimoLancamento = lancamentosFiltrados.Min(e => e.DataReferencia);
                    var isRealizado = lancamentosExcluir.All(l => l.IsPrevisao);
                    new LancamentoContabilValidator(new Repositorio()).Valida(dataHoraUltimoLancamento, Db.IdUsuario, isRealizado);
                }
            }
            lancamentos.DeleteAllOnSubmit(lancamentosExcluir);
        }

        /// <summary>
        /// Validates each entry with its own date and forecast flag before any delete is queued. An
        /// entry with a null DataReferencia throws at .Value.
        /// </summary>
        public void Exclui(IEnumerable<LancamentoContabilBO> lancamentos)
        {
            var ids = lancamentos.Select(l => l.Id).ToList();
            // Enumerates lancamentos a second time after building ids, so the input should give
            // the same items on every pass.
            foreach (var lancamento in lancamentos)
            {
                new LancamentoContabilValidator(new Repositorio()).Valida(lancamento.DataReferencia.Value, Db.IdUsuario, lancamento.IsPrevisao);
            }

            var query = from lancamento in Db.GetTable<LancamentoContabilEntity>()
                        where ids.Contains(lancamento.Id)
                        select lancamento;

            // Deletes by id from the database, so entries that were already removed simply match
            // nothing.
            Db.GetTable<LancamentoContabilEntity>().DeleteAllOnSubmit(query);
        }

        /// <summary>
        /// No validation here. Any id is queued for deletion, and unknown ids are ignored.
        /// </summary>
        public void Exclui(IEnumerable<int> idsLancamentos)
        {
            var query = from lancamento in Db.GetTable<LancamentoContabilEntity>()
                        where idsLancamentos.Contains(lancamento.Id)
                        select lancamento;

            Db.GetTable<LancamentoContabilEntity>().DeleteAllOnSubmit(query);
        }

        /// <summary>
        /// Unlike the bulk overloads, this one throws when the id does not exist.
        /// </summary>
        public void Exclui(int idLancamento)
        {
            var lancamento = (from lanc in Db.GetTable<LancamentoContabilEntity>().Cast<LancamentoContabilEntity>()
                              where lanc.Id == idLancamento
                              select lanc).FirstOrDefault();

            if (lancamento == null) throw new Exception("Lançamento contábil não encontrado!");
            Db.GetTable<LancamentoContabilEntity>().DeleteOnSubmit(lancamento);
        }

        /// <summary>
        /// An Id of 0 marks a new entry. Any other Id must already exist in the table, or an
        /// exception is thrown.
        /// </summary>
        private void salvaLancamento(LancamentoContabilBO lancamento)
        {
            var lancamentos = Db.GetTable<LancamentoContabilEntity>();
            // New entity: it is filled, queued for insert and linked to the business object
            // through handlers on each object's PropertyChanged.
            if (lancamento.Id == 0)
            {
                var lancamentoEntity = new LancamentoContabilEntity();
                adapta(lancamento, lancamentoEntity);
                lancamentos.InsertOnSubmit(lancamentoEntity);
                // The handlers are attached to both the new and the existing entity, so the
                // pairing is the same in both branches.
                lancamentoEntity.PropertyChanged += lancamento.EntityChanged;
                lancamento.PropertyChanged += lancamentoEntity.BOChanged;
            }
            else
            {
                // Loads the stored entity so adapta can overwrite its fields. The change is
                // written on submit through change tracking.
                var query = from lanc in lancamentos.Cast<LancamentoContabilEntity>()
                            where lanc.Id == lancamento.Id
                            select lanc;

                var lancamentoEntity = query.FirstOrDefault();
                if (lancamentoEntity == null) throw new Exception("Lançamento não encontrado!");

                adapta(lancamento, lancamentoEntity);
                lancamentoEntity.PropertyChanged += lancamento.EntityChanged;
                lancamento.PropertyChanged += lancamentoEntity.BOChanged;
            }
        }

        /// <summary>
        /// Batch form of salvaLancamento. It loads all existing entities in one query instead of
        /// one query per entry.
        /// </summary>
        private void salvaLancamentos(IEnumerable<LancamentoContabilBO> lancamentos)
        {
            var table = Db.GetTable<LancamentoContabilEntity>();
            // Only positive ids are looked up. An entry with a negative Id goes to the update
            // branch, is not found and throws.
            var ids =
                lancamentos.Where(l => l.Id > 0).Select(l => l.Id).Distinct().ToList();
            // When no id needs loading, an empty dictionary is used and no query runs.
            var dictionary = ids.Any()
                ? table.Cast<LancamentoContabilEntity>().Where(l => ids.Contains(l.Id)).ToDictionary(l => l.Id)
                : new Dictionary<int, LancamentoContabilEntity>();

            foreach (var lancamento in lancamentos)
            {
                if (lancamento.Id == 0)
                {
                    var entity = new LancamentoContabilEntity();
                    adapta(lancamento, entity);
                    table.InsertOnSubmit(entity);
                    entity.PropertyChanged += lancamento.EntityChanged;
                    lancamento.PropertyChanged += entity.BOChanged;
                }
                else
                {
                    // Missing ids throw with the id in the message, so a batch stops at the first
                    // entry that does not exist.
                    var entity = dictionary.ContainsKey(lancamento.Id) ? dictionary[lancamento.Id] : null;
                    if (entity == null) throw new Exception(string.Format("Lançamento {0} não encontrado!", lancamento.Id));
                    adapta(lancamento, entity);
                    entity.PropertyChanged += lancamento.EntityChanged;
                    lancamento.PropertyChanged += entity.BOChanged;
                }
            }
        }

        /// <summary>
        /// Syncs the stored partidas of one entry with lancamento.Partidas. New ones are inserted,
        /// matching ones updated, and stored ones missing from the business object are deleted.
        /// </summary>
        private void salvaPartidas(LancamentoContabilBO lancamento)
        {
            var table = Db.GetTable<PartidaContabil>();
            // Every stored partida of the entry starts in the dictionary. Each match is removed,
            // so whatever remains at the end is absent from the business object.
            var dictionary = table.Where(p => p.IdLancamento == lancamento.Id).ToDictionary(p => p.Id);
            foreach (var partida in lancamento.Partidas)
            {
                if (partida.Id == 0)
                {
                    // The new partida takes the entry's current Id before adapta copies it into
                    // the entity.
                    partida.IdLancamento = lancamento.Id;
                    var novoPartida = new PartidaContabil();
                    adapta(lancamento, partida, novoPartida);
                    novoPartida.PropertyChanged += partida.EntityChanged;
                    partida.PropertyChanged += novoPartida.BOChanged;
                    table.InsertOnSubmit(novoPartida);
                }
                else
                {
                    if (!dictionary.ContainsKey(partida.Id)) throw new Exception(string.Format("Partida {0} não encontrada!", partida.Id));
                    var partidaEntity = dictionary[partida.Id];
                    adapta(lancamento, partida, partidaEntity);
                    partidaEntity.PropertyChanged += partida.EntityChanged;
                    partida.PropertyChanged += partidaEntity.BOChanged;
                    // Removing the matched partida keeps it out of the delete at the end. A
                    // repeated partida Id in the list then fails the check above and throws.
                    dictionary.Remove(partida.Id);
                }
            }

            // Stored partidas that the business object no longer lists are queued for deletion.
            // For example, stored ids 5, 6 and 7 with BO ids 5 and 7 delete 6.
            if (dictionary.Any()) table.DeleteAllOnSubmit(dictionary.Values);
        }

        /// <summary>
        /// Batch form of the partida sync. The stored partidas of every entry in the batch share
        /// one dictionary and one final delete.
        /// </summary>
        private void salvaPartidas(IEnumerable<LancamentoContabilBO> lancamentos)
        {
            var table = Db.GetTable<Domain.entity.PartidaContabil>();
            var ids = lancamentos.Where(l => l.Id > 0).Select(l => l.Id).Distinct().ToList();
            // Partidas are loaded for all the batch's existing entries in one query and keyed by
            // partida id.
            var dictionary = ids.Any()
                ? table.Where(p => ids.Contains(p.IdLancamento)).Cast<Domain.entity.PartidaContabil>().ToDictionary(p => p.Id)
                : new Dictionary<int, PartidaContabil>();
            foreach (var lancamento in lancamentos)
            {
                foreach (var partida in lancamento.Partidas)
                {
                    if (partida.Id == 0)
                    {
                        partida.IdLancamento = lancamento.Id;
                        var novoPartida = new PartidaContabil();
                        adapta(lancamento, partida, novoPartida);
                        novoPartida.PropertyChanged += partida.EntityChanged;
                        partida.PropertyChanged += novoPartida.BOChanged;
                        table.InsertOnSubmit(novoPartida);
                    }
                    else
                    {
                        if (!dictionary.ContainsKey(partida.Id)) throw new Exception(string.Format("Partida {0} não encontrada!", partida.Id));
                        var partidaEntity = dictionary[partida.Id];
                        adapta(lancamento, partida, partidaEntity);
                        partidaEntity.PropertyChanged += partida.EntityChanged;
                        partida.PropertyChanged += partidaEntity.BOChanged;
                        dictionary.Remove(partida.Id);
                    }
                }
            }

            if (dictionary.Any()) table.DeleteAllOnSubmit(dictionary.Values);
        }

        /// <summary>
        /// Copies the header fields onto the entity. A null DataReferencia or Valor throws at
        /// .Value, so both must be set before saving.
        /// </summary>
        private void adapta(LancamentoContabilBO bo, LancamentoContabilEntity entity)
        {
            entity.DataReferencia = bo.DataReferencia.Value;
            // The update stamp uses the local clock at mapping time, not the time of submit.
            entity.DataEHoraAtualizacao = DateTime.Now;
            entity.Historico = bo.Historico;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdOrigem = bo.IdOrigem;
            entity.IsPrevisao = bo.IsPrevisao;
            entity.IsTransferenciaDeSaldo = bo.IsTransferenciaDeSaldo;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.Origem = bo.Origem;
            entity.Valor = bo.Valor.Value;
            Copia(bo.TimeStamp, entity.TimeStamp);                
        }

        /// <summary>
        /// Date, company and forecast flag come from the entry, not the partida, so each stored
        /// partida matches its entry on those fields.
        /// </summary>
        private void adapta(LancamentoContabilBO lancamento, LancamentoContabilBO.Partida bo, PartidaContabil entity)
        {
            entity.DataReferencia = lancamento.DataReferencia.Value;
            entity.IdCentroDeCusto = bo.IdCentroDeCustos;
            // A null client/supplier is stored as 0.
            entity.IdClienteFornecedor = bo.IdClienteFornecedor.GetValueOrDefault();
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdEmpresa = lancamento.IdEmpresa;
            entity.IdImovelRural = bo.IdImovelRural;
            entity.IdLancamento = bo.IdLancamento;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocios;
            entity.IdVinculo = bo.IdVinculo;
            entity.IsPrevisao = lancamento.IsPrevisao;
            // ValorCredito decides the nature. With credit null and debit 150 the nature is
            // DEBITO. With both set, CREDITO wins.
            entity.Natureza = bo.ValorCredito == null ? "DEBITO" : "CREDITO";
            entity.Quantidade = bo.Quantidade;
            entity.TipoDeVinculo = bo.TipoDeVinculo;
            // Takes the credit value, else the debit value, else 0. Credit 80 gives 80, debit 150
            // alone gives 150, and both null gives 0 with nature DEBITO.
            entity.Valor = bo.ValorCredito ?? bo.ValorDebito ?? 0M;
            entity.Historico = bo.Historico;
            Copia(bo.TimeStamp, entity.TimeStamp);            
        }

        /// <summary>
        /// Builds one entry from the view rows of a single LancamentoId. The header comes from the
        /// first row, and each row becomes one partida. The rows must not be empty, because First()
        /// throws otherwise.
        /// </summary>
        private LancamentoContabilBO criaLancamento(IEnumerable<PartidaContabilDBView> rows)
        {
            // Header columns are read from the first row only, so the rows of one entry are
            // expected to agree on them.
            var row = rows.First();
            var lancamento = new LancamentoContabilBO
                {
                    Id = row.LancamentoId,
                    TimeStamp = row.LancamentoTimeStamp,
                    DataReferencia = row.LancamentoDataReferencia,
                    IdAnoAgricola = row.LancamentoIdAnoAgricola,
                    IdAnoAgricolaOriginal = row.LancamentoIdAnoAgricola,
                    IdEmpresa = row.LancamentoIdEmpresa,
                    Historico = row.LancamentoHistorico,
                    NumeroDocumento = row.LancamentoNumeroDocumento,
                    Origem = row.LancamentoOrigem,
                    IdOrigem = row.LancamentoIdOrigem,
                    IsPrevisao = row.LancamentoIsPrevisao,
                    IsTransferenciaDeSaldo = row.LancamentoIsTransferenciaDeSaldo,
                    Valor = row.LancamentoValor
                };

            // Descending order by nature puts "DEBITO" before "CREDITO", so debits are added first
            // whatever order the rows came in. A nature other than these two leaves both values
            // null.
            foreach (var partida in rows.OrderByDescending(r => r.PartidaNatureza))
            {
                var entity = new LancamentoContabilBO.Partida
                {
                    Historico = partida.PartidaHistorico,
                    Id = partida.PartidaId,
                    IdCentroDeCustos = partida.PartidaIdCentroDeCusto,
                    IdClienteFornecedor = partida.PartidaIdClienteFornecedor,
                    IdContaContabil = partida.PartidaIdContaContabil,
                    IdImovelRural = partida.PartidaIdImovelRural,
                    IdLancamento = partida.LancamentoId,
                    IdUnidadeDeNegocios = partida.PartidaIdUnidadeDeNegocio,
                    IdVinculo = partida.PartidaIdVinculo,
                    IsPrevisao = partida.LancamentoIsPrevisao,
                    Quantidade = partida.PartidaQuantidade,
                    TimeStamp = partida.PartidaTimeStamp,
                    TipoDeVinculo = partida.PartidaTipoDeVinculo,
                    ValorCredito = partida.PartidaNatureza == "CREDITO" ? (decimal?) partida.PartidaValor : null,
                    ValorDebito = partida.PartidaNatureza == "DEBITO" ? (decimal?) partida.PartidaValor : null
                };

                lancamento.AdicionaPartida(entity);
            }

            return lancamento;
        }

        /// <summary>
        /// Lookup groups come back in the order their keys first appeared, so a sorted query yields
        /// a list in the same order.
        /// </summary>
        private List<LancamentoContabilBO> criaLancamentos(ILookup<int, PartidaContabilDBView> grupos)
        {
            var lista = new List<LancamentoContabilBO>();
            foreach (var g in grupos)
            {
                var lancamento = criaLancamento(g);
                lista.Add(lancamento);
            }

            return lista;
        }

        /// <summary>
        /// Splits the list into consecutive ranges of up to 2000 items. For 4500 items the sizes
        /// are 2000, 2000 and 500. An empty list yields no batches.
        /// </summary>
        internal static IEnumerable<IEnumerable<LancamentoContabilBO>> divideEmLotes(List<LancamentoContabilBO> origem)
        {
            var batches = new List<List<LancamentoContabilBO>>();
            // Math.Min keeps the last range inside the list. At i = 4000 of 4500, it takes 500
            // items.
            for (var i = 0; i < origem.Count; i += 2000)
            {
                batches.Add(origem.GetRange(i, Math.Min(2000, origem.Count - i)));
            }
            return batches;
        }
    }
}
