using System;
using System.Linq;
using DataAccess.Repository;
using Domain;
using Domain.Compras;
using Domain.Financeiro;
using Domain.Obrigacoes;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>NSU control of the documents received and the SPED's record of changed participants.</summary>
    [Collection("Database")]
    public class FiscaisTests
    {
        private readonly DatabaseFixture fixture;

        public FiscaisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ControleNsuDoDestinatarioAtualizado()
        {
            using (var w = new Work(fixture))
            {
                var controle = new ControleNsuBO { CnpjCpfDestinatario = "99888777000166", UltimoNsu = "000000000000010" };
                new ControleNsuRepository().SalvaControleNsu(controle);
                w.Db.SubmitChanges();
                var lido = new ControleNsuRepository().ConsultaControleNsu("99888777000166");
                lido.UltimoNsu = "000000000000042";
                new ControleNsuRepository().SalvaControleNsu(lido);
                w.Db.SubmitChanges();

                Assert.Equal("000000000000042", new ControleNsuRepository().ConsultaControleNsu("99888777000166").UltimoNsu);
                Assert.Throws<Exception>(() => new ControleNsuRepository().SalvaControleNsu(new ControleNsuBO { Id = 999999 }));
            }
        }

        [Fact]
        public void AlteracaoDeParticipanteTrazOConteudoMaisRecenteDoDia()
        {
            using (var w = new Work(fixture))
            {
                var dia = new DateTime(2024, 7, 10);
                AlteracaoParticipanteSpedBO alteracao(DateTime data, string anterior) => new AlteracaoParticipanteSpedBO { IdClienteFornecedor = 901, DataAlteracao = data, NumeroDoCampo = "03", ConteudoAnterior = anterior };
                new AlteracaoParticipanteSpedRepository().Salva(new[] { alteracao(dia, "Nome antigo"), alteracao(dia, "Nome do meio"), alteracao(dia.AddMonths(2), "Fora") });
                w.Db.SubmitChanges();

                var lida = new AlteracaoParticipanteSpedRepository().ListaAlteracoes(dia.AddDays(-1), dia.AddDays(1)).Single(a => a.IdClienteFornecedor == 901);
                Assert.Equal("Nome do meio", lida.ConteudoAnterior);
            }
        }

        [Fact]
        public void ObrigacoesAtribuidasAosClientes()
        {
            using (var w = new Work(fixture))
            {
                AtribuicaoDeObrigacaoBO atribuicao(int idObrigacao, int idCliente) => new AtribuicaoDeObrigacaoBO { IdObrigacao = idObrigacao, IdCliente = idCliente, Dia = 20, MesInicial = 1, AnoInicial = 2024 };
                new AtribuicaoDeObrigacaoRepository().Salva(atribuicao(901, 1));
                new AtribuicaoDeObrigacaoRepository().Salva(atribuicao(901, 2));
                new AtribuicaoDeObrigacaoRepository().Salva(atribuicao(902, 1));
                w.Db.SubmitChanges();

                var lida = new AtribuicaoDeObrigacaoRepository().Lista(new[] { 901 }, new[] { 1, 3 }).Single();
                Assert.Equal(1, lida.IdCliente);
                Assert.Equal(20, new AtribuicaoDeObrigacaoRepository().Lista(new[] { lida.Id }).Single().Dia);
                Assert.Throws<Exception>(() => new AtribuicaoDeObrigacaoRepository().Salva(new AtribuicaoDeObrigacaoBO { Id = 999999 }));
            }
        }

        [Fact]
        public void AlteracoesDeItensAExportarNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                AlteracaoItemSpedBO alteracao(int mes, DateTime? exportacao) => new AlteracaoItemSpedBO { IdItemDeEstoque = 901, DataAlteracao = new DateTime(2024, mes, 5), DescricaoAnterior = "Mês " + mes, DataInicial = new DateTime(2024, mes, 1), DataFinal = new DateTime(2024, mes, 28), DataExportacao = exportacao };
                new AlteracaoItemSpedRepository().Salva(alteracao(2, null));
                new AlteracaoItemSpedRepository().Salva(alteracao(1, new DateTime(2024, 1, 31)));
                new AlteracaoItemSpedRepository().Salva(alteracao(6, null));
                w.Db.SubmitChanges();

                Assert.Equal(new[] { "Mês 1", "Mês 2", "Mês 6" }, new AlteracaoItemSpedRepository().ListaAlteracoes(901).Select(a => a.DescricaoAnterior));
                var aExportar = new AlteracaoItemSpedRepository().ListaAlteracoes(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31)).Where(a => a.IdItemDeEstoque == 901);
                Assert.Equal(new[] { "Mês 2" }, aExportar.Select(a => a.DescricaoAnterior));
            }
        }
    }
}
