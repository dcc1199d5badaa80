/*
 * Four tests over separate readers. The work-order list is checked by year, season, farm and
 * operation, with plot codes and crop. The detailed operations report is checked with the plot of
 * each record and the plots of its order. A weighing is checked with its inputs per animal and the
 * bull of a covering. The active-user list is checked with profile names. Each test seeds inside
 * its own work. The order list and the report are read through SemCaches, imported statically from
 * VendasEAdiantamentosTests.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;
using static Tests.ReadersOZ.VendasEAdiantamentosTests;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over field work orders, cattle weighing/vaccination and users: the order list with its plots,
    /// one weighing with its inputs per animal, and the active users.</summary>
    [Collection("Database")]
    public class OrdensPesagensEUsuariosTests
    {
        private readonly DatabaseFixture fixture;

        public OrdensPesagensEUsuariosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OrdensDoAnoESafraPorDataComTalhoesECultura()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Ordens" });
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Fazenda Ordens", Ativa = 1, IdEmpresa = empresa.Id });
                var soja = w.Seed(new CulturaEntity { Nome = "OZ Soja", Ativo = true });
                var plantio = w.Seed(new OperacaoAgricolaEntity { Nome = "OZ Plantio", Ativa = true });
                // All orders share agricultural year 987881, the farm, the crop and the operation,
                // so only season and date set them apart.
                OrdemDeServicoEntity ordem(string numero, int dia, string safra) => w.Seed(new OrdemDeServicoEntity { Numero = numero, DataDeEmissao = new DateTime(2024, 10, dia), DataExecucaoInicial = new DateTime(2024, 10, dia), DataExecucaoFinal = new DateTime(2024, 10, dia), IdAnoAgricola = 987881, Safra = safra, IdFazenda = fazenda.Id, IdCultura = soja.Id, IdOperacaoAgricola = plantio.Id, Situacao = "ABERTA", AreaTotal = 10m });
                // OS-2 (9 Oct) and OS-1 (2 Oct) are in VERAO, and OS-3 in INVERNO must be filtered
                // out by season.
                var segunda = ordem("OS-2", 9, "VERAO");
                var primeira = ordem("OS-1", 2, "VERAO");
                ordem("OS-3", 5, "INVERNO");
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Talhões", Ativo = true });
                // Three plots are created, two with code T2. The expected list "T2, T1" holds each
                // code once, in the order first seeded.
                foreach (var codigo in new[] { "T2", "T1", "T2" })
                {
                    var talhao = w.Seed(new Talhao { Codigo = codigo, IdFazenda = fazenda.Id });
                    var lavoura = w.Seed(new Lavoura { IdAnoAgricola = 987881, IdFazenda = fazenda.Id, IdCultura = soja.Id, IdCentroDeCusto = centro.Id, Safra = "VERAO", IdTalhao = talhao.Id, Area = 5 });
                    w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = segunda.Id, IdLavoura = lavoura.Id, Area = 5 });
                }

                var ordens = SemCaches(w, () => new OrdemDeServicoProxyReader().ListaOrdens(987881, "VERAO", fazenda.Id, 0, plantio.Id));
                // Ordered by emission date: OS-1 on the 2nd comes before OS-2 on the 9th.
                Assert.Equal(new[] { primeira.Id, segunda.Id }, ordens.Select(o => o.Id));
                Assert.Equal(("T2, T1", "OZ Soja"), (ordens[1].CodigosDosTalhoes, ordens[1].NomeDaCultura));
                // An order with no plots gives null codes, not an empty string.
                Assert.Null(ordens[0].CodigosDosTalhoes);
            }
        }

        [Fact]
        public void OperacoesRealizadasDoAnoESafraComLavouraDoApontamentoELavourasDaOrdem()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Operações" });
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Operada", IdEmpresa = empresa.Id, Ativa = 1 }).Id;
                // Orders default to season "OZ" in agricultural year 987931; only OS-X is given
                // another season.
                OrdemDeServicoEntity ordem(string numero, string safra = "OZ") => w.Seed(new OrdemDeServicoEntity { Numero = numero, DataDeEmissao = new DateTime(2024, 10, 1), DataExecucaoInicial = new DateTime(2024, 10, 1), DataExecucaoFinal = new DateTime(2024, 10, 1), IdAnoAgricola = 987931, Safra = safra, IdFazenda = fazenda, Situacao = "ABERTA" });
                var plantio = ordem("OS-P");
                var colheita = ordem("OS-C");
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Talhões", Ativo = true }).Id;
                // Creates a plot of area 50 on a new Talhao with the given code and returns the
                // plot id.
                int lavoura(string talhao) => w.Seed(new Lavoura { IdAnoAgricola = 987931, Safra = "OZ", IdFazenda = fazenda, IdCentroDeCusto = centro, Area = 50, IdTalhao = w.Seed(new Talhao { Codigo = talhao, IdFazenda = fazenda }).Id }).Id;
                var l1 = lavoura("T21"); var l2 = lavoura("T22");
                // Each record finishes on the given October day, with the given area, 2 hours and
                // an optional plot.
                void operacao(OrdemDeServicoEntity o, int dia, decimal area, int? idLavoura = null) => w.Seed(new ApontamentoDeOrdemDeServicoEntity { IdOrdemDeServico = o.Id, DataEHoraTermino = new DateTime(2024, 10, dia), AreaRealizada = area, HorasTrabalhadas = 2, IdLavoura = idLavoura });
                // Plantio finishes on the 5th with plot l1. Colheita finishes on the 3rd with no
                // plot. OS-X in season OUTRA must be left out.
                operacao(plantio, 5, 50m, l1);
                operacao(colheita, 3, 20m);
                operacao(ordem("OS-X", "OUTRA"), 4, 99m);
                // Plantio's plots are seeded with Sequencia 2 then 1, and the expected order is l1
                // then l2.
                foreach (var (sequencia, idLavoura) in new[] { (2, l2), (1, l1) })
                    w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = plantio.Id, IdLavoura = idLavoura, Sequencia = sequencia, Area = 25 });

                var itens = SemCaches(w, () => new RelatorioDetalhadoDeOperacoesAgricolasReader().Lista(987931, "OZ")).Itens;
                // Items come by finish date: colheita (3rd, 20) before plantio (5th, 50).
                Assert.Equal(new[] { (colheita.Id, 20m), (plantio.Id, 50m) }, itens.Select(i => (i.IdOrdem, i.AreaRealizada)));
                Assert.Null(itens[0].LavouraDoApontamento);
                // The plot of the record is l1 with talhão T21; no variety was seeded, so
                // Variedade is null.
                Assert.Equal((l1, "T21", (object)null), (itens[1].LavouraDoApontamento.Id, itens[1].LavouraDoApontamento.CodigoDoTalhao, (object)itens[1].LavouraDoApontamento.Variedade));
                Assert.Equal(new[] { l1, l2 }, itens[1].LavourasDaOrdem.Select(l => l.IdLavoura));
                // An order with no linked plots yields an empty list here, unlike the null codes
                // in the order list.
                Assert.Empty(itens[0].LavourasDaOrdem);
            }
        }

        [Fact]
        public void PesagemComInsumosPorAnimalETouroDaCobertura()
        {
            using (var w = new Work(fixture))
            {
                var local = w.Seed(new LocalDePecuariaEntity { Nome = "OZ Curral", IdEmpresa = 1, Ativo = true });
                var pesagem = w.Seed(new PesagemVacinacaoEntity { DataRealizacao = new DateTime(2024, 3, 1), IdLocalDePecuaria = local.Id });
                var dose = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "ds", Multiplo = 1 });
                // Each input creates its own stock item in the "ds" unit and links it to the
                // weighing.
                InsumoDePesagemVacinacaoEntity insumo(string nome) => w.Seed(new InsumoDePesagemVacinacaoEntity { IdPesagemVacinacao = pesagem.Id, IdItemDeEstoque = w.Seed(new ItemDeEstoqueEntity { Nome = nome, IdUnidade = dose.Id, Ativo = true }).Id });
                var vacina = insumo("OZ Vacina");
                var vermifugo = insumo("OZ Vermífugo");
                // Each item creates a cow with the given code and records its weight on the
                // weighing.
                ItemDePesagemVacinacaoEntity item(string codigo, decimal peso) => w.Seed(new ItemDePesagemVacinacaoEntity { IdPesagemVacinacao = pesagem.Id, IdAnimal = w.Seed(new AnimalEntity { Codigo = codigo, Categoria = "Vaca" }).Id, CodigoAnimal = codigo, Peso = peso });
                var mimosa = item("OZ1", 420m);
                var estrela = item("OZ2", 380m);
                // Each animal gets a quantity for only one of the two inputs.
                w.Seed(new SubItemDePesagemVacinacaoEntity { IdItemDePesagemVacinacao = mimosa.Id, IdInsumoDePesagemVacinacao = vacina.Id, Quantidade = 2m });
                w.Seed(new SubItemDePesagemVacinacaoEntity { IdItemDePesagemVacinacao = estrela.Id, IdInsumoDePesagemVacinacao = vermifugo.Id, Quantidade = 5m });
                w.Seed(new CoberturaEntity { IdAnimal = mimosa.IdAnimal, IdPesagemVacinacao = pesagem.Id, NomeDoTouro = "OZ Zeus", DataDaCobertura = new DateTime(2024, 3, 1) });

                var consulta = new PesagemVacinacaoReader().Consulta(pesagem.Id);
                Assert.Equal(("OZ Curral", "OZ Vacina", "ds"), (consulta.NomeDoLocalDePecuaria, consulta.Insumos[0].Nome, consulta.Insumos[0].AbreviaturaUnidade));
                // Each animal's sub-items hold one entry per input of the weighing, in input
                // order, with 0 where none was seeded: mimosa gives 2, 0 and estrela gives 0, 5.
                Assert.Equal(new[] { 2m, 0m }, consulta.Itens[0].SubItens.Select(s => s.Quantidade));
                Assert.Equal(new[] { 0m, 5m }, consulta.Itens[1].SubItens.Select(s => s.Quantidade));
                // Only mimosa has a covering on this weighing, so estrela's bull name is null.
                Assert.Equal(new[] { "OZ Zeus", null }, consulta.Itens.Select(i => i.NomeDoTouro));
            }
        }

        [Fact]
        public void UsuariosAtivosPorNomeComPerfil()
        {
            using (var w = new Work(fixture))
            {
                var perfil = w.Seed(new PerfilEntity { Nome = "OZ Operador" });
                // Bruno is seeded before Ana and Caio is inactive, so the expected list is Ana,
                // Bruno, sorted by name. The "ZZ OZ" prefix separates these users from others in
                // the database.
                w.Seed(new UsuarioEntity { Nome = "ZZ OZ Bruno", Senha = "x", Ativo = true, IdPerfil = perfil.Id });
                w.Seed(new UsuarioEntity { Nome = "ZZ OZ Ana", Senha = "x", Ativo = true, IdPerfil = perfil.Id });
                w.Seed(new UsuarioEntity { Nome = "ZZ OZ Caio", Senha = "x", Ativo = false, IdPerfil = perfil.Id });

                var usuarios = new UsuarioReader().ListaUsuariosAtivos().Where(u => u.Nome.StartsWith("ZZ OZ")).ToList();
                Assert.Equal(new[] { "ZZ OZ Ana", "ZZ OZ Bruno" }, usuarios.Select(u => u.Nome));
                Assert.All(usuarios, u => Assert.Equal("OZ Operador", u.NomeDoPerfil));
            }
        }
    }
}
