/*
 * Moves invoices between their database tables and the FaturaBO business objects, along with each
 * invoice's items, discounts and receivable instalments (ContaAReceber rows, exposed as
 * duplicatas). On the read side, the three Query properties are projections that are not run until
 * something enumerates them. ListaFaturas, ConsultaFatura and the lookups by item origin build on
 * those projections and then attach child collections through FaturaBO's Adiciona methods. On the
 * write side, SalvaFatura inserts or updates the header and then reconciles items, discounts and
 * duplicatas, but it only queues changes: nothing on that path calls SubmitChanges.
 * SalvaNovasFaturas instead submits in three rounds, so that ids generated for headers reach their
 * items and duplicatas.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Vendas;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class FaturaRepository : RepositoryBase, IFaturaRepository
    {
        /// <summary>
        /// Each access builds a new projection of the invoice table into FaturaBO. No data is read
        /// until the query is enumerated, so Where or FirstOrDefault calls added by callers run as
        /// part of this same query.
        /// </summary>
        public IQueryable<FaturaBO> QueryFaturas
        {
            get
            {
                var query = from fatura in Db.GetTable<FaturaEntity>()
                            select new FaturaBO
                            {
                                DataDeEmissao = fatura.DataDeEmissao,
                                Id = fatura.Id,
                                IdAnoAgricola = fatura.IdAnoAgricola,
                                IdCliente = fatura.IdCliente,
                                IdEmpresa = fatura.IdEmpresa,
                                IdFaturaPadrao = fatura.IdFaturaPadrao,
                                IdImovelRural = fatura.IdImovelRural,
                                IdUnidadeDeNegocio = fatura.IdUnidadeDeNegocio,
                                Observacoes = fatura.Observacoes,
                                TimeStamp = fatura.TimeStamp,
                                TipoDeFatura = fatura.TipoDeFatura,
                                ValorDescontoCalculado = fatura.ValorDescontoCalculado,
                                ValorDescontoComercial = fatura.ValorDescontoComercial,
                                ValorTotalBruto = fatura.ValorTotalBruto,
                                ValorTotalLiquido = fatura.ValorTotalLiquido,
                                ValorLiquidoDosItens = fatura.ValorLiquidoDosItens,
                                ValorDevolucoes = fatura.ValorDevolucoes,
                                ValorDoFrete = fatura.ValorDoFrete,
                                BaseDeCalculoDosDescontos = fatura.BaseDeCalculoDosDescontos
                            };
                return query;
            }
        }
        /// <summary>
        /// Item projection with no filter at all. Every caller narrows it by IdFatura, by a join,
        /// or by origin before enumerating it.
        /// </summary>
        public IQueryable<FaturaBO.Item> QueryItens
        {
            get
            {
                var query = from item in Db.GetTable<ItemDeFaturaEntity>()
                            select new FaturaBO.Item
                            {
                                Especificacao = item.Especificacao,
                                Id = item.Id,
                                IdFatura = item.IdFatura,
                                IdContrato = item.IdContrato,
                                IdOrigem = item.IdOrigem,
                                PrecoUnitario = item.PrecoUnitario,
                                Quantidade = item.Quantidade,
                                TipoDeOrigem = item.TipoDeOrigem,
                                UnidadeDeMedida = item.UnidadeDeMedida,
                                ValorBruto = item.ValorBruto,
                                ValorAcrescimosEDescontos = item.ValorAcrescimosEDescontos,
                                ValorLiquido = item.ValorLiquido,
                                ValorDaBaseDeCalculoDasRetencoes = item.ValorDaBaseDeCalculoDasRetencoes
                            };
                return query;
            }
        }
        /// <summary>
        /// Discount projection, filtered by callers in the same way as QueryItens.
        /// </summary>
        public IQueryable<FaturaBO.Desconto> QueryDescontos
        {
            get
            {
                var query = from desconto in Db.GetTable<DescontoEmFaturaEntity>()
                            select new FaturaBO.Desconto
                            {
                                Id = desconto.Id,
                                IdFatura = desconto.IdFatura,
                                IdContaContabil = desconto.IdContaContabil,
                                NomeDoDesconto = desconto.NomeDoDesconto,
                                Percentagem = desconto.Percentagem,
                                Valor = desconto.Valor
                            };
                return query;
            }
        }
        /// <summary>
        /// Loads several invoices with their children using four queries in total (headers, items,
        /// discounts, duplicatas), instead of one query per invoice. Each child set is grouped by
        /// IdFatura into a lookup and then handed to the matching header. Example: for ids {5, 7}
        /// where only invoice 5 has items, itens[5] holds its items and itens[7] is an empty
        /// sequence.
        /// </summary>
        public List<FaturaBO> ListaFaturas(IEnumerable<int> idsFaturas)
        {
            var faturas = from fatura in QueryFaturas
                          where idsFaturas.Contains(fatura.Id)
                          select fatura;
            // Runs the header query once. The returned list holds these instances, while the
            // still-deferred faturas query is reused below as the source of each join.
            var listaFaturas = faturas.ToList();
            // Joining on the header query limits the items to the requested ids. The query runs
            // when ToLookup enumerates it.
            var querItens = from fatura in faturas
                            join item in QueryItens on fatura.Id equals item.IdFatura
                            select item;
            var itens = querItens.ToLookup(i => i.IdFatura);
            var querDescontos = from fatura in faturas.Distinct()
                                join retencao in QueryDescontos on fatura.Id equals retencao.IdFatura
                                select retencao;
            var descontos = querDescontos.ToLookup(i => i.IdFatura);
            var querDuplicata = from fatura in faturas.Distinct()
                                join duplicata in QueryDuplicatas on fatura.Id equals duplicata.IdFatura
                                select duplicata;
            var duplicatas = querDuplicata.ToLookup(i => i.IdFatura);
            foreach (var fatura in listaFaturas)
            {
                // Indexing an ILookup with a key it lacks yields an empty sequence, so invoices
                // without children still receive an empty collection instead of failing.
                fatura.AdicionaItens(itens[fatura.Id]);
                fatura.AdicionaDescontos(descontos[fatura.Id]);
                fatura.AdicionaDuplicatas(duplicatas[fatura.Id]);
            }
            return listaFaturas;
        }

        /// <summary>
        /// Returns null when no invoice has the id. Otherwise it returns the header with its items,
        /// discounts and duplicatas attached.
        /// </summary>
        public FaturaBO ConsultaFatura(int idFatura)
        {
            var fatura = QueryFaturas.FirstOrDefault(f => f.Id == idFatura);
            if (fatura == null)
                return fatura;
            // The filtered queries are passed without being materialized. They run whenever the
            // Adiciona methods enumerate them.
            fatura.AdicionaItens(QueryItens.Where(i => i.IdFatura == idFatura));
            fatura.AdicionaDescontos(QueryDescontos.Where(d => d.IdFatura == idFatura));
            fatura.AdicionaDuplicatas(QueryDuplicatas.Where(d => d.IdFatura == idFatura));
            return fatura;
        }

        /// <summary>
        /// Finds the first item whose origin is a debit note with this id, reading the entity table
        /// directly, and loads that item's invoice. There is no ordering, so if items on several
        /// invoices match, which invoice is returned depends on the row order the database gives
        /// back.
        /// </summary>
        public FaturaBO ConsultaFaturaDeNotaDeDebito(int idNotaDeDebito)
        {
            var item = Db.GetTable<ItemDeFaturaEntity>().FirstOrDefault(i => i.TipoDeOrigem == "NOTA DE DÉBITO" && i.IdOrigem == idNotaDeDebito);
            if (item == null)
                return null;
            return ConsultaFatura(item.IdFatura);
        }
        /// <summary>
        /// An outbound invoice note can be spread over several invoices, so this collects every
        /// distinct invoice id that has an item from that note.
        /// </summary>
        public List<FaturaBO> ListaFaturasDeNotaFiscalDeSaida(int idNota)
        {
            var query = from item in Db.GetTable<ItemDeFaturaEntity>()
                        where item.TipoDeOrigem == "NF DE SAÍDA" && item.IdOrigem == idNota
                        select item.IdFatura;
            // The Any check avoids calling ListaFaturas with no ids; in that case a new empty list
            // is returned.
            var idsFaturas = query.Distinct().ToList();
            if (idsFaturas.Any())
                return ListaFaturas(idsFaturas);
            else
                return new List<FaturaBO>();
        }
        /// <summary>
        /// Materializes all matching items but uses only the first one's IdFatura. Returns null
        /// when no item comes from this service note.
        /// </summary>
        public FaturaBO ConsultaFaturaDeNotaFiscalDeServicos(int idNota)
        {
            var itens = QueryItens.Where(i => i.TipoDeOrigem == "NOTA FISCAL DE SERVIÇOS" && i.IdOrigem == idNota).ToList();
            if (!itens.Any())
                return null;
            int idFatura = itens.First().IdFatura;
            return ConsultaFatura(idFatura);                
        }

        /// <summary>
        /// The header goes first so that the entity exists or is loaded before its children are
        /// reconciled. All four steps only queue inserts, updates and deletes, and the caller's
        /// SubmitChanges writes them.
        /// </summary>
        public void SalvaFatura(FaturaBO fatura)
        {
            salvaFatura(fatura);
            salvaItens(fatura);
            salvaDescontos(fatura);
            salvaDuplicatas(fatura);
        }

        public void SalvaFaturas(IEnumerable<FaturaBO> faturas)
        {
            foreach (var fatura in faturas)
            {
                SalvaFatura(fatura);
            }
        }
        /// <summary>
        /// The order matters. salvaNovasFaturas submits and writes the generated invoice ids back
        /// into the DTOs, and the next two steps read f.Id to link items and duplicatas. Example: a
        /// DTO sent with Id 0 comes back with, say, 42, so its items get IdFatura 42 and a
        /// duplicata without a document number gets "Fatura 42".
        /// </summary>
        public void SalvaNovasFaturas(IEnumerable<DataTransfer.DTO.FaturaDTO> faturas)
        {
            salvaNovasFaturas(faturas);
            salvaNovosItens(faturas);
            salvaNovasDuplicatas(faturas);
        }

        /// <summary>
        /// Throws when the id does not exist. Only the header row is queued for deletion; items,
        /// discounts and receivables are not touched here.
        /// </summary>
        public void ExcluiFatura(int idFatura)
        {
            var tabelaFaturas = Db.GetTable<FaturaEntity>();
            var faturaDeletar = tabelaFaturas.Cast<FaturaEntity>().Where(f => f.Id == idFatura).FirstOrDefault();
            if (faturaDeletar == null)
                throw new Exception(String.Format("Fatura {0} não encontrada!", idFatura));
            tabelaFaturas.DeleteOnSubmit(faturaDeletar);
        }

        /// <summary>
        /// Inserts all headers and submits once. Each DTO is paired with its entity through Par so
        /// that, after the submit, the database-assigned Id and TimeStamp can be copied back onto
        /// the DTO.
        /// </summary>
        private void salvaNovasFaturas(IEnumerable<DataTransfer.DTO.FaturaDTO> faturas)
        {
            try
            {
                List<Par> pares = new List<Par>();
                foreach (var f in faturas)
                {
                    FaturaEntity novaFatura = new FaturaEntity();
                    adapta(f, novaFatura);
                    Db.GetTable<FaturaEntity>().InsertOnSubmit(novaFatura);
                    // Objeto1 is the DTO and Objeto2 is the entity. The casts below rely on that
                    // order.
                    pares.Add(new Par(f, novaFatura));
                }
                // If this submit throws, the copy-back loop never runs and the DTOs keep their
                // original ids.
                Db.SubmitChanges();
                foreach (var par in pares)
                {
                    (par.Objeto1 as DataTransfer.DTO.FaturaDTO).Id = (par.Objeto2 as FaturaEntity).Id;
                    (par.Objeto1 as DataTransfer.DTO.FaturaDTO).TimeStamp = (par.Objeto2 as FaturaEntity).TimeStamp;
                }
            }
            catch (Exception e)
            {
                // Known foreign-key constraint names in the error text are turned into a message
                // naming the missing referenced record (year, company, client, default invoice,
                // business unit). The checks run in order and the first match wins.
                if (e.Message.ToUpper().Contains("FATURA_FK01"))
                    throw new Exception("Ano inexistente!");
                if (e.Message.ToUpper().Contains("FATURA_FK02"))
                    throw new Exception("Empresa inexistente!");
                if (e.Message.ToUpper().Contains("FATURA_FK03"))
                    throw new Exception("Cliente inexistente!");
                if (e.Message.ToUpper().Contains("FATURA_FK04"))
                    throw new Exception("Fatura padrão inexistente!");
                if (e.Message.ToUpper().Contains("FATURA_FK05"))
                    throw new Exception("Unidade de negócio inexistente!");
                // Any other failure is rethrown unchanged, keeping its stack trace.
                throw;
            }
        }
        /// <summary>
        /// Id 0 means a new invoice, which is queued for insert. Any other id must already exist,
        /// otherwise this throws, and the loaded entity is overwritten field by field from the BO.
        /// </summary>
        private void salvaFatura(FaturaBO fatura)
        {
            var tabelaFaturas = Db.GetTable<FaturaEntity>();
            if (fatura.Id == 0)
            {
                FaturaEntity novaFatura = new FaturaEntity();
                adapta(fatura, novaFatura);
                tabelaFaturas.InsertOnSubmit(novaFatura);
            }
            else
            {
                FaturaEntity entryFatura = tabelaFaturas.Cast<FaturaEntity>().Where(f => f.Id == fatura.Id).FirstOrDefault();
                if (entryFatura == null)
                    throw new Exception(String.Format("Fatura {0} não encontrada!", fatura.Id));
                adapta(fatura, entryFatura);
            }
        }
        /// <summary>
        /// Reconciles stored item rows with fatura.Itens by Id: matches are updated, unmatched BO
        /// items are inserted, and stored rows that no BO item claimed are deleted. Example: stored
        /// {1, 2, 3} and BO items {1, 3, new with Id 0} give updates to 1 and 3, one insert, and a
        /// delete of 2.
        /// </summary>
        private void salvaItens(FaturaBO fatura)
        {
            var tabelaItens = Db.GetTable<ItemDeFaturaEntity>();
            Dictionary<int, ItemDeFaturaEntity> itensEntity;
            if (fatura.Id == 0)
                itensEntity = new Dictionary<int, ItemDeFaturaEntity>();
            else
            {
                var qItens = from item in tabelaItens
                             where item.IdFatura == fatura.Id
                             select item;
                // For a new invoice the dictionary starts empty, so every item takes the insert
                // branch.
                itensEntity = qItens.ToDictionary(i => i.Id);
            }

            // Each match is removed from the dictionary, which then holds only rows to delete.
            // Because of that, a second BO item with an already-matched Id is treated as new.
            foreach (FaturaBO.Item item in fatura.Itens)
            {
                if (itensEntity.ContainsKey(item.Id))
                {
                    var itemEntity = itensEntity[item.Id];
                    adapta(item, itemEntity);
                    itensEntity.Remove(item.Id);
                }
                else
                {
                    ItemDeFaturaEntity novoEntityItem = new ItemDeFaturaEntity();
                    adapta(item, novoEntityItem);
                    tabelaItens.InsertOnSubmit(novoEntityItem);
                }
            }
            // Rows still in the dictionary are those absent from fatura.Itens.
            if (itensEntity.Count > 0)
                tabelaItens.DeleteAllOnSubmit(itensEntity.Values);
        }
        /// <summary>
        /// Same reconciliation as salvaItens, applied to the discount rows and fatura.Descontos.
        /// </summary>
        private void salvaDescontos(FaturaBO fatura)
        {
            var tabelaItens = Db.GetTable<DescontoEmFaturaEntity>();
            Dictionary<int, DescontoEmFaturaEntity> itensEntity;
            if (fatura.Id == 0)
                itensEntity = new Dictionary<int, DescontoEmFaturaEntity>();
            else
            {
                var qItens = from item in tabelaItens
                             where item.IdFatura == fatura.Id
                             select item;
                itensEntity = qItens.ToDictionary(i => i.Id);
            }

            foreach (FaturaBO.Desconto item in fatura.Descontos)
            {
                if (itensEntity.ContainsKey(item.Id))
                {
                    var itemEntity = itensEntity[item.Id];
                    adapta(item, itemEntity);
                    itensEntity.Remove(item.Id);
                }
                else
                {
                    DescontoEmFaturaEntity novoEntityItem = new DescontoEmFaturaEntity();
                    adapta(item, novoEntityItem);
                    tabelaItens.InsertOnSubmit(novoEntityItem);
                }
            }
            if (itensEntity.Count > 0)
                tabelaItens.DeleteAllOnSubmit(itensEntity.Values);
        }

        /// <summary>
        /// Reconciles the invoice's receivable rows with fatura.Duplicatas. A duplicata with
        /// IdContaAReceber above zero updates that existing row, one with zero creates a new row,
        /// and stored rows not referenced by any duplicata are deleted.
        /// </summary>
        private void salvaDuplicatas(FaturaBO fatura)
        {
            var tabelaDuplicatas = Db.GetTable<Domain.entity.ContaAReceber>();
            // Stored receivables of this invoice are keyed by their Id. For a new invoice nothing
            // is loaded, so any duplicata with a positive IdContaAReceber throws below.
            Dictionary<int, Domain.entity.ContaAReceber> ano = fatura.Id == 0 ? new Dictionary<int, Domain.entity.ContaAReceber>() : tabelaDuplicatas.Where(c => c.IdFatura == fatura.Id).ToDictionary(i => i.Id);
            // A duplicata pointing at a receivable of another invoice, or at one that does not
            // exist, is not in the dictionary and makes this throw.
            List<FaturaBO.Duplicata> duplicatasAtualizar = fatura.Duplicatas.Where(d => d.IdContaAReceber > 0).ToList();
            foreach (FaturaBO.Duplicata d in duplicatasAtualizar)
            {
                if (!ano.ContainsKey(d.IdContaAReceber))
                    throw new Exception(String.Format("Conta a receber {0} não encontrada!", d.IdContaAReceber));
                var duplicata = ano[d.IdContaAReceber];
                duplicata.DataEmissao = fatura.DataDeEmissao;
                duplicata.DataFluxoDeCaixa = d.DataVencimento;
                duplicata.DataVencimento = d.DataVencimento;
                duplicata.IdCliente = fatura.IdCliente;
                duplicata.IdEmpresa = fatura.IdEmpresa;
                duplicata.IdUnidadeDeNegocio = d.IdUnidadeDeNegocio;
                duplicata.NfEntrada = d.NFEntrada;
                duplicata.NumeroDocumento = string.IsNullOrEmpty(d.NumeroDocumento) ? string.Format("Fatura {0}", fatura.Id) : d.NumeroDocumento;
                duplicata.NumeroParcela = d.NumeroParcela;
                duplicata.ValorPrincipal = d.ValorPrincipal;
                // Surcharge and discount amounts are overwritten only when the incoming value is
                // above zero. Example: stored 15 with incoming 0 keeps 15, while incoming 20
                // stores 20.
                duplicata.ValorDeOutrosAcrescimosAReceber = d.ValorDosAcrescimosAReceber > 0 ? d.ValorDosAcrescimosAReceber : duplicata.ValorDeOutrosAcrescimosAReceber;
                duplicata.ValorDosDescontosAAplicar = d.ValorDosDescontosAAplicar > 0 ? d.ValorDosDescontosAAplicar : duplicata.ValorDosDescontosAAplicar;
                duplicata.Observacoes = d.Observacoes;
                // From here on, changes raised by the duplicata are forwarded to the entity's
                // BOChanged handler.
                d.PropertyChanged += duplicata.BOChanged;
            }
            // New receivables are always created with currency id 1 and Tipo "Titulo".
            List<FaturaBO.Duplicata> duplicatasNovas = fatura.Duplicatas.Where(d => d.IdContaAReceber == 0).ToList();
            foreach (FaturaBO.Duplicata d in duplicatasNovas)
            {
                // IdAnoAgricola.Value throws InvalidOperationException when the invoice has no
                // agricultural year.
                Domain.entity.ContaAReceber duplicata = new Domain.entity.ContaAReceber
                {
                    DataEmissao = fatura.DataDeEmissao,
                    DataFluxoDeCaixa = d.DataVencimento,
                    DataVencimento = d.DataVencimento,
                    IdAnoAgricola = fatura.IdAnoAgricola.Value,
                    IdCliente = fatura.IdCliente,
                    IdEmpresa = fatura.IdEmpresa,
                    IdFatura = fatura.Id,
                    IdUnidadeDeNegocio = d.IdUnidadeDeNegocio,
                    IdMoeda = 1,
                    NfEntrada = d.NFEntrada,
                    NumeroDocumento = string.IsNullOrEmpty(d.NumeroDocumento) ? string.Format("Fatura {0}", fatura.Id) : d.NumeroDocumento,
                    NumeroParcela = d.NumeroParcela,
                    Observacoes = d.Observacoes,
                    Tipo = "Titulo",
                    ValorPrincipal = d.ValorPrincipal,
                    ValorDeOutrosAcrescimosAReceber = d.ValorDosAcrescimosAReceber,
                    ValorDosDescontosAAplicar = d.ValorDosDescontosAAplicar
                };
                d.PropertyChanged += duplicata.BOChanged;
                tabelaDuplicatas.InsertOnSubmit(duplicata);
            }
            // New duplicatas add 0 to this list. Since stored rows come from the table with their
            // own Ids, only stored rows whose Id is not listed are deleted.
            var idsMantidos = fatura.Duplicatas.Select(d => d.IdContaAReceber).ToList();
            var duplicatasExcluir = ano.Values.Where(c => !idsMantidos.Contains(c.Id)).ToList();
            tabelaDuplicatas.DeleteAllOnSubmit(duplicatasExcluir);
        }

        /// <summary>
        /// Runs after the headers are submitted and uses f.Id, now filled in, as each item's
        /// invoice id. After its own submit, it copies each generated item Id back onto the DTO
        /// item.
        /// </summary>
        private void salvaNovosItens(IEnumerable<DataTransfer.DTO.FaturaDTO> faturas)
        {
            try
            {
                List<Par> pares = new List<Par>();
                foreach (var f in faturas)
                {
                    foreach (var i in f.Itens)
                    {
                        ItemDeFaturaEntity novoItemDeFatura = new ItemDeFaturaEntity();
                        // The invoice id is passed separately instead of being read from the item
                        // DTO.
                        adapta(i, novoItemDeFatura, f.Id);
                        Db.GetTable<ItemDeFaturaEntity>().InsertOnSubmit(novoItemDeFatura);
                        pares.Add(new Par(i, novoItemDeFatura));
                    }
                }
                // Constraint errors are translated below in the same way as for headers: missing
                // invoice or missing contract.
                Db.SubmitChanges();
                foreach (var par in pares)
                {
                    (par.Objeto1 as DataTransfer.DTO.FaturaDTO.Item).Id = (par.Objeto2 as ItemDeFaturaEntity).Id;
                }
            }
            catch (Exception e)
            {
                if (e.Message.ToUpper().Contains("ITEMDEFATURA_FK01"))
                    throw new Exception("Fatura(s) inexistente(s)!");
                if (e.Message.ToUpper().Contains("ITEMDEFATURA_FK02"))
                    throw new Exception("Contrato inexistente!");
                throw;
            }
        }
        /// <summary>
        /// Creates one receivable per DTO duplicata, linked through f.Id. Only the principal comes
        /// from d.Valor; surcharges, discounts and notes are left unset. There is no catch here, so
        /// submit errors reach the caller unchanged.
        /// </summary>
        private void salvaNovasDuplicatas(IEnumerable<DataTransfer.DTO.FaturaDTO> faturas)
        {
            foreach (var f in faturas)
            {
                foreach (var d in f.Duplicatas)
                {
                    // IdAnoAgricola.Value throws when the DTO has no agricultural year. The
                    // document number defaults to "Fatura {id}" exactly as in salvaDuplicatas.
                    Domain.entity.ContaAReceber novaDuplicata = new Domain.entity.ContaAReceber
                    {
                        DataEmissao = f.DataDeEmissao,
                        DataFluxoDeCaixa = d.DataVencimento,
                        DataVencimento = d.DataVencimento,
                        IdAnoAgricola = f.IdAnoAgricola.Value,
                        IdCliente = f.IdCliente,
                        IdEmpresa = f.IdEmpresa,
                        IdFatura = f.Id,
                        IdUnidadeDeNegocio = d.IdUnidadeDeNegocio,
                        IdMoeda = 1,
                        NfEntrada = d.NFEntrada,
                        NumeroDocumento = string.IsNullOrEmpty(d.NumeroDocumento) ? string.Format("Fatura {0}", f.Id) : d.NumeroDocumento,
                        NumeroParcela = d.NumeroParcela,
                        Tipo = "Titulo",
                        ValorPrincipal = d.Valor,
                    };
                    Db.GetTable<Domain.entity.ContaAReceber>().InsertOnSubmit(novaDuplicata);
                }
            }
            // A single submit covers the receivables of all invoices in the batch.
            Db.SubmitChanges();
        }
        /// <summary>
        /// Copies every header field, Id included, from the BO onto the entity. For an update the
        /// Id is unchanged; for an insert it is 0.
        /// </summary>
        private void adapta(FaturaBO bo, FaturaEntity entity)
        {
            entity.DataDeEmissao = bo.DataDeEmissao;
            entity.Id = bo.Id;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdCliente = bo.IdCliente;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdFaturaPadrao = bo.IdFaturaPadrao;
            entity.IdImovelRural = bo.IdImovelRural;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.Observacoes = bo.Observacoes;
            entity.TipoDeFatura = bo.TipoDeFatura;
            entity.ValorDescontoCalculado = bo.ValorDescontoCalculado;
            entity.ValorDescontoComercial = bo.ValorDescontoComercial;
            entity.ValorLiquidoDosItens = bo.ValorLiquidoDosItens;
            entity.ValorTotalBruto = bo.ValorTotalBruto;
            entity.ValorTotalLiquido = bo.ValorTotalLiquido;
            entity.ValorDevolucoes = bo.ValorDevolucoes;
            entity.ValorDoFrete = bo.ValorDoFrete;
            entity.BaseDeCalculoDosDescontos = bo.BaseDeCalculoDosDescontos;
            Copia(bo.TimeStamp, entity.TimeStamp);
            // Each call adds another subscription, so the BO's EntityChanged handler receives the
            // entity's change notifications. Here only the entity-to-BO direction is wired, unlike
            // the item and discount overloads.
            entity.PropertyChanged += bo.EntityChanged;
        }
        /// <summary>
        /// Copies item fields onto the entity, with IdFatura taken from the BO.
        /// </summary>
        private void adapta(FaturaBO.Item bo, ItemDeFaturaEntity entity)
        {
            entity.Especificacao = bo.Especificacao;
            entity.Id = bo.Id;
            entity.IdContrato = bo.IdContrato;
            entity.IdFatura = bo.IdFatura;
            entity.IdOrigem = bo.IdOrigem;
            entity.PrecoUnitario = bo.PrecoUnitario;
            entity.Quantidade = bo.Quantidade;
            entity.TipoDeOrigem = bo.TipoDeOrigem;
            entity.UnidadeDeMedida = bo.UnidadeDeMedida;
            entity.ValorBruto = bo.ValorBruto;
            entity.ValorAcrescimosEDescontos = bo.ValorAcrescimosEDescontos;
            entity.ValorLiquido = bo.ValorLiquido;
            entity.ValorDaBaseDeCalculoDasRetencoes = bo.ValorDaBaseDeCalculoDasRetencoes;
            // Subscribes in both directions, entity to BO and BO to entity, so each side's handler
            // is notified of the other's property changes.
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }
        /// <summary>
        /// Discount counterpart of the item overload, with the same two-way subscription.
        /// </summary>
        private void adapta(FaturaBO.Desconto bo, DescontoEmFaturaEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdFatura = bo.IdFatura;
            entity.NomeDoDesconto = bo.NomeDoDesconto;
            entity.Percentagem = bo.Percentagem;
            entity.Valor = bo.Valor;
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }
        /// <summary>
        /// DTO header mapping used only for batch inserts. No event handlers are attached.
        /// </summary>
        private void adapta(DataTransfer.DTO.FaturaDTO dto, FaturaEntity entity)
        {
            entity.DataDeEmissao = dto.DataDeEmissao;
            entity.Id = dto.Id;
            entity.IdAnoAgricola = dto.IdAnoAgricola;
            entity.IdCliente = dto.IdCliente;
            entity.IdEmpresa = dto.IdEmpresa;
            entity.IdFaturaPadrao = dto.IdFaturaPadrao;
            entity.IdImovelRural = dto.IdImovelRural;
            entity.IdUnidadeDeNegocio = dto.IdUnidadeDeNegocio;
            entity.Observacoes = dto.Observacoes;
            entity.TipoDeFatura = dto.TipoDeFatura;
            entity.ValorDescontoCalculado = dto.ValorDescontoCalculado;
            entity.ValorDescontoComercial = dto.ValorDescontoComercial;
            entity.ValorLiquidoDosItens = dto.ValorLiquidoDosItens;
            entity.ValorTotalBruto = dto.ValorTotalBruto;
            entity.ValorTotalLiquido = dto.ValorTotalLiquido;
            entity.ValorDoFrete = dto.ValorDoFrete;
            entity.BaseDeCalculoDosDescontos = dto.BaseDeCalculoDosDescontos;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
        /// <summary>
        /// idFatura replaces any invoice id on the item DTO; the caller passes the id generated
        /// when the header was submitted.
        /// </summary>
        private void adapta(DataTransfer.DTO.FaturaDTO.Item dto, ItemDeFaturaEntity entity, int idFatura)
        {
            entity.Especificacao = dto.Especificacao;
            entity.Id = dto.Id;
            entity.IdContrato = dto.IdContrato;
            entity.IdFatura = idFatura;
            entity.IdOrigem = dto.IdOrigem;
            entity.PrecoUnitario = dto.PrecoUnitario;
            entity.Quantidade = dto.Quantidade;
            entity.TipoDeOrigem = dto.TipoDeOrigem;
            entity.UnidadeDeMedida = dto.UnidadeDeMedida;
            entity.ValorBruto = dto.ValorBruto;
            entity.ValorAcrescimosEDescontos = dto.ValorAcrescimosEDescontos;
            entity.ValorLiquido = dto.ValorLiquido;
            entity.ValorDaBaseDeCalculoDasRetencoes = dto.ValorDaBaseDeCalculoDasRetencoes;
        }
    }
}
