using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of payments to suppliers: authorizations, their tree by date, and the supplier reconciliation.</summary>
    [Collection("Database")]
    public class PagamentosTests
    {
        private readonly DatabaseFixture fixture;

        public PagamentosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        private static ContaAPagar Conta(Work w, int idFornecedor, decimal valor, string tipo = "Titulo") => w.Seed(new ContaAPagar
        {
            IdEmpresa = 1, IdFornecedor = idFornecedor, IdMoeda = 1, IdAnoAgricola = 1, Tipo = tipo, NumeroDocumento = "NF" + valor,
            DataEmissao = new DateTime(2024, 1, 10), DataVencimento = new DateTime(2024, 2, 10), DataFluxoDeCaixa = new DateTime(2024, 2, 10),
            Valor = valor, ValorPrincipal = valor
        });

        [Fact]
        public void AutorizacaoComItensEAContaMaisRecenteDoFavorecido()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "Fazenda", Ativa = true });
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "BB 123", IdBanco = 1, Numero = "123", TipoDeConta = "Corrente", Situacao = "Ativa" });
                var zeca = w.Seed(new ClienteFornecedorEntity { Nome = "Zeca", IsFornecedor = true, Ativo = true });
                var ana = w.Seed(new ClienteFornecedorEntity { Nome = "Ana", IsFornecedor = true, Ativo = true });
                w.Seed(new ContaCorrenteDeClienteFornecedorEntity { IdClienteFornecedor = zeca.Id, IdBanco = 1, Numero = "velha" });
                w.Seed(new ContaCorrenteDeClienteFornecedorEntity { IdClienteFornecedor = zeca.Id, IdBanco = 1, Numero = "nova" });
                var aut = w.Seed(new AutorizacaoDePagamentoEntity { IdContaCorrente = cc.Id, DataDeReferencia = new DateTime(2024, 2, 10), PagamentoAutorizado = true });
                w.Seed(new ItemDeAutorizacaoDePagamentoEntity { IdAutorizacao = aut.Id, IdContaAPagar = Conta(w, zeca.Id, 300).Id, ValorAutorizado = 300 });
                w.Seed(new ItemDeAutorizacaoDePagamentoEntity { IdAutorizacao = aut.Id, IdContaAPagar = Conta(w, ana.Id, 120).Id, ValorAutorizado = 100 });

                var dto = new AutorizacoesDePagamentoReader().Consulta(aut.Id);
                Assert.Equal("Fazenda - BB 123", dto.DescricaoDaContaCorrente);
                Assert.Equal(new[] { "Ana", "Zeca" }, dto.Itens.Select(i => i.NomeDoFornecedor));
                Assert.Equal(400, dto.Itens.Sum(i => i.ValorAutorizado));
                Assert.Null(dto.Itens[0].ContaFavorecida);
                Assert.Equal("nova", dto.Itens[1].ContaFavorecida.Numero);
                Assert.Null(new AutorizacoesDePagamentoReader().Consulta(-1));
            }
        }

        [Fact]
        public void ArvoreDasAutorizacoesPorAnoMesEDia()
        {
            using (var w = new Work(fixture))
            {
                foreach (var d in new[] { new DateTime(1991, 3, 5), new DateTime(1991, 3, 5), new DateTime(1991, 3, 9), new DateTime(1991, 4, 1) })
                    w.Seed(new AutorizacaoDePagamentoEntity { IdContaCorrente = 1, DataDeReferencia = d });
                var ano = new ArvoreDeAutorizacoesDePagamentoReader().Consulta().RootNode.Nodes.Single(n => n.Id == 1991);
                Assert.Equal(new[] { 3, 4 }, ano.Nodes.Select(m => m.Id));
                Assert.Equal(new[] { 5, 9 }, ano.Nodes[0].Nodes.Select(d => d.Id));
            }
        }

        [Fact]
        public void ConciliacaoDosFornecedoresComMovimento()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new ContaContabilEntity { CodigoReduzido = 900001, Classificacao = "9", SequenciaClassificacao = "9", Nome = "Fornecedores", Grau = 1, Natureza = "C", Ativa = true });
                var com = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Com movimento", IsFornecedor = true, Ativo = true });
                var sem = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Sem movimento", IsFornecedor = true, Ativo = true });
                var titulo = Conta(w, com.Id, 500);
                Conta(w, com.Id, 70, "Previsao");
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 2, 1), ValorPrincipal = 200, ValorPago = 200 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 5, 1), ValorPrincipal = 300, ValorPago = 300 });
                Action<string, decimal, DateTime> partida = (natureza, valor, data) => w.Seed(new PartidaContabil
                {
                    IdClienteFornecedor = com.Id, IdContaContabil = 900001, IdEmpresa = 1, IdLancamento = 1, Natureza = natureza, Valor = valor, DataReferencia = data
                });
                partida("CREDITO", 500, new DateTime(2024, 1, 10)); partida("DEBITO", 200, new DateTime(2024, 2, 1)); partida("DEBITO", 300, new DateTime(2024, 5, 1));

                var lista = new ConciliacoesDeFornecedoresReader().ListaConciliacoes(new DateTime(2024, 3, 1));
                Assert.DoesNotContain(lista, c => c.IdFornecedor == sem.Id);
                var c1 = lista.Single(c => c.IdFornecedor == com.Id);
                Assert.Equal(500, c1.Provisoes);
                Assert.Equal(200, c1.Baixas);
                Assert.Equal(500, c1.ContasAPagar);
                Assert.Equal(200, c1.Pagamentos);
            }
        }
    }
}
