/*
 * Tests several register readers against the shared database of the "Database" collection. Each
 * test seeds rows through a Work opened on the fixture, calls a reader, and checks the DTOs it
 * returns. Seeded names carry a "ZZ" prefix or fixed ids such as 900001, and the assertions filter
 * on these so that rows already in the database do not change the expected counts or orders.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of registers kept beside the records: accountants, drivers, notes, e-mail accounts, files, obligations.</summary>
    [Collection("Database")]
    public class RegistrosTests
    {
        /// <summary>
        /// The fixture is shared by every test in the collection. Each test wraps its own seeding
        /// in a Work that is disposed at the end of its using block.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public RegistrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ContabilistasComMunicipioEEstado()
        {
            using (var w = new Work(fixture))
            {
                var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "ZZ", Nome = "Estado Teste" });
                var mun = w.Seed(new MunicipioEntity { Nome = "Cidade Teste", IdEstado = uf.Id });
                w.Seed(new ContabilistaEntity { Nome = "Contador A", Crc = "1", IdMunicipio = mun.Id, Ativo = true });
                var b = w.Seed(new ContabilistaEntity { Nome = "Contador B", Crc = "2", IdMunicipio = mun.Id, Ativo = false });
                // Both accountants are counted, including the inactive B, so the list keeps
                // inactive accountants. Filtering on state "ZZ" keeps other accountants out of the
                // count.
                Assert.Equal(2, new ContabilistaReader().ListaContabilistas().Count(c => c.SiglaDoEstado == "ZZ"));
                // The municipality name is reached through IdMunicipio, and Ativo keeps the false
                // that was seeded on B.
                var dto = new ContabilistaReader().ConsultaContabilista(b.Id);
                Assert.Equal("Cidade Teste", dto.NomeDoMunicipio);
                Assert.False(dto.Ativo);
            }
        }

        [Fact]
        public void CondutoresAtivosPeloNomeEPeloCpf()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new CondutorEntity { Nome = "ZZ Jose", Cpf = "90000000001", IsAtivo = true });
                w.Seed(new CondutorEntity { Nome = "ZZ Joao", Cpf = "90000000002", IsAtivo = false });
                // Only the active driver remains; Joao, who was seeded inactive, is left out of
                // this list.
                Assert.Equal(new[] { "ZZ Jose" }, new CondutorReader().ListaCondutoresAtivos().Select(c => c.Nome).Where(n => n.StartsWith("ZZ")));
                // The lower-case "zz joao" still finds "ZZ Joao", so the name lookup ignores case.
                // It also returns a driver who is inactive.
                Assert.Equal("90000000002", new CondutorReader().ConsultaCondutorPeloNome("zz joao").Cpf);
                Assert.Equal("ZZ Jose", new CondutorReader().ConsultaCondutorPeloCpf("90000000001").Nome);
            }
        }

        [Fact]
        public void AnotacoesDoObjetoComONomeDoUsuario()
        {
            using (var w = new Work(fixture))
            {
                var u = w.Seed(new UsuarioEntity { Nome = "ZZ Usuario", Senha = "x", Ativo = true, IdPerfil = 1 });
                w.Seed(new AnotacaoEntity { IdVinculo = 3, IdObjeto = 900001, IdUsuario = u.Id, DataDeCriacao = new DateTime(2024, 2, 1), Texto = "segunda" });
                w.Seed(new AnotacaoEntity { IdVinculo = 3, IdObjeto = 900001, IdUsuario = u.Id, DataDeCriacao = new DateTime(2024, 1, 1), Texto = "primeira" });
                w.Seed(new AnotacaoEntity { IdVinculo = 3, IdObjeto = 900002, IdUsuario = u.Id, DataDeCriacao = new DateTime(2024, 1, 1), Texto = "outra" });
                // "segunda" is seeded first but dated later, so the expected order "primeira",
                // "segunda" comes from DataDeCriacao ascending and not from insertion order. The
                // note on object 900002 is excluded by IdObjeto.
                var lista = new AnotacaoReader().ListaAnotacoes(3, 900001);
                Assert.Equal(new[] { "primeira", "segunda" }, lista.Select(a => a.Texto));
                // lista[0] is the January note, and its user's name is resolved from IdUsuario.
                Assert.Equal("ZZ Usuario", new AnotacaoReader().ConsultaAnotacao(lista[0].Id).NomeDoUsuario);
            }
        }

        [Fact]
        public void ContasDeEmailPorId()
        {
            using (var w = new Work(fixture))
            {
                var a = w.Seed(new ContaDeEmailEntity { Descricao = "ZZ Principal", ServidorSMTP = "127.0.0.1", Porta = 25, Usuario = "u", Senha = "s" });
                w.Seed(new ContaDeEmailEntity { Descricao = "ZZ Cobranca", ServidorSMTP = "127.0.0.1", Porta = 587, IsSslHabilitado = true });
                // The expected order is the order in which the two accounts were seeded, which the
                // test name ties to their Id.
                Assert.Equal(new[] { "ZZ Principal", "ZZ Cobranca" }, new ContaDeEmailReader().ListaContas().Select(c => c.Descricao).Where(d => d.StartsWith("ZZ")));
                Assert.Equal(25, new ContaDeEmailReader().ConsultaConta(a.Id).Porta);
            }
        }

        [Fact]
        public void ArquivosDaPastaFiltradosPorExtensaoETipo()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Pasta", 900001);
                var u = w.Seed(new UsuarioEntity { Nome = "ZZ Arquivista", Senha = "x", Ativo = true, IdPerfil = 1 });
                var nota = w.Seed(new TipoDeDocumento { Tipo = "Nota" });
                var foto = w.Seed(new TipoDeDocumento { Tipo = "Foto" });
                Func<string, string, int, ArquivoEntity> arquivo = (nome, ext, tipo) => w.Seed(new ArquivoEntity
                {
                    IdPasta = 900001, Nome = nome, Extensao = ext, IdTipoDeDocumento = tipo, IdUsuario = u.Id, Tamanho = 10, ArquivadoEm = new DateTime(2024, 1, 1)
                });
                var a = arquivo("a", "pdf", nota.Id); arquivo("b", "jpg", foto.Id); arquivo("c", "pdf", foto.Id);
                var leitor = new ArquivosReader();
                // With the second argument false, all three files come back even though "b" is a
                // jpg. The extension list is therefore applied only when that flag is true.
                Assert.Equal(3, leitor.ListaArquivos(900001, false, new[] { "pdf" }, null).Count);
                Assert.Equal(new[] { "a", "c" }, leitor.ListaArquivos(900001, true, new[] { "pdf" }, null).Select(x => x.Nome).OrderBy(n => n));
                // Adding the Foto type id narrows the pdf files a and c down to c, the only one of
                // type Foto.
                Assert.Equal(new[] { "c" }, leitor.ListaArquivos(900001, true, new[] { "pdf" }, new[] { foto.Id }).Select(x => x.Nome));
                Assert.Equal("Nota", leitor.ConsultaPropriedades(a.Id).NomeTipoDeDocumento);
            }
        }

        [Fact]
        public void AtribuicoesDasObrigacoesRecorrentesPorObrigacaoECliente()
        {
            using (var w = new Work(fixture))
            {
                var mensal = w.Seed(new Obrigacao { Nome = "ZZ DCTF", Periodicidade = "Mensal", Recorrente = true, Ativo = true, Dia = 15, MesInicial = 1, AnoInicial = 2024 });
                var unica = w.Seed(new Obrigacao { Nome = "ZZ ITR", Periodicidade = "Única", Recorrente = false, Ativo = true, Dia = 30, MesInicial = 9, AnoInicial = 2024 });
                var bia = w.Seed(new ClienteFornecedorEntity { Nome = "Bia", IsCliente = true, Ativo = true });
                var ari = w.Seed(new ClienteFornecedorEntity { Nome = "Ari", IsCliente = true, Ativo = true });
                w.Seed(new ClienteObrigacao { IdObrigacao = mensal.Id, IdCliente = bia.Id, Dia = 5, MesInicial = 2, AnoInicial = 2024 });
                w.Seed(new ClienteObrigacao { IdObrigacao = mensal.Id, IdCliente = ari.Id, Dia = 10, MesInicial = 3, AnoInicial = 2024 });
                w.Seed(new ClienteObrigacao { IdObrigacao = unica.Id, IdCliente = ari.Id, Dia = 30, MesInicial = 9, AnoInicial = 2024 });
                // Of the three assignments, the one to the non-recurring ITR is left out. The
                // other two come back sorted by client name, Ari before Bia.
                var itens = new AtribuicoesDeObrigacoesReader().ListaAtribuicoesDeObrigacoesRecorrentes().Itens.Where(i => i.NomeDaObrigacao.StartsWith("ZZ")).ToList();
                Assert.Equal(new[] { "Ari", "Bia" }, itens.Select(i => i.NomeDoCliente));
                // Inicio is built from the assignment's own Dia 10, MesInicial 3 and AnoInicial
                // 2024 in dd/MM/yyyy form. It does not use the obligation's day 15 and month 1.
                Assert.Equal("10/03/2024", itens[0].Inicio);
            }
        }
    }
}
