/*
 * Round-trip tests for registers (livestock places, currencies, input prices, grain grading
 * tables, rain gauges) and for the system's own records (the audit trail, saved cash-flow filters,
 * stock recalculation logs). Each test opens a Work on the shared Database fixture, saves through
 * a repository or seeds rows directly, and checks what the repository or the entity tables return.
 * Several tests save the same object twice, to check that the second save updates by Id or
 * replaces child rows rather than adding new ones. Values such as 901 and "ZZ" names keep the
 * queries to the rows each test made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Graos;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Registers (places, currencies, input prices, grain tables, rain) and the system's own records (audit trail, saved filters, stock log).</summary>
    [Collection("Database")]
    public class CadastrosESistemaTests
    {
        /// <summary>
        /// Handed in by xUnit through the Database collection. Each test passes it to its own Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CadastrosESistemaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LocalDePecuariaSalvoApareceNaLista()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "UnidadeDeNegocio", 3);
                var local = new Domain.Pecuaria.LocalDePecuariaBO { Nome = "Piquete ZZ", Ativo = true, Capacidade = 40, IdEmpresa = 1, IdUnidadeDeNegocio = 3 };
                new LocalDePecuariaRepository().Salva(local);
                w.Db.SubmitChanges();

                // The list is searched by the unique name "Piquete ZZ". Single fails if the save
                // had created no row or more than one.
                Assert.Equal(40, new LocalDePecuariaRepository().ListaLocais().Single(l => l.Nome == "Piquete ZZ").Capacidade);
                Assert.Equal(1, new LocalDePecuariaRepository().Consulta(local.Id).IdEmpresa);
                Assert.Equal(3, new LocalDePecuariaRepository().Consulta(local.Id).IdUnidadeDeNegocio);
            }
        }

        [Fact]
        public void MoedaSalvaVoltaPeloPool()
        {
            using (var w = new Work(fixture))
            {
                var moeda = new Domain.Financeiro.MoedaBO { Nome = "Dólar ZZ", Simbolo = "US$" };
                var repositorio = new MoedaRepository();
                repositorio.SalvaMoeda(moeda);
                w.Db.SubmitChanges();
                // CriaPool is called only after the commit. The lookup that follows is expected to
                // find the new currency's symbol.
                repositorio.CriaPool();

                Assert.Equal("US$", repositorio.ConsultaMoeda(moeda.Id).Simbolo);
            }
        }

        [Fact]
        public void PrecoSalvoDeNovoEAtualizadoPeloId()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new PrecoDeInsumoRepository();
                var soja = new Domain.PlanejamentoAgricola.PrecoDeInsumoBO { IdAnoAgricola = 901, IdItemDeEstoque = 1, PrecoUnitario = 10, Safra = "Soja" };
                // Year 901 gets two prices: item 1 at 10 and item 2 at 5.
                repositorio.SalvaPrecos(new[] { soja, new Domain.PlanejamentoAgricola.PrecoDeInsumoBO { IdAnoAgricola = 901, IdItemDeEstoque = 2, PrecoUnitario = 5, Safra = "Milho" } });
                w.Db.SubmitChanges();
                soja.PrecoUnitario = 12;
                // Only the soja BO, now with its Id, is saved again. Item 2 is not passed and must
                // keep its price.
                repositorio.SalvaPrecos(new[] { soja });
                w.Db.SubmitChanges();

                // Sorted by item, the expected prices are item 1 at 12 (updated from 10) and item
                // 2 at 5 (untouched), with no third row.
                Assert.Equal(new[] { 12m, 5m }, repositorio.ListaPrecos(901).OrderBy(p => p.IdItemDeEstoque).Select(p => p.PrecoUnitario));
            }
        }

        [Fact]
        public void TabelaDeClassificacaoSalvaComParametros()
        {
            using (var w = new Work(fixture))
            {
                var tabela = new TabelaDeClassificacaoDeGraosBO { Nome = "Soja ZZ", IdCultura = 1, Ativa = true };
                var umidade = new TabelaDeClassificacaoDeGraosBO.Variavel { Nome = "Umidade", Sequencia = 1, Tolerancia = 14, MetodoDeArredondamento = "NENHUM" };
                umidade.Parametros.Add(new TabelaDeClassificacaoDeGraosBO.Parametro { Tolerancia = 15, Desconto = 1.5m });
                // Two humidity steps are added, tolerance 15 first and then 14.5. They come back
                // in the opposite order below.
                umidade.Parametros.Add(new TabelaDeClassificacaoDeGraosBO.Parametro { Tolerancia = 14.5m, Desconto = 0.8m });
                tabela.Variaveis.Add(umidade);
                var impureza = new TabelaDeClassificacaoDeGraosBO.Variavel { Nome = "Impureza", Sequencia = 2, Tolerancia = 1, MetodoDeArredondamento = "NENHUM" };
                impureza.Parametros.Add(new TabelaDeClassificacaoDeGraosBO.Parametro { Tolerancia = 2, Desconto = 1 });
                tabela.Variaveis.Add(impureza);
                var repositorio = new TabelaDeClassificacaoDeGraosRepository();
                repositorio.SalvaTabela(tabela);
                w.Db.SubmitChanges();

                // The first variable read back is humidity, the only one with two parameters. Its
                // discounts must read 0.8 and then 1.5.
                var lida = repositorio.ConsultaTabela(tabela.Id).Variaveis.First();
                Assert.Equal(new[] { 0.8m, 1.5m }, lida.Parametros.Select(p => p.Desconto));

                // re-saved without a variable: its parameters go; deleted: its variables and their parameters go
                tabela.Variaveis.Remove(impureza);
                repositorio.SalvaTabela(tabela);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<Domain.entity.ParametroDeClassificacaoDeGraos>().Any(p => p.IdVariavel == impureza.Id));
                repositorio.ExcluiTabela(tabela.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<VariavelDeClassificacaoDeGraosEntity>().Any(v => v.IdTabela == tabela.Id));
                Assert.False(w.Db.GetTable<Domain.entity.ParametroDeClassificacaoDeGraos>().Any(p => p.IdVariavel == umidade.Id));
            }
        }

        [Fact]
        public void LancamentoDeChuvasTrazOsPluviometrosAtivosEOsJaLidos()
        {
            using (var w = new Work(fixture))
            {
                // The three gauges are: "Sede", active; "Antigo", inactive with a reading on the
                // day asked for; "Desativado", inactive with no reading.
                var fazenda = w.Seed(new Domain.entity.Fazenda { Nome = "Fazenda ZZ", IdEmpresa = 1, Ativa = 1 });
                var sede = w.Seed(new PluviometroEntity { Nome = "Sede", IdFazenda = fazenda.Id, Ativo = true });
                var antigo = w.Seed(new PluviometroEntity { Nome = "Antigo", IdFazenda = fazenda.Id, Ativo = false });
                w.Seed(new PluviometroEntity { Nome = "Desativado", IdFazenda = fazenda.Id, Ativo = false });
                var dia = new DateTime(2024, 1, 15);
                w.Seed(new ChuvaEntity { Data = dia, IdPluviometro = antigo.Id, Valor = 12 });
                // Sede's 30 falls on the day after the queried date, so it must not count for that
                // date.
                w.Seed(new ChuvaEntity { Data = dia.AddDays(1), IdPluviometro = sede.Id, Valor = 30 });

                var lancamento = new LancamentoDeChuvasRepository().ConsultaLancamento(fazenda.Id, dia);

                // The entry for the day lists "Antigo" because it has a reading that day and
                // "Sede" because it is active. "Desativado" is left out, having neither.
                Assert.Equal(new[] { "Antigo", "Sede" }, lancamento.Itens.Select(i => i.NomeDoPluviometro));
                // "Antigo" carries its 12. "Sede" has no reading on that day, so its value is null
                // rather than 30.
                Assert.Equal(new int?[] { 12, null }, lancamento.Itens.Select(i => i.Valor));
            }
        }

        [Fact]
        public void HistoricoDeTransacoesFiltraUsuarioEPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new TransacaoRealizadaRepository();
                repositorio.Salva(new TransacaoRealizadaDTO { DataEHora = new DateTime(2024, 3, 1, 10, 0, 0), Tela = "NOTAS ZZ", Transacao = "INCLUSÃO", NomeDoUsuario = "ana", Duracao = 3 });
                repositorio.Salva(new TransacaoRealizadaDTO { DataEHora = new DateTime(2024, 3, 2, 10, 0, 0), Tela = "NOTAS ZZ", Transacao = "ALTERAÇÃO", IdOrigem = 7, NomeDoUsuario = "rui", Duracao = 1 });
                repositorio.Salva(new TransacaoRealizadaDTO { DataEHora = new DateTime(2024, 4, 1, 10, 0, 0), Tela = "NOTAS ZZ", Transacao = "ALTERAÇÃO", IdOrigem = 7, NomeDoUsuario = "ana", Duracao = 2 });

                // The filter is built after the three saves, so its user list already includes
                // "rui".
                var filtro = repositorio.MontaFiltro();
                filtro.NomeUsuario = "ana";
                filtro.DataInicial = new DateTime(2024, 3, 1);
                // DataFinal is 2024-03-31. Ana's April entry falls outside it, and Rui's March
                // entry is removed by the name filter, so only Ana's INCLUSÃO on 2024-03-01
                // remains.
                filtro.DataFinal = new DateTime(2024, 3, 31);

                Assert.Equal("INCLUSÃO", repositorio.ListaHistorico(filtro).Historicos.Single().Transacao);
                Assert.Contains("rui", filtro.Usuarios);
                // Two ALTERAÇÃO entries exist for "NOTAS ZZ". The latest by date (2024-04-01) has
                // Duracao 2, while the earlier one has 1.
                Assert.Equal(2, repositorio.ConsultaUltimaTransacao("NOTAS ZZ", "ALTERAÇÃO").Duracao);
            }
        }

        [Fact]
        public void FiltroDeFluxoSalvoDeNovoTrocaSeusItens()
        {
            using (var w = new Work(fixture))
            {
                var filtro = new FiltroDoFluxoDeCaixaProjetadoDTO { NomeDoFiltroPreferido = "Filtro ZZ", IdsEmpresas = new List<int> { 1, 2 }, IdsContasCorrentes = new List<int> { 5 } };
                var repositorio = new FiltroDeFluxoDeCaixaRepository();
                repositorio.SalvaFiltro(filtro, 1);
                filtro.IdsEmpresas = new List<int> { 2 };
                // The same DTO is saved again, with companies reduced to { 2 }. Single below also
                // fails if a second filter named "Filtro ZZ" was created.
                repositorio.SalvaFiltro(filtro, 1);

                var salvo = repositorio.ListaFiltrosProxy().Single(f => f.Nome == "Filtro ZZ");
                var itens = w.Db.GetTable<Domain.entity.ItemDeFiltroDeFluxoDeCaixa>().Where(i => i.IdFiltro == salvo.Id).OrderBy(i => i.Classe).ToList();
                // Items are compared as "class id" text, sorted by class. Company 1 must be gone,
                // leaving the account 5 and company 2 items.
                Assert.Equal(new[] { "CONTA_CORRENTE 5", "EMPRESA 2" }, itens.Select(i => i.Classe + " " + i.IdObjeto));
                // The saved filter records DatabaseFixture.Usuario as its user name.
                Assert.Equal(DatabaseFixture.Usuario, salvo.NomeDoUsuario);
            }
        }

        [Fact]
        public void LogsPendentesSaoAgrupadosPorLocalItemELote()
        {
            using (var w = new Work(fixture))
            {
                var primeiro = w.Seed(new LogEstoqueEntity { IdLocal = 901, IdItem = 902, NumeroDoLote = "L1", DataReferencia = new DateTime(2024, 9, 5) });
                var ultimo = w.Seed(new LogEstoqueEntity { IdLocal = 901, IdItem = 902, NumeroDoLote = "L1", DataReferencia = new DateTime(2024, 9, 2) });
                // This third row already has a DataRecalculo. Its earlier DataReferencia of
                // 2024-09-01 must not move the group's start date.
                w.Seed(new LogEstoqueEntity { IdLocal = 901, IdItem = 902, NumeroDoLote = "L1", DataReferencia = new DateTime(2024, 9, 1), DataRecalculo = new DateTime(2024, 9, 3) });

                var log = new LogEstoqueRepository().ListaLogsNaoRecalculados().Single(l => l.IdLocal == 901);

                // Of the two pending rows (2024-09-05 and 2024-09-02), the group starts at the
                // earlier date.
                Assert.Equal(new DateTime(2024, 9, 2), log.DataInicial);
                // The row seeded first is expected to hold the smaller id and the one seeded
                // second the larger, whatever their dates.
                Assert.Equal(new[] { primeiro.Id, ultimo.Id }, new[] { log.MenorId, log.MaiorId });
            }
        }
    }
}
