/*
 * Exercises the finance repositories against the database shared through the "Database" xUnit
 * collection, with each test running inside a Work scope built from that fixture. A test stages
 * rows through a repository, seeds them with w.Seed, or calls w.Pais with table names and ids.
 * When a repository call only stages changes, the test calls w.Db.SubmitChanges before any read
 * that must see them. It then checks the result through repository queries or directly on w.Db
 * tables. Assert.Throws<Exception> passes only when exactly System.Exception is thrown, not a
 * subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.Financeiro;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Cheque sequences, payment notifications, collection occurrences, eSocial revenues, payroll parameters, billing requirements, payments and receipts.</summary>
    [Collection("Database")]
    public class FinanceirosTests
    {
        private readonly DatabaseFixture fixture;

        public FinanceirosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FaixaDeChequesDaConta()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 1, 5);
                // Both sequences belong to account 901 and overlap in no range, so the minimum and
                // maximum can only come from different rows.
                new SequenciaDeChequesRepository().Salva(new SequenciaDeChequesBO { IdContaCorrente = 901, DataDeRegistro = data, NumeroInicial = 100, NumeroFinal = 150 });
                new SequenciaDeChequesRepository().Salva(new SequenciaDeChequesBO { IdContaCorrente = 901, DataDeRegistro = data, NumeroInicial = 20, NumeroFinal = 40 });
                w.Db.SubmitChanges();

                // 20 is the start of the second sequence and 150 is the end of the first, so the
                // queries span every sequence of the account. Account 902 has none and is expected
                // to yield 0 rather than null.
                Assert.Equal(20, new SequenciaDeChequesRepository().MenorNumeroDeChequeDaConta(901));
                Assert.Equal(150, new SequenciaDeChequesRepository().MaiorNumeroDeChequeDaConta(901));
                Assert.Equal(0, new SequenciaDeChequesRepository().MaiorNumeroDeChequeDaConta(902));
            }
        }

        [Fact]
        public void NotificacoesIncluidasRecebemChave()
        {
            using (var w = new Work(fixture))
            {
                // The table names and ids passed here match the IdEmpresa 1 and IdFornecedor 2
                // that the notification uses below.
                w.Pais("Empresa", 1, "ClienteFornecedor", 2);
                var data = new DateTime(2024, 6, 3);
                var notificacao = new NotificacaoDePagamentoDTO { IdEmpresa = 1, IdFornecedor = 2, ValorTotal = 320, DataDoPagamento = data, DataDoEnvio = data, Email = "zz@fazenda", FormaDePagamento = "PIX" };
                // No SubmitChanges follows, so Inclui is expected to write at once and store the
                // generated key back on the same DTO instance.
                new NotificacaoDePagamentoRepository().Inclui(new[] { notificacao });

                Assert.NotEqual(0, notificacao.Id);
                Assert.Equal(320, w.Db.GetTable<NotificacaoDePagamentoEntity>().Where(n => n.Id == notificacao.Id).Select(n => n.ValorTotal).Single());
            }
        }

        [Fact]
        public void OcorrenciasDeCobrancaDoBanco()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new TipoDeOcorrenciaDeCobrancaEntity { CodigoDoBanco = "Z99", CodigoDaOcorrencia = "02", Descricao = "Entrada confirmada" });
                w.Seed(new TipoDeOcorrenciaDeCobrancaEntity { CodigoDoBanco = "Z99", CodigoDaOcorrencia = "06", Descricao = "Liquidação" });
                // This row shares occurrence code "02" but belongs to bank Z98, so it must be left
                // out of the Z99 list.
                w.Seed(new TipoDeOcorrenciaDeCobrancaEntity { CodigoDoBanco = "Z98", CodigoDaOcorrencia = "02", Descricao = "Outro banco" });

                // The result is expected to contain only Z99 codes, in code order.
                Assert.Equal(new[] { "02", "06" }, new TipoDeOcorrenciaDeCobrancaRepository().ListaTipos("Z99").Select(t => t.CodigoDaOcorrencia));
            }
        }

        [Fact]
        public void ReceitasDoESocialExcluidasSoSeTodasExistem()
        {
            using (var w = new Work(fixture))
            {
                new ReceitaESocialRepository().SalvaReceita(new ReceitaESocialBO { Codigo = "ZZ1", Descricao = "Salários" });
                w.Db.SubmitChanges();
                // The generated key is recovered by filtering the full list on the code, because
                // it is read back afterwards rather than taken from the saved object.
                var receita = new ReceitaESocialRepository().ListaReceitas().Single(r => r.Codigo == "ZZ1");
                var comPool = new ReceitaESocialRepository();
                // The pool is created after the save has been flushed, so the pooled lookup on
                // this instance can see the new row.
                comPool.CriaPool();
                Assert.Equal("Salários", comPool.ConsultaReceita(receita.Id).Descricao);

                // The batch holds one real id and one nonexistent id (-1), so the whole call must
                // throw. The real id is then deleted on its own.
                Assert.Throws<Exception>(() => new ReceitaESocialRepository().ExcluiReceitas(new[] { receita.Id, -1 }));
                new ReceitaESocialRepository().ExcluiReceitas(new[] { receita.Id });
                w.Db.SubmitChanges();
                // A fresh instance without a pool is used, and the lookup is expected to return
                // null for the deleted key rather than throw.
                Assert.Null(new ReceitaESocialRepository().ConsultaReceita(receita.Id));
            }
        }

        [Fact]
        public void ParametroDaFolhaPelaContaContabil()
        {
            using (var w = new Work(fixture))
            {
                new ParametroDeFolhaDePagamentoRepository().SalvaParametro(new ParametroDeFolhaDePagamentoBO { IdContaContabil = 901, IdFornecedor = 5, IsAgruparPorCEI = true });
                w.Db.SubmitChanges();
                // The parameter is looked up by accounting account rather than by its own key;
                // account 902 has none, so the lookup returns null.
                var parametro = new ParametroDeFolhaDePagamentoRepository().ConsultaParametroDeContaContabil(901);
                Assert.Equal(5, parametro.IdFornecedor);
                Assert.Null(new ParametroDeFolhaDePagamentoRepository().ConsultaParametroDeContaContabil(902));

                new ParametroDeFolhaDePagamentoRepository().ExcluiParametro(parametro.Id);
                w.Db.SubmitChanges();
                // Deleting an id that is already gone must throw rather than pass silently.
                Assert.Throws<Exception>(() => new ParametroDeFolhaDePagamentoRepository().ExcluiParametro(parametro.Id));
            }
        }

        [Fact]
        public void RequisitosDoClienteGravadosUmaVez()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "Cliente ZZ", IsCliente = true, Ativo = true });
                // For a client with nothing stored, the lookup returns an unsaved object (Id 0)
                // with every flag false rather than null.
                var requisitos = new RequisitosParaFaturamentoRepository().ConsultaRequisitos(cliente.Id);
                Assert.Equal(0, requisitos.Id);
                Assert.False(requisitos.NotaFiscalEmPdf);

                requisitos.NotaFiscalEmPdf = true;
                // The first save inserts. The object is then reloaded, so the second save carries
                // the stored Id and updates the same row.
                new RequisitosParaFaturamentoRepository().SalvaRequisitos(requisitos);
                requisitos = new RequisitosParaFaturamentoRepository().ConsultaRequisitos(cliente.Id);
                requisitos.NotaFiscalEmXml = true;
                new RequisitosParaFaturamentoRepository().SalvaRequisitos(requisitos);
                var lidos = new RequisitosParaFaturamentoRepository().ConsultaRequisitos(cliente.Id);
                Assert.True(lidos.NotaFiscalEmPdf && lidos.NotaFiscalEmXml);
                // Exactly one row per client proves that the second save did not insert a
                // duplicate.
                Assert.Equal(1, w.Db.GetTable<RequisitosParaFaturamentoEntity>().Count(r => r.IdCliente == cliente.Id));
            }
        }

        [Fact]
        public void PagamentosDoLoteRecebemChaves()
        {
            using (var w = new Work(fixture))
            {
                // ContaAPagar ids 901 and 902 and ContaCorrente 3 match the ids the batch refers
                // to below.
                w.Pais("MovimentacaoFinanceira", 0, "Empresa", 0, "ClienteFornecedor", 0, "AnoAgricola", 0, "ContaAPagar", 901, 902, "ContaCorrente", 3);
                var lote = new PagamentoDeTitulosDTO { DataDePagamento = new DateTime(2024, 7, 15), FormaDePagamento = "TED", IdContaSacada = 3 };
                lote.Pagamentos.Add(new PagamentoDeTitulosDTO.Pagamento { IdContaAPagar = 901, ValorPrincipal = 100, ValorDosJuros = 2, ValorParaPagamento = 102 });
                lote.Pagamentos.Add(new PagamentoDeTitulosDTO.Pagamento { IdContaAPagar = 902, ValorPrincipal = 50, ValorParaPagamento = 50 });
                // The batch is saved without SubmitChanges, and each payment is expected to
                // receive its Id during the call.
                new PagamentoDeTitulosRepository().Salva(lote);

                // The last payment id equals the second payment added, so ids follow list order.
                Assert.Equal(lote.Pagamentos[1].Id, new PagamentoDeTitulosRepository().ConsultaIdDoUltimoPagamento());
                var pago = w.Db.GetTable<PagamentoDeTitulo>().Where(p => p.Id == lote.Pagamentos[0].Id).Select(p => new { p.ValorPago, p.IdContaCorrente }).Single();
                // ValorPago is 102, the ValorParaPagamento (principal 100 plus interest 2).
                // IdContaCorrente 3 comes from the batch's IdContaSacada, not from the individual
                // payment.
                Assert.Equal(102, pago.ValorPago);
                Assert.Equal(3, pago.IdContaCorrente);
            }
        }

        [Fact]
        public void ReciboDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                new ReciboRepository().SalvaRecibo(new ReciboDTO { Origem = "ContaAPagar", IdOrigem = 901, DataDeEmissao = new DateTime(2024, 8, 8), Valor = 450, Texto = "Recebi" });
                new ReciboRepository().IncluiRecibos(new[] { new ReciboBO { Origem = "ContaAPagar", IdOrigem = 902, DataDeEmissao = new DateTime(2024, 8, 9), Valor = 1 } });
                w.Db.SubmitChanges();

                var recibo = new ReciboRepository().ConsultaRecibo("ContaAPagar", 901);
                Assert.Equal(450, recibo.Valor);
                new ReciboRepository().ExcluiRecibo(recibo.Id);
                w.Db.SubmitChanges();
                Assert.Null(new ReciboRepository().ConsultaRecibo("ContaAPagar", 901));
                Assert.Throws<Exception>(() => new ReciboRepository().ExcluiRecibo(recibo.Id));
            }
        }

        [Fact]
        public void TransferenciaEntreContasComOrigemDestinoENovaData()
        {
            using (var w = new Work(fixture))
            {
                var transferencia = new TransferenciaEntreContasBO { Data = new DateTime(2024, 9, 2), IdTipoDeTransferencia = 1, NumeroDoDocumento = "TR-ZZ", Valor = 5000 };
                new TransferenciaEntreContasRepository().SalvaTransferencia(transferencia);
                // The local function reads transferencia.Id at call time, after SalvaTransferencia
                // has filled it, and links each movement to the transfer through IdTransferencia.
                void movimento(int idConta, string natureza) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = idConta, Natureza = natureza, IdTransferencia = transferencia.Id, Valor = 5000, Data = transferencia.Data, DataVencimento = transferencia.Data, Origem = "Transferencia" });
                movimento(901, "SAIDA");
                movimento(902, "ENTRADA");

                // Consulta derives the origin from the SAIDA movement (account 901) and the
                // destination from the ENTRADA movement (902). AlteraData is expected to move both
                // movements to the new date, hence the count of 2.
                new TransferenciaEntreContasRepository().AlteraData(transferencia.Id, new DateTime(2024, 9, 5));
                var lida = new TransferenciaEntreContasRepository().Consulta(transferencia.Id);
                Assert.Equal(new[] { 901, 902 }, new[] { lida.IdContaDeOrigem, lida.IdContaDeDestino });
                Assert.Equal(new DateTime(2024, 9, 5), lida.Data);
                Assert.Equal(2, w.Db.GetTable<MovimentacaoFinanceiraEntity>().Count(m => m.IdTransferencia == transferencia.Id && m.Data == new DateTime(2024, 9, 5)));
            }
        }

        [Fact]
        public void CotacaoDaMoedaNaDataOuAnterior()
        {
            using (var w = new Work(fixture))
            {
                // Each quote is 5 + day/100: day 1 gives 5.01, day 3 gives 5.03 and day 8 gives
                // 5.08.
                foreach (var dia in new[] { 1, 3, 8 }) new ValorDeMoedaRepository().SalvaValor(new ValorDeMoedaBO { IdMoeda = 901, Data = new DateTime(2024, 4, dia), ValorCompra = 5 + dia / 100m, ValorVenda = 5 + dia / 100m });
                w.Db.SubmitChanges();

                // April 6 has no quote, so the most recent one on or before it, April 3 (5.03), is
                // expected. The latest quote overall is April 8 (5.08).
                Assert.Equal(5.03m, new ValorDeMoedaRepository().ConsultaValor(901, new DateTime(2024, 4, 6)).ValorVenda);
                Assert.Equal(5.08m, new ValorDeMoedaRepository().ConsultaUltimoValor(901).ValorVenda);
                var comPool = new ValorDeMoedaRepository();
                // The pooled lookup throws if CriaPool has not been called on the instance.
                Assert.Throws<Exception>(() => comPool.ConsultaValorMaisRecenteUsandoPool());
                // The pool covers April 1 to 5, so April 8 is outside it. Both pooled lookups are
                // therefore expected to land on April 3.
                comPool.CriaPool(901, new DateTime(2024, 4, 1), new DateTime(2024, 4, 5));
                Assert.Equal(new DateTime(2024, 4, 3), comPool.ConsultaValorUsandoPool(new DateTime(2024, 4, 5), 5).Data);
                Assert.Equal(new DateTime(2024, 4, 3), comPool.ConsultaValorMaisRecenteUsandoPool().Data);
            }
        }

        [Fact]
        public void FaixasDePrazoComAsParcelas()
        {
            using (var w = new Work(fixture))
            {
                var faixa = new FaixaDePrazoDePagamentoBO { ValorLimite = 990000001 };
                // The installments are added in reverse order, parcel 2 before parcel 1.
                faixa.Prazos.Add(new FaixaDePrazoDePagamentoBO.Prazo { NumeroDaParcela = 2, DiasDePrazo = 60, Percentagem = 50 });
                faixa.Prazos.Add(new FaixaDePrazoDePagamentoBO.Prazo { NumeroDaParcela = 1, DiasDePrazo = 30, Percentagem = 50 });
                // The cache is keyed by database name and cleared before the test, after every
                // flushed write and in the finally block. Each later Lista call therefore reads
                // the database, and cached lists do not carry over to other tests on the same
                // database.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    new FaixaDePrazoDePagamentoRepository().SalvaFaixa(faixa);
                    w.Db.SubmitChanges();
                    CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var lida = new FaixaDePrazoDePagamentoRepository().Lista().Last();
                    Assert.Equal(faixa.Id, lida.Id);
                    // The read-back installments come out as 30 then 60 days, ordered by
                    // installment rather than in insertion order.
                    Assert.Equal(new[] { 30, 60 }, lida.Prazos.Select(p => p.DiasDePrazo));
                    Assert.Throws<Exception>(() => new FaixaDePrazoDePagamentoRepository().ExcluiFaixa(-1));

                    new FaixaDePrazoDePagamentoRepository().ExcluiFaixa(faixa.Id);
                    w.Db.SubmitChanges();
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                    Assert.DoesNotContain(new FaixaDePrazoDePagamentoRepository().Lista(), f => f.Id == faixa.Id);
                    // Deleting the range is expected to remove its installment rows as well.
                    Assert.False(w.Db.GetTable<PrazoDePagamentoEntity>().Any(p => p.IdFaixa == faixa.Id));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void MovimentacoesDaTransferenciaESaldoInicial()
        {
            using (var w = new Work(fixture))
            {
                // Only movements whose origin is "Transferencia" are tied to transfer 901. The
                // "Saldo inicial" one gets a null IdTransferencia.
                MovimentacaoFinanceiraBO movimentacao(int idConta, string natureza, string origem) => new MovimentacaoFinanceiraBO { IdContaCorrente = idConta, Natureza = natureza, Origem = origem, IdTransferencia = origem == "Transferencia" ? 901 : (int?)null, Data = new DateTime(2024, 2, 1), DataVencimento = new DateTime(2024, 2, 1), Descricao = "ZZ", Valor = 100 };
                new MovimentacaoFinanceiraRepository().SalvaMovimentacoes(new[] { movimentacao(1, "SAIDA", "Transferencia"), movimentacao(2, "ENTRADA", "Transferencia"), movimentacao(902, "ENTRADA", "Saldo inicial") });
                w.Db.SubmitChanges();

                // The transfer's destination is its ENTRADA movement (account 2) and its origin is
                // the SAIDA one (account 1).
                Assert.Equal(2, new MovimentacaoFinanceiraRepository().ConsultaDestinoDeTransferencia(901).IdContaCorrente);
                var origem = new MovimentacaoFinanceiraRepository().ConsultaOrigemDeTransferencia(901);
                // No SubmitChanges follows, so AlteraVencimento is expected to persist on its own
                // before the reread.
                new MovimentacaoFinanceiraRepository().AlteraVencimento(origem.Id, new DateTime(2024, 3, 1));
                Assert.Equal(new DateTime(2024, 3, 1), new MovimentacaoFinanceiraRepository().ConsultaMovimentacao(origem.Id).DataVencimento);
                // The opening-balance movement is found by account alone, here 902.
                Assert.Equal("ENTRADA", new MovimentacaoFinanceiraRepository().ConsultaMovimentacaoDeSaldoInicial(902).Natureza);
            }
        }

        [Fact]
        public void OrcamentoComVerbasEAbrangencia()
        {
            using (var w = new Work(fixture))
            {
                var orcamento = new OrcamentoBO { Titulo = "Orçamento ZZ", Numero = 901, Versao = 1, Abrangencia = "Empresas", DataInicial = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 12, 31) };
                // With coverage "Empresas", the listed company ids are stored as relation rows
                // linked to the budget.
                orcamento.IdsEmpresas.Add(5);
                orcamento.Verbas.Add(new OrcamentoBO.Verba { IdConta = 10, Valor01 = 100, Valor12 = 50 });
                new OrcamentoRepository().SalvaOrcamento(orcamento);
                w.Db.SubmitChanges();

                // The single allocation row holds 100 in month 01 and 50 in month 12, for a total
                // of 150.
                Assert.Equal(150, w.Db.GetTable<VerbaDeOrcamentoEntity>().Where(v => v.IdOrcamento == orcamento.Id).Select(v => v.Valor01 + v.Valor12).Single());
                Assert.Equal(new[] { 5 }, w.Db.GetTable<RelacaoOrcamentoEmpresaEntity>().Where(r => r.IdOrcamento == orcamento.Id).Select(r => r.IdEmpresa));
                new OrcamentoRepository().ExcluiOrcamento(orcamento.Id);
                w.Db.SubmitChanges();
                // Deleting the budget must also remove its allocations and company relations, and
                // a second delete must throw.
                Assert.False(w.Db.GetTable<VerbaDeOrcamentoEntity>().Any(v => v.IdOrcamento == orcamento.Id) || w.Db.GetTable<RelacaoOrcamentoEmpresaEntity>().Any(r => r.IdOrcamento == orcamento.Id));
                Assert.Throws<Exception>(() => new OrcamentoRepository().ExcluiOrcamento(orcamento.Id));
            }
        }

        [Fact]
        public void TributoSobreFolhaComItensERateios()
        {
            using (var w = new Work(fixture))
            {
                var tributo = new TributoSobreFolhaBO { IdEmpresa = 901, AnoDeCompetencia = 2024, MesDeCompetencia = 5, DataDeLancamento = new DateTime(2024, 6, 1), DataDeVencimento = new DateTime(2024, 6, 20), Valor = 1000 };
                var item = new TributoSobreFolhaBO.Item { IdReceitaESocial = 3, Valor = 1000 };
                // The two apportionments, 600 and 400, add up to the item's 1000.
                item.Rateios.Add(new TributoSobreFolhaBO.Rateio { IdCentroDeCustos = 7, Valor = 600 });
                item.Rateios.Add(new TributoSobreFolhaBO.Rateio { IdCentroDeCustos = 8, Valor = 400 });
                tributo.Itens.Add(item);
                new TributoSobreFolhaRepository().SalvaTributo(tributo);
                w.Db.SubmitChanges();

                // Taxes are filtered by company, year and month, so month 6 of the same company
                // comes back empty.
                var lido = new TributoSobreFolhaRepository().ListaTributos(901, 2024, 5).Single();
                Assert.Equal(new[] { 400m, 600m }, lido.Itens.Single().Rateios.Select(r => r.Valor).OrderBy(v => v));
                Assert.Empty(new TributoSobreFolhaRepository().ListaTributos(901, 2024, 6));
                // The item id is captured before the delete, so its rows and apportionments can be
                // checked after they are removed.
                var idItem = lido.Itens.Single().Id;
                new TributoSobreFolhaRepository().ExcluiTributos(new[] { lido.Id });
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeTributoSobreFolhaEntity>().Any(i => i.Id == idItem) || w.Db.GetTable<RateioDeItemDeTributoSobreFolhaEntity>().Any(r => r.IdItemDeTributoSobreFolha == idItem));
            }
        }

        [Fact]
        public void LancamentosIRPFDoPeriodoComPartidas()
        {
            using (var w = new Work(fixture))
            {
                // Each entry is balanced, with one debit of 80 and one credit of 80 on different
                // IRPF accounts.
                LancamentoIRPFBO lancamento(int dia) => new LancamentoIRPFBO { IdEmpresa = 901, DataReferencia = new DateTime(2024, 2, dia), Historico = "Dia " + dia, Valor = 80, Partidas = new List<LancamentoIRPFBO.Partida> { new LancamentoIRPFBO.Partida { IdContaIRPF = 1, ValorDebito = 80 }, new LancamentoIRPFBO.Partida { IdContaIRPF = 2, ValorCredito = 80 } } };
                new LancamentoIRPFRepository().Salva(new[] { lancamento(5), lancamento(25) });
                w.Db.SubmitChanges();

                // The period February 1 to 10 contains only the entry of day 5, and it comes back
                // with both of its entries.
                var doPeriodo = new LancamentoIRPFRepository().Lista(901, new DateTime(2024, 2, 1), new DateTime(2024, 2, 10)).Single();
                Assert.Equal("Dia 5", doPeriodo.Historico);
                Assert.Equal(2, doPeriodo.Partidas.Count);
                // The ids of both entries are captured before any delete, so the final check can
                // cover every entry of either one.
                var ids = w.Db.GetTable<LancamentoIRPFEntity>().Where(l => l.IdEmpresa == 901).Select(l => l.Id).ToList();
                // Entries dated from February 20 on are removed, which takes out the day 25 entry.
                new LancamentoIRPFRepository().ExcluiLancamentosAPartirDe(new DateTime(2024, 2, 20));
                w.Db.SubmitChanges();
                Assert.Empty(new LancamentoIRPFRepository().Lista(901, new DateTime(2024, 2, 20), new DateTime(2024, 2, 28)));
                new LancamentoIRPFRepository().Exclui(doPeriodo.Id);
                w.Db.SubmitChanges();
                // Both entries are now gone, one through the date cut and one by id, and none of
                // their entries may remain.
                Assert.False(w.Db.GetTable<PartidaIRPFEntity>().Any(p => ids.Contains(p.IdLancamento)));
            }
        }
    }
}
