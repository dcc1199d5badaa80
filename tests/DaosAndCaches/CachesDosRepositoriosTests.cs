/*
 * Checks, cache by cache, that a cache held in CacheProvider is rebuilt with a newer version after
 * one of its rows changes. Each database test seeds a row inside a Work, lets mudaERecarrega load
 * the cache through a repository call, change the row, submit, drop the cache and load again, then
 * looks the row up by id or key in the rebuilt cache. The last two tests build ContaIRPFCache and
 * ContaContabilCache straight from business objects, with no database. Dispose drops the test
 * database's cache after every test.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.IRPF;
using Xunit;

namespace Tests.DaosAndCaches
{
    /// <summary>
    /// The caches the repositories keep in CacheProvider: loaded by a repository's call, a row changed, the cache dropped and
    /// loaded again: its version (the newest row version, calculaVersao) rises and it holds the new value.
    /// </summary>
    [Collection("Database")]
    public class CachesDosRepositoriosTests : IDisposable
    {
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// The fixture comes from the Database collection and is shared by its tests.
        /// </summary>
        public CachesDosRepositoriosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>No cache of rows that the test rolls back stays behind for the other tests.</summary>
        public void Dispose() => CacheProvider.RemoveCache(DatabaseFixture.Banco);

        /// <summary>
        /// Drops the cache of the connection's database first, so the repository call that follows
        /// has to load it again from the rows as they stand now; then picks one cache out of the
        /// rebuilt context.
        /// </summary>
        private static T carrega<T>(Work w, Action usaORepositorio, Func<CacheContext, T> cache)
        {
            CacheProvider.RemoveCache(w.Db.Connection.Database);
            usaORepositorio();
            // The selector names which cache of the context to read, for example c =>
            // c.Municipios.
            return cache(CacheProvider.RecuperaCache(w.Db.Connection.Database));
        }

        /// <summary>Loads the cache, applies the change to the seeded row, reloads it and checks that its version rose.</summary>
        private static T mudaERecarrega<T>(Work w, Action usaORepositorio, Func<CacheContext, T> cache, Action muda) where T : CacheBase
        {
            var antes = carrega(w, usaORepositorio, cache).CacheInfo.Versao;
            muda();
            // Submitting writes the change, so the changed row gets a newer row version than any
            // the first load saw.
            w.Db.SubmitChanges();
            // Loading again goes through the same repository call and selector as the first load.
            var depois = carrega(w, usaORepositorio, cache);
            // Strictly greater: the rebuilt cache must take its version from the changed row.
            Assert.True(depois.CacheInfo.Versao > antes);
            return depois;
        }

        [Fact]
        public void AnoAgricolaCache()
        {
            // Work's transaction is undone at Dispose, so the seeded year leaves no row behind; a
            // cache that may still hold it is dropped by this class's Dispose.
            using (var w = new Work(fixture))
            {
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2090, AnoFinal = 2091, AnoFormatado = "90/91", Ativo = true, DataInicial = new DateTime(2090, 7, 1), DataFinal = new DateTime(2091, 6, 30) });
                // ListaAnos is called only to load the cache; the Action lambda discards its
                // result.
                var cache = mudaERecarrega(w, () => new AnoAgricolaRepository().ListaAnos(), c => c.AnosAgricolas, () => ano.AnoFormatado = "2090/2091");
                Assert.Equal("2090/2091", cache.AnosPorId[ano.Id].AnoFormatado);
            }
        }

        [Fact]
        public void FaixaDePrazoDePagamentoCache()
        {
            using (var w = new Work(fixture))
            {
                var faixa = w.Seed(new FaixaDePrazoDePagamentoEntity { ValorLimite = 1000m });
                var cache = mudaERecarrega(w, () => new FaixaDePrazoDePagamentoRepository().Lista(), c => c.FaixasDePrazoDePagamento, () => faixa.ValorLimite = 5000m);
                Assert.Equal(5000m, cache.FaixasPorId[faixa.Id].ValorLimite);
            }
        }

        [Fact]
        public void LocalDeArmazenagemCache()
        {
            using (var w = new Work(fixture))
            {
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "Silo 1", IdEmpresa = 1, ArmazenaGraos = true });
                // The discard turns the read of the Cache property into a statement, as an Action
                // lambda needs; that read is what loads the cache here.
                var cache = mudaERecarrega(w, () => _ = new LocalDeArmazenagemRepository().Cache, c => c.LocaisDeArmazenagem, () => local.Nome = "Silo Norte");
                Assert.Equal("Silo Norte", cache.LocaisPorId[local.Id].Nome);
            }
        }

        [Fact]
        public void ModeloDeDocumentoCache()
        {
            using (var w = new Work(fixture))
            {
                var modelo = w.Seed(new ModeloDeDocumentoEntity { Nome = "Recibo", TipoDeDocumento = "Recibo", Texto = "Recebi" });
                var cache = mudaERecarrega(w, () => new ModeloDeDocumentoRepository().ListaModelos(), c => c.ModelosDeDocumentos, () => modelo.Texto = "Recebemos");
                Assert.Equal("Recebemos", cache.ModelosPorId[modelo.Id].Texto);
            }
        }

        [Fact]
        public void MunicipioCache()
        {
            using (var w = new Work(fixture))
            {
                var municipio = w.Seed(new MunicipioEntity { Nome = "Rio Verde", IdEstado = 9, CodigoIBGE = "5218805" });
                var cache = mudaERecarrega(w, () => new MunicipioRepository().ListaMunicipios(), c => c.Municipios, () => municipio.Nome = "Rio Verde de Goiás");
                Assert.Equal("Rio Verde de Goiás", cache.MunicipiosPorId[municipio.Id].Nome);
            }
        }

        [Fact]
        public void ParametroDeSistemaCache()
        {
            using (var w = new Work(fixture))
            {
                var parametro = w.Seed(new ParametroDeSistemaEntity { Nome = "TESTE_CACHE", Valor = "1" });
                // Parameters are keyed by name, not by id.
                var cache = mudaERecarrega(w, () => new ParametroDeSistemaRepository().ListaParametros(), c => c.ParametrosDeSistema, () => parametro.Valor = "2");
                Assert.Equal("2", cache.ParametrosPorNome["TESTE_CACHE"].Valor);
            }
        }

        [Fact]
        public void PreferenciaDeUsuarioCache()
        {
            using (var w = new Work(fixture))
            {
                var preferencia = w.Seed(new PreferenciaDeUsuarioEntity { IdUsuario = 4321, NomeDaVariavel = "Tema", ValorDaVariavel = "Claro" });
                // Loaded for user 4321; preferences are looked up by user id first and then by
                // variable name.
                var cache = mudaERecarrega(w, () => new PreferenciaDeUsuarioRepository().ListaPreferencias(4321), c => c.PreferenciasDeUsuarios, () => preferencia.ValorDaVariavel = "Escuro");
                Assert.Equal("Escuro", cache.Preferencias[4321]["Tema"].ValorDaVariavel);
            }
        }

        [Fact]
        public void UnidadeDaFederacaoCache()
        {
            using (var w = new Work(fixture))
            {
                var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "XX", Nome = "Estado Teste" });
                // The lookup of one state is the call that loads the cache; the check then reads
                // the seeded state from it by id.
                var cache = mudaERecarrega(w, () => new UnidadeDaFederacaoRepository().ConsultaUnidade(uf.Id), c => c.UnidadesDaFederacao, () => uf.Nome = "Estado Novo");
                Assert.Equal("Estado Novo", cache.UnidadesPorId[uf.Id].Nome);
            }
        }

        [Fact]
        public void UnidadeDeNegocioCache()
        {
            using (var w = new Work(fixture))
            {
                var unidade = w.Seed(new UnidadeDeNegocioEntity { Nome = "Grãos", Ativa = true });
                // The change is a flag, not a name: the rebuilt cache must show the unit as
                // inactive.
                var cache = mudaERecarrega(w, () => new UnidadeDeNegocioRepository().ConsultaUnidade(unidade.Id), c => c.UnidadesDeNegocio, () => unidade.Ativa = false);
                Assert.False(cache.UnidadesPorId[unidade.Id].Ativa);
            }
        }

        [Fact]
        public void CategoriaDeClienteFornecedorCache()
        {
            using (var w = new Work(fixture))
            {
                var categoria = w.Seed(new CategoriaDeClienteFornecedorEntity { Nome = "Cooperados", Ativa = true });
                var cache = mudaERecarrega(w, () => new CategoriaDeClienteFornecedorRepository().ListaCategorias(), c => c.CategoriasDeClientesFornecedores, () => categoria.Nome = "Associados");
                Assert.Equal("Associados", cache.CategoriasPorId[categoria.Id].Nome);
            }
        }

        [Fact]
        public void ContaContabilCache()
        {
            using (var w = new Work(fixture))
            {
                var conta = w.Seed(new ContaContabilEntity { Nome = "Caixa", Classificacao = "1.1.1", CodigoReduzido = 9101, Grau = 3, Ativa = true, Natureza = "D" });
                var cache = mudaERecarrega(w, () => new ContaContabilRepository().ListaContas(), c => c.ContasContabeis, () => conta.Nome = "Caixa geral");
                Assert.Equal("Caixa geral", cache.ContasPorId[conta.Id].Nome);
            }
        }

        [Fact]
        public void ElementoDeInterfaceCache()
        {
            using (var w = new Work(fixture))
            {
                var elemento = w.Seed(new ElementoDeInterfaceEntity { Nome = "Menu Estoque", Disponivel = true });
                var cache = mudaERecarrega(w, () => new ElementoDeInterfaceRepository().ListaElementos(), c => c.ElementosDeInterface, () => elemento.Nome = "Menu Estoques");
                Assert.Equal("Menu Estoques", cache.ElementosPorId[elemento.Id].Nome);
            }
        }

        [Fact]
        public void GrupoDeEstoqueCache()
        {
            using (var w = new Work(fixture))
            {
                var grupo = w.Seed(new GrupoDeEstoqueEntity { Nome = "Defensivos", Ativo = true, IdContaContabil = 1 });
                var cache = mudaERecarrega(w, () => new GrupoDeEstoqueRepository().ListaGrupos(), c => c.GruposDeEstoque, () => grupo.Nome = "Agroquímicos");
                Assert.Equal("Agroquímicos", cache.GruposPorId[grupo.Id].Nome);
            }
        }

        [Fact]
        public void ItemDeEstoqueCache()
        {
            using (var w = new Work(fixture))
            {
                var item = w.Seed(new ItemDeEstoqueEntity { Nome = "Glifosato", Ativo = true });
                var cache = mudaERecarrega(w, () => new ItemDeEstoqueRepository().Lista(), c => c.ItensDeEstoque, () => item.Nome = "Glifosato 480");
                Assert.Equal("Glifosato 480", cache.ItensPorId[item.Id].Nome);
            }
        }

        [Fact]
        public void EmpresaEClienteFornecedorCache()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "Agro Cache", Ativa = true });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "Cliente Cache", Cpf = "99988877766", IsCliente = true, Ativo = true });

                // Two caches are changed and reloaded in turn inside the same transaction; each
                // load starts by dropping the whole context of the database.
                var empresas = mudaERecarrega(w, () => new EmpresaRepository().ListaEmpresas(), c => c.Empresas, () => empresa.Nome = "Agro Cache S/A");
                // Looking up by CPF is the call that loads the cache of clients and suppliers.
                var clientes = mudaERecarrega(w, () => new ClienteFornecedorRepository().ListaClientesFornecedoresPeloCpf("99988877766"), c => c.ClientesFornecedores, () => cliente.Nome = "Cliente Renomeado");

                Assert.Equal("Agro Cache S/A", empresas.EmpresasPorId[empresa.Id].Nome);
                Assert.Equal("Cliente Renomeado", clientes.ClientesFornecedoresPorId[cliente.Id].Nome);
            }
        }

        [Fact]
        public void ContaCorrenteCache()
        {
            using (var w = new Work(fixture))
            {
                var conta = w.Seed(new ContaCorrenteEntity { Nome = "Conta Movimento", IdEmpresa = 1, IdBanco = 1, TipoDeConta = "Corrente", Situacao = "Ativa" });
                var cache = mudaERecarrega(w, () => new ContaCorrenteRepository().ListaContas(), c => c.ContasCorrentes, () => conta.Nome = "Conta Investimento");
                Assert.Equal("Conta Investimento", cache.ContasPorId[conta.Id].Nome);
            }
        }

        /// <summary>
        /// ContaIRPFCache is built directly from business objects, so its rules are checked without
        /// a repository.
        /// </summary>
        [Fact]
        public void ContaIRPFCache_IndexaPeloCodigoSoAsContasDoUltimoGrau()
        {
            // Eight-byte stamps with only the last byte set, so the versions read from them are 3,
            // 7 and, below, 9.
            var sintetica = new ContaIRPFBO { Id = 1, Grau = 1, CodigoReduzido = 10, TimeStamp = new byte[] { 0, 0, 0, 0, 0, 0, 0, 3 } };
            var analitica = new ContaIRPFBO { Id = 2, Grau = 2, CodigoReduzido = 20, TimeStamp = new byte[] { 0, 0, 0, 0, 0, 0, 0, 7 } };

            var cache = new ContaIRPFCache(new[] { sintetica, analitica });

            // Only the account of grade 2, the deeper of the two, is keyed by code; code 10 of the
            // grade-1 account is left out.
            Assert.Equal(new[] { 20 }, cache.ContasPorCodigo.Keys.ToArray());
            // The version is the largest stamp among the accounts: 7 over 3, whatever their grade.
            Assert.Equal(7, cache.CacheInfo.Versao);
            analitica.TimeStamp = new byte[] { 0, 0, 0, 0, 0, 0, 0, 9 };
            // A cache built again after the stamp rises to 9 reports 9.
            Assert.Equal(9, new ContaIRPFCache(new[] { sintetica, analitica }).CacheInfo.Versao);
        }

        [Fact]
        public void CachesDePlanoDeContasVazioSaoMontados()
        {
            // An empty list still builds a cache, with no accounts.
            Assert.Empty(new ContaIRPFCache(new ContaIRPFBO[0]).Contas);
            // With no rows the version falls back to 0.
            Assert.Equal(0, new ContaContabilCache(new Domain.ContabilidadeGerencial.ContaContabilBO[0]).CacheInfo.Versao);
        }
    }
}
