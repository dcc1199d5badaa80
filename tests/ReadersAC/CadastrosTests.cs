/*
 * Integration tests for register readers. Each test opens a Work scope on the shared database
 * fixture and seeds entity rows through Seed. It then calls one or more readers and asserts on the
 * DTOs they return. Seed returns the stored entity, so later rows and reader calls can use its Id.
 * Every expected value is traced from the seeded rows, so the assertions pin down how each reader
 * orders, filters, counts and sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C that look up registers (analyses, crops, accounts, bank slips, ...).</summary>
    [Collection("Database")]
    public class CadastrosTests
    {
        /// <summary>
        /// Shared database fixture that xUnit injects for the "Database" collection; every test
        /// opens its Work scope on it.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CadastrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Two samples are seeded and only the second is queried by its Id. The asserted sample
        /// number and humidity, and the plate that only the second has, show the lookup returns
        /// that row and not the first.
        /// </summary>
        [Fact]
        public void AnaliseDeMilhoConsultaAPedida()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new AnaliseDeMilhoEntity { NumeroDaAmostra = "1", DataEHora = new DateTime(2024, 3, 1), PercentualUmidade = 13.5m });
                var b = w.Seed(new AnaliseDeMilhoEntity { NumeroDaAmostra = "2", DataEHora = new DateTime(2024, 3, 2), PercentualUmidade = 14.2m, PlacaDoVeiculo = "ABC1234" });
                var dto = new AnaliseDeMilhoReader().ConsultaAnalise(b.Id);
                Assert.Equal("2", dto.NumeroDaAmostra);
                Assert.Equal(14.2m, dto.PercentualUmidade);
                Assert.Equal("ABC1234", dto.PlacaDoVeiculo);
            }
        }

        /// <summary>
        /// Both soil samples are dated 2023-09-01, inside the agricultural year 2023-07-01 to
        /// 2024-06-30, so each listed analysis must carry AnoFormatado "2023/2024".
        /// </summary>
        [Fact]
        public void AnalisesDeSoloListaPorAnoAgricolaEAmostra()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "2023/2024", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                w.Seed(new AnaliseDeSoloMacroEntity { IdTalhao = 1, NumeroDaAmostra = "B ", DataDaAmostragem = new DateTime(2023, 9, 1), DataDoLaudo = new DateTime(2023, 9, 10), K = 0.3m });
                var a = w.Seed(new AnaliseDeSoloMacroEntity { IdTalhao = 1, NumeroDaAmostra = "A", DataDaAmostragem = new DateTime(2023, 9, 1), DataDoLaudo = new DateTime(2023, 9, 10), K = 0.2m });
                var lista = new AnalisesDeSoloMacroReader().ListaAnalises().Analises;
                // Sample "B " is seeded first and with a trailing space, yet the list must read
                // "A", "B". It is therefore sorted by sample number, and the value is expected
                // back trimmed.
                Assert.Equal(new[] { "A", "B" }, lista.Select(x => x.NumeroDaAmostra));
                Assert.All(lista, x => Assert.Equal("2023/2024", x.AnoFormatado));
                // The single-analysis lookup is a separate reader class from the list reader,
                // queried here by the Id of sample "A".
                Assert.Equal(0.2m, new AnaliseDeSoloMacroReader().ConsultaAnalise(a.Id).K);
            }
        }

        [Fact]
        public void ApontamentoDeMaoDeObraTrazItensPorNomeDoFuncionario()
        {
            using (var w = new Work(fixture))
            {
                var zeca = w.Seed(new ClienteFornecedorEntity { Nome = "Zeca", IsFuncionario = true, Ativo = true });
                var ana = w.Seed(new ClienteFornecedorEntity { Nome = "Ana", IsFuncionario = true, Ativo = true });
                var ap = w.Seed(new ApontamentoDeMaoDeObraEntity { IdOrdemDeServico = 1, DataDeReferencia = new DateTime(2024, 1, 5), Meta = 100 });
                w.Seed(new ItemDeApontamentoDeMaoDeObraEntity { IdApontamento = ap.Id, IdFuncionario = zeca.Id, HorasTrabalhadas = 8, Producao = 120 });
                w.Seed(new ItemDeApontamentoDeMaoDeObraEntity { IdApontamento = ap.Id, IdFuncionario = ana.Id, HorasTrabalhadas = 6, Producao = 90 });
                var dto = new ApontamentoDeMaoDeObraReader().ConsultaApontamento(ap.Id);
                Assert.Equal(100, dto.Meta);
                // Zeca's item is seeded before Ana's, so the expected "Ana", "Zeca" shows the
                // items are ordered by employee name. An Id with no row, such as -1, yields null
                // rather than an exception.
                Assert.Equal(new[] { "Ana", "Zeca" }, dto.Itens.Select(i => i.NomeDoFuncionario));
                Assert.Null(new ApontamentoDeMaoDeObraReader().ConsultaApontamento(-1));
            }
        }

        [Fact]
        public void ClientesAtivosSemFornecedoresNemInativos()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente", IsCliente = true, Ativo = true });
                w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Inativo", IsCliente = true, Ativo = false });
                w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", IsFornecedor = true, Ativo = true });
                // Of the three ZZ rows only the active customer is expected; the inactive customer
                // and the active supplier are both left out. The ZZ prefix filter keeps any other
                // customers in the database out of the comparison.
                var nomes = new ClienteFornecedorProxyReader().ListaClientesAtivos().Select(c => c.Nome).Where(n => n.StartsWith("ZZ")).ToList();
                Assert.Equal(new[] { "ZZ Cliente" }, nomes);
            }
        }

        [Fact]
        public void CustosFabrisDaGranjaNoAnoPorMes()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new CustoFabrilRacoesEntity { IdGranja = 7, Ano = 2024, Mes = 3, Valor = 30 });
                w.Seed(new CustoFabrilRacoesEntity { IdGranja = 7, Ano = 2024, Mes = 1, Valor = 10 });
                w.Seed(new CustoFabrilRacoesEntity { IdGranja = 7, Ano = 2023, Mes = 2, Valor = 99 });
                w.Seed(new CustoFabrilRacoesEntity { IdGranja = 8, Ano = 2024, Mes = 2, Valor = 99 });
                // Only granja 7 in 2024 counts; the 2023 row and the granja 8 row, each 99, are
                // excluded. Months come back ascending (1, 3) although month 3 was seeded first,
                // and 10 + 30 = 40.
                var custos = new CustosFabrisReader().ListaCustos(7, 2024).Custos;
                Assert.Equal(new[] { 1, 3 }, custos.Select(c => c.Mes));
                Assert.Equal(40, custos.Sum(c => c.Valor));
            }
        }

        [Fact]
        public void ContagemDeAnimaisNoLocalNaData()
        {
            using (var w = new Work(fixture))
            {
                var entrada = w.Seed(new TipoDeMovimentoDeRebanhoEntity { Nome = "Compra", Natureza = "ENTRADA" });
                var saida = w.Seed(new TipoDeMovimentoDeRebanhoEntity { Nome = "Venda", Natureza = "SAIDA" });
                // ToList makes each animal get seeded once. A lazy Select would call Seed again
                // every time vacas is enumerated, as the Concat below does, and indexing with
                // vacas[0] needs a list anyway.
                var vacas = new[] { "V1", "V2", "V3" }.Select(c => w.Seed(new AnimalEntity { Codigo = c, Categoria = "Vaca" })).ToList();
                var touro = w.Seed(new AnimalEntity { Codigo = "T1", Categoria = "Touro" });
                var compra = w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 1, 1), IdLocal = 5, IdTipoDeMovimento = entrada.Id });
                var venda = w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 2, 1), IdLocal = 5, IdTipoDeMovimento = saida.Id });
                foreach (var a in vacas.Concat(new[] { touro }))
                    w.Seed(new MovimentoDeAnimalEntity { IdMovimento = compra.Id, IdAnimal = a.Id });
                w.Seed(new MovimentoDeAnimalEntity { IdMovimento = venda.Id, IdAnimal = vacas[0].Id });

                // All four animals enter local 5 on 2024-01-01 through an ENTRADA movement, and V1
                // leaves on 2024-02-01 through a SAIDA one. On 2024-01-15 that gives 3 cows and 1
                // bull, and on 2024-03-01 it gives 3 - 1 = 2 cows. Local 6, with no movements,
                // gives 0.
                var antes = new ContagemDeAnimaisDaPecuariaReader().ConsultaContagem(new DateTime(2024, 1, 15), 5);
                var depois = new ContagemDeAnimaisDaPecuariaReader().ConsultaContagem(new DateTime(2024, 3, 1), 5);
                Assert.Equal(3, antes.NumeroDeVacas);
                Assert.Equal(1, antes.NumeroDeTouros);
                Assert.Equal(2, depois.NumeroDeVacas);
                Assert.Equal(0, new ContagemDeAnimaisDaPecuariaReader().ConsultaContagem(new DateTime(2024, 3, 1), 6).NumeroDeVacas);
            }
        }

        [Fact]
        public void CulturasListadasPorNomeEConsultadasParaEdicao()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new CulturaEntity { Nome = "ZZ Soja", Ativo = true, PesoEspecifico = 750 });
                var milho = w.Seed(new CulturaEntity { Nome = "ZZ Milho", Ativo = true, PesoEspecifico = 720, FatorDeConversaoBushelSaca = 2.362m });
                // Soja is seeded before Milho but Milho is expected first, so both list readers
                // return cultures ordered by name.
                Assert.Equal(new[] { "ZZ Milho", "ZZ Soja" }, new CulturaReader().ListaCulturas().Select(c => c.Nome).Where(n => n.StartsWith("ZZ")));
                Assert.Equal(new[] { "ZZ Milho", "ZZ Soja" }, new CulturasDTOReader().ListaCulturas().Itens.Select(c => c.Nome).Where(n => n.StartsWith("ZZ")));
                var edita = new CulturaReader().ConsultaCultura(milho.Id);
                Assert.Equal(720, edita.PesoEspecifico);
                Assert.Equal(2.362m, edita.FatorDeConversaoBushelSaca);
            }
        }

        [Fact]
        public void ContaDeAdiantamentoDoTitularNaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "Fazenda Teste" });
                w.Seed(new ContaDeAdiantamentoEntity { IdEmpresa = empresa.Id, IdTitular = 1, Nome = "Adto 1", Ativa = true });
                w.Seed(new ContaDeAdiantamentoEntity { IdEmpresa = empresa.Id, IdTitular = 2, Nome = "Adto 2", Ativa = false });
                // The account is picked by company and holder Id 2. Its Ativa = false comes back
                // as Situacao "Inativa", and the company name comes from the seeded company row.
                var conta = new ContaDeAdiantamentoReader().ConsultaConta(empresa.Id, 2);
                Assert.Equal("Adto 2", conta.Nome);
                Assert.Equal("Inativa", conta.Situacao);
                Assert.Equal("Fazenda Teste", conta.NomeDaEmpresa);
            }
        }

        [Fact]
        public void BoletosDasContasAReceberPorData()
        {
            using (var w = new Work(fixture))
            {
                // Helper that seeds a bank slip whose value is 100 × day, with document date
                // January of that day and due date February of that day, so N3 (day 3) is worth
                // 300.
                Func<int, string, int, BoletoBancarioEntity> boleto = (conta, nosso, dia) => w.Seed(new BoletoBancarioEntity
                {
                    IdContaAReceber = conta, NossoNumero = nosso, NumeroDaContaCorrente = "123", Valor = 100 * dia,
                    DataDoDocumento = new DateTime(2024, 1, dia), DataDeVencimento = new DateTime(2024, 2, dia)
                });
                boleto(900001, "N2", 2); boleto(900001, "N1", 1); boleto(900002, "N3", 3); boleto(900003, "N4", 4);
                // Receivables 900001 and 900002 give N1, N2, N3; N4 belongs to 900003 and is left
                // out. N2 was seeded before N1, and here dates and numbers rise together, so an
                // ascending order is pinned without telling date apart from number.
                var lista = new BoletoBancarioReader().ListaBoletos(new List<int> { 900001, 900002 });
                Assert.Equal(new[] { "N1", "N2", "N3" }, lista.Select(b => b.NossoNumero));
                Assert.Equal(300, new BoletoBancarioReader().ConsultaBoleto("N3", 900002).Valor);
                // This overload selects by current-account number and a list of nosso números, so
                // only N4 comes back.
                Assert.Single(new BoletoBancarioReader().ListaBoletos("123", new List<string> { "N4" }));
                // One slip per receivable is expected. For 900001 that slip is N1, the one seeded
                // last, even though N2 has the later dates.
                Assert.Equal(new[] { "N1", "N3" }, new BoletoBancarioReader().ListaBoletosAtuais(new List<int> { 900001, 900002 }).Select(b => b.NossoNumero));
            }
        }
    }
}
