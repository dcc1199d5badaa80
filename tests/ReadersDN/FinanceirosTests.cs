using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over billing: debit notes, payment-term bands, expenses by cost centre.</summary>
    [Collection("Database")]
    public class FinanceirosTests
    {
        private readonly DatabaseFixture fixture;

        public FinanceirosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void NotasDeDebitoAFaturarSomamOsItensMenosODesconto()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Cliente", IsCliente = true, Ativo = true });
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Notas", RazaoSocial = "DN Notas" });
                NotaDeDebitoEntity nota(decimal desconto) => w.Seed(new NotaDeDebitoEntity { DataDeEmissao = new DateTime(2024, 7, 1), IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdContaCredito = 1, ValorDoDesconto = desconto, Observacoes = "", NomeDoContato = "" });
                void item(NotaDeDebitoEntity n, decimal valor) => w.Seed(new ItemDeNotaDeDebitoEntity { IdNota = n.Id, DataDoDocumento = new DateTime(2024, 6, 30), NumeroDoDocumento = "1", NomeDoFornecedor = "", Descricao = "frete", Valor = valor, Origem = "", IdOrigem = 0 });
                var aberta = nota(5m);
                item(aberta, 100m);
                item(aberta, 20m);
                var faturada = nota(0m);
                item(faturada, 70m);
                w.Seed(new ItemDeFaturaEntity { IdFatura = 4242, TipoDeOrigem = "NOTA DE DÉBITO", IdOrigem = faturada.Id, Especificacao = "", UnidadeDeMedida = "", Quantidade = 1, PrecoUnitario = 70m, ValorBruto = 70m, ValorLiquido = 70m });

                var aFaturar = Assert.Single(new NotasDeDebitoReader().ListaNotasAFaturar(empresa.Id));
                Assert.Equal(aberta.Id, aFaturar.Id);
                Assert.Equal(115m, aFaturar.ValorLiquido);
                Assert.Equal(new[] { faturada.Id }, new NotasDeDebitoReader().ListaNotasVinculadasAFaturas(new[] { 4242 }).Select(n => n.Id));
            }
        }

        [Fact]
        public void FaixasDePrazoEmOrdemDeValorComParcelasOrdenadas()
        {
            using (var w = new Work(fixture))
            {
                var alta = w.Seed(new FaixaDePrazoDePagamentoEntity { ValorLimite = 90000000m });
                var baixa = w.Seed(new FaixaDePrazoDePagamentoEntity { ValorLimite = 80000000m });
                w.Seed(new PrazoDePagamentoEntity { IdFaixa = alta.Id, NumeroDaParcela = 2, DiasDePrazo = 60, Percentagem = 50m });
                w.Seed(new PrazoDePagamentoEntity { IdFaixa = alta.Id, NumeroDaParcela = 1, DiasDePrazo = 30, Percentagem = 50m });

                var faixas = new FaixaDePrazoDePagamentoReader().Lista().Where(f => f.ValorLimite >= 80000000m).ToList();
                Assert.Equal(new[] { baixa.Id, alta.Id }, faixas.Select(f => f.Id));
                Assert.Equal(new[] { 30, 60 }, faixas[1].Prazos.Select(p => p.DiasDePrazo));
                Assert.Equal(100m, faixas[1].Prazos.Sum(p => p.Percentagem));
            }
        }
    }
}
