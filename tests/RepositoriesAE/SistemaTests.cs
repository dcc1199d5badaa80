/*
 * Round-trip tests for event queues, tax and accounting exports, interface elements, version
 * bulletins, e-mail accounts, notes and archived files, run against the database behind the shared
 * Database collection fixture. Each test opens a Work on the fixture. It then writes through a
 * repository or seeds rows directly, commits with Db.SubmitChanges, and reads the rows back
 * through the repository or straight from an entity table. Rows carry "ZZ" text markers or the id
 * 901 so that the queries can pick them out of whatever else the tables hold. xUnit runs the tests
 * of one collection one after another, so they do not race on these tables.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Administracao;
using Domain.Anotacoes;
using Domain.ContabilidadeGerencial;
using Domain.Evento;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Events to process, exports made and interface elements: what is saved or seeded comes back through the repositories.</summary>
    [Collection("Database")]
    public class SistemaTests
    {
        /// <summary>
        /// Handed in by xUnit through the Database collection. Each test passes it to its own Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public SistemaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EventosProcessadosNaoSaoListados()
        {
            using (var w = new Work(fixture))
            {
                // Both events share a creation time. The only difference is whether
                // DataEHoraDoProcessamento is set, so that field alone decides the listing.
                var criado = new DateTime(2024, 5, 1);
                var pendente = new EventoBO { Classe = "Nota", Dados = "{}", DataEHoraDaCriacao = criado, Origem = "ZZ", IdOrigem = 1 };
                var feito = new EventoBO { Classe = "Nota", Dados = "{}", DataEHoraDaCriacao = criado, DataEHoraDoProcessamento = criado, Origem = "ZZ", IdOrigem = 2 };
                new EventoRepository().SalvaEventos(new[] { pendente, feito });
                w.Db.SubmitChanges();

                // The Origem filter keeps the expected list at { 1 } however many other
                // unprocessed events exist. Event 2 has a processing date and must not appear.
                Assert.Equal(new[] { 1 }, new EventoRepository().ListaEventosNaoProcessados().Where(e => e.Origem == "ZZ").Select(e => e.IdOrigem));
                // Assert.Throws<Exception> passes only for the exact base Exception type, not for
                // a subclass, so saving an event whose Id 999999 has no row must raise exactly
                // that type.
                Assert.Throws<Exception>(() => new EventoRepository().SalvaEvento(new EventoBO { Id = 999999 }));
            }
        }

        [Fact]
        public void EventoDeIntegracaoProcessadoSaiDaFila()
        {
            using (var w = new Work(fixture))
            {
                var evento = new EventoDeIntegracaoFrotasBO { Classe = "OS", Dados = "{}", DataEHoraDaCriacao = new DateTime(2024, 5, 1), Origem = "ZZ", IdOrigem = 3 };
                // The assertions below look the event up by evento.Id, so they rely on the save
                // filling in the generated Id on this same object.
                new EventoDeIntegracaoFrotasRepository().SalvaEvento(evento);
                w.Db.SubmitChanges();
                Assert.Contains(new EventoDeIntegracaoFrotasRepository().ListaEventosNaoProcessados(), e => e.Id == evento.Id);

                // Saving the same object again, now with a processing date, must update its row,
                // because the queue is expected to drop it rather than list a second copy.
                evento.DataEHoraDoProcessamento = new DateTime(2024, 5, 2);
                new EventoDeIntegracaoFrotasRepository().SalvaEvento(evento);
                w.Db.SubmitChanges();
                Assert.DoesNotContain(new EventoDeIntegracaoFrotasRepository().ListaEventosNaoProcessados(), e => e.Id == evento.Id);
            }
        }

        [Fact]
        public void ExportacoesIRPFExcluidasSoSeTodasExistem()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 1, 31);
                // The exported numbers (4 entries, total 99) only make the row complete. The test
                // checks only whether it exists.
                var exportacao = new ExportacaoIRPFDTO { IdEmpresa = 1, DataDeRealizacao = data, DataInicial = data, DataFinal = data, NumeroDeLancamentos = 4, ValorTotal = 99 };
                new ExportacaoIRPFRepository().SalvaExportacao(exportacao);
                w.Db.SubmitChanges();

                // One unknown id (999999) in the list must make the whole call throw the base
                // Exception.
                Assert.Throws<Exception>(() => new ExportacaoIRPFRepository().ExcluiExportacoes(new[] { exportacao.Id, 999999 }));
                // The same existing id, passed alone, is then deleted and checked gone straight
                // from the entity table, so the throwing call must not have stood in the way of
                // this delete.
                new ExportacaoIRPFRepository().ExcluiExportacoes(new[] { exportacao.Id });
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ExportacaoIRPFEntity>().Any(e => e.Id == exportacao.Id));
            }
        }

        [Fact]
        public void ExportacaoEFDGuardaAFinalidade()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 2, 29);
                var exportacao = new ExportacaoEFDDTO { IdInscricaoEstadual = 8, CodigoFinalidade = "1", DataDeRealizacao = data, DataInicial = data, DataFinal = data };
                new ExportacaoEFDRepository().SalvaExportacao(exportacao);
                w.Db.SubmitChanges();
                // Read from the entity table rather than through the repository, so the check is
                // on what was actually stored for CodigoFinalidade.
                Assert.Equal("1", w.Db.GetTable<ExportacaoEFDEntity>().Where(e => e.Id == exportacao.Id).Select(e => e.CodigoFinalidade).Single());
            }
        }

        [Fact]
        public void ExportacaoContabilRegravada()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 3, 31);
                var exportacao = new ExportacaoContabilBO { IdEmpresa = 1, DataDeRealizacao = data, DataInicial = data, DataFinal = data, SistemaDeContabilidade = "ZZ", ValorTotal = 10 };
                new ExportacaoContabilRepository().SalvaExportacao(exportacao);
                w.Db.SubmitChanges();
                // The same BO, now holding its Id, is saved a second time. The row must end with
                // 25, not the first value of 10.
                exportacao.ValorTotal = 25;
                new ExportacaoContabilRepository().SalvaExportacao(exportacao);
                w.Db.SubmitChanges();
                Assert.Equal(25, w.Db.GetTable<ExportacaoContabilEntity>().Where(e => e.Id == exportacao.Id).Select(e => e.ValorTotal).Single());
            }
        }

        [Fact]
        public void ElementosDeInterfaceDisponiveis()
        {
            using (var w = new Work(fixture))
            {
                // The child row refers to the parent through the Id that the seeded parent row
                // returns, so the parent must be seeded first.
                var pai = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Menu", Disponivel = true });
                var filho = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Item", Disponivel = true, IdElementoPai = pai.Id });
                // Clears the cache for this connection's database before the reads, so that cached
                // entries built before the seed cannot answer them. The finally block clears it
                // again even if an assertion fails.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    Assert.Equal(pai.Id, new ElementoDeInterfaceRepository().ConsultaElemento(filho.Id).IdElementoPai);
                    Assert.Contains(new ElementoDeInterfaceRepository().ListaElementosDisponiveis(), e => e.Nome == "ZZ Menu");
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void BoletinsVisualizadosPeloUsuario()
        {
            using (var w = new Work(fixture))
            {
                var lido = w.Seed(new BoletimDeVersaoEntity { Versao = "9.1", Data = new DateTime(2024, 1, 10) });
                var novo = w.Seed(new BoletimDeVersaoEntity { Versao = "9.2", Data = new DateTime(2024, 2, 10) });
                // The same bulletin is registered twice for user 901. The count below expects a
                // single view row, so the repeat must not add a duplicate.
                new BoletimDeVersaoRepository().RegistraVisualizacaoDeBoletins(901, new[] { lido.Id }.ToList());
                new BoletimDeVersaoRepository().RegistraVisualizacaoDeBoletins(901, new[] { lido.Id }.ToList());

                // Only 9.1 was viewed, so 9.2 must be missing here. It still appears in the full
                // list checked two lines down.
                Assert.Equal(new[] { "9.1" }, new BoletimDeVersaoRepository().ListaBoletinsVisualizados(901).Select(b => b.Versao));
                Assert.Equal(1, w.Db.GetTable<VisualizacaoDeBoletimDeVersaoEntity>().Count(v => v.IdUsuario == 901));
                Assert.Contains(new BoletimDeVersaoRepository().ListaBoletins(), b => b.Id == novo.Id);
            }
        }

        [Fact]
        public void ContaDeEmailSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                new ContaDeEmailRepository().SalvaConta(new ContaDeEmailBO { Descricao = "Cobrança ZZ", ServidorSMTP = "127.0.0.1", Porta = 2525, Usuario = "cobranca", IsSslHabilitado = true });
                w.Db.SubmitChanges();
                // The account is found by its unique "Cobrança ZZ" description. Single throws if
                // no row or more than one row matches.
                var id = w.Db.GetTable<ContaDeEmailEntity>().Where(c => c.Descricao == "Cobrança ZZ").Select(c => c.Id).Single();
                Assert.Equal(2525, new ContaDeEmailRepository().ConsultaConta(id).Porta);

                new ContaDeEmailRepository().ExcluiConta(id);
                w.Db.SubmitChanges();
                // Once deleted, the lookup returns null rather than throwing. A second delete of
                // the same id must then throw the base Exception.
                Assert.Null(new ContaDeEmailRepository().ConsultaConta(id));
                Assert.Throws<Exception>(() => new ContaDeEmailRepository().ExcluiConta(id));
            }
        }

        [Fact]
        public void AnotacaoSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                new AnotacaoRepository().SalvaAnotacao(new AnotacaoBO { IdVinculo = 3, IdObjeto = 901, IdUsuario = w.Db.IdUsuario, DataDeCriacao = new DateTime(2024, 9, 9), Texto = "Ligar para o cliente" });
                w.Db.SubmitChanges();
                // Single expects exactly one note with IdObjeto 901 in the whole table.
                var id = w.Db.GetTable<AnotacaoEntity>().Where(a => a.IdObjeto == 901).Select(a => a.Id).Single();
                Assert.Equal("Ligar para o cliente", new AnotacaoRepository().ConsultaAnotacao(id).Texto);

                new AnotacaoRepository().ExcluiAnotacao(id);
                w.Db.SubmitChanges();
                // Deleting an id that is already gone must throw the base Exception.
                Assert.Throws<Exception>(() => new AnotacaoRepository().ExcluiAnotacao(id));
            }
        }

        [Fact]
        public void ArquivosMovidosDePasta()
        {
            using (var w = new Work(fixture))
            {
                // Seeds two folders and keeps their ids in seed order. pastas[0] is where the
                // files start, and pastas[1] is where they are moved.
                var pastas = new[] { "ZZ 1", "ZZ 7" }.Select(nome => w.Seed(new PastaEntity { Nome = nome }).Id).ToList();
                // A local helper that builds the same file in the first folder, with only the name
                // changing between calls.
                ArquivoBO arquivo(string nome) => new ArquivoBO { Nome = nome, Extensao = "pdf", Tamanho = 10, IdTipoDeDocumento = 1, IdUsuario = w.Db.IdUsuario, ArquivadoEm = new DateTime(2024, 1, 1), Origem = "ZZ", IdPasta = pastas[0] };
                new ArquivoRepository().Salva(new[] { arquivo("a"), arquivo("b") });
                w.Db.SubmitChanges();
                // The "ZZ" origin picks out the two files just saved, with their ids in database
                // order.
                var ids = w.Db.GetTable<ArquivoEntity>().Where(a => a.Origem == "ZZ").Select(a => a.Id).ToList();

                // No SubmitChanges runs between AlteraPasta and Lista, or between Exclui and
                // Lista. The assertions rely on those changes being visible to the following reads
                // anyway.
                new ArquivoRepository().AlteraPasta(ids, pastas[1]);
                // IdPasta is nullable, so the expected values are int? for both files. Both must
                // now point at pastas[1].
                Assert.Equal(new int?[] { pastas[1], pastas[1] }, new ArquivoRepository().Lista(ids).Select(a => a.IdPasta));
                new ArquivoRepository().Exclui(ids);
                Assert.Empty(new ArquivoRepository().Lista(ids));
                // The single-id overload of Exclui must throw the base Exception for a file that
                // the list delete has already removed.
                Assert.Throws<Exception>(() => new ArquivoRepository().Exclui(ids[0]));
            }
        }
    }
}
