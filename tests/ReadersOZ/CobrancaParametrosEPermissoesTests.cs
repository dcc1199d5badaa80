/*
 * Checks four readers against rows seeded inside each test: collection occurrences limited to the
 * current user's authorized accounts and to a period, the fleet-integration and purchase-order
 * e-mail settings assembled from system parameters and linked records, system parameters looked up
 * by name, and permissions taken from the last permission version. Each test seeds its own rows
 * and then reads them back. All but the permission test wrap the reader call in SemCaches,
 * imported statically from VendasEAdiantamentosTests. Assertions filter or pick out the seeded ids
 * and names, so rows already in the database do not change the outcome.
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
    /// <summary>Readers O to Z over collection returns, settings and permissions: collection occurrences of the user's accounts,
    /// the fleet-integration and purchase-order e-mail settings, system parameters and the profile's permissions.</summary>
    [Collection("Database")]
    public class CobrancaParametrosEPermissoesTests
    {
        private readonly DatabaseFixture fixture;

        public CobrancaParametrosEPermissoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OcorrenciasDasContasDoUsuarioGravadasNoPeriodoEContasNaoAutorizadas()
        {
            using (var w = new Work(fixture))
            {
                // Before any account is authorized for w.Db.IdUsuario, the reader throws a plain
                // Exception even with no period given, and the test checks the exact message.
                var erro = Assert.Throws<Exception>(() => SemCaches(w, () => new OcorrenciaDeCobrancaReader().ListaOcorrencias(null, null)));
                Assert.Equal("Nenhum conta de cobrança autorizada ao usuário!", erro.Message);

                ContaCorrenteEntity conta(string nome) => w.Seed(new ContaCorrenteEntity { IdEmpresa = 1, Nome = nome, IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                var autorizada = conta("OZ Cobrança");
                var alheia = conta("OZ Alheia");
                // Only autorizada gets a permission row for the current user; alheia stays
                // unauthorized so that its occurrence can be shown to be dropped.
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = autorizada.Id, IdUsuario = w.Db.IdUsuario });
                // Each occurrence gets its own return file named "OZ" plus the day, with recording
                // date and occurrence date both on that day of February 2024; that name is what
                // NomeDoArquivo is later checked against.
                void ocorrencia(string nossoNumero, ContaCorrenteEntity conta, int dia)
                {
                    var arquivo = w.Seed(new ArquivoDeRetornoDeCobrancaEntity { IdContaCorrente = conta.Id, Sequencia = dia, Nome = "OZ" + dia, DataDaGravacao = new DateTime(2024, 2, dia), DataDaImportacao = new DateTime(2024, 2, 20), IdUsuario = w.Db.IdUsuario });
                    w.Seed(new OcorrenciaDeCobrancaEntity { IdArquivo = arquivo.Id, NossoNumero = nossoNumero, IsPagamento = true, Codigo = "06", DataDaOcorrencia = new DateTime(2024, 2, dia), ValorPrincipal = 300 });
                }
                // Of these four, N1 falls before the 5 Feb start, N3 is on the unauthorized
                // account, and only N2 and N4 remain.
                ocorrencia("N1", autorizada, 1);
                ocorrencia("N3", alheia, 10);
                ocorrencia("N2", autorizada, 10);
                ocorrencia("N4", autorizada, 12);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Sacado", IsCliente = true, Ativo = true });
                var titulo = w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = 1, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = 300, DataEmissao = new DateTime(2024, 1, 2), DataVencimento = new DateTime(2024, 2, 9), DataFluxoDeCaixa = new DateTime(2024, 2, 9) });
                // The bank slip shares nosso número N2 and the authorized account with the
                // receivable. That is how the N2 occurrence picks up the client name, the 300
                // value and the receivable id, while N4 has no slip.
                w.Seed(new BoletoBancarioEntity { IdContaAReceber = titulo.Id, IdContaCorrente = autorizada.Id, NossoNumero = "N2", Valor = 300, DataDoDocumento = new DateTime(2024, 1, 2), DataDeVencimento = new DateTime(2024, 2, 9) });

                var ocorrencias = SemCaches(w, () => new OcorrenciaDeCobrancaReader().ListaOcorrencias(new DateTime(2024, 2, 5), new DateTime(2024, 2, 15)));
                Assert.Equal(new[] { "N2", "N4" }, ocorrencias.Select(o => o.NossoNumero));
                Assert.Equal(("OZ Sacado", 300m, titulo.Id, "OZ10"), (ocorrencias[0].NomeDoCliente, ocorrencias[0].Valor.Value, ocorrencias[0].IdContaAReceber.Value, ocorrencias[0].NomeDoArquivo));
                // With no matching slip, N4 is still listed, but its receivable id stays null.
                Assert.Null(ocorrencias[1].IdContaAReceber);
            }
        }

        [Fact]
        public void ParametrosDaIntegracaoDeFrotasEDoEmailDeOrdemDeCompra()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 2, 1);
                var pecas = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Peças", Ativo = true });
                var email = w.Seed(new ContaDeEmailEntity { Descricao = "OZ Compras", ServidorSMTP = "127.0.0.1", Porta = 2525, Usuario = "compras@oz", Senha = "s" });
                void parametro(string nome, string valor) => w.Parametro(nome, valor);
                // Only the parts item, e-mail account, interval and reading-active parameters are
                // set. The services item name is therefore expected to be null and notification
                // inactive, while "S" makes LeituraAtiva true and "15" becomes the interval.
                parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", pecas.Id.ToString());
                parametro("DORNEVO_ID_CONTA_DE_EMAIL", email.Id.ToString());
                parametro("DORNEVO_INTERVALO_ENTRE_LEITURAS", "15");
                parametro("DORNEVO_LEITURA_ATIVA", "S");
                parametro("ID_CONTA_EMAIL_ORDENS_DE_COMPRA", email.Id.ToString());
                parametro("ASSUNTO_DE_EMAIL_DE_ORDEM_DE_COMPRA", "OZ Pedido");
                // The origin for client 2 is seeded before the one for client 1, so the expected
                // order follows seeding order rather than client id.
                var segunda = w.Seed(new OrigemDeIntegracaoEntity { NomeDoServidor = "127.0.0.1", NomeDoBancoDeDados = "OZ2", IdCliente = 2 });
                var primeira = w.Seed(new OrigemDeIntegracaoEntity { NomeDoServidor = "127.0.0.1", NomeDoBancoDeDados = "OZ1", IdCliente = 1 });

                var frotas = SemCaches(w, () => new ParametrosDeIntegracaoFrotasReader().ConsultaParametros());
                Assert.Equal(("OZ Peças", null, "OZ Compras"), (frotas.NomeDoItemDeEstoquePecas, frotas.NomeDoItemDeEstoqueServicos, frotas.NomeDaContaDeEmail));
                Assert.Equal((15, true, false), (frotas.IntervaloEntreLeituras, frotas.LeituraAtiva, frotas.NotificacaoAtiva));
                // Keeping only ids at or above segunda.Id drops origins that existed before the
                // test.
                Assert.Equal(new[] { segunda.Id, primeira.Id }, frotas.Origens.Select(o => o.Id).Where(i => i >= segunda.Id));

                var parametros = SemCaches(w, () => new ParametrosParaEmailReader().ConsultaParametrosParaEmailDeOrdemDeCompra());
                // Sender and host come from the e-mail account named by
                // ID_CONTA_EMAIL_ORDENS_DE_COMPRA (its Usuario and ServidorSMTP), while the
                // subject comes from its own parameter.
                Assert.Equal(("compras@oz", "127.0.0.1", 2525, "OZ Pedido"), (parametros.Remetente, parametros.Host, parametros.Porta, parametros.Assunto));
            }
        }

        [Fact]
        public void ParametrosDeSistemaPorNome()
        {
            using (var w = new Work(fixture))
            {
                // B is seeded before A, so the A-then-B result shows the list is sorted by name,
                // not by insertion.
                var b = w.Seed(new ParametroDeSistemaEntity { Nome = "ZZ_OZ_B", Valor = "2", Descricao = "Segundo" });
                w.Seed(new ParametroDeSistemaEntity { Nome = "ZZ_OZ_A", Valor = "1" });

                var reader = new ParametroDeSistemaReader();
                var lista = SemCaches(w, () => reader.ListaParametros()).Where(p => p.Nome.StartsWith("ZZ_OZ_")).ToList();
                Assert.Equal(new[] { "ZZ_OZ_A", "ZZ_OZ_B" }, lista.Select(p => p.Nome));
                Assert.Equal((b.Id, "2", "Segundo"), SemCaches(w, () => { var p = reader.ConsultaParametro("ZZ_OZ_B"); return (p.Id, p.Valor, p.Descricao); }));
                Assert.Null(SemCaches(w, () => reader.ConsultaParametro("ZZ_OZ_INEXISTENTE")));
            }
        }

        [Fact]
        public void PermissoesDoPerfilNaUltimaVersaoDosElementosDisponiveis()
        {
            using (var w = new Work(fixture))
            {
                var perfil = w.Seed(new PerfilEntity { Nome = "OZ Perfil" });
                ElementoDeInterfaceEntity elemento(string nome, bool disponivel) => w.Seed(new ElementoDeInterfaceEntity { Nome = nome, Disponivel = disponivel });
                var caixa = elemento("OZ Caixa", true);
                var contas = elemento("OZ Contas", true);
                var oculto = elemento("OZ Oculto", false);
                // atual is both seeded after antiga and dated after it, so it is the last version
                // whichever of the two the reader goes by.
                var antiga = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2032, 1, 1) });
                var atual = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2032, 2, 1) });
                void permite(VersaoDePermissaoPorFuncionalidadeEntity versao, ElementoDeInterfaceEntity e, int idPerfil) => w.Seed(new PermissaoPorFuncionalidadeEntity { IdVersao = versao.Id, IdPerfil = idPerfil, IdElementoDeInterface = e.Id });
                // The profile has contas only in the old version and caixa plus oculto in the
                // current one. Profile 1 has contas in the current version, which shows the
                // element itself is still returned when permitted there.
                permite(antiga, contas, perfil.Id);
                permite(atual, caixa, perfil.Id);
                permite(atual, oculto, perfil.Id);
                permite(atual, contas, 1);

                var reader = new PermissaoPorFuncionalidadeReader();
                // Only caixa survives: contas belongs to a superseded version, and oculto is
                // marked unavailable.
                Assert.Equal(new[] { caixa.Id }, reader.ListaPermissoes(perfil.Id).Select(p => p.IdElementoDeInterface));
                // A single-element lookup follows the same rule: contas, permitted to this profile
                // only in antiga, returns null, while profile 1 finds it in atual.
                Assert.Null(reader.ConsultaPermissao(perfil.Id, contas.Id));
                Assert.Equal(atual.Id, reader.ConsultaPermissao(1, contas.Id).IdVersao);
            }
        }
    }
}
