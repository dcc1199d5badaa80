/*
 * Reads orders and their budgets (Orcamento) from integration views and from the stored order and
 * budget tables. It stages inserts and updates of those records on the Db context, and writes
 * invoice, payment and cancellation data into integracao_os_relatorio on a MySQL database
 * described by an Origem. Reads go through four deferred IQueryable projections that map rows to
 * OrdemDeServicoFrotasBO and its nested Orcamento, and each lookup then attaches the order's
 * budgets through AdicionaOrcamentos. Writes copy BO fields onto entities with the two adapta
 * overloads, queue new rows with InsertOnSubmit and hook PropertyChanged handlers between entity
 * and BO; no shown code submits the context. CriaPool preloads a fixed set of orders, after which
 * ConsultaOrdem(int) answers only from that set. The Registra methods build UPDATE statements with
 * CASE blocks keyed by OS number and run them either in a transaction on their own MySqlConnection
 * or as a single string through MySqlUtil.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain;
using Domain.Compras;
using Domain.entity;
using Domain.interfaces;
using Infra.TypeExtension;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using DataAccess.Context;
using DataTransfer.DTO.Clientes;
using Constants;

namespace DataAccess.Repository
{
    /// <summary>
    /// The only instance state is pool. Order and budget tables go through the Db context, while
    /// each MySQL method opens its own connection from the Origem it receives, so those methods
    /// share nothing between calls.
    /// </summary>
    public class OrdemDeServicoFrotasRepository : RepositoryBase, IOrdemDeServicoFrotasRepository
    {
        /// <summary>
        /// Null until CriaPool runs; afterwards it maps order Id to a loaded order with its
        /// budgets, and ConsultaOrdem(int) consults nothing else. No shown code clears it, so it
        /// lasts as long as the repository instance.
        /// </summary>
        private Dictionary<int, OrdemDeServicoFrotasBO> pool;
        private IQueryable<OrdemDeServicoFrotasBO> QueryIntegracaoOS
        {
            get
            {
                // Deferred query over the integration OS view, executed only when enumerated, as
                // in ListaOrdensAImportar. Columns are renamed on the way (SituacaoDaOS to
                // SituacaoOS, ValorPrejuizo* to ValorDescontoContratual*, Rebaite* to
                // PercentagemDeRebate*), and Id, Uid, NomeOrgao and TimeStamp are left unset.
                // FormaDePagamento falls back to "Padrão" when the column is null or only
                // whitespace, so "  " becomes "Padrão", while a non-blank value is kept untrimmed.
                var query = from ordem in Db.GetTable<IntegracaoOSFrotasDBView>()
                            select new OrdemDeServicoFrotasBO
                            {
                                IdCliente = ordem.IdCliente,
                                CnpjDoCliente = ordem.CnpjDoCliente,
                                CnpjDoOrgaoDoEmpenho = ordem.CnpjDoOrgaoDoEmpenho,
                                DataDeFaturamento = ordem.DataDeFaturamento,
                                Medicao = ordem.Medicao,
                                NumeroDaDotacao = ordem.NumeroDaDotacao,
                                NumeroDaNotaDeEmpenho = ordem.NumeroDaNotaDeEmpenho,
                                NumeroDaOS = ordem.NumeroDaOS,
                                NumeroDoOrcamento = ordem.NumeroDoOrcamento,
                                ValorDasPecas = ordem.ValorDasPecas,
                                ValorDosServicos = ordem.ValorDosServicos,
                                ValorTotal = ordem.ValorTotal,
                                SituacaoOS = ordem.SituacaoDaOS,
                                ValorDescontoContratualPecas = ordem.ValorPrejuizoPecas,
                                ValorDescontoContratualServicos = ordem.ValorPrejuizoServicos,
                                NomeCentroDeCusto = ordem.NomeCentroDeCusto,
                                NomeDepartamento = ordem.NomeDepartamento,
                                NomeUnidade = ordem.NomeUnidade,
                                PlacaOuIdentificacao = ordem.PlacaOuIdentificacao,
                                Sequencia = ordem.Sequencia,
                                PercentagemDeRebatePecas = ordem.RebaitePecas,
                                PercentagemDeRebateServicos = ordem.RebaiteServicos,
                                FormaDePagamento = ordem.FormaPgto == null || ordem.FormaPgto.Trim().Length == 0 ? "Padrão" : ordem.FormaPgto
                            };
                return query;
            }
        }
        private IQueryable<OrdemDeServicoFrotasBO.Orcamento> QueryIntegracaoOrcamento
        {
            get
            {
                // Deferred query over the integration budget view. It carries IdCliente and
                // Medicao, which ListaOrdensAImportar combines with NumeroDaOS to match budgets to
                // orders, but it has no Id or IdOrdem because these rows are not stored yet.
                var query = from orcamento in Db.GetTable<IntegracaoOrcamentoFrotasDBView>()
                            select new OrdemDeServicoFrotasBO.Orcamento
                            {
                                IdFornecedor = orcamento.IdFornecedor,
                                IdCliente = orcamento.IdCliente,
                                CnpjDoFornecedor = orcamento.CnpjDoFornecedor,
                                NumeroDaOS = orcamento.NumeroDaOS,
                                Medicao = orcamento.Medicao,
                                NumeroDoOrcamento = orcamento.NumeroDoOrcamento,
                                Sequencia = orcamento.Sequencia,
                                ValorDasPecas = orcamento.ValorDasPecas,
                                ValorDosServicos = orcamento.ValorDosServicos,
                                ValorTotal = orcamento.ValorTotal
                            };
                return query;
            }
        }
        private IQueryable<OrdemDeServicoFrotasBO> QueryOrdens
        {
            get
            {
                // Deferred query over the stored order table. Unlike the integration projection,
                // it includes Id, Uid, NomeOrgao and TimeStamp, which the ConsultaOrdem overloads
                // and ListaOrdensIdentificadas use as keys. Each property access builds a new
                // query, so callers can compose Where or FirstOrDefault on it before it executes.
                var query = from ordem in Db.GetTable<OrdemDeServicoFrotasEntity>()
                            select new OrdemDeServicoFrotasBO
                            {
                                CnpjDoCliente = ordem.CnpjDoCliente,
                                CnpjDoOrgaoDoEmpenho = ordem.CnpjDoOrgaoDoEmpenho,
                                DataDeFaturamento = ordem.DataDeFaturamento,
                                FormaDePagamento = ordem.FormaDePagamento,
                                Id = ordem.Id,
                                IdCliente = ordem.IdCliente,
                                Medicao = ordem.Medicao,
                                NomeCentroDeCusto = ordem.NomeCentroDeCusto,
                                NomeDepartamento = ordem.NomeDepartamento,
                                NomeOrgao = ordem.NomeOrgao,
                                NomeUnidade = ordem.NomeUnidade,
                                NumeroDaDotacao = ordem.NumeroDaDotacao,
                                NumeroDaNotaDeEmpenho = ordem.NumeroDaNotaDeEmpenho,
                                NumeroDaOS = ordem.NumeroDaOS,
                                NumeroDoOrcamento = ordem.NumeroDoOrcamento,
                                PercentagemDeRebatePecas = ordem.PercentagemDeRebatePecas,
                                PercentagemDeRebateServicos = ordem.PercentagemDeRebateServicos,
                                PlacaOuIdentificacao = ordem.PlacaOuIdentificacao,
                                Sequencia = ordem.Sequencia,
                                SituacaoOS = ordem.SituacaoOS,
                                ValorDasPecas = ordem.ValorDasPecas,
                                ValorDosServicos = ordem.ValorDosServicos,
                                ValorTotal = ordem.ValorTotal,
                                ValorDescontoContratualPecas = ordem.ValorDescontoContratualPecas,
                                ValorDescontoContratualServicos = ordem.ValorDescontoContratualServicos,
                                Uid = ordem.Uid,
                                TimeStamp = ordem.TimeStamp
                            };
                return query;
            }
        }
        private IQueryable<OrdemDeServicoFrotasBO.Orcamento> QueryOrcamentos
        {
            get
            {
                // Deferred query over stored budgets. It carries Id and IdOrdem so budgets can be
                // grouped or filtered by their owning order; IdCliente and Medicao are not
                // projected here.
                var query = from orcamento in Db.GetTable<OrcamentoFrotasEntity>()
                            select new OrdemDeServicoFrotasBO.Orcamento
                            {
                                CnpjDoFornecedor = orcamento.CnpjDoFornecedor,
                                Id = orcamento.Id,
                                IdFornecedor = orcamento.IdFornecedor,
                                IdOrdem = orcamento.IdOrdem,
                                NumeroDaOS = orcamento.NumeroDaOS,
                                NumeroDoOrcamento = orcamento.NumeroDoOrcamento,
                                Sequencia = orcamento.Sequencia,
                                ValorTotal = orcamento.ValorTotal,
                                ValorDasPecas = orcamento.ValorDasPecas,
                                ValorDosServicos = orcamento.ValorDosServicos
                            };
                return query;
            }
        }
        /// <summary>
        /// Loads the listed orders with their budgets and keys them by Id. It inherits the check in
        /// ListaOrdensIdentificadas, so a missing or repeated id throws before pool is assigned.
        /// Once set, ConsultaOrdem(int) returns null for any id outside this set without querying.
        /// </summary>
        public void CriaPool(IEnumerable<int> idsOrdens)
        {
            this.pool = ListaOrdensIdentificadas(idsOrdens).ToDictionary(o => o.Id);
        }
        public List<OrdemDeServicoFrotasBO> ListaOrdensAImportar()
        {
            // ToList fixes the BO instances, so the Guids assigned below stay on the objects that
            // are returned. Setting them on re-enumerated query results would not carry over.
            List<OrdemDeServicoFrotasBO> ordens = QueryIntegracaoOS.ToList();
            foreach (OrdemDeServicoFrotasBO ordem in ordens)
            {
                // Each imported order gets a fresh Uid here because the view supplies none;
                // ConsultaOrdem(string) later finds stored orders by this value.
                ordem.Uid = Guid.NewGuid();
            }
            // All integration budgets are fetched in one query and grouped by (IdCliente,
            // NumeroDaOS, Medicao); a null Medicao matches only orders whose Medicao is also null.
            // Indexing an ILookup with a key that has no group yields an empty sequence, so an
            // order without budgets simply gets none.
            ILookup<(int IdCliente, int NumeroDaOS, int? Medicao), OrdemDeServicoFrotasBO.Orcamento> orcamentos = QueryIntegracaoOrcamento.ToLookup(o => (o.IdCliente, o.NumeroDaOS, o.Medicao));
            foreach (OrdemDeServicoFrotasBO ordem in ordens)
            {
                // When the order names a NumeroDoOrcamento, only budgets under the same key with
                // that number are attached; otherwise every budget sharing the key is attached.
                // For example, key (5, 120, null) with budgets numbered 1 and 2 and an order
                // NumeroDoOrcamento of 2 attaches only budget 2.
                var os = !ordem.NumeroDoOrcamento.HasValue ? orcamentos[(ordem.IdCliente, ordem.NumeroDaOS, ordem.Medicao)]
                                                           : orcamentos[(ordem.IdCliente, ordem.NumeroDaOS, ordem.Medicao)].Where(o => o.NumeroDoOrcamento == ordem.NumeroDoOrcamento.Value);
                ordem.AdicionaOrcamentos(os);
                foreach (var orcamento in ordem.Orcamentos)
                {
                    // Budgets that already have a positive parts or services value keep their
                    // values; only budgets with neither value positive get amounts split from the
                    // order.
                    if (orcamento.ValorDasPecas > 0 || orcamento.ValorDosServicos > 0) continue;
                    // This is the share of the order that the budget represents. A zero order
                    // total gives a zero share instead of dividing by zero, so both amounts become
                    // 0.
                    decimal PercentagemDaNota = ordem.ValorTotal == 0 ? 0 : orcamento.ValorTotal / ordem.ValorTotal;
                    // Worked example: order total 1000, parts 600, services 400 and budget total
                    // 250 give a share of 0.25, so parts become 150.00 and services 100.00.
                    // Decimal.Round with two places uses banker's rounding, so 0.125 becomes 0.12,
                    // and the two rounded amounts need not add up exactly to the budget total.
                    orcamento.ValorDasPecas = Decimal.Round(ordem.ValorDasPecas * PercentagemDaNota, 2);
                    orcamento.ValorDosServicos = Decimal.Round(ordem.ValorDosServicos * PercentagemDaNota, 2);
                }
            }
            return ordens;
        }
        public List<OrdemDeServicoFrotasBO> ListaOrdensIdentificadas(IEnumerable<int> idsOrdens)
        {
            // Orders are matched by Id with Contains, and the check below compares the rows found
            // with idsOrdens.Count(). A missing id or a repeated id both make the counts differ
            // and throw, while an empty input returns an empty list. idsOrdens is enumerated
            // several times, so it should be a stable collection.
            var ordens = QueryOrdens.Where(o => idsOrdens.Contains(o.Id)).ToList();
            // The message is singular only when exactly one id was requested, regardless of how
            // many were found.
            if (ordens.Count != idsOrdens.Count()) throw new Exception(idsOrdens.Count() == 1 ? "Ordem não encontrada!" : "Ordens não encontradas!");
            // Budgets of all requested orders come back in one query grouped by IdOrdem; an order
            // with no budgets gets an empty group.
            var orcamentos = QueryOrcamentos.Where(o => idsOrdens.Contains(o.IdOrdem)).ToLookup(o => o.IdOrdem);
            foreach (OrdemDeServicoFrotasBO ordem in ordens)
            {
                ordem.AdicionaOrcamentos(orcamentos[ordem.Id]);
            }
            return ordens;
        }
        public OrdemDeServicoFrotasBO ConsultaOrdem(int idOrdem)
        {
            // Once CriaPool has run, the pool is the only source. An id outside it returns null
            // even if the row exists, and repeated calls return the same pooled instance.
            if (this.pool != null) return this.pool.ContainsKey(idOrdem) ? this.pool[idOrdem] : null;
            // Without a pool, the order and its budgets are read in two queries; null means no
            // order has that Id.
            var ordem = QueryOrdens.FirstOrDefault(o => o.Id == idOrdem);
            if (ordem == null) return null;
            ordem.AdicionaOrcamentos(QueryOrcamentos.Where(o => o.IdOrdem == idOrdem));
            return ordem;
        }
        public OrdemDeServicoFrotasBO ConsultaOrdem(string uidOrdem)
        {
            // Matches on the text form of Uid, so uidOrdem must be formatted the way the stored
            // value's ToString renders it. This overload ignores the pool.
            var ordem = QueryOrdens.FirstOrDefault(o => o.Uid.ToString() == uidOrdem);
            if (ordem == null) return null;
            ordem.AdicionaOrcamentos(QueryOrcamentos.Where(o => o.IdOrdem == ordem.Id));
            return ordem;
        }
        public OrdemDeServicoFrotasBO ConsultaOrdem(string cnpjDoCliente, int numeroDaOS)
        {
            // If several stored orders share the client CNPJ and OS number, FirstOrDefault returns
            // one of them with no ordering applied.
            var ordem = QueryOrdens.FirstOrDefault(o => o.CnpjDoCliente == cnpjDoCliente && o.NumeroDaOS == numeroDaOS);
            if (ordem == null) return null;
            ordem.AdicionaOrcamentos(QueryOrcamentos.Where(o => o.IdOrdem == ordem.Id));
            return ordem;
        }
        public OrdemDeServicoFrotasBO ConsultaOrdemDoOrcamento(int idOrcamento)
        {
            // Goes from the budget to its owning order by IdOrdem and reloads all of that order's
            // budgets, so the result holds the requested budget plus its siblings. It returns null
            // if either the budget or its order is missing.
            var orcamento = QueryOrcamentos.FirstOrDefault(o => o.Id == idOrcamento);
            if (orcamento == null) return null;
            var ordem = QueryOrdens.FirstOrDefault(o => o.Id == orcamento.IdOrdem);
            if (ordem == null) return null;
            ordem.AdicionaOrcamentos(QueryOrcamentos.Where(o => o.IdOrdem == ordem.Id));
            return ordem;
        }
        public void SalvaOrdem(OrdemDeServicoFrotasBO ordem)
        {
            // salvaOrdem handles the order row and salvaOrcamentos handles its budgets. Both only
            // stage changes on the Db context, inserts through InsertOnSubmit and updates by
            // changing tracked entities, and nothing here submits them.
            this.salvaOrdem(ordem);
            this.salvaOrcamentos(ordem);
        }
        public void IncluiOrdens(IEnumerable<OrdemDeServicoFrotasBO> ordens)
        {
            // ordens is enumerated three times (Any and both loops), so a lazily built sequence
            // would be re-run each time and could yield BO instances other than those the handlers
            // were attached to.
            if (!ordens.Any()) return;
            // All orders are queued before any budget. Each order entity's PropertyChanged feeds
            // the BO's EntityChanged, so property changes the entity raises reach the BO.
            foreach (var o in ordens)
            {
                var entity = new OrdemDeServicoFrotasEntity();
                this.adapta(o, entity);
                entity.PropertyChanged += o.EntityChanged;
                Db.GetTable<OrdemDeServicoFrotasEntity>().InsertOnSubmit(entity);
            }
            foreach (var o in ordens)
            {
                // Budgets take the parent order's CnpjDoCliente, and their handlers run both ways:
                // entity to BO through EntityChanged and BO to entity through BOChanged. IdOrdem
                // is copied from the budget BO as it stands when queued.
                foreach (var orc in o.Orcamentos)
                {
                    var entity = new OrcamentoFrotasEntity();
                    this.adapta(orc, entity, o.CnpjDoCliente);
                    entity.PropertyChanged += orc.EntityChanged;
                    orc.PropertyChanged += entity.BOChanged;
                    Db.GetTable<OrcamentoFrotasEntity>().InsertOnSubmit(entity);
                }
            }
        }
        private void salvaOrdem(OrdemDeServicoFrotasBO ordem)
        {
            // An Id of 0 marks an order not yet stored, so a new entity is filled and queued for
            // insert. Any other Id must exist in the table, or the method throws with the OS
            // number in the message.
            if (ordem.Id == 0)
            {
                var entity = new OrdemDeServicoFrotasEntity();
                this.adapta(ordem, entity);
                entity.PropertyChanged += ordem.EntityChanged;
                Db.GetTable<OrdemDeServicoFrotasEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // The loaded entity is tracked by the context, so the assignments made in adapta
                // become an update once changes are submitted.
                var entity = Db.GetTable<OrdemDeServicoFrotasEntity>().Cast<OrdemDeServicoFrotasEntity>().Where(o => o.Id == ordem.Id).FirstOrDefault();
                if (entity == null) throw new Exception($"Ordem de serviço {ordem.NumeroDaOS} não encontrada!");
                this.adapta(ordem, entity);
                entity.PropertyChanged += ordem.EntityChanged;
            }
        }
        private void salvaOrcamentos(OrdemDeServicoFrotasBO ordem)
        {
            // Existing budget rows of this order are loaded once and keyed by Id. Rows found here
            // but absent from ordem.Orcamentos are left untouched, so this method never deletes
            // budgets.
            var orcamentosDaOrdem = Db.GetTable<OrcamentoFrotasEntity>().Where(o => o.IdOrdem == ordem.Id).ToDictionary(o => o.Id);
            foreach (var orcamento in ordem.Orcamentos)
            {
                // An Id of 0 means a new budget, inserted with the order's CnpjDoCliente and wired
                // to its BO in both directions.
                if (orcamento.Id == 0)
                {
                    var entity = new OrcamentoFrotasEntity();
                    this.adapta(orcamento, entity, ordem.CnpjDoCliente);
                    entity.PropertyChanged += orcamento.EntityChanged;
                    orcamento.PropertyChanged += entity.BOChanged;
                    Db.GetTable<OrcamentoFrotasEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero Id must be among this order's rows, so a budget stored under a
                    // different order throws here even though it exists.
                    if (!orcamentosDaOrdem.ContainsKey(orcamento.Id)) throw new Exception("Orçamento não encontrado!");
                    var entity = orcamentosDaOrdem[orcamento.Id];
                    this.adapta(orcamento, entity, ordem.CnpjDoCliente);
                    entity.PropertyChanged += orcamento.EntityChanged;
                    orcamento.PropertyChanged += entity.BOChanged;
                }
            }
        }
        /// <summary>
        /// Copies every mapped field from the BO onto the entity except Id and TimeStamp, which
        /// keep the entity's own values. Uid is copied, so an order imported through
        /// ListaOrdensAImportar keeps the Guid assigned there.
        /// </summary>
        private void adapta(OrdemDeServicoFrotasBO bo, OrdemDeServicoFrotasEntity entity)
        {
            entity.CnpjDoCliente = bo.CnpjDoCliente;
            entity.CnpjDoOrgaoDoEmpenho = bo.CnpjDoOrgaoDoEmpenho;
            entity.DataDeFaturamento = bo.DataDeFaturamento;
            entity.IdCliente = bo.IdCliente;
            entity.Medicao = bo.Medicao;
            entity.NumeroDaDotacao = bo.NumeroDaDotacao;
            entity.NumeroDaNotaDeEmpenho = bo.NumeroDaNotaDeEmpenho;
            entity.NumeroDaOS = bo.NumeroDaOS;
            entity.NumeroDoOrcamento = bo.NumeroDoOrcamento;
            entity.ValorDasPecas = bo.ValorDasPecas;
            entity.ValorDosServicos = bo.ValorDosServicos;
            entity.ValorTotal = bo.ValorTotal;
            entity.Sequencia = bo.Sequencia;
            entity.SituacaoOS = bo.SituacaoOS;
            entity.NomeOrgao = bo.NomeOrgao;
            entity.NomeDepartamento = bo.NomeDepartamento;
            entity.NomeUnidade = bo.NomeUnidade;
            entity.NomeCentroDeCusto = bo.NomeCentroDeCusto;
            entity.PlacaOuIdentificacao = bo.PlacaOuIdentificacao;
            entity.ValorDescontoContratualPecas = bo.ValorDescontoContratualPecas;
            entity.ValorDescontoContratualServicos = bo.ValorDescontoContratualServicos;
            entity.PercentagemDeRebatePecas = bo.PercentagemDeRebatePecas;
            entity.PercentagemDeRebateServicos = bo.PercentagemDeRebateServicos;
            entity.FormaDePagamento = bo.FormaDePagamento;
            entity.Uid = bo.Uid;
        }
        /// <summary>
        /// A null cnpjDoCliente leaves the entity's CnpjDoCliente unchanged, which is how
        /// AtualizaOrcamentos updates values without knowing the order. The BO's Id, IdCliente and
        /// Medicao are not copied.
        /// </summary>
        private void adapta(OrdemDeServicoFrotasBO.Orcamento bo, OrcamentoFrotasEntity entity, string cnpjDoCliente)
        {
            if (cnpjDoCliente != null) entity.CnpjDoCliente = cnpjDoCliente;
            entity.CnpjDoFornecedor = bo.CnpjDoFornecedor;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdOrdem = bo.IdOrdem;
            entity.NumeroDaOS = bo.NumeroDaOS;
            entity.NumeroDoOrcamento = bo.NumeroDoOrcamento;
            entity.Sequencia = bo.Sequencia;
            entity.ValorDasPecas = bo.ValorDasPecas;
            entity.ValorDosServicos = bo.ValorDosServicos;
            entity.ValorTotal = bo.ValorTotal;
        }
        /// <summary>
        /// Renders a value as a MySQL literal for statements built as plain text. Null becomes the
        /// bare word null; anything else is converted with ToString, escaped by
        /// MySqlHelper.EscapeString and wrapped in single quotes, so 123 becomes '123'.
        /// </summary>
        private static string textoSql(object valor)
        {
            return valor == null ? "null" : "'" + MySqlHelper.EscapeString(valor.ToString()) + "'";
        }
        /// <summary>
        /// Fills the supplier invoice number columns of integracao_os_relatorio for the client's OS
        /// rows, with parts and services handled separately, in one transaction on a connection
        /// built from origem. A failure is logged through LoggerWriter and rolled back but not
        /// rethrown, so the caller gets no exception.
        /// </summary>
        public void RegistraNotasFiscaisDeFornecedores(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoFornecedorJMKDTO> notas)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                // Open throws on its own failures; this check adds an explicit error if the
                // connection is in any other state after Open returns.
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                // Index 0 is the parts column and index 1 the services column. Each column's notes
                // are chosen by IsPecas or IsServicos, so a note with both flags fills both
                // columns and a note with neither is skipped.
                var campos = new List<string> { "NroNotaFiscalOficinaPecas", "NroNotaFiscalOficinaServicos" };
                foreach (string campo in campos)
                {
                    var notasDoCampo = campo == campos[0] ? notas.Where(n => n.IsPecas).ToList() : notas.Where(n => n.IsServicos).ToList();
                    if (!notasDoCampo.Any()) continue;
                    // Parameters are cleared for each column, so each UPDATE numbers its @nota
                    // placeholders from 0 again and adds @cnpjDoCliente anew.
                    myCommand.Parameters.Clear();
                    var sb = new StringBuilder();
                    // CASE numeroDaOs maps each OS to its parameterised note number. With notes
                    // for OS 10 and 11 the statement reads 'when 10 then @nota0', 'when 11 then
                    // @nota1', 'end', followed by the WHERE with 'numeroDaOS in (10,11)'. If one
                    // OS appears twice, the first WHEN wins.
                    sb.AppendLine($"update integracao_os_relatorio set {campo} = case numeroDaOs ");
                    var indice = 0;
                    foreach (var nota in notasDoCampo)
                    {
                        sb.AppendLine($"when {nota.NumeroDaOS} then @nota{indice}");
                        myCommand.AddParameter($"@nota{indice++}", nota.NumeroNotaFiscal);
                    }
                    sb.AppendLine($"end");
                    // The IN list, built from the distinct OS numbers through FromList with a
                    // comma separator, limits the UPDATE to this batch's OS rows.
                    var orcamentos = notasDoCampo.Select(n => n.NumeroDaOS.ToString()).Distinct().ToList();
                    var strOrcamentos = orcamentos.FromList(",");
                    // Only rows whose column is still null are written, so a recorded note number
                    // is never overwritten. Every row the WHERE keeps has its OS in the CASE, so
                    // none is set to null.
                    var filtro = $"where cnpjDoCliente = @cnpjDoCliente and numeroDaOS in ({strOrcamentos}) and {campo} is null;";
                    myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                    sb.AppendLine(filtro);
                    myCommand.CommandText = sb.ToString();
                    Debug.WriteLine(myCommand.CommandText);
                    var res = myCommand.ExecuteNonQuery();
                    Debug.WriteLine(res);
                }
                // One commit covers both column updates, so a failure in the services update also
                // discards the parts update through the rollback in the catch.
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    // The inner exception's message is logged when there is one, otherwise the
                    // exception's own message; the empty catch absorbs any exception raised while
                    // logging, rolling back or closing.
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Records supplier payment dates for parts and services, matching each payment to a row by
        /// OS number and by the invoice number column that RegistraNotasFiscaisDeFornecedores
        /// fills. Transaction and log-only error handling are the same as in that method.
        /// </summary>
        public void RegistraPagamentosAFornecedores(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoFornecedorJMKDTO> pagamentos)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                // campos and camposNF are paired by index, with position 0 for parts and position
                // 1 for services; the loop runs exactly twice over these pairs.
                var campos = new List<string> { "DataPagamentoOficinaPecas", "DataPagamentoOficinaServicos" };
                var camposNF = new List<string> { "NroNotaFiscalOficinaPecas", "NroNotaFiscalOficinaServicos" };
                for (var i = 0; i < 2; i++)
                {
                    var campo = campos[i];
                    var campoNF = camposNF[i];
                    var notasDoCampo = campo == campos[0] ? pagamentos.Where(n => n.IsPecas).ToList() : pagamentos.Where(n => n.IsServicos).ToList();
                    if (!notasDoCampo.Any()) continue;
                    myCommand.Parameters.Clear();
                    var sb = new StringBuilder();
                    // This CASE has no operand, unlike the invoice update, because each WHEN has
                    // to test both the OS number and the invoice column.
                    sb.AppendLine($"update integracao_os_relatorio set {campo} = case ");
                    var indice = 0;
                    foreach (var nota in notasDoCampo)
                    {
                        // A row gets the date only when both its OS and its invoice number match.
                        // The date is inlined as a quoted yyyy-MM-dd literal and the invoice
                        // number is passed as @notaK, giving for example 'when numeroDaOS = 10 and
                        // NroNotaFiscalOficinaPecas = @nota0 then' followed by the date.
                        sb.AppendLine($"when numeroDaOS = {nota.NumeroDaOS} and {campoNF} = @nota{indice} then '{nota.DataPagamento.ToString("yyyy-MM-dd")}'");
                        myCommand.AddParameter($"@nota{indice++}", nota.NumeroNotaFiscal);
                    }
                    sb.AppendLine($"end");
                    var orcamentos = notasDoCampo.Select(n => n.NumeroDaOS.ToString()).Distinct().ToList();
                    var strOrcamentos = orcamentos.FromList(",");
                    // Rows need an invoice number and an empty payment date. A listed OS whose
                    // invoice number matches no WHEN gets the CASE's implicit NULL, which leaves
                    // its already null date as it was.
                    var filtro = $"where cnpjDoCliente = @cnpjDoCliente and numeroDaOS in ({strOrcamentos}) and {campoNF} is not null and {campo} is null;";
                    myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                    sb.AppendLine(filtro);
                    myCommand.CommandText = sb.ToString();
                    Debug.WriteLine(myCommand.CommandText);
                    var res = myCommand.ExecuteNonQuery();
                    Debug.WriteLine(res);
                }
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Clears supplier payment dates for the given OS and invoice pairs, parts and services in
        /// turn, in one transaction. Unlike the other Registra methods, errors are rethrown as a
        /// new Exception carrying the inner or outer message, so the caller sees the failure but
        /// not the original exception type or stack trace.
        /// </summary>
        public void RegistraCancelamentosDePagamentosAFornecedores(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoFornecedorJMKDTO> cancelamentos)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                var campos = new List<string> { "DataPagamentoOficinaPecas", "DataPagamentoOficinaServicos" };
                var camposNF = new List<string> { "NroNotaFiscalOficinaPecas", "NroNotaFiscalOficinaServicos" };
                for (var i = 0; i < 2; i++)
                {
                    var campo = campos[i];
                    var campoNF = camposNF[i];
                    var recebimentosDoCampo = campo == campos[0] ? cancelamentos.Where(n => n.IsPecas).ToList() : cancelamentos.Where(n => n.IsServicos).ToList();
                    if (!recebimentosDoCampo.Any()) continue;
                    myCommand.Parameters.Clear();
                    string filtroOS = string.Empty;
                    var indice = 0;
                    foreach (var cancelamento in recebimentosDoCampo)
                    {
                        // Builds an OR of (OS, invoice) pairs: two cancellations give '(numeroDaOS
                        // = 10 and NroNotaFiscalOficinaPecas = @nota0) or (numeroDaOS = 11 and
                        // NroNotaFiscalOficinaPecas = @nota1)', each bound to its own parameter.
                        filtroOS += filtroOS.Length > 0 ? " or " : string.Empty;
                        filtroOS += $" (numeroDaOS = {cancelamento.NumeroDaOS} and {campoNF} = @nota{indice}) ";
                        myCommand.AddParameter($"@nota{indice++}", cancelamento.NumeroNotaFiscal);
                    }
                    // _dataPagamento appears twice in the template, once in SET and once in the
                    // null check, and string.Replace substitutes both with the current column.
                    // Only rows that still have a payment date are touched.
                    myCommand.CommandText = @"update integracao_os_relatorio set _dataPagamento = null where cnpjDoCliente = @cnpjDoCliente and (_numerosOSeNF) and _dataPagamento is not null;";
                    myCommand.CommandText = myCommand.CommandText.Replace("_dataPagamento", campo);
                    myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                    // campoNF inside filtroOS is already a concrete column name, so this Replace
                    // only inserts the OR filter into the parentheses.
                    myCommand.CommandText = myCommand.CommandText.Replace("_numerosOSeNF", filtroOS);
                    Debug.WriteLine(myCommand.CommandText);
                    var res = myCommand.ExecuteNonQuery();
                    Debug.WriteLine(res);
                }
                myTransaction.Commit();
                myCommand.Dispose();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.InnerException == null ? ex.Message : ex.InnerException.Message);
            }
            finally
            {
                // The finally runs on success and on failure alike, and any exception from Close
                // or Rollback is absorbed by the empty catch.
                try
                {
                    myConnection.Close();
                    myTransaction.Rollback();
                }
                catch { }
            }
        }
        /// <summary>
        /// Writes customer service invoice data into one of two column sets: numeroDoCampo 0
        /// selects NroNotaFiscal, DataEmissaoNF, NumeroDoRPS and UrlNFe, and any other value
        /// selects the same columns suffixed 2. Values are inlined through textoSql rather than
        /// bound as parameters because the statement goes to MySqlUtil.ExecuteNonQuery as one
        /// string. An empty list returns before anything is built.
        /// </summary>
        public void RegistraNotasFiscaisDeServicos(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoClienteFrotasDTO> notas, int numeroDoCampo)
        {
            if (!notas.Any()) return;
            // veja que esta consulta não é executada dentro da transação MySqlTransaction - pode gerar erro de execução na travessia de dois triggers
            var sb = new StringBuilder();
            sb.AppendLine($"update integracao_os_relatorio set ");
            var campo = numeroDoCampo == 0 ? "NroNotaFiscal" : "NroNotaFiscal2";
            sb.AppendLine($"{campo} = case numeroDaOs ");
            // Each column gets its own CASE numeroDaOs block over the same notes, with blocks
            // separated by 'end,' so all four columns change in one UPDATE. For OS 10 with note
            // 123 the line is 'when 10 then '123'', and a null note number gives 'when 10 then
            // null'.
            foreach (var nota in notas)
            {
                sb.AppendLine($"when {nota.NumeroDaOS} then {textoSql(nota.NumeroNotaFiscal)}");
            }
            sb.AppendLine($"end,");
            campo = numeroDoCampo == 0 ? "DataEmissaoNF" : "DataEmissaoNF2";
            sb.AppendLine($"{campo} = case numeroDaOs ");
            foreach (var nota in notas)
            {
                // Emission dates are formatted inline as quoted yyyy-MM-dd literals instead of
                // going through textoSql.
                sb.AppendLine($"when {nota.NumeroDaOS} then '{nota.DataDeEmissao:yyyy-MM-dd}'");
            }
            sb.AppendLine($"end,");
            campo = numeroDoCampo == 0 ? "NumeroDoRPS" : "NumeroDoRPS2";
            sb.AppendLine($"{campo} = case numeroDaOs ");
            foreach (var nota in notas)
            {
                sb.AppendLine($"when {nota.NumeroDaOS} then {textoSql(nota.NumeroDoRPS)}");
            }
            sb.AppendLine($"end,");
            campo = numeroDoCampo == 0 ? "UrlNFe" : "UrlNFe2";
            sb.AppendLine($"{campo} = case numeroDaOs ");
            foreach (var nota in notas)
            {
                sb.AppendLine($"when {nota.NumeroDaOS} then {textoSql(nota.UrlNotaFiscal)}");
            }
            sb.AppendLine($"end");
            var orcamentos = notas.Select(n => n.NumeroDaOS.ToString()).Distinct().ToList();
            var strOrcamentos = orcamentos.FromList(",");
            // There is no null check on the target columns, so listed rows are overwritten even if
            // they already hold values. The client CNPJ is inlined as an escaped literal.
            var filtro = $"where cnpjDoCliente = {textoSql(cnpjDoCliente)} and numeroDaOS in ({strOrcamentos});";
            sb.AppendLine(filtro);
            var strSql = sb.ToString();
            // MySqlUtil receives the connection details and the SQL text separately; any
            // transaction or error handling belongs to it.
            var mySql = new MySqlUtil();
            mySql.ExecuteNonQuery(origem.NomeDoServidor, origem.Porta, origem.NomeDoBancoDeDados, origem.NomeDoUsuario, origem.Senha, strSql);
        }
        /// <summary>
        /// Writes the debit note number and emission date into the first column set only
        /// (NroNotaFiscal, DataEmissaoNF), overwriting existing values for the listed OS rows, in a
        /// transaction with log-only error handling. notas is enumerated several times, so it
        /// should be a stable collection.
        /// </summary>
        public void RegistraNotasDeDebito(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoClienteFrotasDTO> notas)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                var sb = new StringBuilder();
                sb.AppendLine($"update integracao_os_relatorio set ");
                var campo = "NroNotaFiscal";
                sb.AppendLine($"{campo} = case numeroDaOs ");
                var indice = 0;
                foreach (var nota in notas)
                {
                    // Note numbers are bound as @notaK parameters while OS numbers and dates are
                    // inlined. Both CASE blocks sit in one UPDATE, so the number and the date
                    // change together.
                    sb.AppendLine($"when {nota.NumeroDaOS} then @nota{indice}");
                    myCommand.AddParameter($"@nota{indice++}", nota.NumeroNotaFiscal);
                }
                sb.AppendLine($"end,");
                campo = "DataEmissaoNF";
                sb.AppendLine($"{campo} = case numeroDaOs ");
                foreach (var nota in notas)
                {
                    sb.AppendLine($"when {nota.NumeroDaOS} then '{nota.DataDeEmissao.ToString("yyyy-MM-dd")}'");
                }
                sb.AppendLine($"end");
                var orcamentos = notas.Select(n => n.NumeroDaOS.ToString()).Distinct().ToList();
                var strOrcamentos = orcamentos.FromList(",");
                var filtro = $"where cnpjDoCliente = @cnpjDoCliente and numeroDaOS in ({strOrcamentos});";
                myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                sb.AppendLine(filtro);
                myCommand.CommandText = sb.ToString();
                myCommand.ExecuteNonQuery();
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Records receipt dates of customer invoices in the column set chosen by numeroDoCampo: 0
        /// selects DataPagamentoNotaFiscal paired with NroNotaFiscal, and any other value the
        /// columns suffixed 2. The statement runs as plain text through MySqlUtil, with values
        /// escaped by textoSql.
        /// </summary>
        public void RegistraRecebimentosDeNotasFiscais(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoClienteFrotasDTO> recebimentos, int numeroDoCampo)
        {
            // veja que esta consulta não é executada dentro da transação MySqlTransaction - pode gerar erro de execução na travessia de dois triggers
            var sb = new StringBuilder();
            var campo = numeroDoCampo == 0 ? "DataPagamentoNotaFiscal" : "DataPagamentoNotaFiscal2";
            // Flag becomes 'S' on every row the WHERE keeps, including a listed OS whose invoice
            // number matches no WHEN. That row's date gets the CASE's NULL and so stays empty.
            sb.AppendLine($"update integracao_os_relatorio set Flag = 'S', {campo} = case ");
            var campoNF = numeroDoCampo == 0 ? "NroNotaFiscal" : "NroNotaFiscal2";
            foreach (var recebimento in recebimentos)
            {
                sb.AppendLine($"when numeroDaOS = {recebimento.NumeroDaOS} and {campoNF} = {textoSql(recebimento.NumeroNotaFiscal)} then '{recebimento.DataRecebimento:yyyy-MM-dd}'");
            }
            sb.AppendLine($"end");
            var orcamentos = recebimentos.Select(n => n.NumeroDaOS.ToString()).Distinct().ToList();
            var strOrcamentos = orcamentos.FromList(",");
            // Only rows that have an invoice number and no receipt date yet are changed, so a
            // recorded receipt is not overwritten.
            var filtro = $"where cnpjDoCliente = {textoSql(cnpjDoCliente)} and numeroDaOS in ({strOrcamentos}) and {campoNF} is not null and {campo} is null;";
            sb.AppendLine(filtro);
            var strSql = sb.ToString();
            var mySql = new MySqlUtil();
            mySql.ExecuteNonQuery(origem.NomeDoServidor, origem.Porta, origem.NomeDoBancoDeDados, origem.NomeDoUsuario, origem.Senha, strSql);
        }
        /// <summary>
        /// Same as RegistraRecebimentosDeNotasFiscais but for the first column set only,
        /// parameterised and run inside a transaction with log-only error handling. Flag likewise
        /// becomes 'S' on every row the WHERE keeps.
        /// </summary>
        public void RegistraRecebimentosDeNotasDeDebito(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoClienteFrotasDTO> recebimentos)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                var sb = new StringBuilder();
                sb.AppendLine($"update integracao_os_relatorio set Flag = 'S', DataPagamentoNotaFiscal = case ");
                var indice = 0;
                foreach (var recebimento in recebimentos)
                {
                    sb.AppendLine($"when numeroDaOS = {recebimento.NumeroDaOS} and NroNotaFiscal = @nota{indice} then '{recebimento.DataRecebimento.ToString("yyyy-MM-dd")}'");
                    myCommand.AddParameter($"@nota{indice++}", recebimento.NumeroNotaFiscal);
                }
                sb.AppendLine($"end");
                var orcamentos = recebimentos.Select(n => n.NumeroDaOS.ToString()).Distinct().ToList();
                var strOrcamentos = orcamentos.FromList(",");
                var filtro = $"where cnpjDoCliente = @cnpjDoCliente and numeroDaOS in ({strOrcamentos}) and NroNotaFiscal is not null and DataPagamentoNotaFiscal is null;";
                myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                sb.AppendLine(filtro);
                myCommand.CommandText = sb.ToString();
                Debug.WriteLine(myCommand.CommandText);
                var res = myCommand.ExecuteNonQuery();
                Debug.WriteLine(res);
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Undoes customer invoices by note number alone: for the client, every row whose
        /// NroNotaFiscal is in the list, whatever its OS, has its number, emission date and receipt
        /// date cleared and Flag set to 'N'. The columns suffixed 2 are not touched.
        /// </summary>
        public void RegistraCancelamentosDeNotasFiscais(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, List<string> numerosDasNotas)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                // An empty list returns before any connection is opened; because the return is
                // inside try, nothing is logged or rolled back.
                if (!numerosDasNotas.Any()) return;
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                myCommand.CommandText = @"update integracao_os_relatorio set NroNotaFiscal = null, DataEmissaoNF = null, DataPagamentoNotaFiscal = null, Flag = 'N' where cnpjDoCliente = @cnpjDoCliente and NroNotaFiscal in (_NroNotaFiscal);";
                myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                // The placeholder list is generated from positions, so ["A","B"] becomes
                // '@nota0,@nota1', and the loop below binds @nota0 to "A" and @nota1 to "B".
                myCommand.CommandText = myCommand.CommandText.Replace("_NroNotaFiscal", numerosDasNotas.Select((nota, indice) => $"@nota{indice}").ToList().FromList(","));
                for (var indice = 0; indice < numerosDasNotas.Count; indice++) myCommand.AddParameter($"@nota{indice}", numerosDasNotas[indice]);
                Debug.WriteLine(myCommand.CommandText);
                var res = myCommand.ExecuteNonQuery();
                Debug.WriteLine(res);
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Runs the same statement as RegistraCancelamentosDeNotasFiscais, with the same early
        /// return, placeholder scheme and log-only error handling; both clear the first column set
        /// and reset Flag to 'N'.
        /// </summary>
        public void RegistraExclusoesDeNotasDeDebito(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, List<string> numerosDasNotas)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                if (!numerosDasNotas.Any()) return;
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                myCommand.CommandText = @"update integracao_os_relatorio set NroNotaFiscal = null, DataEmissaoNF = null, DataPagamentoNotaFiscal = null, Flag = 'N' where cnpjDoCliente = @cnpjDoCliente and NroNotaFiscal in (_NroNotaFiscal);";
                myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                myCommand.CommandText = myCommand.CommandText.Replace("_NroNotaFiscal", numerosDasNotas.Select((nota, indice) => $"@nota{indice}").ToList().FromList(","));
                for (var indice = 0; indice < numerosDasNotas.Count; indice++) myCommand.AddParameter($"@nota{indice}", numerosDasNotas[indice]);
                Debug.WriteLine(myCommand.CommandText);
                var res = myCommand.ExecuteNonQuery();
                Debug.WriteLine(res);
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Clears receipt dates and resets Flag to 'N' for customer invoices. Each cancellation
        /// matches by OS, note number and a receipt date on or before the cancellation date, so a
        /// receipt recorded after the cancellation date is kept.
        /// </summary>
        public void RegistraCancelamentosDeRecebimentosDeNotasFiscais(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoClienteFrotasDTO> cancelamentos)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                string filtroOS = string.Empty;
                var indice = 0;
                foreach (var cancelamento in cancelamentos)
                {
                    filtroOS += filtroOS.Length > 0 ? " or " : string.Empty;
                    // DataCancelamento is read through .Value, so a cancellation without a date
                    // throws before any SQL runs; the catch logs it and nothing changes. Each
                    // clause reads like ' (numeroDaOS = 10 and NroNotaFiscal = @nota0 and
                    // DataPagamentoNotaFiscal is not null and DataPagamentoNotaFiscal <= '
                    // followed by the quoted yyyy-MM-dd date.
                    filtroOS += $" (numeroDaOS = {cancelamento.NumeroDaOS} and NroNotaFiscal = @nota{indice} and DataPagamentoNotaFiscal is not null and DataPagamentoNotaFiscal <= '{cancelamento.DataCancelamento.Value.ToString("yyyy-MM-dd")}') ";
                    myCommand.AddParameter($"@nota{indice++}", cancelamento.NumeroNotaFiscal);
                }
                // Unlike the supplier cancellation, this updates a single column set in one
                // statement rather than looping over parts and services.
                myCommand.CommandText = @"update integracao_os_relatorio set Flag = 'N', DataPagamentoNotaFiscal = null where cnpjDoCliente = @cnpjDoCliente and (_numerosOSeNF) ;";
                myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                myCommand.CommandText = myCommand.CommandText.Replace("_numerosOSeNF", filtroOS);
                Debug.WriteLine(myCommand.CommandText);
                var res = myCommand.ExecuteNonQuery();
                Debug.WriteLine(res);
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Identical to RegistraCancelamentosDeRecebimentosDeNotasFiscais in SQL and in error
        /// handling; debit notes use the same first column set and Flag as invoices.
        /// </summary>
        public void RegistraCancelamentosDeRecebimentosDeNotasDeDebito(ParametrosDeIntegracaoFrotasDTO.Origem origem, string cnpjDoCliente, IEnumerable<RetornoClienteFrotasDTO> cancelamentos)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                if (myConnection.State != ConnectionState.Open) throw new Exception("Erro ao abrir conexão MySql!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                string filtroOS = string.Empty;
                var indice = 0;
                foreach (var cancelamento in cancelamentos)
                {
                    filtroOS += filtroOS.Length > 0 ? " or " : string.Empty;
                    filtroOS += $" (numeroDaOS = {cancelamento.NumeroDaOS} and NroNotaFiscal = @nota{indice} and DataPagamentoNotaFiscal is not null and DataPagamentoNotaFiscal <= '{cancelamento.DataCancelamento.Value.ToString("yyyy-MM-dd")}')";
                    myCommand.AddParameter($"@nota{indice++}", cancelamento.NumeroNotaFiscal);
                }
                myCommand.CommandText = @"update integracao_os_relatorio set Flag = 'N', DataPagamentoNotaFiscal = null where cnpjDoCliente = @cnpjDoCliente and (_numerosOSeNF) ;";
                myCommand.AddParameter("@cnpjDoCliente", cnpjDoCliente);
                myCommand.CommandText = myCommand.CommandText.Replace("_numerosOSeNF", filtroOS);
                Debug.WriteLine(myCommand.CommandText);
                var res = myCommand.ExecuteNonQuery();
                Debug.WriteLine(res);
                myTransaction.Commit();
                myCommand.Dispose();
                myConnection.Close();
            }
            catch (Exception e)
            {
                try
                {
                    LoggerWriter.Write("Falha no retorno Frotas - " + (e.InnerException == null ? e.Message : e.InnerException.Message));
                    myTransaction.Rollback();
                    myConnection.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// Sets situacaoDaOS in integracao_os, not the report table, for every row with that OS
        /// number; the WHERE has no client filter, so the number alone selects rows in the target
        /// database. Without a catch, errors reach the caller, and the finally still closes the
        /// connection.
        /// </summary>
        public void AtualizaSituacaoDeOrdemDeServico(OrigemDeIntegracaoBO origem, int numeroDaOS, string situacao)
        {
            MySqlConnection myConnection = null;
            MySqlTransaction myTransaction = null;
            try
            {
                string myConnectionString = $"server={origem.NomeDoServidor}; port={origem.Porta}; database={origem.NomeDoBancoDeDados}; uid={origem.NomeDoUsuario}; pwd={origem.Senha}";
                myConnection = new MySqlConnection(myConnectionString);
                myConnection.Open();
                // The error message names the database, so a failure points at the origin that was
                // used.
                if (myConnection.State != ConnectionState.Open) throw new Exception($"Erro ao abrir conexão MySql, banco de dados {origem.NomeDoBancoDeDados}!");
                myTransaction = myConnection.BeginTransaction();
                var myCommand = new MySqlCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                myCommand.CommandText = "update integracao_os set situacaoDaOS = @situacaoDaOS where numeroDaOS = @numeroDaOS;";
                myCommand.AddParameter("@situacaoDaOS", situacao);
                myCommand.AddParameter("@numeroDaOS", numeroDaOS);
                myCommand.ExecuteNonQuery();
                myTransaction.Commit();
                myCommand.Dispose();
            }
            finally
            {
                // Runs after a commit as well. Exceptions from Close or Rollback are swallowed, so
                // only errors raised in the try body propagate.
                try
                {
                    myConnection.Close();
                    myTransaction.Rollback();
                }
                catch { }
            }
        }
        /// <summary>
        /// Updates stored budgets from BOs without changing their CnpjDoCliente, because adapta
        /// receives null. BOs whose Id matches no stored row are skipped, an empty input returns
        /// without querying, and if two BOs share an Id both are applied and the later one's values
        /// stay. Only the entity-to-BO handler is attached, whereas salvaOrcamentos also wires
        /// BOChanged.
        /// </summary>
        public void AtualizaOrcamentos(IEnumerable<OrdemDeServicoFrotasBO.Orcamento> orcamentos)
        {
            if (!orcamentos.Any()) return;
            List<int> idsOrcamentos = orcamentos.Select(o => o.Id).ToList();
            var entities = Db.GetTable<OrcamentoFrotasEntity>().Where(o => idsOrcamentos.Contains(o.Id)).ToDictionary(o => o.Id);
            foreach (OrdemDeServicoFrotasBO.Orcamento orcamento in orcamentos)
            {
                if (!entities.ContainsKey(orcamento.Id)) continue;
                OrcamentoFrotasEntity entity = entities[orcamento.Id];
                this.adapta(orcamento, entity, null);
                entity.PropertyChanged += orcamento.EntityChanged;
            }
        }
    }
}
