/*
 * Checks the readers of financing and grain-sale contracts, receivables, payables, delivery
 * confirmations, freight and agricultural and fleet service orders. Each test seeds its own rows
 * through Work, reads once or twice and asserts on ordering, grouping and derived balances. Many
 * reads go through SemCaches, or through SemCachesDeClientes when freshly seeded clients or
 * suppliers must be visible; that helper clears the client and supplier cache around the read. The
 * seeds include rows that must be left out, such as cancelled orders, paid titles and other
 * companies' contracts. Where dates are built from today, the overdue and future groups come out
 * the same on any run day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DO;
using DataTransfer.DTO;
using Domain.entity;
using Domain.selectable;
using Xunit;
using static Tests.ReadersDN.AtivosELavourasTests;

namespace Tests.ReadersContas
{
    /// <summary>Readers of contracts (financing) and of the follow-up of agricultural service orders.</summary>
    [Collection("Database")]
    public class ContratosEOrdensTests
    {
        private readonly DatabaseFixture fixture;

        public ContratosEOrdensTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>SemCaches, with the cache of clients and suppliers also reloaded before the reader and dropped after.</summary>
        private static T SemCachesDeClientes<T>(Work w, Func<T> leitura)
        {
            // Fetches the cache object kept under this database name.
            var caches = DataAccess.Cache.CacheProvider.RecuperaCache(w.Db.Connection.Database);
            caches.ClientesFornecedores = null;
            // The finally clears the client and supplier cache also when the read throws, as in
            // the CNPJ checks, so no later read keeps this test's clients.
            try { return SemCaches(w, leitura); } finally { caches.ClientesFornecedores = null; }
        }

        [Fact]
        public void AcompanhamentoAgrupaAsOrdensPelaCondicaoDoPrazo()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "H4 Fazenda", Ativa = 1, IdEmpresa = Empresa(w) });
                var cultura = w.Seed(new CulturaEntity { Nome = "H4 Soja", Ativo = true });
                var operacao = w.Seed(new OperacaoAgricolaEntity { Nome = "H4 Plantio", Ativa = true });
                // Execution ends today plus diasAteOFim, so a negative count gives an order that
                // is that many days past its end.
                OrdemDeServicoEntity ordem(string numero, int diasAteOFim, string situacao, decimal area, int lavouras, int? idCultura = null) => w.Seed(new OrdemDeServicoEntity
                {
                    Numero = numero, DataDeEmissao = DateTime.Today.AddDays(-30), DataExecucaoInicial = DateTime.Today.AddDays(-20), DataExecucaoFinal = DateTime.Today.AddDays(diasAteOFim),
                    IdAnoAgricola = 4, Safra = "VERAO", IdFazenda = fazenda.Id, IdCultura = idCultura ?? cultura.Id, IdOperacaoAgricola = operacao.Id, Situacao = situacao, AreaTotal = area, QuantidadeDeLavouras = lavouras
                });
                // H4-1 and, further down, H4-3 are open and three days past their end, forming the
                // overdue group.
                ordem("H4-1", -3, "Aberta", 10, 1);
                ordem("H4-2", 5, "Aberta", 20, 2);
                ordem("H4-3", -3, "Aberta", 5, 1);
                // Closed and nine days past its end, this order goes to ENCERRADAS rather than to
                // an overdue group.
                ordem("H4-4", -9, "Encerrada", 7, 1);
                // Cancelled; the next order is of another culture. The filters leave both of them
                // out.
                ordem("H4-5", -3, "Cancelada", 99, 9);
                ordem("H4-6", -3, "Aberta", 99, 9, w.Seed(new CulturaEntity { Nome = "H4 Milho", Ativo = true }).Id);
                // One selected item with the given id, used for each of the farm, culture and
                // operation filters.
                SelectableList lista(int id) => new SelectableList { new SelectableItem(true, id, "", "") };

                var relatorio = new AcompanhamentoDeOrdensDeServicosReader().Consulta(new DataAccess.FiltroDeAcompanhamentoDeOrdensDeServicosDTO
                {
                    IdAnoAgricola = 4, Safra = "VERAO", Fazendas = lista(fazenda.Id), Culturas = lista(cultura.Id), Operacoes = lista(operacao.Id)
                });

                // Groups come closed first, then overdue, then future, then the total. The overdue
                // label carries the day count padded to three digits, and each group's orders
                // follow its label.
                Assert.Equal(new[] { "ENCERRADAS", "H4-4", "VENCIDAS A 003 DIAS", "H4-1", "H4-3", "VENCIMENTO FUTURO", "H4-2", "TOTAL" },
                    relatorio.Ordens.Select(o => o.IsSummary || o.IsGroupSummary ? o.DescricaoDaSituacao : o.Numero));
                // Group areas are 7, 10 + 5 = 15 and 20, and the total is 7 + 15 + 20 = 42.
                Assert.Equal(new[] { 7m, 15m, 20m, 42m }, relatorio.Ordens.Where(o => o.IsSummary || o.IsGroupSummary).Select(o => o.AreaTotal));
                // The total's field count is 1 + 1 + 1 + 2 = 5.
                Assert.Equal(5, relatorio.Ordens.Last().QuantidadeDeLavouras);
                // Detail rows carry the order's own situation rather than the group label.
                Assert.Equal("Aberta", relatorio.Ordens.Single(o => o.Numero == "H4-2").DescricaoDaSituacao);
            }
        }

        [Fact]
        public void ContratoDeFinanciamentoComParcelasLiberacoesContasEAnexos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = Empresa(w);
                var banco = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Banco", Cnpj = "44444444000144", IsFornecedor = true, Ativo = true });
                var contrato = w.Seed(new ContratoDeFinanciamentoEntity { IdEmpresa = empresa, IdFornecedor = banco.Id, IdMoeda = 1, NumeroDoContrato = "H4-F1", DataDaContratacao = new DateTime(2024, 1, 1), ValorTomado = 1000m, FormaDeCobranca = "Boleto" });
                // Installments are seeded out of sequence, with sequence 2 before 1; the reader
                // returns 550 before 600.
                w.Seed(new ParcelaDeFinanciamentoEntity { IdContrato = contrato.Id, Sequencia = 2, DataDeVencimento = new DateTime(2025, 1, 10), ValorDaPrestacao = 600m });
                w.Seed(new ParcelaDeFinanciamentoEntity { IdContrato = contrato.Id, Sequencia = 1, DataDeVencimento = new DateTime(2024, 7, 10), ValorDaPrestacao = 550m });
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = "H4 Conta", IdBanco = 1, TipoDeConta = "Corrente", Situacao = "Ativa" });
                MovimentacaoFinanceiraEntity movimento(int operacao, decimal valor) => w.Seed(new MovimentacaoFinanceiraEntity
                {
                    IdContaCorrente = cc.Id, Data = new DateTime(2024, 1, 5), DataVencimento = new DateTime(2024, 1, 5), Valor = valor, Natureza = "ENTRADA", Descricao = "H4",
                    IdAnoAgricola = 1, IdClienteFornecedor = banco.Id, IdOperacao = operacao, IdContratoDeFinanciamento = contrato.Id, Situacao = "Conciliada", Origem = "Manual"
                });
                var liberacao = movimento(OperacaoFinanceiraVO.LiberacaoDeFinanciamento.Id, 1000m);
                // The same contract under another operation id. Not a release, so Liberacoes holds
                // only the 1000.
                movimento(OperacaoFinanceiraVO.LiberacaoDeFinanciamento.Id + 1, 5m);
                var ano = w.Seed(new AnoAgricolaEntity { AnoFormatado = "H4", DataInicial = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 12, 31) });
                var parcela = w.Seed(new ContaAPagar { IdFornecedor = banco.Id, IdEmpresa = empresa, IdAnoAgricola = ano.Id, IdMoeda = 1, IdContratoDeFinanciamento = contrato.Id, Origem = "Manual", Tipo = "Titulo",
                    ValorPrincipal = 550m, Valor = 550m, DataEmissao = new DateTime(2024, 1, 1), DataVencimento = new DateTime(2024, 7, 10), DataFluxoDeCaixa = new DateTime(2024, 7, 10) });
                // A principal of 200 paid with 210 in total, read back as ValorPrincipalPago and
                // ValorTotalPago together with the payment date.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = parcela.Id, ValorPrincipal = 200m, ValorPago = 210m, DataPagamento = new DateTime(2024, 7, 12), FormaPagamento = "Dinheiro" });

                // Lookup by contract number.
                var dto = new ContratoDeFinanciamentoReader().Consulta("H4-F1");

                Assert.Equal((contrato.Id, "DN Empresa", "H4 Banco"), (dto.Id, dto.NomeDaEmpresa, dto.NomeDoFornecedor));
                Assert.Equal(new[] { 550m, 600m }, dto.Parcelas.Select(p => p.ValorDaPrestacao));
                Assert.Equal((liberacao.Id, "H4 Conta", 1000m), (dto.Liberacoes.Single().IdMovimentacaoFinanceira, dto.Liberacoes.Single().NomeDaContaCorrente, dto.Liberacoes.Single().Valor));
                var paga = dto.ContasAPagar.Single();
                Assert.Equal(((int?)parcela.Id, 200m, 210m, (DateTime?)new DateTime(2024, 7, 12)), (paga.IdContaAPagar, paga.ValorPrincipalPago, paga.ValorTotalPago, paga.DataDoUltimoPagamento));
                // With no attachment the list is empty rather than null.
                Assert.Empty(dto.Anexos);
                // Lookup by id; an id with no contract returns null.
                Assert.Null(new ContratoDeFinanciamentoReader().Consulta(-1));
            }
        }

        [Fact]
        public void ContasAReceberPorDepartamentoDoClienteDaFrota()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 0, "Empresa", 0, "Fatura", 94601);
                var empresa = Empresa(w);
                var sacado = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Sacado", Cnpj = "55555555000155", IsCliente = true, Ativo = true });
                // Due today plus dias, negative for overdue titles, with optional links to a note
                // or an invoice.
                ContaAReceber titulo(decimal valor, int dias, int? nota = null, int? fatura = null) => w.Seed(new ContaAReceber
                {
                    IdCliente = sacado.Id, IdEmpresa = empresa, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = valor, IdNotaFiscal = nota, IdFatura = fatura,
                    DataEmissao = DateTime.Today.AddDays(-30), DataVencimento = DateTime.Today.AddDays(dias), DataFluxoDeCaixa = DateTime.Today.AddDays(dias)
                });
                var prefeitura = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Prefeitura", IsCliente = true, Ativo = true });
                // Hangs an invoiceable of the given department on a new item of the note;
                // department names reach the titles through these rows.
                void faturavel(int idNota, string departamento, decimal valor)
                {
                    var item = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = idNota });
                    w.Seed(new FaturavelEntity { IdEmpresa = empresa, IdCliente = prefeitura.Id, IdSacado = sacado.Id, Origem = "Ordem de serviço", NomeDoDepartamento = departamento, ValorTotal = valor, DataDeVencimento = DateTime.Today, IdItemDeNotaFiscal = item.Id });
                }
                int notaDeSaida(string numero) => w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = prefeitura.Id, NumeroNotaFiscal = numero, DataDeEmissao = DateTime.Today, DataDeSaida = DateTime.Today }).Id;
                var nota1 = notaDeSaida("H4-D1"); var nota2 = notaDeSaida("H4-D2");
                // Overdue 100 on note 1, whose only department is Saúde.
                titulo(100m, -10, nota: nota1);
                faturavel(nota1, "Saúde", 100m);
                // Due in ten days and tied to an invoice whose item points to note 2; that note
                // holds two departments.
                titulo(300m, 10, fatura: 94601);
                w.Seed(new ItemDeFaturaEntity { IdFatura = 94601, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = nota2 });
                faturavel(nota2, "Saúde", 50m);
                faturavel(nota2, "Educação", 200m);
                // Fully received 80; no row is expected for it.
                var recebido = titulo(80m, -5);
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = recebido.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 80m, ValorRecebido = 80m, DataRecebimento = DateTime.Today.AddDays(-1) });
                // Overdue 70 with no note or invoice, so it has no department and no prefeitura
                // id.
                titulo(70m, -1);
                ContasAReceberPorDepartamentoDTO lista(bool soDaPrefeitura) => SemCaches(w, () => new ContasAReceberPorDepartamentoReader().Lista(
                    new FiltroDeContasAReceberPorDepartamentoDTO { IsFiltrarClientesDORNEVO = soDaPrefeitura, IdsClientesDORNEVO = new List<int> { prefeitura.Id } }));

                var itens = lista(false).Itens.Where(i => i.NomeDoCliente == "H4 Sacado").ToList();

                // Departments of one title are joined with a comma in alphabetical order, Educação
                // before Saúde, although Saúde was seeded first.
                Assert.Equal(new[] { "", "Educação, Saúde", "Saúde" }, itens.Select(i => i.NomeDoDepartamento));
                Assert.Equal(new int?[] { null, prefeitura.Id, prefeitura.Id }, itens.Select(i => i.IdClienteDORNEVO));
                // Overdue amounts go to ValorVencido and the 300 due later to ValorAVencer.
                Assert.Equal(new[] { (70m, 0m), (0m, 300m), (100m, 0m) }, itens.Select(i => (i.ValorVencido, i.ValorAVencer)));
                // With the client filter on, only titles reached through the prefeitura's
                // invoiceables remain, so the 70 without a department drops out.
                Assert.Equal(new[] { "Educação, Saúde", "Saúde" }, lista(true).Itens.Select(i => i.NomeDoDepartamento));
            }
        }

        [Fact]
        public void ConfirmacoesDeEntregaDosItensComFaturaEApropriacoes()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 0, "Empresa", 0, "Fatura", 94777);
                var empresa = Empresa(w);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Trading", Cnpj = "66666666000166", IsCliente = true, Ativo = true });
                // The state registration defaults to 41, the only one the filter accepts.
                NotaFiscalDeSaidaEntity nota(string numero, int dia, int ie = 41) => w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, IdInscricaoEstadual = ie, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 3, dia), DataDeSaida = new DateTime(2031, 3, dia) });
                var entregue = nota("H4-2", 5);
                // Seeded after H4-2 but issued earlier; it comes first in the result.
                var pendente = nota("H4-1", 2);
                // Issued after the period ends; the next note has registration 42. The filters
                // leave both out.
                nota("H4-3", 28);
                nota("H4-4", 6, 42);
                var itemEntregue = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = entregue.Id, Quantidade = 1000m });
                w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = pendente.Id, Quantidade = 500m });
                var confirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = entregue.Id, DataDaEntrega = new DateTime(2031, 3, 7), NumeroTicketEntrada = "T9" });
                var itemConfirmado = w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = itemEntregue.Id, Quantidade = 980m, PesoLiquido = 980m });
                w.Seed(new ApropriacaoDeEntregaAContratoDeVendaEntity { IdItemDeConfirmacaoDeEntrega = itemConfirmado.Id, IdContrato = 3, Quantidade = 600m, Percentagem = 61.22m });
                w.Seed(new ItemDeFaturaEntity { IdFatura = 94777, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = entregue.Id });
                // Gives each of the client's notes still without items a one-unit item, so H4-3
                // and H4-4 do not lack an item.
                foreach (var n in w.Db.GetTable<NotaFiscalDeSaidaEntity>().Where(n => n.IdCliente == cliente.Id).ToList())
                    if (!w.Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>().Any(i => i.IdNota == n.Id)) w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = n.Id, Quantidade = 1m });
                var filtro = new FiltroDeConfirmacoesDeEntregaDTO
                {
                    IsFiltrarEmpresas = true, IdsEmpresas = new List<int> { empresa }, IsFiltrarInscricoesEstaduais = true, IdsInscricoesEstaduais = new List<int> { 41 },
                    Periodo = new PeriodoDTO(new DateTime(2031, 3, 1), new DateTime(2031, 3, 20))
                };

                var confirmacoes = SemCaches(w, () => new ConfirmacoesDeEntregaReader().ListaConfirmacoes(filtro)).Confirmacoes;

                Assert.Equal(new[] { "H4-1", "H4-2" }, confirmacoes.Select(c => c.NumeroNFSaida));
                // Only the delivered note is linked to the invoice; the pending one has no invoice
                // and no confirmed item.
                Assert.Equal(new int?[] { null, 94777 }, confirmacoes.Select(c => c.IdFatura));
                Assert.Equal(new int?[] { null, itemConfirmado.Id }, confirmacoes.Select(c => c.IdItemDeConfirmacao));
                // The pending note has no confirmation, and its Apropriacoes is null rather than
                // empty.
                Assert.Null(confirmacoes[0].Apropriacoes);
                // Of the 980 confirmed, 600 are appropriated to a contract, leaving 980 − 600 =
                // 380; the ticket number comes from the confirmation.
                Assert.Equal((600m, 380m, "T9"), (confirmacoes[1].QuantidadeApropriada, confirmacoes[1].QuantidadeAApropriar, confirmacoes[1].NumeroTicketEntrada));
            }
        }

        [Fact]
        public void ConfirmacaoDaNotaComClassificacoesNaSaidaENoDestino()
        {
            using (var w = new Work(fixture))
            {
                // The note and the exit classification share the same weighing id, which is how
                // the reader finds the classification.
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = 1, IdCliente = 1, IdPesagem = 94900, NumeroNotaFiscal = "H4-9", SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 4, 1), DataDeSaida = new DateTime(2031, 4, 1) });
                var tabela = w.Seed(new TabelaDeClassificacaoDeGraosEntity { IdCultura = 1, Nome = "H4 Tabela", Ativa = true }).Id;
                var umidade = w.Seed(new VariavelDeClassificacaoDeGraosEntity { IdTabela = tabela, Nome = "H4 Umidade", Sequencia = 1 });
                var classificacao = w.Seed(new ClassificacaoDeProdutoEntity { IdPesagem = 94900, IdTabela = tabela, IdCultura = 1, QuantidadeBase = 30000, DataEHora = new DateTime(2031, 4, 1), Tipo = "Saída" });
                w.Seed(new ItemDeClassificacaoDeProdutoEntity { IdClassificacao = classificacao.Id, IdVariavel = umidade.Id, Leitura = 13.5m, QuantidadeBase = 30000 });
                var itemDeNota = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, Quantidade = 30000m });
                var volume = w.Seed(new VolumeDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, Especie = "Granel", Quantidade = 1 });
                // Read before any confirmation exists, so it returns the defaults asserted below.
                var semConfirmacao = new ConfirmacaoDeEntregaReader().ConsultaConfirmacaoDaNota(nota.Id);
                var confirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = nota.Id, DataDaEntrega = new DateTime(2031, 4, 3), NumeroNFEntrada = "E1" });
                var item = w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = itemDeNota.Id, Quantidade = 29700m, PesoLiquido = 29700m, IdTabelaDeClassificacao = tabela, QuantidadeBaseClassificacao = 29700 });
                w.Seed(new ItemDeClassificacaoNoDestinoEntity { IdItemDeConfirmacaoDeEntrega = item.Id, IdVariavel = umidade.Id, Leitura = 14.2m, QuantidadeBase = 29700, QuantidadeDesconto = 120 });
                w.Seed(new VolumeDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdVolumeDeNota = volume.Id, Quantidade = 1, PesoLiquido = 29700m });
                w.Seed(new ApropriacaoDeEntregaAContratoDeVendaEntity { IdItemDeConfirmacaoDeEntrega = item.Id, IdContrato = 5, Quantidade = 29700m, Percentagem = 100m });

                var dto = new ConfirmacaoDeEntregaReader().ConsultaConfirmacaoDaNota(nota.Id);

                // Without a confirmation the reader gives Id 0, the note's date as delivery date,
                // and one item with Id 0 for the note item.
                Assert.Equal((0, new DateTime(2031, 4, 1), 0), (semConfirmacao.Id, semConfirmacao.DataDaEntrega, semConfirmacao.Itens.Single().Id));
                // With no confirmation there is no destination classification.
                Assert.Null(semConfirmacao.Itens.Single().ClassificacaoDeEntrada);
                Assert.Equal((confirmacao.Id, "H4-9", "E1"), (dto.Id, dto.NumeroNFSaida, dto.NumeroNFEntrada));
                var i = dto.Itens.Single();
                // QuantidadeFaturada comes from the note item, 30000; Quantidade from the
                // confirmed 29700.
                Assert.Equal((item.Id, 30000m, 29700m), (i.Id, i.QuantidadeFaturada, i.Quantidade.Value));
                // The exit classification keeps its base of 30000 and the moisture reading of 13.5
                // with the variable's name.
                Assert.Equal((30000, 13.5m, "H4 Umidade"), (i.ClassificacaoDeSaida.QuantidadeBase.Value, i.ClassificacaoDeSaida.Itens.Single().Leitura, i.ClassificacaoDeSaida.Itens.Single().NomeDaVariavel));
                // The entry classification uses the destination reading of 14.2 and its discount
                // of 120.
                Assert.Equal((29700, 14.2m, 120), (i.ClassificacaoDeEntrada.QuantidadeBase.Value, i.ClassificacaoDeEntrada.Itens.Single().Leitura, i.ClassificacaoDeEntrada.Itens.Single().QuantidadeDesconto));
                Assert.Equal(5, i.ApropriacoesPorContrato.Single().IdContrato);
                // The volume keeps the note's species with the confirmed net weight.
                Assert.Equal(("Granel", 29700m), (dto.Volumes.Single().Especie, dto.Volumes.Single().PesoLiquido.Value));
            }
        }

        [Fact]
        public void ContratoDeVendaDeGraosComEntregasParcelasEListaDoCliente()
        {
            using (var w = new Work(fixture))
            {
                var empresa = Empresa(w);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Cerealista", Cnpj = "77777777000177", IsCliente = true, Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2094, AnoFinal = 2095, AnoFormatado = "H4 94/95", DataInicial = new DateTime(2094, 7, 1), DataFinal = new DateTime(2095, 6, 30), Ativo = true });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "H4 Soja", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = TipoDeEstoqueVO.ProdutoAgricola.Id });
                ContratoDeVendaDeGraosEntity contrato(string numero, int idEmpresa) => w.Seed(new ContratoDeVendaDeGraosEntity
                {
                    IdEmpresa = idEmpresa, IdCliente = cliente.Id, IdAnoAgricola = ano.Id, IdItemDeEstoque = soja.Id, IdUnidadeDeNegocio = 1, Numero = numero, DataDoContrato = new DateTime(2094, 8, 1),
                    Situacao = "Entregando", Tipo = "Fixo", VolumeNegociado = 600, PrecoDeVenda = 120m, LocalDeEntrega = "H4 Porto"
                });
                // Seeded before c1, yet listed after it for the company and client.
                var c2 = contrato("H4-V2", empresa);
                var c1 = contrato("H4-V1", empresa);
                // Another company id, so the company-and-client list leaves this contract out.
                contrato("H4-V3", empresa + 1000);
                // The April delivery is seeded first; the reader returns March's 400 before
                // April's 200.
                w.Seed(new EntregaDeContratoDeVendaDeGraosEntity { IdContratoDeVenda = c1.Id, DataInicial = new DateTime(2095, 4, 1), DataFinal = new DateTime(2095, 4, 30), Quantidade = 200 });
                w.Seed(new EntregaDeContratoDeVendaDeGraosEntity { IdContratoDeVenda = c1.Id, DataInicial = new DateTime(2095, 3, 1), DataFinal = new DateTime(2095, 3, 31), Quantidade = 400 });
                w.Seed(new VencimentoDeContratoDeVendaDeGraosEntity { IdContratoDeVenda = c1.Id, Data = new DateTime(2095, 5, 10), Quantidade = 600, ValorEstimado = 72000m });
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, NumeroNotaFiscal = "H4-S1", DataDeEmissao = new DateTime(2095, 3, 5), DataDeSaida = new DateTime(2095, 3, 5) });
                var item = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdItem = soja.Id, IdContratoDeVendaDeGraos = c1.Id, Quantidade = 300, ValorTotal = 36000m });
                var confirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = nota.Id, DataDaEntrega = new DateTime(2095, 3, 7) });
                // 290 of the 300 shipped were confirmed; they come back as QuantidadeNota and
                // QuantidadeConfirmada.
                w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = item.Id, Quantidade = 290, ValorTotal = 34800m });
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2095, 3, 8), ValorTotalLiquido = 34800m });
                // The invoice item ties the note to c1, which puts the invoice id and its 34800 on
                // the delivery.
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = nota.Id, IdContrato = c1.Id, ValorLiquido = 34800m });
                var banco = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = "H4 Banco", IdBanco = 1, TipoDeConta = "Corrente", Situacao = "Ativa" });
                var titulo = w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa, IdMoeda = 1, Origem = "Fatura", Tipo = "Titulo", IdFatura = fatura.Id, ValorPrincipal = 34800m,
                    DataEmissao = fatura.DataDeEmissao, DataVencimento = new DateTime(2095, 4, 1), DataFluxoDeCaixa = new DateTime(2095, 4, 1) });
                // Receipt of the invoice's title through the bank account; Recebimentos lists it
                // with the account name.
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = titulo.Id, IdContaCorrente = banco.Id, IdMovimentacaoFinanceira = 1, DataRecebimento = new DateTime(2095, 4, 2), ValorPrincipal = 34800m, ValorRecebido = 34800m });

                var dto = new ContratoDeVendaDeGraosReader().Consulta(c1.Id);

                Assert.Equal(("H4-V1", "H4 Cerealista", "H4 94/95", "H4 Soja"), (dto.Numero, dto.NomeDoCliente, dto.AnoFormatado, dto.NomeDoItemDeEstoque));
                Assert.Equal(new[] { 400, 200 }, dto.Entregas.Select(e => e.Quantidade));
                Assert.Equal(72000m, dto.Parcelas.Single().ValorEstimado);
                // No purchase is linked, so the list is empty.
                Assert.Empty(dto.ComprasVinculadas);
                var entrega = dto.EntregasRealizadas.Single();
                Assert.Equal((nota.Id, "H4-S1", 300, 290, (int?)fatura.Id, (decimal?)34800m), (entrega.IdOrigem, entrega.NumeroDoDocumento, entrega.QuantidadeNota, entrega.QuantidadeConfirmada, entrega.IdFatura, entrega.ValorFatura));
                Assert.Equal((new DateTime(2095, 4, 2), "H4 Banco", 34800m), (dto.Recebimentos.Single().Data, dto.Recebimentos.Single().NomeDaContaCorrente, dto.Recebimentos.Single().Valor));
                var cargas = new DataAccess.Repository.ContratoDeVendaDeGraosRepository();
                // The repository gives the same 300 shipped and 290 confirmed for the note.
                Assert.Equal((nota.Id, 300m, 290m), (cargas.ListaCargasExpedidas(c1.Id).Single().IdDocumento, cargas.ListaCargasExpedidas(c1.Id).Single().Quantidade, cargas.ListaCargasConfirmadas(c1.Id).Single().Quantidade));
                Assert.Equal(new[] { c1.Id, c2.Id }, new ContratoDeVendaDeGraosReader().ListaContratosDaEmpresaECliente(empresa, cliente.Id).Select(c => c.IdContrato));
                Assert.Null(new ContratoDeVendaDeGraosReader().Consulta(-1));
            }
        }

        [Fact]
        public void BalancoDasOrdensDeServicosDaFrotaComSaldosFiltrados()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Prefeitura", NomeFantasia = "H4 Pref", IsCliente = true, Ativo = true });
                // Orders are saved through the repository, not through Seed, with their billing
                // day, totals and contract discount on parts.
                void ordem(int os, int dia, decimal total, decimal desconto) => new DataAccess.Repository.OrdemDeServicoFrotasRepository().SalvaOrdem(new Domain.Compras.OrdemDeServicoFrotasBO
                {
                    Uid = Guid.NewGuid(), IdCliente = cliente.Id, NumeroDaOS = os, DataDeFaturamento = new DateTime(2031, 5, dia), ValorDasPecas = total, ValorTotal = total, ValorDescontoContratualPecas = desconto
                });
                // The due date falls in June on day os − 890: the 11th for 901 and the 12th for
                // 902.
                FaturavelEntity faturavel(int os, string situacao, decimal valor, int? idItemDeNota = null) => w.Seed(new FaturavelEntity
                {
                    IdEmpresa = 1, IdCliente = cliente.Id, IdSacado = cliente.Id, Origem = "Ordem de serviço", IdOrigem = os, Situacao = situacao, ValorTotal = valor, IdItemDeNotaFiscal = idItemDeNota, DataDeVencimento = new DateTime(2031, 6, os - 890)
                });
                ordem(902, 20, 300m, 0m);
                ordem(901, 10, 100m, 0m);
                ordem(903, 30, 50m, 10m);
                // Billed before the entry period starts, so it is left out.
                ordem(904, 2, 999m, 0m);
                // Submits the context's pending changes after the four repository saves.
                w.Db.SubmitChanges();
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdCliente = cliente.Id, NumeroNotaFiscal = "4401", SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 5, 12), DataDeSaida = new DateTime(2031, 5, 12) });
                // 901 is invoiced on note 4401, and the note's title is received in full, leaving
                // 0 to receive and 100 received.
                faturavel(901, "Faturado", 100m, w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, ValorLiquido = 100m }).Id);
                var titulo = w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdMoeda = 1, Origem = "NF Saída", Tipo = "Titulo", ValorPrincipal = 100m, IdNotaFiscal = nota.Id, DataEmissao = nota.DataDeEmissao, DataVencimento = new DateTime(2031, 6, 11), DataFluxoDeCaixa = new DateTime(2031, 6, 11) });
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = titulo.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 100m, ValorRecebido = 100m, DataRecebimento = new DateTime(2031, 6, 11) });
                faturavel(902, "Faturado", 250m);
                // 902 has 250 invoiced and 50 cancelled, with no note and no receipt, and is
                // expected to have 250 to receive.
                faturavel(902, "Cancelado", 50m);
                var filtro = new FiltroDoBalancoDeOrdensDeServicosFrotasDTO
                {
                    IsFiltrarClientes = true, IdsClientes = new List<int> { cliente.Id }, IsFiltrarDataDeEntrada = true, PeriodoDeEntrada = new PeriodoDTO(new DateTime(2031, 5, 5), new DateTime(2031, 5, 31))
                };

                var balanco = new BalancoDeOrdensDeServicosFrotasReader().Lista(filtro);
                Assert.Equal(new[] { 901, 902, 903 }, balanco.Itens.Select(i => i.NumeroDaOS));
                // 903 has no invoiceable; its 50 less the 10 discount gives 40 to receive and no
                // due date.
                Assert.Equal(new[] { 0m, 250m, 40m }, balanco.Itens.Select(i => i.ValorAReceber));
                Assert.Equal((4401, 100m), (balanco.Itens[0].NumeroDaNota, balanco.Itens[0].ValorRecebido));
                Assert.Equal(new DateTime?[] { new DateTime(2031, 6, 11), new DateTime(2031, 6, 12), null }, balanco.Itens.Select(i => i.DataDeVencimento));
                // The client's trade name is listed with each order.
                Assert.Equal("H4 Pref", balanco.Itens[2].NomeFantasiaDoCliente);
                // Totals: 100 + 300 + 50 = 450 in value and 0 + 250 + 40 = 290 to receive.
                Assert.Equal((450m, 290m), (balanco.Total.ValorTotal, balanco.Total.ValorAReceber));

                filtro.IsFiltrarSituacaoDeRecebimento = true; filtro.IsIncluirOrdensComSaldoAReceber = true;
                // Asking only for orders with a balance to receive drops 901, whose balance is 0.
                Assert.Equal(new[] { 902, 903 }, new BalancoDeOrdensDeServicosFrotasReader().Lista(filtro).Itens.Select(i => i.NumeroDaOS));
            }
        }

        [Fact]
        public void ContasAReceberComRecebimentosDoPeriodoUnidadesContratosEPedidos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = Empresa(w);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Comprador", Cnpj = "88888888000188", IsCliente = true, Ativo = true });
                // Both parameters are set before the read, which runs under them.
                w.Parametro("VERTICAL", "Serviços");
                w.Parametro("DORNEVO_CUSTOMIZACAO_COMPRAS", "true");
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = "H4 Banco", IdBanco = 1, TipoDeConta = "Corrente", Situacao = "Ativa" });
                ContaAReceber titulo(string numero, int mes, decimal valor, int? nota = null) => w.Seed(new ContaAReceber
                {
                    IdCliente = cliente.Id, IdEmpresa = empresa, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", NumeroDocumento = numero, ValorPrincipal = valor, IdNotaFiscal = nota,
                    DataEmissao = new DateTime(2031, 1, 1), DataVencimento = new DateTime(2031, mes, 10), DataFluxoDeCaixa = new DateTime(2031, mes, 10)
                });
                void recebe(ContaAReceber t, int mes, int dia, decimal valor, decimal juros) => w.Seed(new RecebimentoDeTitulo { IdContaAReceber = t.Id, IdContaCorrente = cc.Id, IdMovimentacaoFinanceira = 1, DataRecebimento = new DateTime(2031, mes, dia), ValorPrincipal = valor, ValorDosJuros = juros, ValorRecebido = valor + juros });
                var pedido = w.Seed(new PedidoDeVendaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2031, 1, 1), NumeroDoPedido = "P-9" });
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, NumeroNotaFiscal = "94701", DataDeEmissao = new DateTime(2031, 1, 1), DataDeSaida = new DateTime(2031, 1, 1), IdPedido = pedido.Id });
                // R2 gets the note, which brings order P-9 through the note's order id and the
                // service contract through the note item's invoiceable.
                var marco = titulo("H4-R2", 3, 500m, nota.Id);
                var fevereiro = titulo("H4-R1", 2, 300m);
                var aberto = titulo("H4-R3", 4, 200m);
                // R2 receives 200, then 100 with 4 of interest, both in March, and 200 in May, so
                // it is fully paid.
                recebe(marco, 3, 5, 200m, 0m);
                recebe(marco, 3, 20, 100m, 4m);
                recebe(marco, 5, 2, 200m, 0m);
                // R1 is paid in full in February; R3 gets no receipt.
                recebe(fevereiro, 2, 10, 300m, 0m);
                var item = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id });
                var servico = w.Seed(new Servico { Nome = "H4 Obras" });
                var contrato = w.Seed(new ContratoDeServicosEntity { IdEmpresa = empresa, IdCliente = cliente.Id, NumeroContrato = "H4-CT", DataContratacao = new DateTime(2031, 1, 1), DataInicio = new DateTime(2031, 1, 1), DataTermino = new DateTime(2031, 12, 31), Ativo = true });
                var itemDoContrato = w.Seed(new ItemDeContratoDeServicosEntity { IdContrato = contrato.Id, IdServico = servico.Id, IdSacado = cliente.Id, DescricaoParaNF = "H4 Obras" });
                w.Seed(new FaturavelEntity { IdEmpresa = empresa, IdCliente = cliente.Id, IdSacado = cliente.Id, Origem = "Item de contrato de serviços", IdOrigem = itemDoContrato.Id, NomeDaUnidade = "H4 Sede", NomeDoDepartamento = "H4 Obras", NomeDoCentroDeCustos = "H4 CC", DataDeVencimento = DateTime.Today, IdItemDeNotaFiscal = item.Id });
                var adiantamentos = w.Seed(new ContaContabilEntity { Classificacao = "H4.2.1", CodigoReduzido = 94702, Grau = 3, Nome = "H4 Adiantamentos de clientes", Natureza = "CREDORA", Ativa = true });
                w.Parametro("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES", "94702");
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = empresa, IdAnoAgricola = 1, DataReferencia = new DateTime(2031, 1, 5), Origem = "MovimentacaoFinanceira", Valor = 100, DataEHoraAtualizacao = new DateTime(2031, 1, 5) });
                // A credit of 100 and a debit of 25 on the advances account for this client leave
                // 75, repeated on each of the client's items.
                foreach (var (natureza, valor) in new[] { ("CREDITO", 100m), ("DEBITO", 25m) })
                    w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = empresa, IdContaContabil = adiantamentos.Id, IdClienteFornecedor = cliente.Id, Natureza = natureza, Valor = valor, DataReferencia = new DateTime(2031, 1, 5) });
                ContasAReceberDTO lista(Action<FiltroContasAReceberDTO> ajusta)
                {
                    var filtro = new FiltroContasAReceberDTO { IsFiltrarClientes = true, IdsClientes = new List<int> { cliente.Id } };
                    ajusta(filtro);
                    return SemCaches(w, () => new ContasAReceberReader().ListaContasAReceber(filtro));
                }

                var todos = lista(f => { });
                Assert.Equal(new[] { "H4-R1", "H4-R2", "H4-R3" }, todos.Itens.Select(i => i.NumeroDocumento));
                // Only R3 is still open, with its 200.
                Assert.Equal(new[] { 0m, 0m, 200m }, todos.Itens.Select(i => i.SaldoAReceber));
                Assert.Equal(new[] { 75m, 75m, 75m }, todos.Itens.Select(i => i.SaldoDeAdiantamentos));
                var doMes = lista(f => { f.IsFiltrarPeriodoDeRecebimento = true; f.PeriodoDeRecebimento = new PeriodoDTO(new DateTime(2031, 3, 1), new DateTime(2031, 3, 31)); });
                var r2 = doMes.Itens.Single();
                // Within March the principal received is 200 + 100 = 300, or 304 with interest,
                // and the last receipt falls on the 20th; the May receipt lies outside the period.
                Assert.Equal(("H4-R2", 300m, 304m, new DateTime(2031, 3, 20)), (r2.NumeroDocumento, r2.ValorPrincipalRecebido, r2.ValorRecebido, r2.DataDoRecebimento.Value));
                // The contract number comes from the invoiceable's contract item, the order from
                // the note, and the bank from the receipts' current account.
                Assert.Equal(("H4-CT", "P-9", "H4 Banco"), (r2.NumerosDosContratos, r2.NumeroDoPedido, r2.NomeDaContaCorrente));
                // Units come from the invoiceable's unit name.
                Assert.Equal(new[] { "H4 Sede" }, doMes.Unidades.Select(u => u.Nome));
                // The row's department id matches the single department listed.
                Assert.Equal(doMes.Departamentos.Single().Id, r2.IdsDepartamentos.Single());

                var daNota = w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa, IdMoeda = 1, Origem = "H4 Nota", IdOrigem = 5, Tipo = "Parcela", ValorPrincipal = 200m, DataEmissao = new DateTime(2031, 1, 1), DataVencimento = new DateTime(2031, 6, 1), DataFluxoDeCaixa = new DateTime(2031, 6, 1) });
                recebe(daNota, 6, 1, 50m, 0m);
                // Lookup by origin name and id: 200 less the 50 received leaves 150 of principal.
                Assert.Equal(new[] { (daNota.Id, 150m) }, new ContasAReceberReader().ConsultaContasAReceberDeOrigemIdentificada("H4 Nota", 5).Itens.Select(i => (i.IdContaAReceber, i.SaldoPrincipalAReceber)));
            }
        }

        [Fact]
        public void ContasAPagarEmAbertoComAdiantamentosPelaRaizDoCnpjBancoEConferenciaDaFolha()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1);
                var empresa = Empresa(w);
                // Both suppliers share the CNPJ root before the slash, which is how the head
                // office's advances reach the branch's title.
                var matriz = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Insumos Matriz", Cnpj = "12.345.678/0001-90", IsFornecedor = true, Ativo = true });
                var filial = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Insumos Filial", Cnpj = "12.345.678/0002-71", IsFornecedor = true, Ativo = true });
                var banco = w.Seed(new Banco { Codigo = "941", Nome = "H4 Banco" });
                // Only the branch has a bank account, so the head office's title shows no bank
                // name.
                w.Seed(new ContaCorrenteDeClienteFornecedorEntity { IdClienteFornecedor = filial.Id, IdBanco = banco.Id, Numero = "1" });
                ContaAPagar conta(ClienteFornecedorEntity f, string numero, int dia, decimal valor, string origem = "Manual") => w.Seed(new ContaAPagar
                {
                    IdEmpresa = empresa, IdFornecedor = f.Id, IdMoeda = 1, IdAnoAgricola = 1, Tipo = "Titulo", Origem = origem, NumeroDocumento = numero, Observacoes = "nota " + numero,
                    DataEmissao = new DateTime(2031, 7, 1), DataVencimento = new DateTime(2031, 7, dia), DataFluxoDeCaixa = new DateTime(2031, 7, dia), Valor = valor, ValorPrincipal = valor
                });
                // The branch's title comes from the payroll and is tied to the sheet further down.
                var folha = conta(filial, "H4-P2", 20, 900m, "Folha Pgto");
                conta(matriz, "H4-P1", 10, 400m);
                // Paid in full, so the list of open titles leaves it out.
                var paga = conta(matriz, "H4-P0", 5, 100m);
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = paga.Id, DataPagamento = new DateTime(2031, 7, 5), ValorPrincipal = 100m, ValorPago = 100m });
                var sheet = w.Seed(new FolhaDePagamentoEntity { IdEmpresa = empresa, IdCentroDeCusto = w.Seed(new CentroDeCusto { Nome = "H4 Folha", Ativo = true }).Id, IdAnoAgricola = 1, DataDeReferencia = new DateTime(2031, 6, 30), DataDeLancamento = new DateTime(2031, 7, 1), Categoria = "H4", ValorTotalLiquido = 900m });
                w.Seed(new CompromissoDeFolhaDePagamentoEntity { IdFolha = sheet.Id, IdContaAPagar = folha.Id });
                var contaDeAdiantamento = w.Seed(new ContaDeAdiantamentoEntity { IdEmpresa = empresa, IdTitular = matriz.Id, IdContaContabil = 1, Nome = "H4 Adto Matriz", Ativa = true });
                // A credit of 300 and a debit of 50 on the head office's advance account give 250.
                foreach (var (natureza, valor) in new[] { ("CREDITO", 300m), ("DEBITO", 50m) })
                    w.Seed(new Adiantamento { IdContaDeAdiantamento = contaDeAdiantamento.Id, Natureza = natureza, Valor = valor, Tipo = "Adiantamento", Data = new DateTime(2031, 6, 1), DataEHora = new DateTime(2031, 6, 1), IdUsuario = 1 });
                var filtro = new FiltroContasAPagarDTO { IsFiltrarFornecedores = true, IdsFornecedores = new List<int> { matriz.Id, filial.Id } };

                var relatorio = SemCachesDeClientes(w, () => new ContasAPagarReader().ListaContasAPagar(filtro));

                Assert.Equal(new[] { "H4-P1", "H4-P2" }, relatorio.Itens.Select(i => i.NumeroDocumento));
                // The 250 shows on both titles, on the branch's through the shared root.
                Assert.Equal(new[] { 250m, 250m }, relatorio.Itens.Select(i => i.SaldoDeAdiantamentos));
                Assert.Equal(new[] { null, "H4 Banco" }, relatorio.Itens.Select(i => i.NomeDoBanco));
                // The manual title counts as checked and the payroll title does not.
                Assert.Equal(new[] { true, false }, relatorio.Itens.Select(i => i.IsOrigemConferida));
                // Total of the open titles: 400 + 900 = 1300.
                Assert.Equal((1300m, (string)null), (relatorio.ValorTotal, relatorio.Itens[0].Observacoes));
            }
        }

        [Fact]
        public void OrdensDaFrotaDoClientePeloCnpjComAsNotasDePecasEServicos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = Empresa(w);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Prefeitura", Cnpj = "11222333000181", IsCliente = true, Ativo = true });
                var oficina = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Oficina", Cnpj = "11444777000161", IsFornecedor = true, Ativo = true });
                // Item ids that the reader maps to "Peças" and "Serviços".
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "94801");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "94802");
                void ordem(int numero, int dia) => w.Seed(new OrdemDeServicoFrotasEntity { IdCliente = cliente.Id, CnpjDoCliente = cliente.Cnpj, NumeroDaOS = numero, DataDeFaturamento = new DateTime(2031, 8, dia), SituacaoOS = "Faturada", ValorDasPecas = 70m, ValorDosServicos = 30m, ValorTotal = 100m, Uid = Guid.NewGuid() });
                ordem(5002, 20);
                ordem(5001, 10);
                // Billed after the period ends, so it is not listed.
                ordem(5003, 28);
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, NumeroNotaFiscal = "H4-N1", SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 8, 21), DataDeSaida = new DateTime(2031, 8, 21) });
                void faturado(int os, int idItem, decimal valor)
                {
                    var item = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdItem = idItem, ValorLiquido = valor });
                    w.Seed(new FaturavelEntity { IdEmpresa = empresa, IdCliente = cliente.Id, IdSacado = cliente.Id, Origem = "Ordem de serviço", IdOrigem = os, ValorTotal = valor, DataDeVencimento = DateTime.Today, IdItemDeNotaFiscal = item.Id });
                }
                faturado(5002, 94801, 70m);
                faturado(5002, 94802, 30m);
                // An item id in neither parameter: order 5001 is listed but has no notes.
                faturado(5001, 94803, 99m);
                List<DataAccess.IntegracaoFrotasReader.OrdemDeServicoDTO> lista(string cnpj) => SemCachesDeClientes(w, () => new DataAccess.IntegracaoFrotasReader.OrdemDeServicoReader().ListaOrdens(cnpj, new PeriodoDTO(new DateTime(2031, 8, 1), new DateTime(2031, 8, 25))));

                var ordens = lista("11222333000181");

                // Listed by OS number, although 5002 was seeded first.
                Assert.Equal(new[] { 5001, 5002 }, ordens.Select(o => o.NumeroDaOS));
                Assert.Empty(ordens[0].Notas);
                // The single note splits into one line per item type, with each line's value.
                Assert.Equal(new[] { ("H4-N1", "Peças", 70m), ("H4-N1", "Serviços", 30m) }, ordens[1].Notas.Select(n => (n.Numero, n.Tipo, n.Valor)));
                // A CNPJ that differs from the client's in its last digit is rejected as invalid.
                Assert.Equal("O cnpj informado é inválido.", Assert.Throws<Exception>(() => lista("11222333000182")).Message);
                // A supplier's CNPJ is rejected with its own message.
                Assert.Equal("O cnpj informando pertence a um fornecedor.", Assert.Throws<Exception>(() => lista("11444777000161")).Message);
            }
        }

        [Fact]
        public void FretesDeGraosAutorizadosComCustoContaECentroDeCustos()
        {
            using (var w = new Work(fixture))
            {
                // Empresas returns the company's RazaoSocial as Nome.
                var empresa = w.Seed(new EmpresaEntity { Nome = "H4 Agro", RazaoSocial = "H4 Agro Ltda", CnpjCpf = "98700000000194" });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "H4 Soja", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = TipoDeEstoqueVO.ProdutoAgricola.Id });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Trading", Cnpj = "66666666000166", Juridica = true, IsCliente = true, Ativo = true });
                var transportadora = w.Seed(new ClienteFornecedorEntity { Nome = "H4 Transportes", Cnpj = "55555555000155", Juridica = true, IsFornecedor = true, Ativo = true });
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 9441, Classificacao = "H4.1", SequenciaClassificacao = "H4.1", Nome = "H4 Fretes", Grau = 99, Natureza = "DEVEDORA", Ativa = true });
                var autorizacao = w.Seed(new AutorizacaoDePagamentoDeServicosEntity { IdEmpresa = empresa.Id, IdFornecedor = transportadora.Id, Data = new DateTime(2095, 3, 1), ValorAutorizado = 900m, TipoDeServico = "Frete" });
                var intacta = w.Seed(new VariedadeEntity { Nome = "H4 Intacta", IdCultura = 1, Ativo = true });
                w.Pais("Fazenda", 0);
                var centro = w.Seed(new CentroDeCusto { Nome = "H4 Lavoura", Ativo = true });
                // All fields share the one cost centre that the freight entry is posted to.
                Lavoura lavoura(string safra, int? variedade) => w.Seed(new Lavoura { IdAnoAgricola = 94, IdCultura = 1, IdCentroDeCusto = centro.Id, Safra = safra, IdVariedade = variedade });
                Romaneio romaneio(int dia, Lavoura l, int autorizada)
                {
                    // Each load is authorized by the given id, and the note item built below
                    // carries the load's id.
                    var r = w.Seed(new Romaneio { IdAnoAgricola = 94, IdLavoura = l.Id, IdItemDeEstoque = soja.Id, IdAutorizacaoDePagamentoDoFrete = autorizada, PesoLiquidoFinalDestino = 30000, TipoDeOrigem = "LAVOURA", DataDaEntrada = new DateTime(2095, 2, dia) });
                    var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroNotaFiscal = "H4", DataDeEmissao = r.DataDaEntrada, DataDeSaida = r.DataDaEntrada });
                    w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdItem = soja.Id, IdRomaneio = r.Id });
                    return r;
                }
                var verao = lavoura("VERAO", intacta.Id);
                // Seeded before the first load, but listed after it.
                var segundo = romaneio(20, verao, autorizacao.Id);
                var primeiro = romaneio(10, lavoura("VERAO", null), autorizacao.Id);
                // Authorization id 0: not listed as an authorized freight.
                var semAutorizacao = romaneio(5, verao, 0);
                // A winter load: left out by the VERAO filter but returned when asked for by id.
                var inverno = romaneio(5, lavoura("INVERNO", intacta.Id), autorizacao.Id);
                var frete = Lancamentos.Debito(conta.Id, 450m);
                frete.IdCentroDeCustos = centro.Id;
                // The freight entry's origin is the second load, which gives that load its 450;
                // the first load has no entry and no value.
                w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = 94, DataReferencia = new DateTime(2095, 2, 20), Origem = "FreteDeGraos", IdOrigem = segundo.Id },
                    frete, Lancamentos.Credito(w.ContaContabil(9442, "H4 Transportadoras"), 450m));

                var fretes = SemCachesDeClientes(w, () => new FretesDeGraosReader().ListaFretes(94, "VERAO"));

                Assert.Equal(new[] { primeiro.Id, segundo.Id }, fretes.Itens.Select(i => i.Id));
                Assert.Equal(new decimal?[] { null, 450m }, fretes.Itens.Select(i => i.ValorDoFrete));
                // The lookup dictionaries, keyed by id, carry the names of the company, stock item
                // and client.
                Assert.Equal(("H4 Agro Ltda", "H4 Soja", "H4 Trading"), (fretes.Empresas[empresa.Id].Nome, fretes.ItensDeEstoque[soja.Id].Nome, fretes.Clientes[cliente.Id].Nome));
                Assert.Equal(("H4 Transportes", "55555555000155"), (fretes.Transportadoras[transportadora.Id].Nome, fretes.Transportadoras[transportadora.Id].CnpjCpf));
                // Account, variety and cost centre come from the lookups, and the variety is
                // reached through the second load's field.
                Assert.Equal((9441, "H4 Intacta", "H4 Lavoura"), (fretes.ContasContabeis[conta.Id].CodigoReduzido, fretes.Variedades[intacta.Id].Nome, fretes.CentrosDeCustos[centro.Id].Nome));
                // Listing by ids does not filter by season but still leaves out the load without
                // authorization.
                Assert.Equal(new[] { inverno.Id }, SemCachesDeClientes(w, () => new FretesDeGraosReader().ListaFretes(new List<int> { semAutorizacao.Id, inverno.Id })).Itens.Select(i => i.Id));
            }
        }
    }
}
