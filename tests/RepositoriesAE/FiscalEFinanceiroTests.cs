/*
 * Exercises the repositories for freight bills (CT-e), accounts payable, IRPF accounts with their
 * opening balances and supplier invoices against the database the fixture provides. Each test
 * opens a Work scope on the shared DatabaseFixture and seeds rows or saves them through a
 * repository. Where a saved key must exist before the next step, the test calls
 * w.Db.SubmitChanges. It then reads the result back through the repository's query methods or
 * straight from w.Db.GetTable. Tests whose rows refer to fixed ids such as Empresa 1 or
 * ClienteFornecedor 1 call w.Pais with those table names and ids before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain;
using Domain.entity;
using Domain.IRPF;
using Domain.Vendas;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Payables, income-tax (IRPF) accounts and opening balances, bills of lading (CT-e) and supplier invoices.</summary>
    [Collection("Database")]
    public class FiscalEFinanceiroTests
    {
        /// <summary>
        /// xUnit injects this through the constructor for every class in the "Database" collection
        /// and does not run those classes in parallel with each other.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public FiscalEFinanceiroTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void NumeroDoUltimoCTeDaInscricao()
        {
            using (var w = new Work(fixture))
            {
                // Inscription 88 gets two CT-es and 89 gets one. The one for 89 has the highest
                // number, so a query that ignored the inscription would return 30.
                w.Seed(new CTeEntity { IdInscricaoEstadual = 88, NumeroDoCTe = "7", DataDeEmissao = new DateTime(2024, 3, 1) });
                w.Seed(new CTeEntity { IdInscricaoEstadual = 88, NumeroDoCTe = "12", DataDeEmissao = new DateTime(2024, 3, 2) });
                w.Seed(new CTeEntity { IdInscricaoEstadual = 89, NumeroDoCTe = "30", DataDeEmissao = new DateTime(2024, 3, 2) });
                // Expecting 12 over "7" shows the result is not the plain string maximum of
                // NumeroDoCTe, under which "7" would win. Inscription 90 has no CT-e, and its
                // query must yield 0.
                Assert.Equal(12, new CTeRepository().ConsultaNumeroDoUltimoCTe(88));
                Assert.Equal(0, new CTeRepository().ConsultaNumeroDoUltimoCTe(90));
            }
        }

        [Fact]
        public void CTeNovoDaAChaveASuasNotasEAsUnidadesDeTransporteDelas()
        {
            using (var w = new Work(fixture))
            {
                // Select is lazy, so ToList is what runs both saves, in order. Each save is
                // submitted inside the lambda, giving that CT-e its keys before the next one is
                // saved.
                var ctes = new[] { "41", "42" }.Select(numero =>
                {
                    var novo = new CTeBO
                    {
                        IdInscricaoEstadual = 87,
                        Identificacao = new CTeBO.IdentificacaoBO { NumeroDoCTe = numero, DataDeEmissao = new DateTime(2024, 3, 5), AnoAgricola = new Domain.ContabilidadeGerencial.AnoAgricolaBO { Id = 1 } },
                        Carga = new CTeBO.CargaBO(),
                        Cobranca = new CTeBO.CobrancaBO { Duplicatas = new List<CTeBO.DuplicataBO> { new CTeBO.DuplicataBO { NumeroDaParcela = "1", Valor = 3145, DataDeVencimento = new DateTime(2024, 4, 5) } }, Fatura = new CTeBO.FaturaBO { ValorOriginal = 3145, ValorLiquido = 3145 } },
                        Documentos = new CTeBO.DocumentosBO()
                    };
                    novo.ComponentesDoValor.Add(new CTeBO.ComponenteDeValorBO { Nome = "Frete peso", Valor = 850 });
                    novo.Carga.Quantidades.Add(new CTeBO.QuantidadeDeCargaBO { TipoDaMedida = "PESO BRUTO", Quantidade = 30000 });
                    // Each CT-e gets one NF-e and one NF, each with one transport unit, so the
                    // later Single calls also check that nothing was duplicated or lost.
                    novo.Documentos.NFes.Add(new CTeBO.NFeBO { ChaveDeAcesso = "41240311222333000181550010000001231000001234" });
                    novo.Documentos.NFes[0].UnidadesDeTransporte.Add(new CTeBO.UnidadeDeTransporteDeNFeBO { Identificacao = "ABC1D23", Tipo = 1 });
                    novo.Documentos.NFs.Add(new CTeBO.NFBO { Numero = "77", DataDeEmissao = new DateTime(2024, 3, 4) });
                    novo.Documentos.NFs[0].UnidadesDeTransporte.Add(new CTeBO.UnidadeDeTransporteDeNFBO { Identificacao = "XYZ9A87", Tipo = 1 });
                    new CTeRepository().SalvaCTe(novo);
                    w.Db.SubmitChanges();
                    return novo;
                }).ToList();

                var cte = ctes[0];
                // The id is looked up in the CT-e table by inscription and number, so this read
                // does not rest only on the Id held by the BO.
                var salvo = new CTeRepository().ConsultaCTe(w.Db.GetTable<CTeEntity>().Single(c => c.IdInscricaoEstadual == 87 && c.NumeroDoCTe == "41").Id);
                Assert.Equal(850, Assert.Single(salvo.ComponentesDoValor).Valor);
                Assert.Equal("ABC1D23", Assert.Single(Assert.Single(salvo.Documentos.NFes).UnidadesDeTransporte).Identificacao);
                // ValorDoDesconto was never set, so 0 is expected between the original and net
                // values of 3145.
                Assert.Equal(new[] { 3145m, 0m, 3145m }, new[] { salvo.Cobranca.Fatura.ValorOriginal, salvo.Cobranca.Fatura.ValorDoDesconto, salvo.Cobranca.Fatura.ValorLiquido });
                // the first CT-e's duplicata has its CT-e's key, and the second's save kept it
                Assert.Equal(3145, Assert.Single(salvo.Cobranca.Duplicatas).Valor);

                // deleted: its value components, quantities, NF-e/NF and their units go
                new CTeRepository().ExcluiCTe(cte.Id);
                w.Db.SubmitChanges();
                Assert.Null(new CTeRepository().ConsultaCTe(cte.Id));
                Assert.False(w.Db.GetTable<ComponenteDeValorDeCTeEntity>().Any(c => c.IdCTe == cte.Id) || w.Db.GetTable<QuantidadeDeCargaDeCTeEntity>().Any(q => q.IdCTe == cte.Id));
                Assert.False(w.Db.GetTable<NFeDeCTeEntity>().Any(n => n.IdCTe == cte.Id) || w.Db.GetTable<NFDeCTeEntity>().Any(n => n.IdCTe == cte.Id));
                // Reading the child ids from cte.Documentos requires SalvaCTe to have written the
                // generated keys back into the NF-e and NF objects.
                Assert.False(w.Db.GetTable<UnidadeDeTransporteDeNFeDeCTeEntity>().Any(u => u.IdNFeDeCTe == cte.Documentos.NFes[0].Id) || w.Db.GetTable<UnidadeDeTransporteDeNFDeCTeEntity>().Any(u => u.IdNFDeCTe == cte.Documentos.NFs[0].Id));
                // The second CT-e was saved with the same shape and must keep its NF and transport
                // unit after the first is deleted.
                Assert.Equal("XYZ9A87", Assert.Single(Assert.Single(new CTeRepository().ConsultaCTe(ctes[1].Id).Documentos.NFs).UnidadesDeTransporte).Identificacao);
            }
        }

        [Fact]
        public void ContaAPagarNovaSeConsultaPelaOrigem()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0, "ClienteFornecedor", 1, "Empresa", 1);
                var dia = new DateTime(2024, 7, 1);
                // The account is saved with origin "Teste" and origin id 81, then looked up by
                // that pair rather than by its own key.
                new ContaAPagarRepository().SalvaNovaContaAPagar(new ContaAPagar { Origem = "Teste", IdOrigem = 81, IdEmpresa = 1, IdFornecedor = 1, Valor = 320, DataEmissao = dia, DataFluxoDeCaixa = dia, DataVencimento = dia.AddDays(30) }, true);
                Assert.Equal(320, new ContaAPagarRepository().Consulta("Teste", 81).Valor);
            }
        }

        [Fact]
        public void ContaAPagarComPagamentoAutorizadoNaoSeExclui()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0, "ClienteFornecedor", 1, "Empresa", 1);
                var dia = new DateTime(2024, 7, 1);
                var conta = new ContaAPagar { Origem = "Teste", IdOrigem = 82, IdEmpresa = 1, IdFornecedor = 1, Valor = 300, DataEmissao = dia, DataFluxoDeCaixa = dia, DataVencimento = dia.AddDays(30) };
                // The authorisation item below uses conta.Id, so this save must fill in the
                // generated key on the object.
                new ContaAPagarRepository().SalvaNovaContaAPagar(conta, true);
                var autorizacao = new AutorizacaoDePagamentoBO { IdContaCorrente = 901, DataDeReferencia = dia.AddDays(30), PagamentoAutorizado = true };
                autorizacao.Itens.Add(new AutorizacaoDePagamentoBO.Item { IdContaAPagar = conta.Id, ValorAutorizado = 300 });
                new AutorizacaoDePagamentoRepository().Salva(autorizacao);
                // Submitted so the authorisation is stored before the delete is attempted.
                w.Db.SubmitChanges();

                // Assert.Throws requires exactly Exception, not a subclass, and the message must
                // match word for word.
                var erro = Assert.Throws<Exception>(() => new ContaAPagarRepository().ExcluiContasAPagar(new[] { conta }));
                Assert.Equal("Há título(s) com pagamento autorizado!", erro.Message);
            }
        }

        [Fact]
        public void ContaIRPFSalvaESaldoInicialDaConta()
        {
            using (var w = new Work(fixture))
            {
                var conta = new ContaIRPFBO { Nome = "Receitas de teste", CodigoReduzido = 9901, Grau = 1, Classificacao = "9", Natureza = "CREDORA", Ativa = true };
                new ContaIRPFRepository().Salva(conta);
                w.Db.SubmitChanges();
                // The new account must show up in ListaContasSemUsarCache right after its save and
                // submit.
                Assert.Contains(new ContaIRPFRepository().ListaContasSemUsarCache(), c => c.CodigoReduzido == 9901 && c.Nome == "Receitas de teste");

                w.Seed(new SaldoInicialIRPFEntity { IdEmpresa = 1, IdConta = conta.Id, DataDeReferencia = new DateTime(2024, 1, 1), ValorDebito = 45 });
                Assert.Single(new SaldoInicialIRPFRepository().ListaSaldosDaConta(conta.Id));
                // The balance filed under conta.Id is listed for that account only, and the next
                // id has none.
                Assert.Empty(new SaldoInicialIRPFRepository().ListaSaldosDaConta(conta.Id + 1));
            }
        }

        [Fact]
        public void NotaFiscalDeCompraComSuasRetencoes()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "ClienteFornecedor", 1);
                // Seed returns the stored entity, and its Id then serves as the foreign key of the
                // withholding.
                var nota = w.Seed(new NotaFiscalDeFornecedorEntity { NumeroNotaFiscal = 4455, SerieNotaFiscal = "1", IdFornecedor = 1, IdEmpresa = 1, DataDeEmissao = new DateTime(2024, 2, 1), DataDeEntrada = new DateTime(2024, 2, 2), ValorLiquido = 985 });
                var idNota = nota.Id;
                w.Seed(new RetencaoEmNotaFiscalDeFornecedorEntity { IdNota = idNota, NomeDoImposto = "IR", Percentagem = 1.5m, Valor = 15 });

                // ListaNotas takes a set of ids. One id yields one note, carrying its number and
                // its single IR withholding of 15.
                var lida = new NotaFiscalDeCompraRepository().ListaNotas(new[] { idNota }).Single();
                Assert.Equal(4455, lida.NumeroNotaFiscal);
                Assert.Equal(15, lida.Retencoes.Itens.Single().Valor);
            }
        }
    }
}
