/*
 * Holds three database tests. Each runs its reader through `AtivosELavourasTests.SemCaches`. The
 * first seeds payroll events whose accounts repeat and checks that the reader lists each account
 * once. The second seeds permissions for a profile plus payables and receivables in several
 * states, and checks that the notification texts count only the bills that are still open and past
 * due. The third checks that service notes for e-mail come back grouped by client, with the
 * template's e-mail account, and that including a cancelled note makes the reader throw.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over payroll events with their accounts, the system's notifications of overdue bills and the sending of service notes by e-mail.</summary>
    [Collection("Database")]
    public class FolhaENotificacoesTests
    {
        private readonly DatabaseFixture fixture;

        public FolhaENotificacoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EventosDeFolhaComAsContasUsadasUmaVezCada()
        {
            using (var w = new Work(fixture))
            {
                ContaContabilEntity conta(string nome, int codigo) => w.Seed(new ContaContabilEntity { CodigoReduzido = codigo, Classificacao = "DN." + nome, SequenciaClassificacao = "DN." + nome, Nome = nome, Grau = 1, Natureza = "D", Ativa = true });
                var salarios = conta("Salarios", 98711);
                var aPagar = conta("Salarios a pagar", 98712);
                // Salarios is used by DN1 and DN2, and "Salarios a pagar" is used three times
                // across the two events. These repeats test that the reader removes duplicates.
                w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "DN1", Nome = "Salario", IsAtivo = true, IdContaDebitoSalarioMensal = salarios.Id, IdContaCreditoLiquidoAPagar = aPagar.Id });
                w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "DN2", Nome = "Ferias", IsAtivo = true, IdContaDebitoFerias = salarios.Id, IdContaCreditoFerias = aPagar.Id, IdContaCreditoLiquidoAPagar = aPagar.Id });
                // This event is inactive and has no accounts, yet the reader still lists it.
                w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "DN3", Nome = "Sem contas", IsAtivo = false });

                var eventos = AtivosELavourasTests.SemCaches(w, () => new EventosDeFolhaDePagamentoReader().ListaEventos());
                // The codes are sorted in the test, so only membership is asserted, not the
                // reader's order.
                Assert.Equal(new[] { "DN1", "DN2", "DN3" }, eventos.Eventos.Where(e => e.Codigo.StartsWith("DN")).Select(e => e.Codigo).OrderBy(c => c));
                var contas = eventos.Contas.Where(c => c.Id == salarios.Id || c.Id == aPagar.Id).ToList();
                // Only two accounts come back for the two seeded ids, although they are referenced
                // five times in all.
                Assert.Equal(2, contas.Count);
                Assert.Equal(98711, contas.Single(c => c.Id == salarios.Id).CodigoReduzido);
                Assert.Equal("Salarios a pagar", contas.Single(c => c.Id == aPagar.Id).Nome);
            }
        }

        [Fact]
        public void NotificacoesSoDosTitulosVencidosEmAbertoQueOPerfilPodeVer()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0, "ClienteFornecedor", 1);
                var empresa = AtivosELavourasTests.Empresa(w);
                var perfil = w.Seed(new PerfilEntity { Nome = "DN Financeiro" });
                var versao = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2099, 1, 1) });
                // For each of the two interface elements, the test makes sure a row exists and
                // then grants it to the profile under the new permission version.
                foreach (var elemento in new[] { 494, 496 })
                {
                    // Counts before inserting, so the raw `INSERT` runs only when the element row
                    // is missing and never duplicates an existing `Id`.
                    if (w.Db.ExecuteQuery<int>("SELECT COUNT(*) FROM ElementoDeInterface WHERE Id = {0}", elemento).Single() == 0)
                        w.Db.ExecuteCommand("INSERT INTO ElementoDeInterface (Id, Nome, Disponivel) VALUES ({0}, 'DN notificacao', 1)", elemento);
                    w.Seed(new PermissaoPorFuncionalidadeEntity { IdVersao = versao.Id, IdPerfil = perfil.Id, IdElementoDeInterface = elemento });
                }
                // Seeds a payable of 100 due `dias` days from today. When `pago` is positive, it
                // also records a payment of that amount on it.
                ContaAPagar pagar(string tipo, int dias, decimal pago) {
                    var c = w.Seed(new ContaAPagar { IdFornecedor = 1, IdEmpresa = empresa, IdMoeda = 1, Origem = "Manual", Tipo = tipo, NumeroDocumento = "DN", ValorPrincipal = 100m, Valor = 100m, DataEmissao = DateTime.Today.AddDays(-60), DataVencimento = DateTime.Today.AddDays(dias), DataFluxoDeCaixa = DateTime.Today });
                    if (pago > 0) w.Seed(new PagamentoDeTitulo { IdContaAPagar = c.Id, DataPagamento = DateTime.Today, ValorPrincipal = pago, ValorPago = pago });
                    return c;
                }
                // This bill is 10 days overdue and unpaid, so it counts.
                pagar("Titulo", -10, 0m);
                // This bill is 3 days overdue with only 40 of 100 paid, so it is still open and
                // counts.
                pagar("Titulo", -3, 40m);
                // This bill is overdue but fully paid, so it must not count.
                pagar("Titulo", -5, 100m);
                // This bill is due today, which is not yet overdue.
                pagar("Titulo", 0, 0m);
                // This overdue bill is of type "Previsao", not "Titulo". The expected count of 2
                // leaves it out.
                pagar("Previsao", -8, 0m);
                // This receivable is one day overdue and has no payment, so the receivables
                // message counts 1.
                w.Seed(new ContaAReceber { IdCliente = 1, IdEmpresa = empresa, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", NumeroDocumento = "DN", ValorPrincipal = 50m, DataEmissao = DateTime.Today.AddDays(-60), DataVencimento = DateTime.Today.AddDays(-1), DataFluxoDeCaixa = DateTime.Today });

                var notificacoes = AtivosELavourasTests.SemCaches(w, () => new NotificacoesDoSistemaReader().ListaNotificacoes(w.Db.IdUsuario, perfil.Id));
                Assert.Equal(new[] { "2 títulos a pagar vencidos", "1 títulos a receber vencidos" }, notificacoes.Select(n => n.Descricao));
                // The test expects an empty list for a profile id with no seeded permissions.
                Assert.Empty(new NotificacoesDoSistemaReader().ListaNotificacoes(w.Db.IdUsuario, perfil.Id + 1000));
            }
        }

        [Fact]
        public void NotasDeServicosPorEmailAgrupadasPorClienteECanceladaRecusada()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var conta = w.Seed(new ContaDeEmailEntity { Descricao = "DN Notas", ServidorSMTP = "127.0.0.1", Porta = 25, Usuario = "u", Senha = "s" });
                // The e-mail template for this company and note type points at the seeded account.
                // The reader's `ContaDeEmail` is expected to be that account.
                w.Seed(new DataAccess.entity.ModeloDeEmailEntity { Tipo = "Nota fiscal de serviços", IdEmpresa = empresa, IdConta = conta.Id, Assunto = "NFS-e", Texto = "..." });
                var ana = w.Seed(new ClienteFornecedorEntity { Nome = "DN Ana", Email = "ana@dn", IsCliente = true, Ativo = true });
                var beto = w.Seed(new ClienteFornecedorEntity { Nome = "DN Beto", Email = "beto@dn", IsCliente = true, Ativo = true });
                // Seeds a service note for the client and returns only its id. A cancellation date
                // marks it as cancelled.
                int nota(ClienteFornecedorEntity c, int numero, decimal valor, DateTime? cancelamento = null) => w.Seed(new NotaFiscalDeServicosEntity { IdEmpresa = empresa, IdCliente = c.Id, NomeDoCliente = c.Nome, NumeroDaNota = numero, CodigoDeVerificacao = "V" + numero, DataDeEmissao = new DateTime(2031, 6, 1), ValorTotalLiquido = valor, DataDoCancelamento = cancelamento }).Id;
                // Ana has two notes (100 and 30) and Beto has one. The cancelled note is kept out
                // of `ids`.
                var ids = new[] { nota(ana, 1, 100m), nota(beto, 2, 50m), nota(ana, 3, 30m) };
                var cancelada = nota(beto, 4, 10m, new DateTime(2031, 6, 2));

                var envio = AtivosELavourasTests.SemCaches(w, () => new EnvioDeNotasFiscaisDeServicosPorEmailReader().ListaNotas(ids));
                Assert.Equal("DN Notas", envio.ContaDeEmail.Descricao);
                // the reader doesn't order the clients: one group each, ana's two notes summed
                Assert.Equal(new[] { "ana@dn", "beto@dn" }, envio.Clientes.Select(c => c.Destinatarios).OrderBy(d => d));
                // Ana's group sums her two notes: 100 + 30 = 130.
                Assert.Equal(130m, envio.Clientes.Single(c => c.Destinatarios == "ana@dn").Notas.Sum(n => n.ValorTotalLiquido));
                // Adding the cancelled note makes `ListaNotas` throw a plain `Exception` with the
                // message checked on the next line.
                var erro = Assert.Throws<Exception>(() => AtivosELavourasTests.SemCaches(w, () => new EnvioDeNotasFiscaisDeServicosPorEmailReader().ListaNotas(ids.Concat(new[] { cancelada }))));
                Assert.Equal("Operação não permitida para notas canceladas!", erro.Message);
            }
        }
    }
}
