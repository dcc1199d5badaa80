/*
 * Checks a group of listing and lookup readers over registration and fiscal data, one reader or
 * pair of readers per test. Each test seeds its own rows under a company from
 * AtivosELavourasTests.Empresa, and most mark them with a "DN" name prefix or far-off ids and
 * dates, so rows already in the shared database can be filtered out of the assertions. Listing
 * calls go through AtivosELavourasTests.SemCaches, while single lookups call the reader directly.
 * The bank-matching test needs no company, because it seeds movements straight onto fixed
 * current-account ids.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over registrations and fiscal records: storage places, state registrations, NF-e voidings,
    /// RPS batches, IRPF entries, year closings and bank-matching of financial movements.</summary>
    [Collection("Database")]
    public class LocaisEInscricoesTests
    {
        private readonly DatabaseFixture fixture;

        public LocaisEInscricoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LocaisPermitidosAoUsuarioPorNome()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // Each storage place is named "DN ..." with a letter that fixes the expected order
                // by name.
                LocalDeArmazenagemEntity local(string nome) => w.Seed(new LocalDeArmazenagemEntity { Nome = nome, IdEmpresa = empresa, ArmazenaGraos = true });
                var silo = local("DN b Silo");
                var armazem = local("DN a Armazem");
                var outro = local("DN c Outro");
                void permite(LocalDeArmazenagemEntity l, int usuario) => w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = l.Id, IdUsuario = usuario });
                permite(silo, w.Db.IdUsuario);
                permite(armazem, w.Db.IdUsuario);
                // User 98765 is a second user; the place allowed only to that user is a control
                // that must not be listed for the current user.
                permite(armazem, 98765);
                permite(outro, 98765);

                var locais = AtivosELavourasTests.SemCaches(w, () => new LocalDeArmazenagemReader().ListaLocaisPermitidos()).Where(l => l.Nome.StartsWith("DN ")).ToList();
                // Only places the current user may use come back, sorted by name, so "DN a
                // Armazem" comes before "DN b Silo".
                Assert.Equal(new[] { armazem.Id, silo.Id }, locais.Select(l => l.Id));
                // The warehouse lists both users allowed on it; sorting on "is not the current
                // user" puts the current user first, since false sorts before true.
                Assert.Equal(new[] { w.Db.IdUsuario, 98765 }, locais[0].IdsUsuariosAutorizados.OrderBy(i => i != w.Db.IdUsuario));
            }
        }

        [Fact]
        public void InscricaoPeloNumeroSemPontuacaoENumeroAusenteRecusado()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // Inscrições are stored with punctuation in Numero and named "DN " plus that
                // number, for filtering below.
                InscricaoEstadualEntity inscricao(string numero) => w.Seed(new InscricaoEstadualEntity { Numero = numero, IdEmpresa = empresa, Nome = "DN " + numero, Ativa = true, SerieNF = "1", AmbienteNFe = "", ModoNFe = "" });
                inscricao("98.700.111-1");
                var procurada = inscricao("98.700.222-2");
                w.Seed(new InutilizacaoDeNFesEntity { Data = new DateTime(2024, 3, 1), IdInscricaoEstadual = procurada.Id, ModeloNFe = "55", SerieNFe = "1", NumeroInicialNFe = 10, NumeroFinalNFe = 12, Justificativa = "salto de numeracao", Situacao = "Homologada" });

                // Looking up the digits only, "987002222", finds the punctuated "98.700.222-2".
                Assert.Equal(procurada.Id, new InscricaoEstadualReader().ConsultaInscricao("987002222").Id);
                Assert.Equal(2, AtivosELavourasTests.SemCaches(w, () => new InscricaoEstadualReader().ListaInscricoes()).Count(i => i.Nome.StartsWith("DN 98.700")));
                var inutilizacao = Assert.Single(AtivosELavourasTests.SemCaches(w, () => new InutilizacaoDeNFesReader().ListaInutilizacoes()), i => i.IdInscricaoEstadual == procurada.Id);
                // The voiding row reports the inscrição's number as stored, punctuation included.
                Assert.Equal("98.700.222-2", inutilizacao.NumeroDaInscricaoEstadual);
                // Assert.Throws needs the exact type, so a null number must raise Exception itself
                // and not a subclass.
                Assert.Throws<Exception>(() => new InscricaoEstadualReader().ConsultaInscricao((string)null));
            }
        }

        [Fact]
        public void LotesDeRPSRecebidosNoPeriodoAteOFimDoUltimoDia()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // The Id is set to the batch number, so each batch is seeded with a fixed key.
                void lote(int numero, DateTime recebimento) => w.Seed(new LoteDeRPSEntity { Id = numero, IdEmpresa = empresa, NumeroDoLote = numero, DataRecebimento = recebimento, NumeroProtocolo = "P" + numero, Situacao = 1 });
                // Four receptions around an April 2031 filter: April 30 at 23:00 and April 1 at
                // midnight are inside; May 1 at 00:30 and March 31 at 23:59 are outside.
                lote(98701, new DateTime(2031, 4, 30, 23, 0, 0));
                lote(98702, new DateTime(2031, 4, 1));
                lote(98703, new DateTime(2031, 5, 1, 0, 30, 0));
                lote(98704, new DateTime(2031, 3, 31, 23, 59, 0));

                var lotes = AtivosELavourasTests.SemCaches(w, () => new LoteDeRPSReader().ListaLotes(new DateTime(2031, 4, 1), new DateTime(2031, 4, 30)));
                // The 23:00 batch shows that the last day counts until its end, not only up to its
                // midnight.
                Assert.Equal(new[] { 98701, 98702 }, lotes.Select(l => l.NumeroDoLote).OrderBy(n => n));
            }
        }

        [Fact]
        public void LancamentoIRPFDeEncerramentoDoAnoComPartidasEEncerramentoContabilPorEmpresa()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // Every entry is dated December 31 of its year for 300; only the flag and the year
                // vary.
                LancamentoIRPFEntity lancamento(int ano, bool encerramento) => w.Seed(new LancamentoIRPFEntity { IdEmpresa = empresa, DataReferencia = new DateTime(ano, 12, 31), NumeroDocumento = "", Historico = "DN", Valor = 300m, IsEncerramentoDeExercicio = encerramento, DataEHoraAtualizacao = DateTime.Now });
                lancamento(2031, false);
                var encerramento = lancamento(2031, true);
                // Three candidates: a non-closing entry for 2031, the closing entry for 2031 and a
                // closing entry for 2030, so the lookup must match both year and flag.
                lancamento(2030, true);
                void partida(string natureza, decimal valor) => w.Seed(new PartidaIRPFEntity { IdLancamento = encerramento.Id, IdContaIRPF = 1, Natureza = natureza, Historico = "", Valor = valor });
                // The closing entry gets one debit of 300 balanced by credits of 100 and 200.
                partida("D", 300m);
                partida("C", 100m);
                partida("C", 200m);
                var ano = w.Seed(new AnoAgricolaEntity { AnoFormatado = "2031/2032", DataInicial = new DateTime(2031, 7, 1), DataFinal = new DateTime(2032, 6, 30) });
                // An accounting entry with Origem "EncerramentoDeExercicio" on the agricultural
                // year's last day marks the company closed for that year.
                w.Seed(new LancamentoContabilEntity { IdEmpresa = empresa, IdAnoAgricola = ano.Id, DataReferencia = new DateTime(2032, 6, 30), Origem = "EncerramentoDeExercicio", Valor = 1, DataEHoraAtualizacao = DateTime.Now });

                var lido = new LancamentoIRPFReader().ConsultaLancamentoDeEncerramentoDeExercicio(2031, empresa);
                Assert.Equal(encerramento.Id, lido.Id);
                Assert.Equal(new[] { "D", "C", "C" }, lido.Partidas.Select(p => p.Natureza));
                Assert.Equal(300m, lido.Partidas.Where(p => p.Natureza == "C").Sum(p => p.Valor));
                // No closing entry exists for 2029, so the lookup returns null.
                Assert.Null(new LancamentoIRPFReader().ConsultaLancamentoDeEncerramentoDeExercicio(2029, empresa));
                Assert.Equal("Encerrado", AtivosELavourasTests.SemCaches(w, () => new EncerramentoDeAnoExercicioReader().ListaEncerramentos(ano.Id)).Single(e => e.IdEmpresa == empresa).Situacao);
                // A year id with no such entry still lists the company, as "Não encerrado".
                Assert.Equal("Não encerrado", AtivosELavourasTests.SemCaches(w, () => new EncerramentoDeAnoExercicioReader().ListaEncerramentos(ano.Id + 1000)).Single(e => e.IdEmpresa == empresa).Situacao);
            }
        }

        [Fact]
        public void MovimentacoesCorrespondentesTresDiasEmTornoDosLancamentosBancarios()
        {
            using (var w = new Work(fixture))
            {
                // Seeds an outflow on the given May 2024 day; the default account is the one
                // matched, and any other id is a control.
                void mov(int dia, decimal valor, int conta = 987101) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = conta, Data = new DateTime(2024, 5, dia), DataVencimento = new DateTime(2024, 5, dia), Natureza = "SAIDA", Valor = valor, Descricao = "DN", Situacao = "N", Origem = "Direta", NomeFavorecido = "", NumeroDoDocumento = "", NumeroDoDocumentoBancario = "" });
                mov(6, 1m);
                mov(7, 2m);
                mov(15, 3m);
                mov(18, 4m);
                mov(19, 5m);
                // The 10th on the other account sits on a statement date but belongs to another
                // account, so it must be left out.
                mov(10, 6m, 987102);
                var extrato = new[] { 10, 15 }.Select(d => new LancamentoBancarioDTO { Data = new DateTime(2024, 5, d) }).ToList();

                var correspondentes = new MovimentacaoFinanceiraReader().ListaMovimentacoesCorrespondentes(987101, extrato);
                // Traced for statement dates 10 and 15: the 7th lies three days before the 10th,
                // and the 15th and 18th lie within three days of the 15th; the 6th and 19th are
                // four days away and excluded.
                Assert.Equal(new[] { 2m, 3m, 4m }, correspondentes.Select(m => m.Valor).OrderBy(v => v));
            }
        }
    }
}
