/*
 * Integration tests that seed rows through a Work unit on the database fixture and check five
 * readers. They cover payroll taxes as a company/year tree and as one year's list, and one budget
 * version's costs per account and per area unit. They also cover approved purchase requisitions
 * still open, asset maintenance totals for a period, and NF-e summaries received in a period along
 * with the last NSU. Each test seeds rows with distinctive names or ids, calls the reader through
 * SemCaches from VendasEAdiantamentosTests, and narrows the result to its own rows before
 * asserting order and sums.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;
using static Tests.ReadersOZ.VendasEAdiantamentosTests;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over payroll taxes, crop budget, purchase requisitions, fixed-asset maintenance and NF-e summaries.</summary>
    [Collection("Database")]
    public class FolhaOrcamentoEManutencoesTests
    {
        private readonly DatabaseFixture fixture;

        public FolhaOrcamentoEManutencoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TributosSobreFolhaEmArvoreEDoAnoPorMesEVencimento()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Folha" });
                // Every tax falls due in March 2024 whatever its competence, so only the due day
                // varies, while the launch date is the first of the competence month.
                TributoSobreFolhaEntity tributo(int ano, int mes, int diaDoVencimento, decimal valor) => w.Seed(new TributoSobreFolhaEntity { IdEmpresa = empresa.Id, AnoDeCompetencia = ano, MesDeCompetencia = mes, DataDeLancamento = new DateTime(ano, mes, 1), DataDeVencimento = new DateTime(2024, 3, diaDoVencimento), Valor = valor });
                var fgts = tributo(2024, 2, 7, 800m);
                var inss = tributo(2024, 2, 20, 1200m);
                var janeiro = tributo(2024, 1, 20, 1000m);
                // The December 2023 tax only adds 2023 to the tree; the 2024 list must leave it
                // out.
                tributo(2023, 12, 20, 900m);

                var arvore = SemCaches(w, () => new TributosSobreFolhaReader().ListaArvore()).Empresas.Where(e => e.IdEmpresa == empresa.Id).ToList();
                Assert.Equal("OZ Folha", arvore.First().NomeDaEmpresa);
                // Years are deduplicated and sorted before comparing, so the test fixes which
                // years appear but not the order in which the tree holds them.
                Assert.Equal(new[] { 2023, 2024 }, arvore.SelectMany(e => e.Anos).Select(a => a.Ano).Distinct().OrderBy(a => a));
                var tributos = SemCaches(w, () => new TributosSobreFolhaReader().ListaTributos(empresa.Id, 2024)).Tributos;
                // The expected order is competence month, then due date. January comes first
                // although it was seeded last and shares inss's March 20 due date. Within
                // February, fgts (due the 7th) precedes inss (the 20th). The seeding order fgts,
                // inss, janeiro rules out ordering by id.
                Assert.Equal(new[] { janeiro.Id, fgts.Id, inss.Id }, tributos.Select(t => t.Id));
            }
        }

        [Fact]
        public void OrcamentoDaVersaoPorContaComValorPorArea()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                // The reader is expected to return this parameter's value as the budget's
                // UnidadeDeArea.
                w.Parametro("UNIDADE_DE_AREA", "ha");
                var versao = w.Seed(new VersaoDeOrcamentoAgricolaEntity { IdAnoAgricola = 987901, Safra = "OZ" });
                // Accounts are seeded sementes first with classification OZ.2, then adubos with
                // OZ.1, so the expected item order follows classification rather than id.
                ContaContabilEntity conta(string classificacao) => w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = classificacao, SequenciaClassificacao = classificacao, Nome = "Conta " + classificacao, Grau = 1, Natureza = "D", Ativa = true });
                var sementes = conta("OZ.2");
                var adubos = conta("OZ.1");
                void custo(int idVersao, ContaContabilEntity c, decimal valor) => w.Seed(new CustoVariavelDeLavouraEntity { IdVersao = idVersao, IdLavoura = 1, IdContaContabil = c.Id, CustoVariavelTotal = valor });
                // Sementes gets two cost rows, 100 and 50, which must be added into a single item
                // of 150.
                custo(versao.Id, sementes, 100m);
                custo(versao.Id, sementes, 50m);
                custo(versao.Id, adubos, 30m);
                // A cost of 999 under a second version for another agricultural year must not leak
                // into the queried version.
                custo(w.Seed(new VersaoDeOrcamentoAgricolaEntity { IdAnoAgricola = 987902, Safra = "OZ" }).Id, adubos, 999m);
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Talhões", Ativo = true }).Id;
                // Two crops of 10 and 20 area units in the queried year and safra give a total of
                // 30, the divisor for each account's value per unit.
                foreach (var area in new[] { 10m, 20m })
                    w.Seed(new Lavoura { IdAnoAgricola = 987901, Safra = "OZ", IdCentroDeCusto = centro, Area = area, IdTalhao = w.Seed(new Talhao { Codigo = "OZ" + area }).Id });

                var orcamento = SemCaches(w, () => new OrcamentoAgricolaReader().ConsultaOrcamento(new FiltroOrcamentoAgricolaDTO { IdAnoAgricola = 987901, Safra = "OZ" }));
                Assert.Equal((versao.Id, "ha"), (orcamento.IdVersao, orcamento.UnidadeDeArea));
                // Worked through: adubos 30 / 30 = 1 and sementes 150 / 30 = 5.
                Assert.Equal(new[] { (adubos.Id, 30m, 1m), (sementes.Id, 150m, 5m) }, orcamento.Itens.Select(i => (i.IdContaContabil, i.Valor, i.ValorPorUnidade)));
            }
        }

        [Fact]
        public void RequisicoesAprovadasEmAbertoComItensAPedir()
        {
            using (var w = new Work(fixture))
            {
                // With a 30-day validity, the requisition dated 60 days ago is past it, while
                // those dated 5 days ago are not.
                w.Parametro("VALIDADE_REQUISICAO_DE_COMPRA", "30");
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Requisitante", RazaoSocial = "OZ Requisitante Ltda" });
                var ordem = Compras.Ordem(w, empresa.Id, 1, DateTime.Today);
                // Seeds a requisition dated diasAtras days before today, with one item per tuple.
                // An item with an ordered amount above zero is linked to an item of the shared
                // purchase order for that quantity, so zero means nothing ordered yet.
                RequisicaoDeCompraEntity requisicao(string situacao, int diasAtras, bool encerrada, params (string nome, decimal quantidade, decimal pedida)[] itens)
                {
                    var r = w.Seed(new RequisicaoDeCompraEntity { IdEmpresa = empresa.Id, IdUsuario = w.Db.IdUsuario, Data = DateTime.Today.AddDays(-diasAtras), Titulo = "OZ", SituacaoDaRequisicao = situacao, IsCompraEncerradaManualmente = encerrada });
                    foreach (var (nome, quantidade, pedida) in itens)
                    {
                        var i = w.Seed(new ItemDeRequisicaoDeCompraEntity { IdRequisicaoDeCompra = r.Id, NomeDoItem = nome, Quantidade = quantidade });
                        if (pedida > 0) Compras.ItemDeOrdem(w, ordem, 1, pedida, 1m, itemDeRequisicao: i.Id);
                    }
                    return r;
                }
                var aPedir = ("OZ Luvas", 2m, 0m);
                // This is the only requisition expected back: approved, recent, not closed by
                // hand, with Filtro fully ordered (10 of 10) and Correia partly ordered (2 of 5).
                var aberta = requisicao("Aprovada", 5, false, ("OZ Filtro", 10m, 10m), ("OZ Correia", 5m, 2m));
                // This and the next three requisitions each fail one condition: closed manually,
                // older than the validity, still pending, or with every item already fully
                // ordered.
                requisicao("Aprovada", 5, true, aPedir);
                requisicao("Aprovada", 60, false, aPedir);
                requisicao("Pendente", 5, false, aPedir);
                requisicao("Aprovada", 5, false, ("OZ Pneu", 1m, 1m));

                var requisicoes = SemCaches(w, () => new RequisicaoDeCompraReader().ListaRequisicoesEmAberto(empresa.Id));
                Assert.Equal(aberta.Id, requisicoes.Single().Id);
                // The company is expected under its RazaoSocial rather than its Nome, and the user
                // under the name admin.
                Assert.Equal(("OZ Requisitante Ltda", "admin"), (requisicoes[0].NomeDaEmpresa, requisicoes[0].NomeDoUsuario));
                // Only Correia is listed, since fully ordered Filtro drops out, and its
                // QuantidadePedida carries the 2 already ordered.
                Assert.Equal(new[] { ("OZ Correia", 2m) }, requisicoes[0].Itens.Select(i => (i.NomeDoItem, i.QuantidadePedida)));
                var consultada = SemCaches(w, () => new RequisicaoDeCompraReader().ConsultaRequisicao(aberta.Id));
                // Two items in total: one fully ordered (Filtro) and one partly ordered (Correia).
                Assert.Equal((2, 1, 1), (consultada.NumeroDeItens, consultada.NumeroDeItensTotalmentePedidos, consultada.NumeroDeItensParcialmentePedidos));
                // The expected approved quantities equal what each item has on order, 10 and 2,
                // not Correia's requested 5.
                Assert.Equal(new[] { 10m, 2m }, consultada.Itens.Select(i => i.QuantidadeAprovada));
            }
        }

        [Fact]
        public void SinteseDasManutencoesDoPeriodoSomadaPorBemECategoria()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Frota" });
                // Each asset gets a category of its own, so a category total equals that asset's
                // total.
                ItemDeImobilizadoEntity bem(string descricao, string categoria) => w.Seed(new ItemDeImobilizadoEntity
                {
                    Codigo = "OZM", Descricao = descricao, IdEmpresa = empresa.Id, IdCategoria = w.Seed(new CategoriaDeImobilizado { Nome = categoria }).Id, DataDeAquisicao = new DateTime(2020, 1, 1)
                });
                var colhedora = bem("OZ Colhedora", "Cat1");
                var trator = bem("OZ Trator", "Cat2");
                // Each maintenance has a single part line carrying its whole value, dated April
                // 2024 on the given day.
                void manutencao(ItemDeImobilizadoEntity item, int dia, decimal valor)
                {
                    var m = w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Corretiva", IdItemDeImobilizado = item.Id, DataReferencia = new DateTime(2024, 4, dia), IdAnoAgricola = 987911 });
                    w.Seed(new ItemDeManutencaoDeAtivoFixoEntity { IdManutencao = m.Id, Descricao = "Peça", Quantidade = 1, Valor = valor });
                }
                manutencao(trator, 3, 100m);
                manutencao(trator, 9, 50m);
                manutencao(colhedora, 5, 30m);
                // The colhedora's maintenance on the 28th lies outside the April 1–15 period, so
                // its 999 must not be counted.
                manutencao(colhedora, 28, 999m);

                var filtro = new FiltroSinteseDasManutencoesDoAtivoFixoDTO { IsFiltrarPeriodo = true, Periodo = new PeriodoDTO(new DateTime(2024, 4, 1), new DateTime(2024, 4, 15)) };
                var itens = SemCaches(w, () => new SinteseDasManutencoesDoAtivoFixoReader().Consulta(filtro)).Itens.Where(i => i.IdItemDeImobilizado == trator.Id || i.IdItemDeImobilizado == colhedora.Id).ToList();
                // Trator sums 100 + 50 = 150 under Cat2, and colhedora keeps 30 under Cat1, with
                // Cat1 expected first.
                Assert.Equal(new[] { ("Cat1", 30m), ("Cat2", 150m) }, itens.Select(i => (i.NomeDaCategoria, i.ValorLiquido.Value)));
                // No farm is set on these assets, and the reader is expected to give an empty name
                // rather than null.
                Assert.Equal("", itens[0].NomeDaFazenda);
            }
        }

        [Fact]
        public void ResumosDeNFeDaEmpresaRecebidosNoPeriodoEUltimoNsu()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 0);
                // The company's CNPJ is stored with punctuation while the summaries hold digits
                // only, yet the reader must match them.
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Destinatária", CnpjCpf = "98.123.456/0001-07" });
                // This supplier invoice shares OZCHAVE2's access key and is what supplies the May
                // 12 DataDeEntrada for that summary.
                w.Seed(new NotaFiscalDeFornecedorEntity { ChaveDeAcesso = "OZCHAVE2", DataDeEntrada = new DateTime(2024, 5, 12), DataDeEmissao = new DateTime(2024, 5, 10) });
                // Every summary is received at 18:00 on the given day of May 2024.
                ResumoNFeEntity resumo(string nsu, string chave, string destinatario, int dia) => w.Seed(new ResumoNFeEntity { Nsu = nsu, ChaveDeAcesso = chave, CnpjCpfDestinatario = destinatario, DataDeEmissao = new DateTime(2024, 5, 1), DataDoRecebimento = new DateTime(2024, 5, dia, 18, 0, 0), Valor = 10m });
                resumo("000000000000009", "OZCHAVE1", "98123456000107", 20);
                resumo("000000000000007", "OZCHAVE2", "98123456000107", 10);
                // Received on May 2, before the period starts on May 5.
                resumo("000000000000008", "OZCHAVE3", "98123456000107", 2);
                // This summary is addressed to another CNPJ, so it belongs neither to the list nor
                // to the last-NSU lookup, despite its larger NSU.
                resumo("000000000000099", "OZCHAVE4", "11111111000111", 10);

                var reader = new ResumoNFeReader();
                var resumos = SemCaches(w, () => reader.ListaResumos(new FiltroResumosNFesDTO { IdEmpresa = empresa.Id, PeriodoDeRecebimento = new PeriodoDTO(new DateTime(2024, 5, 5), new DateTime(2024, 5, 20)) }));
                // The results are ordered by receipt date: OZCHAVE2 on the 10th before OZCHAVE1 on
                // the 20th. OZCHAVE1 was received at 18:00 on the period's last day, which shows
                // the end date covers that whole day.
                Assert.Equal(new[] { "OZCHAVE2", "OZCHAVE1" }, resumos.Select(r => r.ChaveDeAcesso));
                // Only OZCHAVE2 has a matching supplier invoice, so OZCHAVE1 gets null.
                Assert.Equal(new DateTime?[] { new DateTime(2024, 5, 12), null }, resumos.Select(r => r.DataDeEntrada));
                // Among this company's NSUs 7, 8 and 9, the last one is 9.
                Assert.Equal("000000000000009", SemCaches(w, () => reader.ConsultaUltimoResumo(empresa.Id)).Nsu);
            }
        }
    }
}
