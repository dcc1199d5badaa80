/*
 * Checks the scheduled-obligations reader and the maintenance-rule reader. Tests seed either a
 * client's obligations or an asset with maintenance types and rules, then read them back. The
 * obligation queries are expected to return the period's items plus earlier items still open,
 * optionally narrowed to one user. The notification list is expected to return the open items
 * whatever their date.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Obrigações agendadas (agenda de clientes e usuários) e regras de manutenção dos bens.</summary>
    [Collection("Database")]
    public class AgendaEManutencaoTests
    {
        private readonly DatabaseFixture fixture;

        public AgendaEManutencaoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ObrigacoesAgendadasTrazemAsDoPeriodoEAsAindaAbertas()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente Agenda", Ativo = true });
                // Local helper that seeds an obligation for the one client with the given date,
                // situation and user.
                ObrigacaoAgendadaEntity Agenda(string nome, DateTime data, string situacao, int? usuario) => w.Seed(new ObrigacaoAgendadaEntity
                    { IdCliente = cliente.Id, IdObrigacao = 1, IdUsuario = usuario, Nome = nome, DataAgendada = data, Situacao = situacao });
                // Against February 2032 the four cases are: open and earlier, concluded and
                // earlier, inside the month, and open and later.
                Agenda("ZZ atrasada", new DateTime(2032, 1, 5), "Em aberto", 7);
                Agenda("ZZ antiga", new DateTime(2032, 1, 6), "Concluída", 7);
                Agenda("ZZ do mês", new DateTime(2032, 2, 10), "Concluída", 8);
                Agenda("ZZ futura", new DateTime(2032, 4, 1), "Em aberto", 7);

                var doMes = new ObrigacoesAgendadasReader().ListaObrigacoesAgendadas(new DateTime(2032, 2, 1), new DateTime(2032, 2, 28), null).Where(o => o.Nome.StartsWith("ZZ")).ToList();
                // Only the open earlier item and the February item come back, in date order; the
                // concluded January item and the April item do not.
                Assert.Equal(new[] { "ZZ atrasada", "ZZ do mês" }, doMes.Select(o => o.Nome));
                Assert.Equal("ZZ Cliente Agenda", doMes[0].NomeDoCliente);
                var doUsuario = new ObrigacoesAgendadasReader().ListaObrigacoesAgendadas(new DateTime(2032, 2, 1), new DateTime(2032, 2, 28), 8);
                // User 8 owns only the February item, so user 7's open January item drops out.
                Assert.Equal("ZZ do mês", Assert.Single(doUsuario.Where(o => o.Nome.StartsWith("ZZ"))).Nome);
                // Notification takes the open items whatever their date: January and April.
                Assert.Equal(new[] { "ZZ atrasada", "ZZ futura" }, new ObrigacoesAgendadasReader().ListaObrigacoesParaNotificacaoDeUsuarios().Where(o => o.Nome.StartsWith("ZZ")).Select(o => o.Nome));
            }
        }

        [Fact]
        public void RegraDeManutencaoTrazOBemEOTipoDeManutencao()
        {
            using (var w = new Work(fixture))
            {
                var trator = w.Seed(new ItemDeImobilizadoEntity { Descricao = "ZZ Trator 7", DataDeAquisicao = new DateTime(2030, 1, 1) });
                var oleo = w.Seed(new TipoDeManutencaoEntity { Descricao = "ZZ Troca de óleo", IsAtivo = true });
                var filtro = w.Seed(new TipoDeManutencaoEntity { Descricao = "ZZ Filtro de ar", IsAtivo = true });
                w.Seed(new RegraDeManutencaoEntity { IdItemDeImobilizado = trator.Id, IdTipoDeManutencao = oleo.Id, TipoDeCiclo = "Horas", Ciclo = 250, HorasPrimeiraOcorrencia = 100, IsAtiva = true });
                var regra = w.Seed(new RegraDeManutencaoEntity { IdItemDeImobilizado = trator.Id, IdTipoDeManutencao = filtro.Id, TipoDeCiclo = "Dias", Ciclo = 90, IsAtiva = false });

                // The second rule, inactive and on a 90-day cycle, is read with the asset and
                // maintenance-type descriptions filled in.
                var lida = new RegraDeManutencaoReader().Consulta(regra.Id);
                Assert.Equal("ZZ Trator 7", lida.DescricaoDoItemDeImobilizado);
                Assert.Equal("ZZ Filtro de ar", lida.DescricaoDoTipoDeManutencao);
                Assert.Equal(90, lida.Ciclo);
                Assert.False(lida.IsAtiva);
                Assert.Null(new RegraDeManutencaoReader().Consulta(-1));
            }
        }
    }
}
