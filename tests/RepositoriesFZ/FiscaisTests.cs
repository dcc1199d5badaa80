/*
 * Exercises the fiscal repositories against the shared "Database" fixture. Each test runs inside a
 * Work scope and flushes staged changes with w.Db.SubmitChanges before reading them back through
 * the repositories or directly from w.Db tables.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.Compras;
using Domain.Vendas;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Invoice number voidings, operation natures and the levels of the chart of accounts.</summary>
    [Collection("Database")]
    public class FiscaisTests
    {
        private readonly DatabaseFixture fixture;

        public FiscaisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void InutilizacaoGuardaOXmlRecebido()
        {
            using (var w = new Work(fixture))
            {
                var inutilizacao = new InutilizacaoDeNFesBO { Data = new DateTime(2024, 5, 2), IdInscricaoEstadual = 901, ModeloNFe = "55", SerieNFe = "1", NumeroInicialNFe = 10, NumeroFinalNFe = 12, Justificativa = "Falha na numeração", Situacao = "Homologada", ArquivoXml = "<retInutNFe/>" };
                new InutilizacaoDeNFesRepository().SalvaInutilizacao(inutilizacao);
                w.Db.SubmitChanges();
                var lida = new InutilizacaoDeNFesRepository().ConsultaInutilizacao(w.Db.GetTable<InutilizacaoDeNFesEntity>().Where(i => i.IdInscricaoEstadual == 901).Select(i => i.Id).Single());
                // The XML is cleared on the reloaded object before saving again. The stored XML is
                // then expected to survive, while Situacao changes.
                lida.ArquivoXml = null;
                lida.Situacao = "Registrada";
                new InutilizacaoDeNFesRepository().SalvaInutilizacao(lida);
                w.Db.SubmitChanges();

                var regravada = new InutilizacaoDeNFesRepository().ConsultaInutilizacao(lida.Id);
                Assert.Equal("Registrada", regravada.Situacao);
                // The raw table read proves that a null ArquivoXml on save leaves the stored file
                // untouched.
                Assert.Equal("<retInutNFe/>", w.Db.GetTable<InutilizacaoDeNFesEntity>().Where(i => i.Id == lida.Id).Select(i => i.ArquivoXml).Single());
            }
        }

        [Fact]
        public void NaturezasDeOperacaoPorDescricao()
        {
            using (var w = new Work(fixture))
            {
                new NaturezaDeOperacaoRepository().Salva(new NaturezaDeOperacaoBO { Nome = "Venda ZZ", Descricao = "ZZ B", IsAtiva = true, Cfop = 5101 });
                new NaturezaDeOperacaoRepository().Salva(new NaturezaDeOperacaoBO { Nome = "Remessa ZZ", Descricao = "ZZ A", IsAtiva = true, Cfop = 5949 });
                w.Db.SubmitChanges();

                var naturezas = new NaturezaDeOperacaoRepository().Lista().Where(n => n.Descricao.StartsWith("ZZ ")).ToList();
                // The list is ordered by Descricao, so "ZZ A" (Remessa) comes before "ZZ B"
                // (Venda) and naturezas[1] is the 5101 nature.
                Assert.Equal(new[] { "Remessa ZZ", "Venda ZZ" }, naturezas.Select(n => n.Nome));
                var comPool = new NaturezaDeOperacaoRepository();
                comPool.CriaPool();
                Assert.Equal(5101, comPool.Consulta(naturezas[1].Id).Cfop);
                // Deleting a nonexistent id must throw.
                Assert.Throws<Exception>(() => new NaturezaDeOperacaoRepository().Exclui(-1));
            }
        }

        [Fact]
        public void MaiorGrauDoPlanoDeContas()
        {
            using (var w = new Work(fixture))
            {
                // Degree 902 is seeded before 901, so the ascending order checked below cannot
                // come from insertion order.
                w.Seed(new GrauDeContaContabil { Grau = 902, Digitos = 3 });
                var primeiro = w.Seed(new GrauDeContaContabil { Grau = 901, Digitos = 1 });

                Assert.Equal(902, new GrauDeContaContabilRepository().ConsultaMaiorGrau());
                // Only degrees above 900 are compared, which leaves out rows already in the
                // database.
                Assert.Equal(new[] { 901, 902 }, new GrauDeContaContabilRepository().ListaGraus().Select(g => g.Grau).Where(g => g > 900));
                new GrauDeContaContabilRepository().ExcluiGrau(primeiro.Id);
                w.Db.SubmitChanges();
                Assert.Null(new GrauDeContaContabilRepository().ConsultaGrau(primeiro.Id));
            }
        }

        [Fact]
        public void ResumosDeNFePelaChaveDeAcesso()
        {
            using (var w = new Work(fixture))
            {
                ResumoNFeBO resumo(string chave, decimal valor) => new ResumoNFeBO { ChaveDeAcesso = chave, Nsu = "1", Cnpj = "11222333000144", RazaoSocial = "Fornecedor ZZ", DataDeEmissao = new DateTime(2024, 5, 5), DataDoRecebimento = new DateTime(2024, 5, 6), Valor = valor };
                new ResumoNFeRepository().SalvaResumos(new[] { resumo("41240511222333000144550010000000011000000011", 100), resumo("41240511222333000144550010000000021000000022", 250) });
                w.Db.SubmitChanges();

                // Only the second access key is requested, so only the summary worth 250 is
                // expected back.
                var lido = new ResumoNFeRepository().ListaResumosUsandoChaveDeAcesso(new[] { "41240511222333000144550010000000021000000022" }).Single();
                Assert.Equal(250, lido.Valor);
                Assert.Equal("Fornecedor ZZ", new ResumoNFeRepository().ConsultaResumo(lido.Id).RazaoSocial);
                // Saving with an Id that has no stored row must throw rather than insert.
                Assert.Throws<Exception>(() => new ResumoNFeRepository().SalvaResumo(new ResumoNFeBO { Id = 999999 }));
            }
        }

        [Fact]
        public void InscricaoEstadualPeloNumeroSemFormatacao()
        {
            using (var w = new Work(fixture))
            {
                new InscricaoEstadualRepository().Salva(new InscricaoEstadualBO { Numero = "9012345678", IdEmpresa = 1, Nome = "Sede ZZ", Ativa = true, SerieNF = "1" });
                w.Db.SubmitChanges();

                // The number is stored without punctuation and looked up with dots and a dash, so
                // the lookup must compare digits only.
                var inscricao = new InscricaoEstadualRepository().Consulta("901.234.567-8");
                Assert.Equal("Sede ZZ", inscricao.Nome);
                var comPool = new InscricaoEstadualRepository();
                comPool.CriaPool();
                Assert.Equal("1", comPool.Consulta(inscricao.Id).SerieNF);
                // An empty number yields null rather than an exception.
                Assert.Null(new InscricaoEstadualRepository().Consulta(""));
            }
        }
    }
}
