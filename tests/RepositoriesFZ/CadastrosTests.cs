/*
 * Integration tests for registry repositories, run against the database shared by the "Database"
 * xUnit collection. Each test seeds rows or saves business objects through a repository. Where a
 * repository call is followed by w.Db.SubmitChanges, the test submits before reading back. It then
 * reads through a fresh repository instance and asserts on fields, filtering, ordering and the
 * exceptions raised for unknown or repeated data. Tests that read cached towns, states or business
 * units clear CacheProvider for the connection's database before the reads and again in finally.
 * Test rows carry "ZZ" in their names or fixed ids such as 901 so the assertions can pick them out
 * of shared tables.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.Obrigacoes;
using Domain.entity;
using Domain.Financeiro;
using Domain.PlanejamentoAgricola;
using Domain.Racoes;
using Domain.Servicos;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>ISS services, varieties, farming operations, budget versions, RPS batches, towns, states, business units and rain gauges.</summary>
    [Collection("Database")]
    public class CadastrosTests
    {
        /// <summary>
        /// Collection fixture that xUnit creates once for the "Database" collection and injects
        /// through the constructor; every test hands it to the Work it opens.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CadastrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ServicoISSComCodigoMunicipalEPool()
        {
            using (var w = new Work(fixture))
            {
                // Seed returns the entity with its generated Id filled in, and the lookups below
                // use that Id.
                var servico = w.Seed(new ServicoISSEntity { Codigo = "14.01", CodigoCnae = "3314", Descricao = "Manutenção ZZ" });
                // The code "14.01", stored in the entity's Codigo, must come back through Consulta
                // as CodigoMunicipal.
                Assert.Equal("14.01", new ServicoISSRepository().Consulta(servico.Id).CodigoMunicipal);
                var repositorio = new ServicoISSRepository();
                // CriaPool is called after the seed. Consulta on the same instance then returns
                // the seeded description, and it returns null rather than throwing for the unknown
                // id -1.
                repositorio.CriaPool();
                Assert.Equal("Manutenção ZZ", repositorio.Consulta(servico.Id).Descricao);
                Assert.Null(repositorio.Consulta(-1));
            }
        }

        [Fact]
        public void VariedadeDaCultura()
        {
            using (var w = new Work(fixture))
            {
                var variedade = w.Seed(new VariedadeEntity { Nome = "ZZ 5909", IdCultura = 2, Ativo = true, Ciclo = 120 });
                // ConsultaVariedade must carry Ciclo and IdCultura from the entity into its
                // result; 120 and 2 are checked field by field.
                var lida = new VariedadeRepository().ConsultaVariedade(variedade.Id);
                Assert.Equal(120, lida.Ciclo);
                Assert.Equal(2, lida.IdCultura);
            }
        }

        [Fact]
        public void OperacoesAgricolas()
        {
            using (var w = new Work(fixture))
            {
                var operacao = w.Seed(new OperacaoAgricolaEntity { Nome = "Plantio ZZ", IdUnidadeDeMedida = 3, Ativa = true });
                // Consulta must map IdUnidadeDeMedida. Lista is searched by name rather than
                // counted, because the table holds other operations.
                Assert.Equal(3, new OperacaoAgricolaRepository().Consulta(operacao.Id).IdUnidadeDeMedida);
                Assert.Contains(new OperacaoAgricolaRepository().Lista(), o => o.Nome == "Plantio ZZ");
            }
        }

        [Fact]
        public void VersaoDeOrcamentoPorSafra()
        {
            using (var w = new Work(fixture))
            {
                // Two versions for agricultural year 901 differ only in Safra, so the lookup by
                // year and season must pick the "Inverno" one; both are submitted before any
                // lookup reads them.
                new VersaoDeOrcamentoAgricolaRepository().SalvaVersao(new VersaoDeOrcamentoAgricolaBO { IdAnoAgricola = 901, Safra = "Verão" });
                new VersaoDeOrcamentoAgricolaRepository().SalvaVersao(new VersaoDeOrcamentoAgricolaBO { IdAnoAgricola = 901, Safra = "Inverno" });
                w.Db.SubmitChanges();
                var versao = new VersaoDeOrcamentoAgricolaRepository().ConsultaVersao(901, "Inverno");
                Assert.Equal("Inverno", new VersaoDeOrcamentoAgricolaRepository().ConsultaVersao(versao.Id).Safra);

                // One variable cost line is saved for the version and submitted, so
                // ListaCustos(versao.Id) must return exactly that one row.
                new CustoVariavelDeLavouraRepository().SalvaCustos(versao.Id, new[] { new CustoVariavelDeLavouraBO { IdVersao = versao.Id, IdLavoura = 1, IdContaContabil = 3, CustoVariavelTotal = 100 } });
                w.Db.SubmitChanges();
                Assert.Single(new CustoVariavelDeLavouraRepository().ListaCustos(versao.Id));

                // Deleting the version also removes its cost lines, as the empty list shows; a
                // second delete of the same id then throws Exception.
                new VersaoDeOrcamentoAgricolaRepository().ExcluiVersao(versao.Id);
                w.Db.SubmitChanges();
                Assert.Empty(new CustoVariavelDeLavouraRepository().ListaCustos(versao.Id));
                Assert.Throws<Exception>(() => new VersaoDeOrcamentoAgricolaRepository().ExcluiVersao(versao.Id));
            }
        }

        [Fact]
        public void LotesDeRPSNumeradosEmSequencia()
        {
            using (var w = new Work(fixture))
            {
                // The last lot id is read before saving so the expected ids can be derived. If
                // ConsultaUltimoId returns 40, the two lots must get 41 and 42 in save order. The
                // ids are read back from the BOs, so each BO holds its generated id after its own
                // submit.
                var ultimo = new LoteDeRPSRepository().ConsultaUltimoId();
                var primeiro = new LoteDeRPSBO { IdEmpresa = 1, NumeroDoLote = 10 };
                var segundo = new LoteDeRPSBO { IdEmpresa = 1, NumeroDoLote = 11 };
                new LoteDeRPSRepository().SalvaLote(primeiro);
                w.Db.SubmitChanges();
                new LoteDeRPSRepository().SalvaLote(segundo);
                w.Db.SubmitChanges();

                Assert.Equal(new[] { ultimo + 1, ultimo + 2 }, new[] { primeiro.Id, segundo.Id });
                // Id ultimo + 2 belongs to the second lot, whose NumeroDoLote is 11.
                Assert.Equal(11, new LoteDeRPSRepository().ConsultaLote(ultimo + 2).NumeroDoLote);
            }
        }

        [Fact]
        public void MunicipioPeloCodigoIbgeNoCache()
        {
            using (var w = new Work(fixture))
            {
                // The town is submitted before its cache entry is cleared, so the reload that
                // follows includes it.
                new MunicipioRepository().SalvaMunicipio(new MunicipioBO { Nome = "Cidade ZZ", CodigoIBGE = "9900001", IdEstado = 41 });
                w.Db.SubmitChanges();
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // The lookup by IBGE code "9900001" yields the id used for the lookup by id.
                    // Deleting the unknown id -1 throws Exception instead of doing nothing.
                    var municipio = new MunicipioRepository().ConsultaMunicipioPeloCodigoIbge("9900001");
                    Assert.Equal("Cidade ZZ", new MunicipioRepository().ConsultaMunicipio(municipio.Id).Nome);
                    Assert.Throws<Exception>(() => new MunicipioRepository().ExcluiMunicipio(-1));
                }
                finally
                {
                    // Clearing again in finally drops the cache filled during the test, test town
                    // included, even when an assert fails.
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void UnidadeDaFederacaoNoCache()
        {
            using (var w = new Work(fixture))
            {
                new UnidadeDaFederacaoRepository().SalvaUnidade(new UnidadeDaFederacaoBO { Sigla = "ZZ", Nome = "Estado ZZ" });
                w.Db.SubmitChanges();
                // SalvaUnidade gives no id back here, so the id is read from the table by sigla
                // "ZZ"; Single fails if another "ZZ" row exists.
                var id = w.Db.GetTable<UnidadeDaFederacaoEntity>().Where(u => u.Sigla == "ZZ").Select(u => u.Id).Single();
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    Assert.Equal("Estado ZZ", new UnidadeDaFederacaoRepository().ConsultaUnidade(id).Nome);
                    // For an unknown id, ConsultaUnidade returns null rather than throwing, unlike
                    // ExcluiMunicipio above.
                    Assert.Null(new UnidadeDaFederacaoRepository().ConsultaUnidade(-1));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void UnidadeDeNegocioComNomeRepetidoRecusada()
        {
            using (var w = new Work(fixture))
            {
                // The cache is cleared before seeding, so the business unit lookups below load the
                // seeded units.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // A parent unit and a child pointing to it through IdUnidadeMae, with user 901
                    // granted access to both.
                    var mae = w.Seed(new UnidadeDeNegocioEntity { Nome = "Grãos ZZ", Ativa = true });
                    var filha = w.Seed(new UnidadeDeNegocioEntity { Nome = "Soja ZZ", Ativa = true, IdUnidadeMae = mae.Id });
                    w.Seed(new PermissaoDeAcessoAUnidadeDeNegocioEntity { IdUsuario = 901, IdUnidadeDeNegocio = filha.Id });
                    w.Seed(new PermissaoDeAcessoAUnidadeDeNegocioEntity { IdUsuario = 901, IdUnidadeDeNegocio = mae.Id });

                    // User 901 holds permissions on both units, yet only the child's id is listed.
                    Assert.Equal(new[] { filha.Id }, new UnidadeDeNegocioRepository().ListaIdsDasUnidadesPermitidas(901));
                    Assert.Equal(mae.Id, new UnidadeDeNegocioRepository().ConsultaUnidade(filha.Id).IdUnidadeMae);
                    // A name of " soja zz", with a leading space and in lower case, is rejected as
                    // a repeat of "Soja ZZ", so the duplicate check ignores case and that space;
                    // the message must match exactly.
                    var repetida = Assert.Throws<Exception>(() => new UnidadeDeNegocioRepository().SalvaUnidade(new UnidadeDeNegocioBO { Nome = " soja zz" }));
                    Assert.Equal("Unidade já cadastrada!", repetida.Message);
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void PluviometrosPorFazenda()
        {
            using (var w = new Work(fixture))
            {
                // Farm B is seeded before farm A, yet the list yields Retiro (farm A) before Sede
                // (farm B). So pluviometros[1] is Sede and must belong to farm B. No SubmitChanges
                // follows these saves, and the list still sees both gauges.
                var fazendaB = w.Seed(new Fazenda { Nome = "ZZ Fazenda B", IdEmpresa = 1 });
                var fazendaA = w.Seed(new Fazenda { Nome = "ZZ Fazenda A", IdEmpresa = 1 });
                new PluviometroRepository().SalvaPluviometro(new PluviometroDTO { Nome = "Sede", IdFazenda = fazendaB.Id, Ativo = true });
                new PluviometroRepository().SalvaPluviometro(new PluviometroDTO { Nome = "Retiro", IdFazenda = fazendaA.Id, Ativo = true });

                // Only gauges on farms whose name starts with "ZZ " are kept, which shuts out
                // gauges already in the shared table.
                var pluviometros = new PluviometroRepository().ListaPluviometros().Pluviometros.Where(p => p.NomeDaFazenda.StartsWith("ZZ ")).ToList();
                Assert.Equal(new[] { "Retiro", "Sede" }, pluviometros.Select(p => p.Nome));
                Assert.Equal(fazendaB.Id, new PluviometroRepository().ConsultaPluviometro(pluviometros[1].Id).IdFazenda);
            }
        }

        [Fact]
        public void PluviometroDeFazendaInexistenteRecusado()
        {
            using (new Work(fixture))
            {
                // Farm id 999999 is meant to match no farm; the save throws with exactly this
                // message.
                var recusa = Assert.Throws<Exception>(() => new PluviometroRepository().SalvaPluviometro(new PluviometroDTO { Nome = "ZZ Sede", IdFazenda = 999999 }));
                Assert.Equal("Fazenda não cadastrada!", recusa.Message);
            }
        }

        [Fact]
        public void GranjasPermitidasAoUsuario()
        {
            using (var w = new Work(fixture))
            {
                // The granja is linked to the context's own user, w.Db.IdUsuario, so the
                // parameterless ListaIdsDasGranjasPermitidas must return this granja and nothing
                // else.
                var granja = w.Seed(new Granja { Nome = "Granja ZZ", IdUnidadeDeNegocio = 1, IdLocalDeArmazenagem = 2, Situacao = true });
                w.Seed(new UsuarioEmGranja { IdGranja = granja.Id, IdUsuario = w.Db.IdUsuario });

                Assert.Equal(new[] { granja.Id }, new GranjaRepository().ListaIdsDasGranjasPermitidas());
                Assert.Equal("Granja ZZ", new GranjaRepository().ConsultaGranja(granja.Id).Nome);
            }
        }

        [Fact]
        public void CentrosDeCustosDasGranjasParaUsuarioSemRestricao()
        {
            using (var w = new Work(fixture))
            {
                // A granja and an active cost centre are joined through CentroDeCustoEmGranja,
                // with no UsuarioEmGranja row for the current user.
                var granja = w.Seed(new Granja { Nome = "Granja ZZ", IdUnidadeDeNegocio = 1, IdLocalDeArmazenagem = 2, Situacao = true });
                var centro = w.Seed(new CentroDeCusto { Nome = "Aviário ZZ", Ativo = true });
                w.Seed(new CentroDeCustoEmGranja { IdGranja = granja.Id, IdCentroDeCusto = centro.Id });

                // With no granja links the permitted list is empty, yet both cost centre lists
                // still contain the centre. The active-only list keeps it because Ativo is true.
                Assert.Empty(new GranjaRepository().ListaIdsDasGranjasPermitidas());
                Assert.Contains(new GranjaRepository().ListaCentrosDeCustosRelacionandosAGranjas(), c => c.Id == centro.Id);
                Assert.Contains(new GranjaRepository().ListaCentrosDeCustosAtivosRelacionandosAGranjas(), c => c.Id == centro.Id);
            }
        }

        [Fact]
        public void LavourasDosCentrosDeCustos()
        {
            using (var w = new Work(fixture))
            {
                // w.Pais is given the table names and ids that the lavouras reference: farm 3 and
                // cost centres 901 and 902.
                w.Pais("Fazenda", 3, "CentroDeCusto", 901, 902);
                // Area = c - 800 gives 101 for centre 901 and 102 for centre 902, so the area read
                // back shows which lavoura was found.
                new LavouraRepository().Salva(new[] { 901, 902 }.Select(c => new LavouraBO { IdCentroDeCusto = c, IdAnoAgricola = 1, IdCultura = 2, IdFazenda = 3, IdEmpresa = 4, TipoDeCultura = "Anual", Area = c - 800, Safra = "Verão", Situacao = true }));
                w.Db.SubmitChanges();

                var lavoura = new LavouraRepository().ConsultaLavouraPeloCentroDeCustos(902);
                Assert.Equal(102, lavoura.Area);
                Assert.Equal((4, "Anual"), (lavoura.IdEmpresa, lavoura.TipoDeCultura));
                // Filtering by centre 901 returns only its lavoura. Saving a BO whose Id 999999
                // matches no row throws Exception.
                Assert.Equal(new[] { 901 }, new LavouraRepository().ListaLavourasDosCentrosDeCustos(new[] { 901 }).Select(l => l.IdCentroDeCusto));
                Assert.Throws<Exception>(() => new LavouraRepository().Salva(new LavouraBO { Id = 999999 }));
            }
        }

        [Fact]
        public void PedidoDeVendaComOsItens()
        {
            using (var w = new Work(fixture))
            {
                var pedido = new PedidoDeVendaBO { NumeroDoPedido = "PV-ZZ", IdCliente = 1, IdEmpresa = 1, DataDeEmissao = new DateTime(2024, 6, 6) };
                pedido.Itens.Add(new PedidoDeVendaBO.Item { IdItemDeEstoque = 901, Quantidade = 10, PrecoUnitario = 12, Valor = 120 });
                // The order is saved together with its single item; after the submit,
                // ConsultaPedido returns the header and the item's Valor of 120 as given.
                new PedidoDeVendaRepository().SalvaPedido(pedido);
                w.Db.SubmitChanges();

                var lido = new PedidoDeVendaRepository().ConsultaPedido(pedido.Id);
                Assert.Equal("PV-ZZ", lido.NumeroDoPedido);
                Assert.Equal(120, lido.Itens.Single().Valor);
                // ExcluiPedidos takes a list of ids. After the submit the order reads as null, and
                // no ItemDePedidoDeVendaEntity row keeps its IdPedido.
                new PedidoDeVendaRepository().ExcluiPedidos(new[] { pedido.Id });
                w.Db.SubmitChanges();
                Assert.Null(new PedidoDeVendaRepository().ConsultaPedido(pedido.Id));
                Assert.False(w.Db.GetTable<ItemDePedidoDeVendaEntity>().Any(i => i.IdPedido == pedido.Id));
            }
        }

        [Fact]
        public void ObrigacoesRecorrentesAtivasComOsClientes()
        {
            using (var w = new Work(fixture))
            {
                // A recurring monthly obligation with one linked client, and a second obligation
                // that leaves Recorrente unset.
                var obrigacao = new ObrigacaoBO { Nome = "DCTF ZZ", Tipo = "Federal", Periodicidade = "Mensal", Dia = 15, Ativo = true, Recorrente = true };
                obrigacao.ClientesVinculados.Add(new ObrigacaoBO.ClienteVinculado { IdCliente = 7, Dia = 15, MesInicial = 1, AnoInicial = 2024 });
                new ObrigacaoRepository().Salva(obrigacao);
                new ObrigacaoRepository().Salva(new ObrigacaoBO { Nome = "Única ZZ", Ativo = true });
                w.Db.SubmitChanges();

                // Single over names ending in " ZZ" proves that only the recurring obligation is
                // listed and "Única ZZ" is left out.
                var recorrente = new ObrigacaoRepository().ListaObrigacoesRecorrentesAtivas().Single(o => o.Nome.EndsWith(" ZZ"));
                Assert.Equal(7, recorrente.ClientesVinculados.Single().IdCliente);
                // Deleting the unknown id -1 throws. Deleting the real obligation also removes its
                // ClienteObrigacao links.
                Assert.Throws<Exception>(() => new ObrigacaoRepository().Exclui(-1));
                new ObrigacaoRepository().Exclui(recorrente.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ClienteObrigacao>().Any(c => c.IdObrigacao == recorrente.Id));
            }
        }

        [Fact]
        public void ObrigacoesAgendadasAteAData()
        {
            using (var w = new Work(fixture))
            {
                // Two schedules for client 901 and obligation 5, dated 10 and 20 July 2024.
                new ObrigacaoAgendadaRepository().Salva(new[] { 10, 20 }.Select(dia => new ObrigacaoAgendadaBO { IdCliente = 901, IdObrigacao = 5, Nome = "DCTF", DataAgendada = new DateTime(2024, 7, dia), Situacao = "Pendente" }));
                w.Db.SubmitChanges();

                // The range 1 to 15 July catches only the day-10 schedule. The single-date Lista
                // up to 31 July includes the day-20 one.
                var ateDia15 = new ObrigacaoAgendadaRepository().Lista(901, 5, new DateTime(2024, 7, 1), new DateTime(2024, 7, 15)).Single();
                Assert.Equal(new DateTime(2024, 7, 10), ateDia15.DataAgendada);
                Assert.Contains(new ObrigacaoAgendadaRepository().Lista(new DateTime(2024, 7, 31)), o => o.IdCliente == 901 && o.DataAgendada.Day == 20);
                // A batch holding one real id and the unknown -1 throws Exception.
                Assert.Throws<Exception>(() => new ObrigacaoAgendadaRepository().ExcluiObrigacoesAgendadas(new[] { ateDia15.Id, -1 }));
            }
        }
    }
}
