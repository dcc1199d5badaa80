/*
 * Integration tests of financial readers, each seeding its own rows with distinctive ids or values
 * so rows from other tests do not change the results. The cases cover debit notes split by whether
 * an invoice item points at them, payment-term bands with their installments, account movements
 * with an opening balance row, service invoices of a month, currencies and their quotes, and cash
 * entries of a period. Wherever the reader's order differs from insertion order, the rows are
 * seeded out of order on purpose so the assertions prove the reader sorts.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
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
                w.Pais("ClienteFornecedor", 0, "Empresa", 0, "Fatura", 4242);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Cliente", IsCliente = true, Ativo = true });
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Notas", RazaoSocial = "DN Notas" });
                // Every note shares date, company and client. Only the discount changes.
                NotaDeDebitoEntity nota(decimal desconto) => w.Seed(new NotaDeDebitoEntity { DataDeEmissao = new DateTime(2024, 7, 1), IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdContaCredito = 1, ValorDoDesconto = desconto, Observacoes = "", NomeDoContato = "" });
                void item(NotaDeDebitoEntity n, decimal valor) => w.Seed(new ItemDeNotaDeDebitoEntity { IdNota = n.Id, DataDoDocumento = new DateTime(2024, 6, 30), NumeroDoDocumento = "1", NomeDoFornecedor = "", Descricao = "frete", Valor = valor, Origem = "", IdOrigem = 0 });
                // The open note nets 100 + 20 - 5 = 115.
                var aberta = nota(5m);
                item(aberta, 100m);
                item(aberta, 20m);
                var faturada = nota(0m);
                item(faturada, 70m);
                // This invoice item points at the second note through TipoDeOrigem "NOTA DE
                // DÉBITO" and IdOrigem. That link is what moves the note out of the to-bill list
                // and into the list of notes tied to invoice 4242.
                w.Seed(new ItemDeFaturaEntity { IdFatura = 4242, TipoDeOrigem = "NOTA DE DÉBITO", IdOrigem = faturada.Id, Especificacao = "", UnidadeDeMedida = "", Quantidade = 1, PrecoUnitario = 70m, ValorBruto = 70m, ValorLiquido = 70m });

                var aFaturar = Assert.Single(new NotasDeDebitoReader().ListaNotasAFaturar(empresa.Id));
                Assert.Equal(aberta.Id, aFaturar.Id);
                Assert.Equal(115m, aFaturar.ValorLiquido);
                Assert.Equal(new[] { faturada.Id }, new NotasDeDebitoReader().ListaNotasVinculadasAFaturas(new[] { 4242 }).Select(n => n.Id));
                // the invoice's due date is the note's, found by the note's id (not the invoice's)
                w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa.Id, IdMoeda = 1, IdFatura = 4242, Origem = "Fatura", Tipo = "Titulo", ValorPrincipal = 70m, DataEmissao = new DateTime(2024, 7, 5), DataVencimento = new DateTime(2024, 8, 5), DataFluxoDeCaixa = new DateTime(2024, 8, 5) });
                Assert.Equal(new DateTime(2024, 8, 5), new NotasDeDebitoReader().ConsultaNota(faturada.Id).DataDeVencimento);
                // The open note has no invoice item and so no invoice installment, which leaves
                // its due date null.
                Assert.Null(new NotasDeDebitoReader().ConsultaNota(aberta.Id).DataDeVencimento);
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
                // Installment 2 is seeded before installment 1.
                w.Seed(new PrazoDePagamentoEntity { IdFaixa = alta.Id, NumeroDaParcela = 1, DiasDePrazo = 30, Percentagem = 50m });

                var faixas = new FaixaDePrazoDePagamentoReader().Lista().Where(f => f.ValorLimite >= 80000000m).ToList();
                // Bands come back in ascending limit order, so the lower band leads despite its
                // later id.
                Assert.Equal(new[] { baixa.Id, alta.Id }, faixas.Select(f => f.Id));
                // The higher band's terms come back ordered by installment: 30 days, then 60.
                Assert.Equal(new[] { 30, 60 }, faixas[1].Prazos.Select(p => p.DiasDePrazo));
                Assert.Equal(100m, faixas[1].Prazos.Sum(p => p.Percentagem));
            }
        }

        [Fact]
        public void MovimentacoesFinanceirasComSaldoInicialDasAnterioresAoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                // All movements use account 987001 and date equal to due date. Only the day, the
                // direction and the amount vary.
                void mov(DateTime vencimento, string natureza, decimal valor) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = 987001, Data = vencimento, DataVencimento = vencimento, Natureza = natureza, Valor = valor, Descricao = "DN", Situacao = "N", Origem = "Direta", NomeFavorecido = "", NumeroDoDocumento = "", NumeroDoDocumentoBancario = "" });
                mov(new DateTime(2024, 1, 5), "ENTRADA", 500m);
                mov(new DateTime(2024, 1, 20), "SAIDA", 120m);
                mov(new DateTime(2024, 2, 10), "SAIDA", 80m);
                mov(new DateTime(2024, 2, 3), "ENTRADA", 40m);
                // March lies after the February period and must not appear at all.
                mov(new DateTime(2024, 3, 1), "ENTRADA", 999m);

                var filtro = new DataTransfer.DTO.FiltroDeMovimentacoesFinanceirasDTO { IdConta = 987001, Periodo = new DataTransfer.DTO.PeriodoDTO(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)) };
                var itens = new MovimentacoesFinanceirasReader().Lista(filtro).Itens;
                Assert.True(itens[0].IsSaldo);
                // The opening balance nets everything dated before 1 February: 500 in minus 120
                // out = 380.
                Assert.Equal(380m, itens[0].ValorSaldo);
                // After the balance row come the February movements by date: 40 on the 3rd, then
                // 80 on the 10th, although they were seeded the other way round.
                Assert.Equal(new[] { 40m, 80m }, itens.Skip(1).Select(i => i.Valor));
            }
        }

        [Fact]
        public void NotasFiscaisDeServicosDoMesComItensEReceitas()
        {
            using (var w = new Work(fixture))
            {
                // Every note is for company 987002 with gross 300, net 270 and 30 withheld. The
                // many empty strings only fill the remaining columns.
                NotaFiscalDeServicosEntity nota(DateTime emissao, int numero) => w.Seed(new NotaFiscalDeServicosEntity
                {
                    IdEmpresa = 987002, IdCliente = 1, Serie = "1", NumeroDaNota = numero, DataDeEmissao = emissao, ValorTotalBruto = 300m, ValorTotalLiquido = 270m, ValorImpostosRetidos = 30m,
                    CodigoDeVerificacao = "", NomeDoCfop = "", NomeDoCliente = "DN", NomeFantasiaDoCliente = "", EnderecoDoCliente = "", CepDoCliente = "", MunicipioDoCliente = "", EstadoDoCliente = "", EmailDoCliente = "",
                    CnpjCpfDoCliente = "", InscricaoEstadualDoCliente = "", CondicoesDePagamento = "", ModoDeDescricaoDosServicos = "", OptanteSimplesNacional = "", IncentivadorCultural = "", NumeroDoEnderecoDoCliente = "",
                    ComplementoDoEnderecoDoCliente = "", BairroDoCliente = "", CodigoDoIbgeDoMunicipioDoCliente = "", InscricaoMunicipalDoCliente = "", NomeDoMunicipioDePrestacao = "", CodigoDoIbgeDoMunicipioDePrestacao = "",
                    DiscriminacaoDosServicos = "", CodigoCnae = "", ChaveDeAcesso = "", LinkNFSe = "", DescricaoResumida = ""
                });
                var marco = nota(new DateTime(2024, 3, 15), 11);
                // The April note is excluded by the month filter (2024, 3).
                nota(new DateTime(2024, 4, 1), 12);
                w.Seed(new ItemDeNotaFiscalDeServicosEntity { IdNota = marco.Id, Descricao = "colheita", Quantidade = 2m, UnidadeDeMedida = "HA", ValorUnitario = 100m, Valor = 200m });
                w.Seed(new ItemDeNotaFiscalDeServicosEntity { IdNota = marco.Id, Descricao = "frete", Quantidade = 1m, UnidadeDeMedida = "UN", ValorUnitario = 100m, Valor = 100m });
                w.Seed(new ReceitaDeNotaFiscalDeServicosEntity { IdNota = marco.Id, IdContaContabil = 3, Valor = 300m });

                var nf = Assert.Single(new NotaFiscalDeServicosReader().ListaNotas(987002, 2024, 3));
                Assert.Equal(11, nf.NumeroDaNota);
                Assert.Equal(300m, nf.Itens.Sum(i => i.Valor));
                Assert.Equal(nf.ValorTotalBruto, nf.Receitas.Sum(r => r.Valor));
                // An unknown id returns null.
                Assert.Null(new NotaFiscalDeServicosReader().ConsultaNota(-1));
            }
        }

        [Fact]
        public void MoedaComSuasCotacoesEMoedaSemCotacaoValeUm()
        {
            using (var w = new Work(fixture))
            {
                var dolar = w.Seed(new MoedaEntity { Nome = "Dólar", Simbolo = "US$" });
                var real = w.Seed(new MoedaEntity { Nome = "Real", Simbolo = "R$" });
                // Quotes are seeded March, May, April, so the first and last quote must be found
                // by date, not by insertion order.
                foreach (var (mes, compra, venda) in new[] { (3, 4.90m, 4.95m), (5, 5.10m, 5.20m), (4, 5.00m, 5.05m) })
                    w.Seed(new ValorDeMoedaEntity { IdMoeda = dolar.Id, Data = new DateTime(2024, mes, 1), ValorCompra = compra, ValorVenda = venda });

                var lido = new MoedaReader().ConsultaMoeda(dolar.Id);
                // The first quote is March, and the last is May along with May's buy and sell
                // values.
                Assert.Equal((new DateTime(2024, 3, 1), new DateTime(2024, 5, 1), 5.10m, 5.20m), (lido.DataDaPrimeiraCotacao, lido.DataDaUltimaCotacao, lido.ValorDaUltimaCotacaoCompra, lido.ValorDaUltimaCotacaoVenda));
                var semCotacao = new MoedaReader().ListaMoedas().Single(m => m.Id == real.Id);
                // A currency without quotes is expected to report 1 for both buy and sell.
                Assert.Equal(("R$", 1m, 1m), (semCotacao.Simbolo, semCotacao.ValorDaUltimaCotacaoCompra, semCotacao.ValorDaUltimaCotacaoVenda));
            }
        }

        [Fact]
        public void LancamentosDeCaixaDoPeriodoSemAContaTransitoria()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Caixa", RazaoSocial = "DN Caixa" }).Id;
                var banco = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = "DN Banco", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                // This account belongs to another company (id + 1000), so its movement falls
                // outside the company filter.
                var alheio = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa + 1000, Nome = "DN Alheio", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                // Each tuple is (account, day of May, accounting account credited, amount), and
                // the date is 1 May plus day - 1. Day 32 becomes 1 June, which is outside the
                // period. The day-3 movement credits account 99, the same id passed as Lista's
                // last argument, and is expected to be left out. Alheio's movement is dropped by
                // company.
                var movimentos = new[] { (banco, 20, 10, 30m), (banco, 2, 10, 20m), (banco, 3, 99, 500m), (banco, 32, 10, 700m), (alheio, 3, 10, 900m) }
                    .Select(m => w.Movimenta(m.Item1, "ENTRADA", new DateTime(2024, 5, 1).AddDays(m.Item2 - 1), Lancamentos.Credito(m.Item3, m.Item4)).Id).ToList();

                var itens = new LancamentoCaixaReader().Lista(new System.Collections.Generic.List<int> { empresa }, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31), 99);
                // What remains is day 2 (20) then day 20 (30), ordered by date rather than by
                // seeding order. Their sum is 50.
                Assert.Equal(new[] { movimentos[1], movimentos[0] }, itens.Select(i => i.IdMovimentacao));
                Assert.Equal(50m, itens.Sum(i => i.ValorEntrada));
            }
        }
    }
}
