/*
 * Integration tests for crop and grain readers, each seeding its own farm, crops, stock items or
 * documents and tracing the expected numbers from them. They cover production per stock item for
 * each crop, a culture's last harvest date, and planned versus applied inputs per plot. They also
 * cover summed operation areas for one company's farms, daily rainfall per gauge and farm, and
 * open sale options with balances left to deliver. The rest cover documents linked to one weighing
 * and a material requisition with its items and stock movements. Local functions seed repeated
 * rows so each case differs only in the numbers that matter.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over crops and grain: production by type, harvest loads, inputs used per plot, operations summary,
    /// rain, options and balances to deliver, weighing links and material requisitions.</summary>
    [Collection("Database")]
    public class LavourasEGraosTests
    {
        private readonly DatabaseFixture fixture;

        public LavourasEGraosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ProducaoPorTipoEDataDaUltimaColheita()
        {
            using (var w = new Work(fixture))
            {
                var ano = w.Seed(new AnoAgricolaEntity { AnoFormatado = "2024/2025", DataInicial = new DateTime(2024, 7, 1), DataFinal = new DateTime(2025, 6, 30) });
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Fazenda", Ativa = 1 });
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Talhões", Ativo = true });
                // Each crop gets its own plot code on the same farm, year, cost centre and VERAO
                // safra.
                Lavoura lavoura(string talhao) => w.Seed(new Lavoura { IdAnoAgricola = ano.Id, IdFazenda = fazenda.Id, IdCentroDeCusto = centro.Id, Safra = "VERAO", IdTalhao = w.Seed(new Talhao { Codigo = talhao, IdFazenda = fazenda.Id }).Id });
                var t1 = lavoura("T1");
                var t2 = lavoura("T2");
                // Only soja carries culture 987801, which the last-harvest lookup queries. The
                // letters a and b in the names put soja first when sorting by name.
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ a soja", IdCultura = 987801 });
                var milho = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ b milho" });
                // Each load comes from a crop, carries its final destination net weight, and is
                // dated February 2025 at 10:00 on the given day.
                void romaneio(Lavoura l, int item, int peso, int dia) => w.Seed(new Romaneio { IdAnoAgricola = ano.Id, IdLavoura = l.Id, IdItemDeEstoque = item, PesoLiquidoFinalDestino = peso, TipoDeOrigem = "LAVOURA", IdProdutor = 1, IdLocalDestino = 1, DataDaEntrada = new DateTime(2025, 2, dia, 10, 0, 0) });
                romaneio(t1, soja.Id, 100, 1);
                romaneio(t1, soja.Id, 50, 9);
                romaneio(t1, milho.Id, 30, 3);
                romaneio(t2, soja.Id, 70, 5);
                // This zero-weight soja load on the 20th is later than every other load, and the
                // last harvest date must ignore it.
                romaneio(t2, soja.Id, 0, 20);

                var relatorio = new ProducaoPorTipoReader().Consulta(new FiltroDeProducaoPorTipoDTO { IdAnoAgricola = ano.Id, Safra = "VERAO" });
                // There is one production type per stock item, in name order.
                Assert.Equal(new[] { "OZ a soja", "OZ b milho" }, relatorio.Tipos.Select(t => t.NomeDoItemDeEstoque));
                // Each crop's Producoes holds one value per type, in Tipos order: t1 sums 100 + 50
                // = 150 of soja and 30 of milho.
                Assert.Equal(new[] { 150, 30 }, relatorio.Itens.Single(i => i.IdLavoura == t1.Id).Producoes);
                // t2 has no milho load yet still gets a 0 in the milho slot, and its zero-weight
                // load adds nothing to 70.
                Assert.Equal(new[] { 70, 0 }, relatorio.Itens.Single(i => i.IdLavoura == t2.Id).Producoes);
                // February 9 is the latest soja load with a weight, and the time of day is
                // dropped.
                Assert.Equal(new DateTime(2025, 2, 9), new RomaneioReader().ConsultaDataDaUltimaColheita(ano.Id, 987801));
                // A culture without loads is expected to return null.
                Assert.Null(new RomaneioReader().ConsultaDataDaUltimaColheita(ano.Id, 987802));
            }
        }

        [Fact]
        public void InsumosUtilizadosPorTalhaoComDosesECustosMedios()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Insumos", Ativa = 1 });
                var local = Estoques.Local(w, 1);
                var item = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Adubo", Ativo = true }).Id;
                var versao = w.Seed(new VersaoDeOrcamentoAgricolaEntity { IdAnoAgricola = 987811, Safra = "VERAO" }).Id;
                var ficha = w.Seed(new FichaDeAplicacaoDeInsumosEntity { IdAnoAgricola = 987811, IdFazenda = fazenda.Id, IdLocalDeArmazenagem = local, DataDaAplicacao = new DateTime(2024, 11, 1) }).Id;
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Talhões", Ativo = true }).Id;
                // planned: the budget's use coefficient x area; used: the application sheet's lines valued by their stock movements
                void insumo(string talhao, decimal area, decimal qtd, decimal valor)
                {
                    var lavoura = w.Seed(new Lavoura { IdAnoAgricola = 987811, Safra = "VERAO", IdFazenda = fazenda.Id, IdCentroDeCusto = centro, Area = area, IdTalhao = w.Seed(new Talhao { Codigo = talhao, IdFazenda = fazenda.Id }).Id }).Id;
                    // The planned coefficient is set to twice the applied dose, 2 * qtd / area, so
                    // the planned average dose comes out double the applied one.
                    w.Seed(new CustoVariavelDeLavouraEntity { IdVersao = versao, IdLavoura = lavoura, IdContaContabil = 1, IdItemDeEstoque = item, CoeficienteDeUso = 2 * qtd / area, CustoVariavelTotal = valor });
                    // A plot with nothing applied gets a budget line but no application and no
                    // stock movement.
                    if (qtd == 0) return;
                    var aplicacao = w.Seed(new AplicacaoDeInsumoEntity { Uid = Guid.NewGuid(), IdFicha = ficha, IdItemDeEstoque = item, IdLavoura = lavoura, Area = area, Dose = qtd / area, QuantidadeTotal = qtd });
                    // The stock exit carries qtd and the total value; the expected average unit
                    // cost is valor / qtd.
                    Estoques.Movimento(w, "AplicacaoDeInsumos", aplicacao.Id, local, item, "SAIDA", qtd, valor);
                }
                insumo("T2", 30m, 90m, 270m);
                insumo("T1", 40m, 10m, 35m);
                // T3 has a budget line but no application, and it is expected to be absent from
                // the list.
                insumo("T3", 10m, 0m, 0m);

                var lista = new RelatorioDeUtilizacaoDeInsumosPorTalhaoReader().Consulta(987811, "VERAO");
                // Plots are listed by code, T1 before T2, though T2 was seeded first.
                Assert.Equal(new[] { "T1", "T2" }, lista.Select(i => i.CodigoDoTalhao));
                // For T1, 35 / 10 = 3.5 per unit.
                Assert.Equal(3.5m, lista[0].CustoUnitarioMedio);
                // For T2, 90 over 30 area units gives a dose of 3, and the planned coefficient 2 *
                // 90 / 30 gives 6.
                Assert.Equal(3m, lista[1].DoseMedia);
                Assert.Equal(6m, lista[1].DoseMediaPlanejada);
            }
        }

        [Fact]
        public void OperacoesSinteticasDasFazendasDasEmpresasPermitidas()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Operacoes" });
                // The cache keyed by this database name is cleared after the company is seeded and
                // before the reader runs.
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Operada", IdEmpresa = empresa.Id, Ativa = 1 });
                // This farm belongs to company -1, outside the company under test, so its 999 must
                // not appear.
                var alheia = w.Seed(new Fazenda { Nome = "OZ Alheia", IdEmpresa = -1, Ativa = 1 });
                // Seeds any entity and returns its id.
                int cadastro<T>(T entity) where T : BasicEntity => w.Seed(entity).Id;
                int soja = cadastro(new CulturaEntity { Nome = "Soja" }), milho = cadastro(new CulturaEntity { Nome = "Milho" });
                int plantio = cadastro(new OperacaoAgricolaEntity { Nome = "Plantio" }), colheita = cadastro(new OperacaoAgricolaEntity { Nome = "Colheita" });
                // Seeds one closed service order with a total area of 100 and one record per given
                // area, each worth one hour.
                void operacao(int idFazenda, int cultura, int nome, params decimal[] areas)
                {
                    var ordem = cadastro(new OrdemDeServicoEntity { IdAnoAgricola = 987821, Safra = "VERAO", IdFazenda = idFazenda, IdCultura = cultura, IdOperacaoAgricola = nome, Situacao = "Encerrada", AreaTotal = 100m, DataDeEmissao = DateTime.Today, DataExecucaoInicial = DateTime.Today, DataExecucaoFinal = DateTime.Today });
                    foreach (var area in areas) w.Seed(new ApontamentoDeOrdemDeServicoEntity { IdOrdemDeServico = ordem, AreaRealizada = area, HorasTrabalhadas = 1 });
                }
                // The two records of this soja planting, 60 and 40, are summed to 100.
                operacao(fazenda.Id, soja, plantio, 60m, 40m);
                operacao(fazenda.Id, milho, plantio, 50m);
                operacao(fazenda.Id, soja, colheita, 80m);
                operacao(alheia.Id, soja, plantio, 999m);

                var itens = new OperacoesAgricolasSinteticasReader().Lista(987821, "VERAO").Itens;
                // The expected areas are 50 (milho planting), 80 (soja harvest) and 100 (soja
                // planting), and the 999 from the other company's farm is absent.
                Assert.Equal(new[] { 50m, 80m, 100m }, itens.Select(i => i.AreaRealizada));
            }
        }

        [Fact]
        public void ChuvasDiariasComMediaDaFazenda()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Chuvosa", Ativa = 1 });
                var p1 = w.Seed(new PluviometroEntity { Nome = "P1", IdFazenda = fazenda.Id, Ativo = true });
                var p2 = w.Seed(new PluviometroEntity { Nome = "P2", IdFazenda = fazenda.Id, Ativo = true });
                // An inactive gauge on the same farm must not show up in the group.
                w.Seed(new PluviometroEntity { Nome = "P3", IdFazenda = fazenda.Id, Ativo = false });
                void chuva(int pluviometro, int dia, int mm) => w.Seed(new ChuvaEntity { IdPluviometro = pluviometro, Data = new DateTime(2024, 3, dia), Valor = mm });
                chuva(p1.Id, 1, 10);
                chuva(p1.Id, 2, 20);
                chuva(p2.Id, 1, 31);

                // The report is requested in daily mode for March 30, 2024, and this farm's group
                // is picked out.
                var grupo = new RelatorioDeChuvasReader().MontaRelatorio(new DateTime(2024, 3, 30), "Diária").Grupos.Single(g => g.IdFazenda == fazenda.Id);
                Assert.Equal(new[] { "P1", "P2" }, grupo.Itens.Select(i => i.NomeDoPluviometro));
                // P1's own total is 10 + 20 = 30.
                Assert.Equal(30, grupo.Itens[0].ValorAcumulado);
                // Day 1 averages 10 and 31 to 20.5, shown as 21. Day 2 has only P1's 20, so a
                // gauge without a reading does not count as zero (that would give 10). Day 3 has
                // no reading and stays null.
                Assert.Equal(new int?[] { 21, 20, null }, grupo.Valor.Take(3));
                // The farm total of 31 is not the 41 obtained by adding the daily values 21 and
                // 20.
                Assert.Equal(31, grupo.ValorAcumulado);
            }
        }

        [Fact]
        public void OpcoesESaldosAEntregarDasEmpresasEmOrdem()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Grãos" });
                var soja = ProjecoesDeEstoquesAgricolasTests.Grao(w, "Soja");
                var milho = ProjecoesDeEstoquesAgricolasTests.Grao(w, "Milho");
                var a = w.Seed(new UnidadeDeNegocioEntity { Nome = "A", Ativa = true }).Id;
                var b = w.Seed(new UnidadeDeNegocioEntity { Nome = "B", Ativa = true }).Id;
                // Each tuple seeds, for its grain and business unit, an option of qtd and a
                // contract of qtd * 10 with qtd delivered and 1 in transit.
                foreach (var (grao, unidade, qtd) in new[] { (soja, b, 3), (milho, a, 1), (soja, a, 2), (soja, a, 5) })
                {
                    ProjecoesDeEstoquesAgricolasTests.Opcao(w, empresa.Id, unidade, grao, qtd);
                    ProjecoesDeEstoquesAgricolasTests.Contrato(w, empresa.Id, unidade, grao, qtd * 10, entregue: qtd, emTransito: 1);
                }
                // The option of 5 is given an exercise date and saved, so it must drop out of the
                // options still to exercise.
                var exercida = w.Db.GetTable<OpcaoDeVendaEntity>().Cast<OpcaoDeVendaEntity>().Single(o => o.IdVendedor == empresa.Id && o.Quantidade == 5);
                exercida.DataDoExercicio = new DateTime(2024, 3, 1);
                w.Db.SubmitChanges();

                // The remaining options are 1 (milho, A), 2 (soja, A) and 3 (soja, B), in that
                // order.
                Assert.Equal(new[] { 1, 2, 3 }, new OpcoesDeVendaAExercerReader().Lista().Where(o => o.IdEmpresa == empresa.Id).Select(o => o.Quantidade));
                var saldos = new SaldoAEntregarVendaDeGraosReader().Lista().Where(o => o.IdEmpresa == empresa.Id).ToList();
                // Contracts are combined per unit and grain. Soja at A gives 20 + 50 = 70
                // negotiated, 2 + 5 = 7 delivered and 1 + 1 = 2 in transit, still including the
                // exercised option's contract.
                Assert.Equal(new[] { (10, 1, 1), (70, 7, 2), (30, 3, 1) }, saldos.Select(o => (o.VolumeNegociado, o.VolumeEntregue, o.VolumeEmTransito)));
                // The balance is negotiated minus delivered minus in transit: 10 − 1 − 1 = 8, 70 −
                // 7 − 2 = 61 and 30 − 3 − 1 = 26.
                Assert.Equal(new[] { 8, 61, 26 }, saldos.Select(o => o.SaldoAEntregar));
            }
        }

        [Fact]
        public void VinculosDaPesagemPorDataEDocumento()
        {
            using (var w = new Work(fixture))
            {
                var pesagem = w.Seed(new PesagemEntity { IdBalanca = 1, NumeroDoTicket = 987831 }).Id;
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Produtor", IsFornecedor = true, Ativo = true }).Id;
                // Seeds a supplier invoice tied to the weighing, numbered and dated by day in
                // January 2024, with one item weighing peso.
                int entrada(int dia, decimal peso)
                {
                    var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = fornecedor, IdPesagem = pesagem, NumeroNotaFiscal = dia, DataDeEmissao = new DateTime(2024, 1, dia), DataDeEntrada = new DateTime(2024, 1, dia) });
                    w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, Quantidade = peso });
                    return nota.Id;
                }
                var depois = entrada(5, 300m);
                // This invoice is seeded after depois, so the expected order cannot come from id
                // alone.
                var antes = entrada(2, 100m);
                // The outgoing invoice shares January 2 with antes and carries two items, 150 and
                // 50, that link as one 200.
                var saida = w.Seed(new NotaFiscalDeSaidaEntity { IdPesagem = pesagem, NumeroNotaFiscal = "OZ-S", DataDeEmissao = new DateTime(2024, 1, 2), DataDeSaida = new DateTime(2024, 1, 2) }).Id;
                foreach (var peso in new[] { 150m, 50m })
                    w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = saida, Quantidade = peso });

                var vinculos = new VinculoDePesagemReader().ListaVinculos(pesagem);
                // Links come by date, with the two January 2 documents tie-broken by ascending id,
                // followed by depois on January 5.
                Assert.Equal(new[] { Math.Min(antes, saida), Math.Max(antes, saida), depois }, vinculos.Select(v => v.IdDocumento));
                Assert.Equal(new[] { 100m, 200m, 300m }, vinculos.OrderBy(v => v.PesoVinculado).Select(v => v.PesoVinculado));
                // Incoming and outgoing invoice ids come from different tables, so the document
                // type is matched along with the id.
                Assert.Equal("OZ-S", vinculos.Single(v => v.IdDocumento == saida && v.TipoDeDocumento == "NF DE SAÍDA").NumeroDoDocumento);
            }
        }

        [Fact]
        public void RequisicaoDiretaComItensEMovimentos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0, "LocalDeArmazenagem", 0);
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Almoxarifado" });
                var oleo = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Óleo" });
                var requisicao = w.Seed(new RequisicaoDeMaterialEntity { IdLocalDeArmazenagem = local.Id, NomeRequisitante = "OZ Zé", DataDeEmissao = DateTime.Today, Origem = "Direta" });
                // This requisition, issued 400 days ago, serves only to show that old requesters
                // drop out of the name list.
                w.Seed(new RequisicaoDeMaterialEntity { IdLocalDeArmazenagem = local.Id, NomeRequisitante = "OZ Antigo", DataDeEmissao = DateTime.Today.AddDays(-400), Origem = "Direta" });
                foreach (var q in new[] { 2m, 3m })
                    w.Seed(new ItemDeRequisicaoDeMaterialEntity { IdRequisicaoDeMaterial = requisicao.Id, IdItemDeEstoque = oleo.Id, Quantidade = q });
                // Movements are seeded day 9 first, each with a quantity equal to its day, so the
                // result order reveals sorting by reference date.
                foreach (var dia in new[] { 9, 8 })
                    w.Seed(new MovimentoDeEstoque { IdItem = oleo.Id, Origem = "RequisicaoDeMateriais", IdOrigem = requisicao.Id, Natureza = "SAIDA", Quantidade = dia, DataReferencia = new DateTime(2024, 1, dia), DataEHora = DateTime.Now });

                var dto = new RequisicaoDeMaterialReader().ConsultaRequisicao(requisicao.Id);
                Assert.Equal("OZ Almoxarifado", dto.NomeDoLocalDeArmazenagem);
                Assert.Equal(5m, dto.Itens.Sum(i => i.Quantidade));
                // 8 comes before 9 although 9 was inserted first.
                Assert.Equal(new[] { 8m, 9m }, dto.Movimentos.Select(m => m.Quantidade));
                // No purchase orders are linked to this requisition.
                Assert.Empty(dto.Ordens);
                var nomes = new RequisicaoDeMaterialReader().ListaNomesDeRequisitantes();
                Assert.Contains("OZ Zé", nomes);
                // The requester of the 400-day-old requisition is excluded from the list.
                Assert.DoesNotContain("OZ Antigo", nomes);
            }
        }
    }
}
