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
                var erro = Assert.Throws<Exception>(() => SemCaches(w, () => new OcorrenciaDeCobrancaReader().ListaOcorrencias(null, null)));
                Assert.Equal("Nenhum conta de cobrança autorizada ao usuário!", erro.Message);

                ContaCorrenteEntity conta(string nome) => w.Seed(new ContaCorrenteEntity { IdEmpresa = 1, Nome = nome, IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                var autorizada = conta("OZ Cobrança");
                var alheia = conta("OZ Alheia");
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = autorizada.Id, IdUsuario = w.Db.IdUsuario });
                void ocorrencia(int id, int idConta, int dia) => w.Db.ExecuteCommand("INSERT INTO view_ocorrenciaDeCobranca (Id, IdArquivo, IdContaCorrente, DataDaGravacao, DataDaImportacao, DataDaOcorrencia, IsPagamento, SequenciaDoArquivo, NossoNumero) VALUES ({0}, 1, {1}, {2}, {2}, {2}, 1, 1, {3})", id, idConta, new DateTime(2024, 2, dia), "N" + id);
                ocorrencia(987891, autorizada.Id, 1);
                ocorrencia(987893, autorizada.Id, 12);
                ocorrencia(987892, autorizada.Id, 10);
                ocorrencia(987894, alheia.Id, 10);

                var ocorrencias = SemCaches(w, () => new OcorrenciaDeCobrancaReader().ListaOcorrencias(new DateTime(2024, 2, 5), new DateTime(2024, 2, 15)));
                Assert.Equal(new[] { "N987892", "N987893" }, ocorrencias.Select(o => o.NossoNumero));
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
                parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", pecas.Id.ToString());
                parametro("DORNEVO_ID_CONTA_DE_EMAIL", email.Id.ToString());
                parametro("DORNEVO_INTERVALO_ENTRE_LEITURAS", "15");
                parametro("DORNEVO_LEITURA_ATIVA", "S");
                parametro("ID_CONTA_EMAIL_ORDENS_DE_COMPRA", email.Id.ToString());
                parametro("ASSUNTO_DE_EMAIL_DE_ORDEM_DE_COMPRA", "OZ Pedido");
                var segunda = w.Seed(new OrigemDeIntegracaoEntity { NomeDoServidor = "127.0.0.1", NomeDoBancoDeDados = "OZ2", IdCliente = 2 });
                var primeira = w.Seed(new OrigemDeIntegracaoEntity { NomeDoServidor = "127.0.0.1", NomeDoBancoDeDados = "OZ1", IdCliente = 1 });

                var frotas = SemCaches(w, () => new ParametrosDeIntegracaoFrotasReader().ConsultaParametros());
                Assert.Equal(("OZ Peças", null, "OZ Compras"), (frotas.NomeDoItemDeEstoquePecas, frotas.NomeDoItemDeEstoqueServicos, frotas.NomeDaContaDeEmail));
                Assert.Equal((15, true, false), (frotas.IntervaloEntreLeituras, frotas.LeituraAtiva, frotas.NotificacaoAtiva));
                Assert.Equal(new[] { segunda.Id, primeira.Id }, frotas.Origens.Select(o => o.Id).Where(i => i >= segunda.Id));

                var parametros = SemCaches(w, () => new ParametrosParaEmailReader().ConsultaParametrosParaEmailDeOrdemDeCompra());
                Assert.Equal(("compras@oz", "127.0.0.1", 2525, "OZ Pedido"), (parametros.Remetente, parametros.Host, parametros.Porta, parametros.Assunto));
            }
        }

        [Fact]
        public void ParametrosDeSistemaPorNome()
        {
            using (var w = new Work(fixture))
            {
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
                var antiga = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2032, 1, 1) });
                var atual = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2032, 2, 1) });
                void permite(VersaoDePermissaoPorFuncionalidadeEntity versao, ElementoDeInterfaceEntity e, int idPerfil) => w.Seed(new PermissaoPorFuncionalidadeEntity { IdVersao = versao.Id, IdPerfil = idPerfil, IdElementoDeInterface = e.Id });
                permite(antiga, contas, perfil.Id);
                permite(atual, caixa, perfil.Id);
                permite(atual, oculto, perfil.Id);
                permite(atual, contas, 1);

                var reader = new PermissaoPorFuncionalidadeReader();
                Assert.Equal(new[] { caixa.Id }, reader.ListaPermissoes(perfil.Id).Select(p => p.IdElementoDeInterface));
                Assert.Null(reader.ConsultaPermissao(perfil.Id, contas.Id));
                Assert.Equal(atual.Id, reader.ConsultaPermissao(1, contas.Id).IdVersao);
            }
        }
    }
}
