/*
 * Integration tests of tax and accounting readers. Each test seeds a small graph of linked rows,
 * often with negative cases differing in one field, then asserts on the reader's DTOs. The graphs
 * cover foreign-currency documents by type, journal entries with their partidas, supplier-note
 * items matched to debit accounts and their integrations, a manifest with drivers and transport
 * units, debit-note expenses reduced by invoices, twelve months of cost-centre expenses, and
 * payroll events looked up by code.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over tax and accounting: foreign-currency documents, journal entries, supplier invoice items and
    /// their integrations, manifests (MDF-e), expenses to reimburse, expenses by cost centre, payroll events.</summary>
    [Collection("Database")]
    public class FiscalEContabilTests
    {
        private readonly DatabaseFixture fixture;

        public FiscalEContabilTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DocumentosEmMoedaEstrangeiraPorTipoComSituacao()
        {
            using (var w = new Work(fixture))
            {
                // Every document uses currency 2 and today's exchange dates. Type, document id,
                // total and exchange status vary.
                void doc(string tipo, int id, decimal total, int situacao) => w.Seed(new DocumentoEmMoedaEstrangeiraEntity { TipoDeDocumento = tipo, IdDocumento = id, IdMoeda = 2, ValorTotal = total, IdSituacaoDoCambio = situacao, DataDoCambioInicial = DateTime.Today, DataDoCambioFinal = DateTime.Today });
                doc("ContaAPagar", 987501, 100m, 1);
                doc("ContaAPagar", 987502, 250m, 2);
                // This row has the same document id as the first but another type, so its 999 must
                // not enter the ContaAPagar sum.
                doc("ContaAReceber", 987501, 999m, 1);

                var reader = new DocumentoEmMoedaEstrangeiraReader();
                Assert.Equal("Encerrado", reader.ConsultaDocumento("ContaAPagar", 987502).SituacaoDoCambio.Nome);
                // 100 + 250 = 350, the two ContaAPagar documents only.
                Assert.Equal(350m, reader.ListaDocumentos("ContaAPagar", new[] { 987501, 987502 }).Sum(d => d.ValorTotal));
            }
        }

        [Fact]
        public void LancamentosContabeisAgrupamAsPartidasPorLancamento()
        {
            using (var w = new Work(fixture))
            {
                // Seeded in full rather than through w.ContaContabil, giving this account code 70,
                // name "Insumos" and the DESPESAS DRE group.
                var insumos = w.Seed(new ContaContabilEntity { CodigoReduzido = 70, Classificacao = "T.70", Nome = "Insumos", GrupoDoDRE = "DESPESAS", Grau = 1, Natureza = "D", Ativa = true }).Id;
                var fornecedores = w.ContaContabil(71, "Fornecedores");
                // Each entry uses origin "Compra" with the given origin id. With comCredito it
                // holds a debit plus an equal credit to Fornecedores, and without it a single
                // debit.
                int lancamento(int idOrigem, int idDebito, decimal valor, bool comCredito = true) => w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = 1, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 5, 1), Origem = "Compra", IdOrigem = idOrigem },
                    comCredito ? new[] { Lancamentos.Debito(idDebito, valor), Lancamentos.Credito(fornecedores, valor) } : new[] { Lancamentos.Debito(idDebito, valor) }).Id;
                var primeiro = lancamento(41, insumos, 300m);
                var segundo = lancamento(42, fornecedores, 120m);
                lancamento(43, insumos, 1m, false);

                var reader = new LancamentoContabilReader();
                var lancamentos = reader.Lista("Compra", new[] { 41, 42 });
                Assert.Equal(new[] { primeiro, segundo }, lancamentos.Select(l => l.Id).OrderBy(i => i));
                // Every returned entry is expected to balance, with null debits and credits
                // counted as zero.
                Assert.All(lancamentos, l => Assert.Equal(l.Partidas.Sum(p => p.ValorDebito ?? 0), l.Partidas.Sum(p => p.ValorCredito ?? 0)));
                var debito = reader.Consulta(primeiro).Partidas.First();
                // The account name is shown as reduced code, " - ", then name.
                Assert.Equal("70 - Insumos", debito.NomeDaContaContabil);
                Assert.True(debito.ExigeCentroDeCustos);
                // No entry has origin id 44, so the lookup returns null.
                Assert.Null(reader.Consulta("Compra", 44));
            }
        }

        [Fact]
        public void ItensDeNotasDeFornecedoresComAContaDebitadaDoItem()
        {
            using (var w = new Work(fixture))
            {
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Fornecedor", IsFornecedor = true, Ativo = true }).Id;
                var nota = Compras.Nota(w, fornecedor, 10, new DateTime(2024, 6, 5)).Id;
                var primeiro = Compras.ItemDeNota(w, nota, 50m);
                var segundo = Compras.ItemDeNota(w, nota, 50m);
                // Note 11, dated 3 June, has no journal entry, so its item is expected with a null
                // debit account.
                var anterior = Compras.ItemDeNota(w, Compras.Nota(w, fornecedor, 11, new DateTime(2024, 6, 3)).Id, 50m);
                // Note 12, dated 28 June, falls outside the queried range.
                Compras.ItemDeNota(w, Compras.Nota(w, fornecedor, 12, new DateTime(2024, 6, 28)).Id, 50m);
                var lancamento = w.Seed(new LancamentoContabilEntity { Origem = "NotaFiscalDeFornecedor", IdOrigem = nota, DataReferencia = DateTime.Today, DataEHoraAtualizacao = DateTime.Now });
                // A debit partida with no IdVinculo, to account 72.
                w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, DataReferencia = lancamento.DataReferencia, Natureza = "DEBITO", IdContaContabil = 72 });
                var centro = w.Seed(new CentroDeCusto { Nome = "DN Centro", Ativo = true }).Id;
                // A debit partida linked to the second item, with a cost centre.
                w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, DataReferencia = lancamento.DataReferencia, Natureza = "DEBITO", IdContaContabil = 71, IdVinculo = segundo, IdCentroDeCusto = centro });
                // A credit partida linked to the first item. The expected result gives that item
                // account 72 from the unlinked debit, so this credit does not count as its debit
                // account.
                w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, DataReferencia = lancamento.DataReferencia, Natureza = "CREDITO", IdContaContabil = 99, IdVinculo = primeiro });
                w.Pais("AnoAgricola", 0, "Empresa", 1);
                var conta = w.Seed(new ContaAPagar { IdFornecedor = fornecedor, IdEmpresa = 1, IdMoeda = 1, Origem = "Nota Fiscal de Fornecedor", IdOrigem = nota, ValorPrincipal = 30m, DataEmissao = new DateTime(2024, 6, 5), DataVencimento = new DateTime(2024, 6, 20), DataFluxoDeCaixa = new DateTime(2024, 6, 20) }).Id;
                w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = nota, TipoDeIntegracao = "CONTA A PAGAR", Data = new DateTime(2024, 6, 20), IdObjeto = conta, Valor = 30 });
                // Pays the full 30 of the payable that the integration on the previous line points
                // at.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = conta, DataPagamento = new DateTime(2024, 6, 25), FormaPagamento = "Outra", ValorPago = 30 });
                w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = nota, TipoDeIntegracao = "Adiantamento", Data = new DateTime(2024, 6, 2), IdObjeto = 4, Valor = 20 });

                var itens = new ItensDeNotasFiscaisDeFornecedoresReader().ListaItens(new DateTime(2024, 6, 1), new DateTime(2024, 6, 10));
                // Items are expected ordered by note date: the 3 June note's item first, then note
                // 10's two items.
                Assert.Equal(new[] { anterior, primeiro, segundo }, itens.Select(i => i.IdItem));
                // The 3 June item has no entry, the first item takes 72, and the second takes its
                // own linked debit, 71.
                Assert.Equal(new int?[] { null, 72, 71 }, itens.Select(i => i.IdContaDebito));
                Assert.Equal(centro, itens[2].IdCentroDeCusto);
                // The advance, dated 2 June, precedes the payable integration of 20 June. Only the
                // payable shows the 30 paid against it, while the advance shows 0.
                Assert.Equal(new[] { ("Adiantamento", 0m), ("CONTA A PAGAR", 30m) }, new IntegracaoDeNotaFiscalDeFornecedorReader().ListaIntegracoesDaNota(nota).Select(i => (i.TipoDeIntegracao, i.ValorPago)));
            }
        }

        [Fact]
        public void MDFeComCondutoresNotasEUnidadesDeTransporte()
        {
            using (var w = new Work(fixture))
            {
                var mdfe = w.Seed(new MDFeEntity { NumeroDoManifesto = "77", DataDeEmissao = DateTime.Today, IsPossuiSeguro = false });
                foreach (var nome in new[] { "DN Ana", "DN Beto" })
                    w.Seed(new CondutorDeMDFeEntity { IdMDFe = mdfe.Id, IdCondutor = w.Seed(new CondutorEntity { Nome = nome, Cpf = "1" }).Id });
                var nota = w.Seed(new NotaFiscalDeMDFeEntity { IdMDFe = mdfe.Id, NumeroNotaFiscal = "5", DataDeEmissao = DateTime.Today, Valor = 900m });
                w.Seed(new UnidadeDeTransporteDeNotaFiscalDeMDFeEntity { IdNotaFiscal = nota.Id, IdentificacaoDaUnidade = "AAA1", QuantidadeRateada = 60m });
                // The two units share the note's quantity as 60 + 40 = 100.
                w.Seed(new UnidadeDeTransporteDeNotaFiscalDeMDFeEntity { IdNotaFiscal = nota.Id, IdentificacaoDaUnidade = "BBB2", QuantidadeRateada = 40m });

                var dto = new MDFeReader().ConsultaMDFe(mdfe.Id);
                Assert.Null(dto.InfoSeguro);
                Assert.Equal(new[] { "DN Ana", "DN Beto" }, dto.Condutores.Select(c => c.Nome));
                Assert.Equal(100m, Assert.Single(dto.NotasFiscais).UnidadesDeTransporte.Sum(u => u.QuantidadeRateada));
                // No CT-e is seeded, and the list is expected empty rather than null.
                Assert.Empty(dto.CTes);
                // An unknown id returns null.
                Assert.Null(new MDFeReader().ConsultaMDFe(-1));
            }
        }

        [Fact]
        public void DespesasAReembolsarComSaldoCorrenteEHierarquia()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Reembolsos" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Cliente" });
                var nota = w.Seed(new NotaDeDebitoEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2024, 4, 10) });
                w.Seed(new ItemDeNotaDeDebitoEntity { IdNota = nota.Id, DataDoDocumento = new DateTime(2024, 4, 9), Descricao = "DN frete", Valor = 50m });
                // The 3 April item is seeded after the 9 April one.
                w.Seed(new ItemDeNotaDeDebitoEntity { IdNota = nota.Id, DataDoDocumento = new DateTime(2024, 4, 3), Descricao = "DN pecas", Valor = 100m });
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2024, 4, 20) });
                // The invoice dated 20 April consumes 70 of the debit note through an invoice
                // item.
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, TipoDeOrigem = "NOTA DE DÉBITO", IdOrigem = nota.Id, ValorLiquido = 70m });

                var despesas = new DespesasAReembolsarReader().ListaDespesas(empresa.Id, cliente.Id);
                // Running balance by date: 100 (3 April), 100 + 50 = 150 (9 April), then 150 - 70
                // = 80 after the invoice.
                Assert.Equal(new[] { 100m, 150m, 80m }, despesas.Itens.Select(i => i.Saldo));
                Assert.Equal(80m, despesas.Saldo);
                // The hierarchy lists each company with its clients, and this company has exactly
                // one.
                var hierarquia = new DespesasAReembolsarReader().ConsultaHierarquia().Empresas.Single(e => e.Id == empresa.Id);
                Assert.Equal("DN Cliente", Assert.Single(hierarquia.Clientes).Nome);
            }
        }

        [Fact]
        public void DespesasDoCentroDeCustosNosDozeMeses()
        {
            using (var w = new Work(fixture))
            {
                var mae = w.Seed(new ContaContabilEntity { Nome = "Despesas", Classificacao = "4.1", CodigoReduzido = 41 });
                // Energia is a child of Despesas, and the report groups it under the parent
                // account's name.
                var energia = w.Seed(new ContaContabilEntity { Nome = "Energia", Classificacao = "4.1.1", CodigoReduzido = 411, IdContaMae = mae.Id });
                var centro = w.Seed(new CentroDeCusto { Nome = "DN Centro", Ativo = true }).Id;
                var lancamento = w.Seed(new LancamentoContabilEntity { DataReferencia = new DateTime(2024, 6, 15), DataEHoraAtualizacao = new DateTime(2024, 6, 15) });
                // Every partida goes to Energia and the one cost centre, dated the 15th of the
                // given month.
                void partida(int ano, int mes, string natureza, decimal valor, bool previsao = false) => w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdContaContabil = energia.Id, IdCentroDeCusto = centro, DataReferencia = new DateTime(ano, mes, 15), Natureza = natureza, Valor = valor, IsPrevisao = previsao });
                partida(2024, 6, "DEBITO", 100m);
                partida(2024, 6, "CREDITO", 30m);
                partida(2024, 1, "DEBITO", 40m);
                // The forecast partida must stay out of the totals.
                partida(2024, 6, "DEBITO", 500m, previsao: true);
                // June 2023 falls before the twelve months that end with June 2024.
                partida(2023, 6, "DEBITO", 900m);

                var relatorio = new DespesasPorCentroDeCustosReader().Consulta(new FiltroDeDespesasPorCentroDeCustosDTO { IdCentroDeCusto = centro, DataFinal = new DateTime(2024, 6, 30) });
                var grupo = Assert.Single(relatorio.Grupos);
                Assert.Equal("Despesas", grupo.Nome);
                var valores = Assert.Single(grupo.Itens).Valores;
                // Index 11 is the last month, June 2024: debit 100 minus credit 30 = 70.
                Assert.Equal(70m, valores[11]);
                // Counting back from June 2024 at index 11, index 6 is January 2024, which holds
                // the 40.
                Assert.Equal(40m, valores[6]);
                // 70 + 40 = 110. Neither the 500 forecast nor the 900 from 2023 is counted.
                Assert.Equal(110m, valores.Sum());
            }
        }

        [Fact]
        public void EventoDeFolhaPeloCodigoSemCaixaNemEspacos()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "SAL01", Nome = "Salário", IsAtivo = true, IdContaDebitoSalarioMensal = 31 });
                var inss = w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "INSS", Nome = "INSS", IsAtivo = true });

                // " sal01 " finds the event coded "SAL01", so the code lookup ignores surrounding
                // spaces and letter case.
                Assert.Equal(31, new EventoDeFolhaDePagamentoReader().ConsultaEvento(" sal01 ").IdContaDebitoSalarioMensal);
                // The same reader also has a lookup by numeric id.
                Assert.Equal("INSS", new EventoDeFolhaDePagamentoReader().ConsultaEvento(inss.Id).Codigo);
            }
        }
    }
}
