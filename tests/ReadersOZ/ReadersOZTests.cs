/*
 * Tests of many readers for reports and look-ups; each seeds its own rows in a Work and checks one
 * reader. Most names start with "ZZ", so results can be filtered apart from other rows in the
 * shared database. Some scenarios use dates relative to today. Conta builds the accounts payable
 * that several tests seed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z: reports and look-ups over their absent parts (Query…, recupera…, monta…).</summary>
    [Collection("Database")]
    public class ReadersOZTests
    {
        private readonly DatabaseFixture fixture;

        public ReadersOZTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Builds, without saving, a payable of company 1 and currency 1 whose Valor equals the
        /// principal. It is issued 30 days before its due date, and its cash-flow date is the due
        /// date. Callers seed it themselves and may change it first.
        /// </summary>
        private static ContaAPagar Conta(int idFornecedor, string tipo, string documento, decimal principal, DateTime vencimento) =>
            new ContaAPagar { IdFornecedor = idFornecedor, IdEmpresa = 1, IdMoeda = 1, Origem = "Manual", Tipo = tipo, NumeroDocumento = documento, ValorPrincipal = principal, Valor = principal,
                              DataEmissao = vencimento.AddDays(-30), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento };

        [Fact]
        public void ContasAPagarPorFornecedorSomaOSaldoEmAbertoPorFornecedorENoTotal()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("MovimentacaoFinanceira", 1, 2, "AnoAgricola", 0, "Empresa", 1);
                var ana = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Ana Insumos", Ativo = true });
                var beto = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Beto Peças", Ativo = true });
                // Ana has title A1 of 500 with 200 paid, leaving 300 open, plus a forecast A2 of
                // 100. Beto has title B1 of 50 open and title B2 of 80 paid in full.
                var paga = w.Seed(Conta(ana.Id, "Titulo", "A1", 500m, new DateTime(2031, 1, 10)));
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = paga.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 200m, ValorPago = 200m, DataPagamento = new DateTime(2031, 1, 5), FormaPagamento = "Dinheiro" });
                w.Seed(Conta(ana.Id, "Previsao", "A2", 100m, new DateTime(2031, 2, 10)));
                w.Seed(Conta(beto.Id, "Titulo", "B1", 50m, new DateTime(2031, 1, 20)));
                var quitada = w.Seed(Conta(beto.Id, "Titulo", "B2", 80m, new DateTime(2031, 1, 25)));
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = quitada.Id, IdMovimentacaoFinanceira = 2, ValorPrincipal = 80m, ValorPago = 80m, DataPagamento = new DateTime(2031, 1, 25), FormaPagamento = "Dinheiro" });

                // Keeps the grand-total row and this test's suppliers; ?. with == true copes with
                // rows whose supplier name is null.
                var soTitulos = new RelatorioDeContasAPagarPorFornecedorReader().MontaRelatorio(false, true).Details.Where(d => d.IsSummary || d.NomeDoFornecedor?.StartsWith("ZZ") == true).ToList();
                // With false as the first argument the forecast is left out and the paid-up B2
                // gives no row. Each supplier's group row precedes its detail: Ana 300 then A1
                // 300, Beto 50 then B1 50.
                Assert.Equal(new[] { 300m, 300m, 50m, 50m }, soTitulos.Where(d => !d.IsSummary).Select(d => d.Valor));
                Assert.Equal(new[] { true, false, true, false }, soTitulos.Where(d => !d.IsSummary).Select(d => d.IsGroupSummary));

                var tudo = new RelatorioDeContasAPagarPorFornecedorReader().MontaRelatorio(true, true).Details;
                // With true, Ana's group becomes 300 + 100 = 400, and the grand total equals the
                // sum of every group row.
                Assert.Equal(400m, tudo.Single(d => d.IsGroupSummary && d.IdFornecedor == ana.Id).Valor);
                Assert.Equal(tudo.Where(d => d.IsGroupSummary).Sum(d => d.Valor), tudo.Single(d => d.IsSummary).Valor);
            }
        }

        [Fact]
        public void ResumoDeContasAReceberSeparaPrevisoesETitulosPorFaixaDeVencimento()
        {
            using (var w = new Work(fixture))
            {
                // One class covers due dates up to yesterday and the other from today on. The due
                // dates below are relative to today, so the split holds on any run day.
                w.Seed(new ClasseDeContaAReceberEntity { Nome = "ZZ Vencidas", DiasFinal = -1 });
                w.Seed(new ClasseDeContaAReceberEntity { Nome = "ZZ A vencer", DiasInicial = 0 });
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Resumo" });
                ContaAReceber Receber(string tipo, int dias, decimal principal) => w.Seed(new ContaAReceber
                {
                    IdCliente = 1, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Manual", Tipo = tipo, ValorPrincipal = principal, DataEmissao = DateTime.Today.AddDays(-60),
                    DataVencimento = DateTime.Today.AddDays(dias), DataFluxoDeCaixa = DateTime.Today.AddDays(dias)
                });
                // Overdue: the title's 1000 − 400 received = 600, plus the 70 forecast, 670 in
                // all. Still to fall due: 250 + 30 = 280. The last row is the total, 670 + 280 =
                // 950.
                var vencida = Receber("Titulo", -10, 1000m);
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = vencida.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 400m, ValorRecebido = 400m, DataRecebimento = DateTime.Today.AddDays(-5) });
                Receber("Previsao", -3, 70m);
                Receber("Titulo", 15, 250m);
                Receber("Previsao", 40, 30m);

                var resumo = new ResumoDeContasAReceberReader().ListaResumo(new FiltroDoResumoDeContasAReceberDTO { IsFiltrarEmpresas = true, IdsEmpresas = new List<int> { empresa.Id } });
                var vencidas = resumo.Itens.Single(i => i.NomeDaClasse == "ZZ Vencidas");
                var aVencer = resumo.Itens.Single(i => i.NomeDaClasse == "ZZ A vencer");
                Assert.Equal(600m, vencidas.Titulos);
                Assert.Equal(70m, vencidas.Previsoes);
                Assert.Equal(670m, vencidas.PrevisoesETitulos);
                Assert.Equal(280m, aVencer.PrevisoesETitulos);
                Assert.Equal(950m, resumo.Itens.Last().PrevisoesETitulos);
            }
        }

        [Fact]
        public void PedidosComSaldoAEmbarcarDescontaOCarregadoEIgnoraIngredientes()
        {
            using (var w = new Work(fixture))
            {
                var racao = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Ração Engorda" });
                var milho = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Milho moído" });
                var batelada = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = new DateTime(2031, 3, 1), NumeroDaBatelada = 1, IdItemDeEstoque = racao.Id, QuantidadeAProduzir = 1000m });
                // Milho is an ingredient of a batch of the feed. Its 800 order item is expected to
                // be dropped, leaving a single item.
                w.Seed(new IngredienteDeBateladaEntity { IdBatelada = batelada.Id, IdProduto = milho.Id, Quantidade = 600m });
                var pedido = w.Seed(new PedidoDeRacao { IdGranja = 1, DataDoPedido = new DateTime(2031, 3, 2) });
                var itemRacao = w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = pedido.Id, IdItemDeEstoque = racao.Id, Quantidade = 5000m });
                w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = pedido.Id, IdItemDeEstoque = milho.Id, Quantidade = 800m });
                var entregue = w.Seed(new PedidoDeRacao { IdGranja = 1, DataDoPedido = new DateTime(2031, 3, 3) });
                var itemEntregue = w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = entregue.Id, IdItemDeEstoque = racao.Id, Quantidade = 1000m });
                var ordem = w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2031, 3, 4) });
                // The 5000 feed item had 1800 loaded, so 3200 is still to ship. The second order's
                // 1000 was loaded in full, so that order is expected absent.
                w.Seed(new ItemDeOrdemDeCarregamentoDeRacaoEntity { IdOrdem = ordem.Id, IdItemDePedido = itemRacao.Id, Quantidade = 1800m });
                w.Seed(new ItemDeOrdemDeCarregamentoDeRacaoEntity { IdOrdem = ordem.Id, IdItemDePedido = itemEntregue.Id, Quantidade = 1000m });

                var pedidos = new PedidosComSaldoAEmbarcarReader().ListaPedidos().Pedidos;
                var comSaldo = pedidos.Single(p => p.Id == pedido.Id);
                Assert.DoesNotContain(pedidos, p => p.Id == entregue.Id);
                var item = Assert.Single(comSaldo.Itens);
                Assert.Equal(3200m, item.Quantidade);
                Assert.Equal("ZZ Ração Engorda", item.NomeDoItemDeEstoque);
            }
        }

        [Fact]
        public void OrdensDeCarregamentoFiltramPeloPeriodoEPelaSituacao()
        {
            using (var w = new Work(fixture))
            {
                // The situation follows the dates: no shipping date gives "A EMBARCAR", a shipping
                // date "EMBARCADA", a delivery date "ENTREGUE". The fourth order is issued after
                // the period.
                w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2031, 5, 1), NomeDoMotorista = "ZZ Aberta" });
                w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2031, 5, 2), DataDeEmbarque = new DateTime(2031, 5, 3), NomeDoMotorista = "ZZ Embarcada" });
                w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2031, 5, 4), DataDeEmbarque = new DateTime(2031, 5, 4), DataDeEntrega = new DateTime(2031, 5, 5), NomeDoMotorista = "ZZ Entregue" });
                w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2031, 6, 1), NomeDoMotorista = "ZZ Fora" });
                var filtro = new FiltroDeOrdensDeCarregamentoDeRacoesDTO
                {
                    PeriodoDeEmissao = new PeriodoDTO(new DateTime(2031, 5, 1), new DateTime(2031, 5, 31)),
                    IsConsiderarOrdensAEmbarcar = true, IsConsiderarOrdensEmbarcadas = true, IsConsiderarOrdensEntregues = true
                };
                var todas = new OrdensDeCarregamentoDeRacoesReader().ListaOrdens(filtro).Itens;
                Assert.Equal(new[] { "A EMBARCAR", "EMBARCADA", "ENTREGUE" }, todas.Select(i => i.Situacao));

                // The same filter object is changed and read again, now keeping shipped orders
                // only.
                filtro.IsConsiderarOrdensEntregues = false;
                filtro.IsConsiderarOrdensAEmbarcar = false;
                Assert.Equal(new[] { "ZZ Embarcada" }, new OrdensDeCarregamentoDeRacoesReader().ListaOrdens(filtro).Itens.Select(i => i.NomeDoMotorista));
            }
        }

        [Fact]
        public void PlanoDeProducaoTrazAsBateladasDoDiaComSeusDestinos()
        {
            using (var w = new Work(fixture))
            {
                var racao = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Ração Postura" });
                var dia = new DateTime(2031, 7, 1);
                // Batch 2 is seeded before batch 1 on the same day, and the plan is expected in
                // batch-number order, b1 then b2. The next day's batch is left out.
                var b2 = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = dia, NumeroDaBatelada = 2, IdItemDeEstoque = racao.Id, QuantidadeAProduzir = 500m });
                var b1 = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = dia, NumeroDaBatelada = 1, IdItemDeEstoque = racao.Id, QuantidadeAProduzir = 800m });
                w.Seed(new BateladaDeRacaoEntity { DataDeProducao = dia.AddDays(1), NumeroDaBatelada = 1, IdItemDeEstoque = racao.Id, QuantidadeAProduzir = 100m });
                // The destinations point at order items 11 and 12, which this test does not seed.
                // The plan still shows b1's 300 + 500 = 800.
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b1.Id, IdItemDePedido = 11, Quantidade = 300m });
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b1.Id, IdItemDePedido = 12, Quantidade = 500m });

                var plano = new PlanoDeProducaoDeRacoesReader().Consulta(dia);
                Assert.Equal(new[] { b1.Id, b2.Id }, plano.Bateladas.Select(b => b.IdBatelada));
                Assert.Equal(800m, plano.Bateladas[0].Destinos.Sum(d => d.Quantidade));
                Assert.Empty(plano.Bateladas[1].Destinos);
                Assert.Equal("ZZ Ração Postura", plano.Bateladas[0].NomeDoItemDeEstoque);
            }
        }

        [Fact]
        public void PedidoDeVendaTrazItensComONomeDoProduto()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Vendedora" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente", NomeFantasia = "Cliente Fantasia", Ativo = true });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Soja" });
                var pedido = w.Seed(new PedidoDeVendaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2031, 8, 1), NumeroDoPedido = "PV-9" });
                // 100 × 150 = 15000 and 20 × 155 = 3100, 18100 in all.
                w.Seed(new ItemDePedidoDeVendaEntity { IdPedido = pedido.Id, IdItemDeEstoque = soja.Id, Quantidade = 100m, PrecoUnitario = 150m, Valor = 15000m });
                w.Seed(new ItemDePedidoDeVendaEntity { IdPedido = pedido.Id, IdItemDeEstoque = soja.Id, Quantidade = 20m, PrecoUnitario = 155m, Valor = 3100m });

                var lido = new PedidoDeVendaReader().ConsultaPedido(empresa.Id, "PV-9");
                // InfoCliente.Nome is expected to hold the client's trade name rather than its
                // Nome. An unknown order number gives null.
                Assert.Equal("Cliente Fantasia", lido.InfoCliente.Nome);
                Assert.Equal(18100m, lido.Itens.Sum(i => i.Valor));
                Assert.All(lido.Itens, i => Assert.Equal("ZZ Soja", i.NomeDoItemDeEstoque));
                Assert.Null(new PedidoDeVendaReader().ConsultaPedido(empresa.Id, "nenhum"));
            }
        }

        [Fact]
        public void OperadoresPesagensEVeiculosSaoConsultados()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 3);
                w.Seed(new OperadorEntity { Nome = "ZZ Zé", Ativo = true });
                var abel = w.Seed(new OperadorEntity { Nome = "ZZ Abel", Ativo = false, IdFazenda = 3 });
                // The list includes the inactive Abel and is sorted by name, Abel before Zé,
                // although Zé was seeded first.
                var nomes = new OperadorReader().ListaOperadores().Select(o => o.Nome).Where(n => n.StartsWith("ZZ")).ToList();
                Assert.Equal(new[] { "ZZ Abel", "ZZ Zé" }, nomes);
                Assert.Equal(3, new OperadorReader().ConsultaOperador(abel.Id).IdFazenda);

                w.Seed(new PesagemEntity { IdBalanca = 900, NumeroDoTicket = 1, DataEHoraDaEntrada = new DateTime(2031, 9, 1, 8, 0, 0), PesoLiquido = 30000 });
                w.Seed(new PesagemEntity { IdBalanca = 900, NumeroDoTicket = 2, DataEHoraDaEntrada = new DateTime(2031, 9, 2, 23, 0, 0), PesoLiquido = 28000 });
                w.Seed(new PesagemEntity { IdBalanca = 900, NumeroDoTicket = 3, DataEHoraDaEntrada = new DateTime(2031, 9, 3, 7, 0, 0), PesoLiquido = 1000 });
                // Tickets 1 and 2 fall in the range, with ticket 2 at 23:00 on the end day still
                // included. They come newest first and weigh 30000 + 28000 = 58000. Ticket 3, on
                // the next day, is left out.
                var pesagens = new PesagemReader().ListaPesagens(900, new DateTime(2031, 9, 1), new DateTime(2031, 9, 2));
                Assert.Equal(new[] { 2, 1 }, pesagens.Select(p => p.NumeroDoTicket));
                Assert.Equal(58000, pesagens.Sum(p => p.PesoLiquido));

                w.Seed(new VeiculoEntity { Placa = "ZZZ0001", Renavam = "R1", IdUnidadeDaFederacao = 1, IsAtivo = true, Tara = 9000 });
                w.Seed(new VeiculoEntity { Placa = "ZZZ0002", Renavam = "R2", IdUnidadeDaFederacao = 1, IsAtivo = false, Tara = 8000 });
                Assert.Contains(new VeiculoReader().ListaVeiculosAtivos(), v => v.Placa == "ZZZ0001");
                Assert.DoesNotContain(new VeiculoReader().ListaVeiculosAtivos(), v => v.Placa == "ZZZ0002");
                // The Renavam look-up also finds the inactive vehicle, which ListaVeiculosAtivos
                // leaves out.
                Assert.Equal(8000, new VeiculoReader().ConsultaVeiculoPeloRenavam("R2").Tara);
            }
        }

        [Fact]
        public void TransferenciasEPlanoDeContasDoFluxoDeCaixa()
        {
            using (var w = new Work(fixture))
            {
                var t = w.Seed(new TransferenciaEntreContasEntity { Data = new DateTime(2031, 10, 1), IdTipoDeTransferencia = 1, NumeroDoDocumento = "TR-1", Descricao = "Aplicação", Valor = 2500m });
                Assert.Equal(2500m, new TransferenciaEntreContasReader().ConsultaTransferencia(t.Id).Valor);

                var e = w.Seed(new TransferenciaDeEstoqueEntity { DataReferencia = new DateTime(2031, 10, 2), IdLocalDeOrigem = 1, IdLocalDeDestino = 2, IdItemDeEstoque = 3, Quantidade = 12.5m, NumeroDocumento = "TE-1" });
                var lida = new TransferenciaDeEstoqueReader().Consulta(e.Id);
                Assert.Equal(2, lida.IdLocalDeDestino);
                Assert.Equal(12.5m, lida.Quantidade);

                var operacional = w.Seed(new GrupoDaDemonstracaoDeFluxoDeCaixaEntity { Nome = "ZZ Operacional" });
                w.Seed(new ContaDaDemonstracaoDeFluxoDeCaixaEntity { IdGrupo = operacional.Id, Nome = "Vendas" });
                w.Seed(new ContaDaDemonstracaoDeFluxoDeCaixaEntity { IdGrupo = operacional.Id, Nome = "Compras" });
                var grupo = new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaReader().Consulta().Grupos.Single(g => g.Id == operacional.Id);
                // Accounts are expected in the order they were seeded, Vendas before Compras, not
                // by name.
                Assert.Equal(new[] { "Vendas", "Compras" }, grupo.Contas.Select(c => c.Nome));
            }
        }

        [Fact]
        public void ObrigacoesSaoListadasPorNome()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new Obrigacao { Nome = "ZZ RAIS", Tipo = "Federal", Periodicidade = "Anual", Dia = 31, MesInicial = 3, AnoInicial = 2031, Ativo = true, Recorrente = true });
                // DCTF sets no Ativo, so it is expected inactive. It comes before RAIS because the
                // list is sorted by name.
                w.Seed(new Obrigacao { Nome = "ZZ DCTF", Tipo = "Federal", Periodicidade = "Mensal", Dia = 15, MesInicial = 1, AnoInicial = 2031, DiaUtil = true });
                var itens = new ObrigacoesReader().ListaObrigacoes().Itens.Where(o => o.Nome.StartsWith("ZZ")).ToList();
                Assert.Equal(new[] { "ZZ DCTF", "ZZ RAIS" }, itens.Select(o => o.Nome));
                Assert.Equal(new[] { false, true }, itens.Select(o => o.IsAtiva));
                Assert.True(itens[0].IsDiaUtil);
                Assert.Equal(31, itens[1].Dia);
            }
        }

        [Fact]
        public void ContasAPagarEReceberSomamOsSaldosDeCadaLado()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("MovimentacaoFinanceira", 1, "AnoAgricola", 0);
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Saldos" });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", Ativo = true });
                var pagar = Conta(fornecedor.Id, "Titulo", "P1", 300m, new DateTime(2031, 11, 10));
                // The payable is moved to this test's company before seeding. 300 − 100 paid
                // leaves 200 to pay, against 500 to receive, in the balance row.
                pagar.IdEmpresa = empresa.Id;
                w.Seed(pagar);
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = pagar.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 100m, ValorPago = 100m, DataPagamento = new DateTime(2031, 11, 1), FormaPagamento = "Dinheiro" });
                w.Seed(new ContaAReceber { IdCliente = fornecedor.Id, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", NumeroDocumento = "R1", ValorPrincipal = 500m,
                                           DataEmissao = new DateTime(2031, 10, 1), DataVencimento = new DateTime(2031, 11, 5), DataFluxoDeCaixa = new DateTime(2031, 11, 5) });
                var itens = new RelatorioDeContasAPagarEReceberReader().MontaRelatorio(new List<int> { empresa.Id }).Itens;
                // R1, due five days before P1, is expected first among the detail rows.
                Assert.Equal(new[] { "R1", "P1" }, itens.Where(i => !i.IsSaldo).Select(i => i.NumeroDocumento));
                var total = itens.Single(i => i.IsSaldo);
                Assert.Equal(200m, total.ValorPagar);
                Assert.Equal(500m, total.ValorReceber);
            }
        }

        [Fact]
        public void OrdemDeServicoTrazLavourasInsumosEOperadores()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "ZZ Fazenda OS", IdEmpresa = 1, Ativa = 1 });
                var talhao = w.Seed(new Talhao { Nome = "T9", Codigo = "09", IdFazenda = fazenda.Id, IdAnoAgricola = 1, AreaUtil = 40m });
                var lavoura = w.Seed(new Lavoura { IdFazenda = fazenda.Id, IdTalhao = talhao.Id, IdCentroDeCusto = w.Seed(new CentroDeCusto { Nome = "ZZ T9", Ativo = true }).Id, IdAnoAgricola = 1, Safra = "Verão", Situacao = true });
                var cultura = w.Seed(new CulturaEntity { Nome = "ZZ Soja OS", Ativo = true, PesoEspecifico = 750 });
                var operacao = w.Seed(new OperacaoAgricolaEntity { Nome = "ZZ Pulverização", Ativa = true });
                var ordem = w.Seed(new OrdemDeServicoEntity
                {
                    IdAnoAgricola = 1, Safra = "Verão", IdFazenda = fazenda.Id, IdCultura = cultura.Id, IdOperacaoAgricola = operacao.Id, Situacao = "Aberta", Numero = "OS-7",
                    AreaTotal = 40m, DataDeEmissao = new DateTime(2031, 12, 1), DataExecucaoInicial = new DateTime(2031, 12, 2), DataExecucaoFinal = new DateTime(2031, 12, 3)
                });
                // The order gets one planting of talhão "09", one input of 80, one operator and
                // one labour sheet. No other apontamentos are seeded, so that list is expected
                // empty.
                w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = ordem.Id, Sequencia = 1, IdLavoura = lavoura.Id, Area = 40m });
                var herbicida = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Herbicida" });
                w.Seed(new InsumoDeOrdemDeServicoEntity { IdOrdemDeServico = ordem.Id, IdItemDeEstoque = herbicida.Id, Dose = 2m, QuantidadeTotal = 80m });
                var operador = w.Seed(new OperadorEntity { Nome = "ZZ Operador OS", Ativo = true });
                w.Seed(new OperadorDeOrdemDeServicoEntity { IdOrdemDeServico = ordem.Id, IdOperador = operador.Id });
                var maoDeObra = w.Seed(new ApontamentoDeMaoDeObraEntity { IdOrdemDeServico = ordem.Id, DataDeReferencia = new DateTime(2031, 12, 2), Meta = 10m });
                foreach (var (funcionario, horas, remuneracao) in new[] { (1, 8m, 120m), (2, 6m, 90m) })
                    w.Seed(new ItemDeApontamentoDeMaoDeObraEntity { IdApontamento = maoDeObra.Id, IdFuncionario = funcionario, HorasTrabalhadas = horas, Producao = 5m, Remuneracao = remuneracao });

                var lida = new OrdemDeServicoReader().ConsultaOrdem(ordem.Id);
                Assert.Equal("ZZ Pulverização", lida.NomeDaOperacao);
                Assert.Equal("09", Assert.Single(lida.Lavouras).CodigoDoTalhao);
                Assert.Equal(80m, Assert.Single(lida.Insumos).QuantidadeTotal);
                Assert.Equal("ZZ Operador OS", Assert.Single(lida.Operadores).NomeDoOperador);
                Assert.Empty(lida.Apontamentos);
                var equipe = Assert.Single(lida.ApontamentosDeMaoDeObra);
                // The labour sheet is summed over its two workers: 2 workers, 8 + 6 = 14 hours, 5
                // + 5 = 10 production and 120 + 90 = 210 pay. Its Meta of 10 is not among the
                // compared values.
                Assert.Equal((2, 14m, 10m, 210m), (equipe.NumeroDeFuncionarios, equipe.HorasTrabalhadas, equipe.ProducaoTotal, equipe.RemuneracaoTotal));
            }
        }
    }
}
