/*
 * Tests two readers against the shared database. The first loads a payroll tax with its items,
 * each item's cost-center allocations, the payable title originated by the tax, and that title's
 * payments. The second lists purchase requisitions with purchase and delivery situations, dates of
 * the latest order and delivery, and linked fixed assets. The seeds include decoys, such as a
 * title of another origin pointing at the same tax and requisitions in different states, so the
 * assertions check which rows are picked and how each situation is derived. The requisition test
 * sets the company cache to null before reading and again at the end.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over payroll taxes, their payments and purchase requisitions.</summary>
    [Collection("Database")]
    public class TributosERequisicoesTests
    {
        private readonly DatabaseFixture fixture;

        public TributosERequisicoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TributoSobreFolhaComItensPorCodigoRateiosEPagamentosDaSuaConta()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1, "ClienteFornecedor", 1);
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Folha", RazaoSocial = "OZ Folha Ltda", Ativa = true });
                // The 900 tax splits into INSS 600 (code 1200) and FGTS 300 (code 1000); only INSS
                // is allocated, 400 to OZ Lavoura and 200 to OZ Oficina.
                var tributo = w.Seed(new TributoSobreFolhaEntity { IdEmpresa = empresa.Id, AnoDeCompetencia = 2024, MesDeCompetencia = 3, DataDeLancamento = new DateTime(2024, 4, 1), DataDeVencimento = new DateTime(2024, 4, 20), Valor = 900m });
                var inss = w.Seed(new ItemDeTributoSobreFolhaEntity { IdTributoSobreFolha = tributo.Id, Codigo = "1200", TipoItemTributoSobreFolha = "INSS", Valor = 600m });
                var fgts = w.Seed(new ItemDeTributoSobreFolhaEntity { IdTributoSobreFolha = tributo.Id, Codigo = "1000", TipoItemTributoSobreFolha = "FGTS", Valor = 300m, DescontarDosVencimentos = true });
                var lavoura = w.Seed(new CentroDeCusto { Nome = "OZ Lavoura", Ativo = true });
                var oficina = w.Seed(new CentroDeCusto { Nome = "OZ Oficina", Ativo = true });
                w.Seed(new RateioDeItemDeTributoSobreFolhaEntity { IdItemDeTributoSobreFolha = inss.Id, IdCentroDeCustos = lavoura.Id, Valor = 400m });
                w.Seed(new RateioDeItemDeTributoSobreFolhaEntity { IdItemDeTributoSobreFolha = inss.Id, IdCentroDeCustos = oficina.Id, Valor = 200m });
                // Seeds a 900 payable title pointing at the tax through IdOrigem with the given
                // origin; both titles share that id, so the reader must also match the origin.
                ContaAPagar conta(string origem) => w.Seed(new ContaAPagar
                {
                    IdEmpresa = empresa.Id, IdFornecedor = 1, IdMoeda = 1, IdAnoAgricola = 1, Tipo = "Titulo", NumeroDocumento = "GPS", Origem = origem, IdOrigem = tributo.Id,
                    DataEmissao = new DateTime(2024, 4, 1), DataVencimento = new DateTime(2024, 4, 20), DataFluxoDeCaixa = new DateTime(2024, 4, 20), Valor = 900m, ValorPrincipal = 900m
                });
                var titulo = conta("Tributo Sobre Folha");
                // outra differs only in origin, so its 900 payment must not appear.
                var outra = conta("Nota Fiscal");
                // Seeded out of date order: 505 on 25 April, then 400 on 18 April.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 4, 25), ValorPrincipal = 500m, ValorDosJuros = 5m, ValorPago = 505m });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 4, 18), ValorPrincipal = 400m, ValorPago = 400m });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = outra.Id, DataPagamento = new DateTime(2024, 4, 10), ValorPrincipal = 900m, ValorPago = 900m });

                var dto = new TributoSobreFolhaReader().ConsultaTributo(tributo.Id);

                Assert.Equal("OZ Folha", dto.NomeDaEmpresa);
                // Items are sorted by code, so FGTS (1000) precedes INSS (1200) though it was
                // seeded second.
                Assert.Equal(new[] { "1000", "1200" }, dto.Itens.Select(i => i.Codigo));
                // An item without allocations gets an empty list, not null.
                Assert.Empty(dto.Itens[0].Rateios);
                Assert.Equal(new[] { 400m, 200m }, dto.Itens[1].Rateios.OrderBy(r => r.Id).Select(r => r.Valor));
                Assert.Equal("OZ Oficina", dto.Itens[1].Rateios.Single(r => r.Valor == 200m).NomeDoCentroDeCustos);
                Assert.Equal(titulo.Id, dto.ContaAPagar.Id);
                // Payments come in date order and exclude outra's 900: 400, then 505.
                Assert.Equal(new[] { 400m, 505m }, dto.Pagamentos.Select(p => p.ValorPago));
                // 905 = 400 + 0 interest + 500 + 5 interest.
                Assert.Equal(905m, dto.Pagamentos.Sum(p => p.ValorPrincipal + p.ValorDosJuros));
                // An id with no tax yields null instead of an exception.
                Assert.Null(new TributoSobreFolhaReader().ConsultaTributo(tributo.Id + 1000));
            }
        }

        [Fact]
        public void RequisicoesComSituacoesDeCompraEEntregaUltimasDatasEImobilizados()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Compras", RazaoSocial = "OZ Compras SA", Ativa = true });
                var usuario = w.Seed(new UsuarioEntity { Nome = "OZ Comprador", Senha = "x", Ativo = true, IdPerfil = 1 });
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Frota", Ativo = true });
                // Seeds an approved requisition on the given day of June 2024; encerrada sets
                // IsCompraEncerradaManualmente.
                RequisicaoDeCompraEntity requisicao(int dia, bool encerrada) => w.Seed(new RequisicaoDeCompraEntity { Data = new DateTime(2024, 6, dia), Titulo = "OZ " + dia,
                    SituacaoDaRequisicao = "Aprovada", IdUsuario = usuario.Id, IdEmpresa = empresa.Id, IdCentroDeCusto = centro.Id, IsCompraEncerradaManualmente = encerrada });
                // Seeds one item, optionally linked to a fixed asset, and returns the item id.
                int item(RequisicaoDeCompraEntity r, string nome, decimal quantidade, int? imobilizado = null) =>
                    w.Seed(new ItemDeRequisicaoDeCompraEntity { IdRequisicaoDeCompra = r.Id, IdItemDeImobilizado = imobilizado, NomeDoItem = nome, Quantidade = quantidade }).Id;
                var encerrada = requisicao(3, true);
                var nova = requisicao(5, false);
                var comprada = requisicao(9, false);
                var trator = w.Seed(new ItemDeImobilizadoEntity { Codigo = "OZT", Descricao = "Trator OZ", IdEmpresa = empresa.Id, DataDeAquisicao = new DateTime(2020, 1, 1) });
                // encerrada and nova each get one item that is never ordered; comprada gets two
                // items, both linked to the tractor.
                item(encerrada, "Pneu", 2m);
                item(nova, "Luvas", 10m);
                var filtroDeOleo = item(comprada, "Filtro", 2m, trator.Id);
                var correia = item(comprada, "Correia", 1m, trator.Id);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Pecas", IsFornecedor = true, Ativo = true }).Id;
                var nota = Compras.Nota(w, fornecedor, 1, new DateTime(2024, 6, 20), empresa.Id);
                // The correia is ordered on 11 June with no invoice item. The filter is ordered on
                // 12 June and tied to an item of the 20 June note, so only the filter counts as
                // delivered.
                Compras.ItemDeOrdem(w, Compras.Ordem(w, empresa.Id, fornecedor, new DateTime(2024, 6, 11)), 1, 1m, 5m, itemDeRequisicao: correia);
                Compras.ItemDeOrdem(w, Compras.Ordem(w, empresa.Id, fornecedor, new DateTime(2024, 6, 12)), 1, 2m, 5m, 2m, Compras.ItemDeNota(w, nota.Id, 10m), filtroDeOleo);

                var caches = CacheProvider.RecuperaCache(w.Db.Connection.Database);
                caches.Empresas = null; // the company cache reloads with the seeded company
                var todas = new RequisicoesDeComprasReader().ListaRequisicoes(new FiltroDeRequisicoesDeComprasDTO()).Itens.Where(i => i.IdEmpresa == empresa.Id).ToList();
                // Rows come newest first: 9, 5, then 3 June.
                Assert.Equal(new[] { comprada.Id, nova.Id, encerrada.Id }, todas.Select(i => i.IdRequisicao));
                // Every item of comprada is ordered, giving Concluída, and nothing of nova is,
                // giving Não iniciada. encerrada was closed manually with nothing ordered, so it
                // shows Encerrada for both purchase and delivery.
                Assert.Equal(new[] { "Concluída", "Não iniciada", "Encerrada" }, todas.Select(i => i.SituacaoDaCompra));
                // Only one of comprada's two ordered items has an invoice item, so its delivery is
                // Em andamento.
                Assert.Equal(new[] { "Em andamento", "Não iniciada", "Encerrada" }, todas.Select(i => i.SituacaoDaEntrega));
                // The later of the 11 and 12 June orders; the last delivery is the note's 20 June.
                Assert.Equal(new DateTime(2024, 6, 12), todas[0].DataDaUltimaOrdem);
                Assert.Equal(new DateTime(2024, 6, 20), todas[0].DataDaUltimaEntrega);
                Assert.Null(todas[1].DataDaUltimaOrdem);
                Assert.Equal("OZ Compras SA", todas[0].NomeDaEmpresa);
                Assert.Equal("OZ Frota", todas[0].NomeDoCentroDeCusto);
                Assert.Equal("OZ Comprador", todas[0].NomeDoUsuario);
                // Both comprada items point at the same tractor, which is listed once.
                Assert.Equal("Trator OZ", todas[0].ItensDeImobilizadoVinculados.Single().Descricao);
                // A requisition with no linked assets gets null, not an empty list.
                Assert.Null(todas[1].ItensDeImobilizadoVinculados);

                // Purchases are kept when not started or closed, and deliveries only when not
                // started. comprada fails the purchase check and encerrada fails the delivery one,
                // leaving nova.
                var filtro = new FiltroDeRequisicoesDeComprasDTO { IsFiltrarSituacoesDasCompras = true, IsConsiderarComprasNaoIniciadas = true, IsConsiderarComprasEncerradas = true, IsFiltrarSituacoesDasEntregas = true, IsConsiderarEntregasNaoIniciadas = true };
                var filtradas = new RequisicoesDeComprasReader().ListaRequisicoes(filtro).Itens.Where(i => i.IdEmpresa == empresa.Id);
                Assert.Equal(new[] { nova.Id }, filtradas.Select(i => i.IdRequisicao));
                // Set to null again, so the next use rebuilds the company list instead of keeping
                // the one loaded here.
                caches.Empresas = null;
            }
        }
    }
}
