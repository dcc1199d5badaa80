/*
 * Reads supplier invoices (notas fiscais de fornecedor) from a per-item database view and writes
 * them back, with their items and withholdings (retenções), through the shared Db context. Every
 * read goes through QueryViewItem, which limits rows to permitted empresas and storage locations.
 * carregaNota turns one nota's view rows into a DTO. Callers then attach accounting entries,
 * foreign-currency values and withholdings as each method needs. SalvaNota must write the header
 * before items and withholdings, because new children need the nota's generated Id. Other methods
 * delete notas, link them to accounts payable through integration records, and fill in
 * purchase-order units of measure.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Estoques;
using Domain.entity;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository {
    /// <summary>
    /// Builds each new reader or repository it needs inside the method that uses it, and keeps no
    /// state of its own beyond the Db inherited from RepositoryBase.
    /// </summary>
    public class NotaFiscalDeFornecedorRepository : RepositoryBase {

        /// <summary>
        /// One row per nota item, with the nota's header columns repeated on every row; grouping by
        /// NotaId rebuilds whole notas.
        /// </summary>
        public IQueryable<ItemDeNotaFiscalDeFornecedorDBView> QueryViewItem {
            get {
                // A row passes only if its nota has an empresa in the permitted list. Its item
                // must have no storage location or a permitted one. Rows whose NotaIdEmpresa is
                // null are always excluded.
                var query = Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>().Where(item => item.NotaIdEmpresa != null && IdsDasEmpresasPermitidas.Contains(item.NotaIdEmpresa.Value) && (item.ItemIdLocalDeArmazenagem == null || IdsLocaisDeArmazenagemPermitidos.Contains(item.ItemIdLocalDeArmazenagem.Value)));
                return query;
            }
        }

        /// <summary>
        /// Withholdings projected straight into DTOs, ordered by Id, so callers only add a filter
        /// by IdNota.
        /// </summary>
        public IQueryable<NotaFiscalDeFornecedorDTO.Retencao> QueryNotaFiscalDeFornecedorBORetencao {
            get {
                // OrderBy runs before Select, so the ordering is on the entity Id and carries over
                // to the projected DTOs.
                var query = Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().OrderBy(retencao => retencao.Id).Select(retencao =>
                                new NotaFiscalDeFornecedorDTO.Retencao {
                                    Id = retencao.Id,
                                    IdNota = retencao.IdNota,
                                    TimeStamp = retencao.TimeStamp,
                                    NomeDoImposto = retencao.NomeDoImposto,
                                    Percentagem = retencao.Percentagem,
                                    Valor = retencao.Valor
                                });
                return query;
            }
        }
        
        /// <summary>
        /// Each read asks a new EmpresaRepository for the list again; nothing is cached between
        /// reads.
        /// </summary>
        private List<int> IdsDasEmpresasPermitidas {
            get {
                return new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            }
        }

        /// <summary>
        /// Like IdsDasEmpresasPermitidas, this fetches the permitted storage-location ids from a
        /// new reader on every read.
        /// </summary>
        private List<int> IdsLocaisDeArmazenagemPermitidos {
            get {
                return new DataAccess.Reader.LocalDeArmazenagemReader().ListaIdsDosLocaisPermitidos();
            }
        }

        /// <summary>
        /// Loads several notas with their items and accounting entries. It returns null, not an
        /// empty list, when no permitted row matches any id.
        /// </summary>
        public List<NotaFiscalDeFornecedorDTO> ListaNotas(List<int> idsNotas) {
            var rows = from n in QueryViewItem where idsNotas.Contains(n.NotaId) select n;
            // ToLookup runs the query once and groups rows by nota. Each group holds at least one
            // row, which carregaNota needs for its First() call.
            var rowsPorNota = rows.ToLookup(n => n.NotaId);
            if (!rowsPorNota.Any())
                return null;
            List<NotaFiscalDeFornecedorDTO> notas = new List<NotaFiscalDeFornecedorDTO>();
            foreach (var rowsDaNota in rowsPorNota) {
                var nota = carregaNota(rowsDaNota);
                notas.Add(nota);
            }

            // Accounting entries are fetched for every requested id, including ids that produced
            // no nota. Matching happens later by IdOrigem.
            var lancamentos = new DataAccess.Reader.LancamentoContabilReader().Lista("NotaFiscalDeFornecedor", idsNotas);
            // ToDictionary throws if two entries share the same IdOrigem, so each nota can have at
            // most one entry from this reader.
            var lancamentosPorNota = lancamentos.ToDictionary(lancamento => lancamento.IdOrigem);
            carregaLancamentosContabeis(notas, lancamentosPorNota);

            // The units of measure are read only once, and only when at least one nota is linked
            // to foreign-currency purchase orders. Every such nota then shares that list.
            var notasEmMoedaEstrangeira = notas.Where(n => n.PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira);
            if (notasEmMoedaEstrangeira.Any()) {
                var unidadesDeMedida = new DataAccess.Reader.UnidadeDeMedidaReader().ListaUnidades();
                foreach (var nota in notasEmMoedaEstrangeira) {
                    nota.CalculaValorEmMoedaEstrangeira(unidadesDeMedida);
                }
            }

            return notas;

        }

        /// <summary>
        /// Finds notas whose items come from purchase orders with the given origin ids. Unlike
        /// ListaNotas it returns an empty list when nothing matches.
        /// </summary>
        public List<NotaFiscalDeFornecedorDTO> ListaNotasRelacionadasAOrdensDeServicosFrotas(List<int> idsOrdens) {
            var rows = QueryViewItem;
            // The origin text is matched exactly as written, so any other spelling or casing in
            // the view is not found.
            rows = rows.Where(n => n.OrigemDaOrdemDeCompra == "Ordem de Serviço DORNEVO");
            rows = rows.Where(n => n.IdOrigemDaOrdemDeCompra != null);
            rows = rows.Where(n => idsOrdens.Contains(n.IdOrigemDaOrdemDeCompra.Value));

            // Items are filtered before grouping, so each returned nota holds only its matching
            // items and not every item stored for it.
            var rowsPorNota = rows.ToLookup(n => n.NotaId);
            if (!rowsPorNota.Any())
                return new List<NotaFiscalDeFornecedorDTO>();
            var notas = new List<NotaFiscalDeFornecedorDTO>();
            foreach (var rowsDaNota in rowsPorNota) {
                var nota = carregaNota(rowsDaNota);
                notas.Add(nota);
            }

            // Accounting entries are looked up by the ids of the notas actually found, not by the
            // order ids that came in.
            var idsNotas = notas.Select(n => n.Id).ToList();
            var lancamentos = new DataAccess.Reader.LancamentoContabilReader().Lista("NotaFiscalDeFornecedor", idsNotas);
            var lancamentosPorNota = lancamentos.ToDictionary(lancamento => lancamento.IdOrigem);
            carregaLancamentosContabeis(notas, lancamentosPorNota);

            return notas;

        }

        /// <summary>
        /// Loads one nota fully for editing. It adds currency values, withholdings merged with the
        /// taxes that allow withholding, its accounting entry and classifications, its transport
        /// document and its weighing description.
        /// </summary>
        public NotaFiscalDeFornecedorDTO ConsultaNota(int idNota) {
            var rows = QueryViewItem.Where(n => n.NotaId == idNota).ToList();
            if (!rows.Any())
                return null;
            var nota = carregaNota(rows);
            // The foreign-currency value is computed before withholdings and accounting data are
            // attached.
            if (nota.PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira) {
                var unidadesDeMedida = new DataAccess.Reader.UnidadeDeMedidaReader().ListaUnidades();
                nota.CalculaValorEmMoedaEstrangeira(unidadesDeMedida);
            }
            // When the stored total is zero the withholding table is skipped and the list starts
            // empty. MergeRetencoes still runs on it afterwards.
            if (nota.ValorTotalDasRetencoes == 0) {
                nota.Retencoes = new ExtendedBindingList<NotaFiscalDeFornecedorDTO.Retencao>();
            } else {
                var retencoes = QueryNotaFiscalDeFornecedorBORetencao.Where(r => r.IdNota == idNota);
                nota.Retencoes = new ExtendedBindingList<NotaFiscalDeFornecedorDTO.Retencao>(retencoes.ToList());
            }

            // Runs after Retencoes is set on both branches, so it always receives a non-null list.
            nota.MergeRetencoes(Constants.Constants.NomeDeImposto.NomesDeImpostosComRetencao);

            // A nota with no accounting entry gets an empty LancamentoContabilDTO rather than
            // null.
            nota.LancamentoContabil = new DataAccess.Reader.LancamentoContabilReader().Consulta("NotaFiscalDeFornecedor", nota.Id) ?? new LancamentoContabilDTO();

            // Wrapped in a one-item list so that the same helper serves both single and batch
            // loads.
            carregaClassificacoesContabeis(new List<NotaFiscalDeFornecedorDTO> { nota });

            // This reader is keyed by a source text with spaces, unlike the compact text passed to
            // LancamentoContabilReader.
            nota.ConhecimentoDeTransporte = new DataAccess.Reader.ConhecimentoDeTransporteReader().ConsultaConhecimento("Nota Fiscal de Fornecedor", nota.Id);

            // The weighing is looked up only when the nota has one. A missing weighing record
            // leaves an empty description.
            if (nota.IdPesagem.HasValue) {
                var pesagem = new PesagemRepository().ConsultaPesagem(nota.IdPesagem.Value);
                nota.DescricaoDaPesagem = pesagem == null ? string.Empty : pesagem.Descricao;
            }

            return nota;

        }

        /// <summary>
        /// Finds a nota either by access key or by supplier, number and series. It is meant for
        /// checking whether an incoming nota is already stored.
        /// </summary>
        public NotaFiscalDeFornecedorDTO ConsultaNota(string chaveDeAcesso, int idFornecedor, int numeroDaNota, string serieDaNota) {
            // A null chaveDeAcesso turns off the key branch, so only the supplier, number and
            // series triple is compared. Rows matching either branch are returned together.
            var rows = QueryViewItem.Where(n => (chaveDeAcesso != null && n.NotaChaveDeAcesso != null && n.NotaChaveDeAcesso == chaveDeAcesso) || (n.NotaIdFornecedor == idFornecedor && n.NotaNumeroNotaFiscal == numeroDaNota && n.NotaSerieNotaFiscal == serieDaNota)).ToList();
            if (!rows.Any())
                return null;
            // The rows are not grouped here, so the header comes from whichever matching row is
            // first.
            var nota = carregaNota(rows);
            if (nota.PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira) {
                var unidadesDeMedida = new DataAccess.Reader.UnidadeDeMedidaReader().ListaUnidades();
                nota.CalculaValorEmMoedaEstrangeira(unidadesDeMedida);
            }
            // Unlike the id-based ConsultaNota, this always queries withholdings, whatever the
            // stored total is.
            var retencoes = QueryNotaFiscalDeFornecedorBORetencao.Where(r => r.IdNota == nota.Id);
            nota.Retencoes = new ExtendedBindingList<NotaFiscalDeFornecedorDTO.Retencao>(retencoes.ToList());

            nota.MergeRetencoes(Constants.Constants.NomeDeImposto.NomesDeImpostosComRetencao);
                        
            nota.LancamentoContabil = new DataAccess.Reader.LancamentoContabilReader().Consulta("NotaFiscalDeFornecedor", nota.Id) ?? new LancamentoContabilDTO();
            
            carregaClassificacoesContabeis(new List<NotaFiscalDeFornecedorDTO> { nota });
            return nota;

        }

        /// <summary>
        /// Gives the highest nota Id, or 0 when the query throws.
        /// </summary>
        public int ConsultaIdDaUltimaNota() {

            try {
                // Max over an empty table throws in LINQ to SQL. The catch turns that, and any
                // other failure, into 0.
                return Db.NotasFiscaisDeFornecedores.Max(nota => nota.Id);
            } catch (Exception) {
                return 0;
            }

        }

        /// <summary>
        /// The header is saved first so that nota.Id is set before items and withholdings use it.
        /// Each step submits its own changes.
        /// </summary>
        public void SalvaNota(NotaFiscalDeFornecedorDTO nota) {
            salvaNota(nota);
            salvaItens(nota);
            salvaRetencoes(nota);
        }

        /// <summary>
        /// Removes the nota header row. It throws the same "not found" message as salvaNota when
        /// the id does not exist.
        /// </summary>
        public void ExcluiNota(int idNota) {
            NotaFiscalDeFornecedorEntity entity = Db.NotasFiscaisDeFornecedores.Cast<NotaFiscalDeFornecedorEntity>().Where(n => n.Id == idNota).FirstOrDefault();
            if (entity == null)
                throw new Exception("Nota fiscal não encontrada!");
            // Only the nota entity is queued for deletion. Nothing in this method touches its
            // items or withholdings.
            Db.GetTable<NotaFiscalDeFornecedorEntity>().DeleteOnSubmit(entity);
            Db.SubmitChanges();

        }

        /// <summary>
        /// Splits an account payable's remaining balance across the given notas in order. Each nota
        /// gets min(its balance to integrate, the account's remaining balance). For example, with
        /// an account balance of 500 and notas owing 300 and 250, the first gets 300, the second
        /// gets 200, and the account ends at 0.
        /// </summary>
        public void VinculaContaAPagar(IEnumerable<NotaFiscalDeFornecedorDTO> notas, ContaAPagar contaAPagar, Guid uidFatura) {
            foreach (var nota in notas) {
                var integracao = new IntegracaoDeNotaFiscalDeFornecedor {
                    Data = DateTime.Today,
                    DataVencimento = contaAPagar.DataVencimento,
                    IdNotaFiscal = nota.Id,
                    IdObjeto = contaAPagar.Id,
                    TipoDeIntegracao = "CONTA A PAGAR",
                    Valor = nota.SaldoAIntegrarComFinanceiro > contaAPagar.SaldoAIntegrar ? contaAPagar.SaldoAIntegrar : nota.SaldoAIntegrarComFinanceiro,
                    ValorDoObjeto = contaAPagar.ValorPrincipal,
                    UidFatura = uidFatura
                };
                // The in-memory balances are updated before the next nota is handled, so each
                // later nota sees the reduced account balance.
                contaAPagar.ValorIntegrado += integracao.Valor;
                contaAPagar.SaldoAIntegrar -= integracao.Valor;
                nota.ValorIntegrado += integracao.Valor;
                Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().InsertOnSubmit(integracao);
            }
            // All integration rows are inserted in a single submit after the loop.
            Db.SubmitChanges();
        }

        /// <summary>
        /// Saves one integration record. For "CONTA A PAGAR" records it also promotes a forecast
        /// payable to a title.
        /// </summary>
        public IntegracaoDeNotaFiscalDeFornecedor SalvaIntegracao(IntegracaoDeNotaFiscalDeFornecedor integracao) {
            Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().InsertOnSubmit(integracao);
            Db.SubmitChanges();
            // Integrations of any other type stop here, right after being saved.
            if (integracao.TipoDeIntegracao != "CONTA A PAGAR")
                return integracao;
            // The DAO signals "not found" with an object whose Id is 0. That is why the check
            // below tests Id and not null.
            var contaAPagar = new DataAccess.DAO.ContaAPagarDAO().Consulta(integracao.IdObjeto);
            // By this point the integration has already been submitted, so this exception does not
            // undo it.
            if (contaAPagar.Id == 0)
                throw new Exception("Conta a pagar não encontrada!");
            // Only a payable of type "Previsao" is changed. Any other type is left as it is.
            if (contaAPagar.Tipo == "Previsao") {
                contaAPagar.Tipo = "Titulo";
                Db.SubmitChanges();
            }
            return integracao;
        }

        /// <summary>
        /// Fills IdUnidadeDeMedidaDaOrdemDeCompra for items linked to a purchase-order item whose
        /// unit is still unknown. Items that already have a unit are not touched.
        /// </summary>
        public void CarregaUnidadesDeMedidaDaOrdemDeCompra(NotaFiscalDeFornecedorDTO nota) {
            var itensAConsultar = nota.Itens.Where(item => item.IdItemDeOrdemDeCompra.HasValue && !item.IdUnidadeDeMedidaDaOrdemDeCompra.HasValue).ToList();
            if (!itensAConsultar.Any())
                return;
            // Distinct keeps the IN list free of repeats when several items point to the same
            // order item. All units come back in one query.
            var idsItens = itensAConsultar.Select(i => i.IdItemDeOrdemDeCompra.Value).Distinct().ToList();
            var query = Db.GetTable<ItemDeOrdemDeCompraEntity>().Where(itemDeOrdem => idsItens.Contains(itemDeOrdem.Id)).Select(itemDeOrdem => new { itemDeOrdem.Id, itemDeOrdem.IdUnidadeDeMedida });
            var dict = query.ToDictionary(i => i.Id);
            // Items whose order item no longer exists are skipped and keep a null unit.
            foreach (var item in itensAConsultar) {
                if (!dict.ContainsKey(item.IdItemDeOrdemDeCompra.Value))
                    continue;
                item.IdUnidadeDeMedidaDaOrdemDeCompra = dict[item.IdItemDeOrdemDeCompra.Value].IdUnidadeDeMedida;
            }
        }

        /// <summary>
        /// Inserts or updates the header row. It turns constraint violations into user-facing
        /// messages.
        /// </summary>
        private void salvaNota(NotaFiscalDeFornecedorDTO nota) {
            try {
                // Id 0 marks a new nota. SubmitChanges is needed right away so that the generated
                // Id and TimeStamp can be copied back to the DTO.
                if (nota.Id == 0) {
                    var entity = new NotaFiscalDeFornecedorEntity();
                    adapta(nota, entity);
                    Db.GetTable<NotaFiscalDeFornecedorEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    nota.Id = entity.Id;
                    nota.TimeStamp = entity.TimeStamp;

                } else {
                    // An existing nota is reloaded by Id and overwritten field by field through
                    // adapta before the update is submitted.
                    NotaFiscalDeFornecedorEntity entity = Db.NotasFiscaisDeFornecedores.Cast<NotaFiscalDeFornecedorEntity>().Where(n => n.Id == nota.Id).FirstOrDefault();
                    if (entity == null)
                        throw new Exception("Nota fiscal não encontrada!");
                    adapta(nota, entity);
                    Db.SubmitChanges();
                    nota.TimeStamp = entity.TimeStamp;
                }
            } catch (Exception ex) {
                // The constraint name is found by an upper-cased substring search of the message.
                // Checks run top to bottom and the first match wins.
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK01"))
                    throw new Exception("Emitente não cadastrado!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK03"))
                    throw new Exception("Usuário não cadastrado!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK04"))
                    throw new Exception("Destinatário não cadastrado!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK04"))
                    throw new Exception("Movimentação financeira não encontrada!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK05"))
                    throw new Exception("Autorização de pagamento de serviços não encontrada!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK07"))
                    throw new Exception("Unidade de negócios não cadastrada!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_FK08"))
                    throw new Exception("Ticket de pesagem não encontrado!");
                if (ex.Message.ToUpper().Contains("NOTAFISCALDEFORNECEDOR_UK01"))
                    throw new Exception("Nota já consta no sistema!");

                // A bare throw rethrows any unmatched exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Syncs the stored items with nota.Itens. Items with a positive Id are updated, items with
        /// Id 0 are inserted, and stored items missing from the DTO list are deleted, all in one
        /// submit.
        /// </summary>
        private void salvaItens(NotaFiscalDeFornecedorDTO nota) {

            try {

                var itens = new List<NotaFiscalDeFornecedorDTO.Item>();
                var entities = new List<ItemDeNotaFiscalDeFornecedorEntity>();

                // Loads every stored item of this nota once, keyed by Id, for both the updates and
                // the delete check.
                var db = Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>().Where(i => i.IdNota == nota.Id).ToDictionary(i => i.Id);

                // An item with a positive Id must already belong to this nota. Otherwise the whole
                // save fails before anything is submitted.
                var itensMantidos = nota.Itens.Where(i => i.Id > 0);
                foreach (var iDTO in itensMantidos) {
                    if (!db.ContainsKey(iDTO.Id))
                        throw new Exception(string.Format("Item {0} não encontrado!", iDTO.Id));
                    var iEntity = db[iDTO.Id];
                    adapta(iDTO, iEntity, nota.Id);
                    itens.Add(iDTO);
                    entities.Add(iEntity);
                }

                // New items get IdNota before adapta, and adapta sets it again from the same
                // value.
                var itensNovos = nota.Itens.Where(i => i.Id == 0);
                foreach (var iDTO in itensNovos) {
                    var iEntity = new ItemDeNotaFiscalDeFornecedorEntity();
                    iEntity.IdNota = nota.Id;
                    adapta(iDTO, iEntity, nota.Id);
                    Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>().InsertOnSubmit(iEntity);
                    itens.Add(iDTO);
                    entities.Add(iEntity);
                }

                // Stored items whose Id is not in the DTO list are deleted. Id 0 entries from new
                // items match no stored row.
                List<int> idsMantidos = nota.Itens.Select(i => i.Id).ToList();
                List<ItemDeNotaFiscalDeFornecedorEntity> eParaExcluir = db.Values.Where(e => !idsMantidos.Contains(e.Id)).ToList();
                Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>().DeleteAllOnSubmit(eParaExcluir);

                Db.SubmitChanges();

                // itens and entities were filled in the same order, so index i pairs each DTO with
                // its entity. The generated Ids and timestamps are copied back after the submit.
                for (int i = 0; i < itens.Count; i++) {
                    itens[i].Id = entities[i].Id;
                    itens[i].TimeStamp = entities[i].TimeStamp;
                }

            } catch (Exception ex) {
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK01"))
                    throw new Exception("Nota fiscal não encontrada!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK02"))
                    throw new Exception("Item de estoque não cadastrado!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK03"))
                    throw new Exception("Unidade de medida não cadastrada!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK04"))
                    throw new Exception("Item de ordem de compra não encontrado!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK05"))
                    throw new Exception("Local de armazenagem não cadastrado!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK06"))
                    throw new Exception("Bem não consta no inventário do imobilizado!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK07"))
                    throw new Exception("CFOP não cadastrado!");
                if (ex.Message.ToUpper().Contains("ITEMDENOTAFISCALDEFORNECEDOR_FK08"))
                    throw new Exception("CFOP não cadastrado!");
                throw;
            }
        }
        
        /// <summary>
        /// Syncs stored withholdings with nota.Retencoes like salvaItens does, except that only
        /// entries with Valor &gt; 0 count.
        /// </summary>
        private void salvaRetencoes(NotaFiscalDeFornecedorDTO nota) {

            try {

                var retencoes = new List<NotaFiscalDeFornecedorDTO.Retencao>();
                var entities = new List<RetencaoEmNotaFiscalDeFornecedorEntity>();

                var db = Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().Where(r => r.IdNota == nota.Id).ToDictionary(i => i.Id);

                // Existing withholdings with Valor > 0 are updated. The zero-valued ones are left
                // out here so that they fall into the delete set below.
                var retencoesMantidas = nota.Retencoes.Where(r => r.Id > 0 && r.Valor > 0);
                foreach (var rDTO in retencoesMantidas) {
                    if (!db.ContainsKey(rDTO.Id))
                        throw new Exception(string.Format("Retenção {0} não encontrada!", rDTO.Id));
                    var rEntity = db[rDTO.Id];
                    adapta(rDTO, rEntity, nota.Id);
                    retencoes.Add(rDTO);
                    entities.Add(rEntity);
                }

                // A new withholding with Valor 0 or less is never inserted and keeps Id 0.
                var retencoesNovas = nota.Retencoes.Where(r => r.Id == 0 && r.Valor > 0);
                foreach (var add in retencoesNovas) {
                    var rEntity = new RetencaoEmNotaFiscalDeFornecedorEntity();
                    rEntity.IdNota = nota.Id;
                    adapta(add, rEntity, nota.Id);
                    Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().InsertOnSubmit(rEntity);
                    retencoes.Add(add);
                    entities.Add(rEntity);
                }

                // Only withholdings with a positive Valor are kept. For example, a stored
                // withholding whose DTO now has Valor 0 is missing from this list and gets
                // deleted.
                var idsMantidos = nota.Retencoes.Where(r => r.Valor > 0).Select(r => r.Id).ToList();
                var eParaExcluir = db.Values.Where(e => !idsMantidos.Contains(e.Id)).ToList();
                Db.GetTable<RetencaoEmNotaFiscalDeFornecedorEntity>().DeleteAllOnSubmit(eParaExcluir);

                Db.SubmitChanges();

                // Only saved withholdings get their new Id and TimeStamp back. Those skipped for a
                // zero value stay unchanged.
                for (int i = 0; i < retencoes.Count; i++) {
                    retencoes[i].Id = entities[i].Id;
                    retencoes[i].TimeStamp = entities[i].TimeStamp;
                }

            } catch (Exception ex) {
                if (ex.Message.ToUpper().Contains("RETENCAOEMNOTAFISCALDEFORNECEDOR_FK01"))
                    throw new Exception("Nota fiscal não encontrada!");
                throw;
            }
        }

        /// <summary>
        /// Builds one nota DTO from its view rows. The header comes from the first row and each row
        /// becomes one item. Callers must pass at least one row, or First() throws.
        /// </summary>
        private NotaFiscalDeFornecedorDTO carregaNota(IEnumerable<ItemDeNotaFiscalDeFornecedorDBView> rows) {
            var row1 = rows.First();

            // Contabilizada is "Sim" when the view has an accounting entry id and "Não" otherwise.
            // ValorTotalDasRetencoesPersistidas starts equal to the stored total.
            NotaFiscalDeFornecedorDTO nota = new NotaFiscalDeFornecedorDTO() {
                Id = row1.NotaId,
                TimeStamp = row1.NotaTimeStamp,
                DataDeEntrada = row1.NotaDataDeEntrada,
                DataDeEmissao = row1.NotaDataDeEmissao,
                DataDeVencimento = row1.NotaDataDeVencimento,
                NomeDaEmpresa = row1.NotaNomeDaEmpresa,
                IdAnoAgricola = row1.NotaIdAnoAgricola ?? 0,
                NumeroNotaFiscal = row1.NotaNumeroNotaFiscal,
                SerieNotaFiscal = row1.NotaSerieNotaFiscal,
                IdFornecedor = row1.NotaIdFornecedor,
                IdUnidadeDeNegocio = row1.NotaIdUnidadeDeNegocio,
                ValorLiquido = row1.NotaValorLiquido,
                Observacao = row1.NotaObservacao,
                InformacoesComplementares = row1.NotaInformacoesComplementares,
                IdEmpresa = row1.NotaIdEmpresa,
                VerificarOrdemDeCompra = row1.NotaVerificarOrdemDeCompra,
                ValorTotalDosProdutos = row1.NotaValorTotalDosProdutos,
                ChaveDeAcesso = row1.NotaChaveDeAcesso,
                NaturezaDaOperacao = row1.NotaNaturezaDaOperacao,
                SiglaDoEstadoDeOrigem = row1.NotaSiglaDoEstadoDeOrigem,
                SiglaDoEstadoDeDestino = row1.NotaSiglaDoEstadoDeDestino,
                TipoDeOperacao = row1.NotaTipoDeOperacao,
                ValorDaBaseDeCalculoDasRetencoes = row1.NotaValorDaBaseDeCalculoDasRetencoes,
                PercentagemTotalDasRetencoes = row1.NotaPercentagemTotalDasRetencoes,
                ValorTotalDasRetencoes = row1.NotaValorTotalDasRetencoes,
                ValorTotalDasRetencoesPersistidas = row1.NotaValorTotalDasRetencoes,
                NomeDoFornecedor = row1.NotaNomeDoFornecedor,
                NomeFantasiaDoFornecedor = row1.NotaNomeFantasiaDoFornecedor,
                NomeDaUnidadeDeNegocio = row1.NotaNomeDaUnidadeDeNegocio,
                ValorIntegrado = row1.NotaValorIntegrado,
                Contabilizada = row1.NotaIdLancamentoContabil == null ? "Não" : "Sim",
                IdNotaDeDebito = row1.NotaIdNotaDeDebito == null ? 0 : row1.NotaIdNotaDeDebito.Value,
                DescricaoDaNotaDeDebito = row1.NotaIdNotaDeDebito == null ? string.Empty : (row1.NotaIdNotaDeDebito.ToString() + "  - " + row1.NotaNomeDoClienteDaNotaDeDebito),
                IdPesagem = row1.NotaIdPesagem,
                CnpjCpfDoFornecedor = row1.NotaCnpjDoFornecedor ?? row1.NotaCpfDoFornecedor,
                ValorDoDesconto = row1.NotaValorDoDesconto,
                Tag1 = row1.NotaTag1,
                IdTipoDeEntrada = row1.IdTipoDeEntrada
                
            };
            // Itens is always a new list. Items are added through AddItem in row order.
            nota.Itens = new ExtendedBindingList<NotaFiscalDeFornecedorDTO.Item>();

            foreach (var row in rows) {
                // DescricaoDeItemDeImobilizado gets " (code)" appended only when a fleet code
                // exists. NumeroESerieDaNotaFiscal joins number and series with a hyphen, so 123
                // and "1" become "123-1".
                var item = new NotaFiscalDeFornecedorDTO.Item() {
                    Id = row.ItemId,
                    TimeStamp = row.ItemTimeStamp,
                    IdNota = row1.NotaId,
                    IdItem = row.ItemIdItem,
                    IdUnidade = row.ItemIdUnidade,
                    Quantidade = row.ItemQuantidade,
                    QuantidadeDescontos = row.ItemQuantidadeDescontos,
                    QuantidadeLiquida = row.ItemQuantidadeLiquida,
                    Valor = row.ItemValor,
                    ValorUnitario = row.ItemValorUnitario,
                    IdCliente = row.ItemIdClienteDaOS,
                    IdItemDeOrdemDeCompra = row.ItemIdItemDeOrdemDeCompra,
                    IdLocalDeArmazenagem = row.ItemIdLocalDeArmazenagem,
                    IdLocalDeArmazenagemDeOrigem = row.ItemIdLocalDeArmazenagemDeOrigem,
                    Especificacoes = row.ItemEspecificacoes,
                    ValorDesconto = row.ItemValorDesconto,
                    ValorLiquido = row.ItemValorLiquido,
                    Destino = row.ItemDestino,
                    ValorFinalLiquido = row.ItemValorFinalLiquido,
                    ValorRateioFrete = row.ItemValorRateioFrete,
                    IdItemDeImobilizado = row.ItemIdItemDeImobilizado,
                    LeituraHorimetro = row.ItemLeituraHorimetro,
                    Especialidade = row.ItemEspecialidade,
                    ValorIcms = row.ItemValorIcms,
                    ValorIcmsSt = row.ItemValorIcmsSt,
                    ValorIpi = row.ItemValorIpi,
                    ValorFrete = row.ItemValorFrete,
                    ValorSeguro = row.ItemValorSeguro,
                    ValorOutrasDespesas = row.ItemValorOutrasDespesas,
                    ValorAcrescimosEDescontos = row.ItemValorAcrescimosEDescontos,
                    CfopSaida = row.ItemCfopSaida,
                    CfopEntrada = row.ItemCfopEntrada,
                    GeraCreditoIcms = row.ItemGeraCreditoIcms,
                    GeraCreditoIcmsSt = row.ItemGeraCreditoIcmsSt,
                    GeraCreditoIpi = row.ItemGeraCreditoIpi,
                    DataDaNotaFiscal = row1.NotaDataDeEntrada,
                    NumeroESerieDaNotaFiscal = row1.NotaNumeroNotaFiscal + "-" + row1.NotaSerieNotaFiscal,
                    NomeDoLocalDeArmazenagem = row.ItemNomeDoLocalDeArmazenagem,
                    IdOrdemDeCompra = row.ItemIdOrdem,
                    IdUnidadeDeMedidaDaOrdemDeCompra = row.ItemIdUnidadeDeMedidaDaOrdem,
                    IdMoedaDaOrdemDeCompra = row.ItemIdMoedaDaOrdem,
                    ValorUnitarioMedioDaOrdemDeCompra = row.ItemValorUnitarioMedioDaOrdem,
                    CodigoDeFrota = row.ItemCodigoDeFrota,
                    UnidadeDeTrabalho = row.ItemUnidadeDeTrabalho,
                    DescricaoDeItemDeImobilizado = row.ItemDescricaoDoItemDeImobilizado + (row.ItemCodigoDeFrota == null ? string.Empty : " (" + row.ItemCodigoDeFrota + ")"),
                    NumeroDoPedido = row.ItemNumeroDoPedido,
                    ValorNaoReembolsavel = row.ValorNaoReembolsavel
                };
                nota.Itens.AddItem(item);
            }

            return nota;
        }

        /// <summary>
        /// Calls each nota's own CarregaClassificacoesContabeis. This repository supplies no data
        /// to it.
        /// </summary>
        private void carregaClassificacoesContabeis(IEnumerable<NotaFiscalDeFornecedorDTO> notas) {
            foreach (var nota in notas) {
                nota.CarregaClassificacoesContabeis();
            }
        }

        /// <summary>
        /// Every nota ends with a non-null LancamentoContabil. Notas missing from the dictionary
        /// get an empty DTO.
        /// </summary>
        private void carregaLancamentosContabeis(IEnumerable<NotaFiscalDeFornecedorDTO> notas, Dictionary<int, LancamentoContabilDTO> lancamentos) {
            foreach (var nota in notas) {
                nota.LancamentoContabil = lancamentos.ContainsKey(nota.Id) ? lancamentos[nota.Id] : new LancamentoContabilDTO();
            }
        }

        /// <summary>
        /// Writes the editable header columns from the DTO to the entity. View-only fields, such as
        /// supplier and empresa names, are not written back.
        /// </summary>
        private void adapta(NotaFiscalDeFornecedorDTO dto, NotaFiscalDeFornecedorEntity entity) {
            entity.Id = dto.Id;
            entity.DataDeEntrada = dto.DataDeEntrada;
            entity.DataDeEmissao = dto.DataDeEmissao;
            entity.DataDeVencimento = dto.DataDeVencimento;
            entity.NumeroNotaFiscal = dto.NumeroNotaFiscal;
            entity.SerieNotaFiscal = dto.SerieNotaFiscal;
            entity.IdFornecedor = dto.IdFornecedor;
            entity.IdUnidadeDeNegocio = dto.IdUnidadeDeNegocio;
            entity.ValorLiquido = dto.ValorLiquido;
            entity.Observacao = dto.Observacao;
            entity.InformacoesComplementares = dto.InformacoesComplementares;
            entity.IdEmpresa = dto.IdEmpresa;
            entity.IdPesagem = dto.IdPesagem;
            entity.VerificarOrdemDeCompra = dto.VerificarOrdemDeCompra;
            entity.ValorTotalDosProdutos = dto.ValorTotalDosProdutos;
            entity.ChaveDeAcesso = dto.ChaveDeAcesso;
            entity.NaturezaDaOperacao = dto.NaturezaDaOperacao;
            entity.SiglaDoEstadoDeOrigem = dto.SiglaDoEstadoDeOrigem;
            entity.SiglaDoEstadoDeDestino = dto.SiglaDoEstadoDeDestino;
            entity.TipoDeOperacao = dto.TipoDeOperacao;
            entity.ValorDaBaseDeCalculoDasRetencoes = dto.ValorDaBaseDeCalculoDasRetencoes;
            entity.PercentagemTotalDasRetencoes = dto.PercentagemTotalDasRetencoes;
            entity.ValorTotalDasRetencoes = dto.ValorTotalDasRetencoes;
            entity.ValorDoDesconto = dto.ValorDoDesconto;
            entity.Tag1 = dto.Tag1;
            entity.IdTipoDeEntrada = dto.IdTipoDeEntrada;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Writes the editable item columns. idNota is passed in because a new nota's Id is only
        /// known after salvaNota has submitted.
        /// </summary>
        private void adapta(NotaFiscalDeFornecedorDTO.Item bo, ItemDeNotaFiscalDeFornecedorEntity entity, int idNota) {
            entity.Id = bo.Id;
            entity.IdNota = idNota;
            entity.IdItem = bo.IdItem;
            entity.IdUnidade = bo.IdUnidade;
            entity.Quantidade = bo.Quantidade;
            entity.QuantidadeDescontos = bo.QuantidadeDescontos;
            entity.QuantidadeLiquida = bo.QuantidadeLiquida;
            entity.Valor = bo.Valor;
            entity.ValorUnitario = bo.ValorUnitario;
            entity.IdItemDeOrdemDeCompra = bo.IdItemDeOrdemDeCompra;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.Especificacoes = bo.Especificacoes;
            entity.ValorDesconto = bo.ValorDesconto;
            entity.ValorLiquido = bo.ValorLiquido;
            entity.Destino = bo.Destino;
            entity.ValorFinalLiquido = bo.ValorFinalLiquido;
            entity.ValorRateioFrete = bo.ValorRateioFrete;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.LeituraHorimetro = bo.LeituraHorimetro;
            entity.Especialidade = bo.Especialidade;
            entity.ValorIcms = bo.ValorIcms;
            entity.ValorIcmsSt = bo.ValorIcmsSt;
            entity.ValorIpi = bo.ValorIpi;
            entity.ValorFrete = bo.ValorFrete;
            entity.ValorSeguro = bo.ValorSeguro;
            entity.ValorOutrasDespesas = bo.ValorOutrasDespesas;
            entity.ValorAcrescimosEDescontos = bo.ValorAcrescimosEDescontos;
            entity.CfopSaida = bo.CfopSaida;
            entity.CfopEntrada = bo.CfopEntrada;
            entity.GeraCreditoIcms = bo.GeraCreditoIcms;
            entity.GeraCreditoIcmsSt = bo.GeraCreditoIcmsSt;
            entity.GeraCreditoIpi = bo.GeraCreditoIpi;
            entity.ValorNaoReembolsavel = bo.ValorNaoReembolsavel;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Writes a withholding's columns, tying it to the nota through the idNota passed in rather
        /// than the DTO's own IdNota.
        /// </summary>
        private void adapta(NotaFiscalDeFornecedorDTO.Retencao bo, RetencaoEmNotaFiscalDeFornecedorEntity entity, int idNota) {
            entity.Id = bo.Id;
            entity.IdNota = idNota;
            entity.NomeDoImposto = bo.NomeDoImposto;
            entity.Percentagem = bo.Percentagem;
            entity.Valor = bo.Valor;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
