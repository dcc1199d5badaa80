/*
 * Integration tests for several readers: asset categories, the grain-sale contract tree and
 * current accounts; payables with their origins, agricultural years, budget accounts and budgets;
 * balance reconciliations and the employee-advance balance. Each test seeds rows through Work,
 * often with names prefixed "ZZ" that later filter out other rows, then calls the reader and
 * asserts on values derived from what was seeded. Several tests clear the cache for the
 * connection's database after seeding and again in a finally block, so the clearing also runs when
 * an assertion fails.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C whose blockers were mappings and constants: asset categories, the tree of grain-sale contracts, current accounts.</summary>
    [Collection("Database")]
    public class ContasEArvoresTests
    {
        private readonly DatabaseFixture fixture;

        public ContasEArvoresTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Seeds an active company and clears the database's cache right after the insert, before
        /// the test goes on to call any reader.
        /// </summary>
        private static EmpresaEntity Empresa(Work w)
        {
            var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Contas", Ativa = true });
            CacheProvider.RemoveCache(w.Db.Connection.Database);
            return empresa;
        }

        [Fact]
        public void CategoriasDeImobilizadoPorNome()
        {
            using (var w = new Work(fixture))
            {
                foreach (var nome in new[] { "ZZ Veiculos", "ZZ Benfeitorias", "ZZ Maquinas" })
                    w.Seed(new Domain.entity.CategoriaDeImobilizado { Nome = nome });
                // The categories are seeded in the order Veiculos, Benfeitorias, Maquinas and must
                // come back alphabetical.
                var nomes = new CategoriaDeImobilizadoReader().ListaCategorias().Select(c => c.Nome).Where(n => n.StartsWith("ZZ"));
                Assert.Equal(new[] { "ZZ Benfeitorias", "ZZ Maquinas", "ZZ Veiculos" }, nomes);
            }
        }

        [Fact]
        public void ArvoreDeContratosDeVendaDeGraosSoDeVendaDasEmpresasPermitidas()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "ZZ 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                    var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "ZZ Soja", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                    var trading = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Trading", IsCliente = true, Ativo = true });
                    var cerealista = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cerealista", IsCliente = true, Ativo = true });
                    // Local helper that seeds a soybean sale contract in the test's agricultural
                    // year, dated 2023-08-01, with the given number, customer, volume and company.
                    void contrato(string numero, int cliente, int quantidade, int idEmpresa) => w.Seed(new ContratoDeVendaDeGraosEntity
                    {
                        Numero = numero, IdEmpresa = idEmpresa, IdAnoAgricola = ano.Id, IdItemDeEstoque = soja.Id, IdCliente = cliente, VolumeNegociado = quantidade, DataDoContrato = new DateTime(2023, 8, 1)
                    });
                    contrato("V1", trading.Id, 1000, empresa.Id);
                    contrato("V2", trading.Id, 500, empresa.Id);
                    contrato("V3", cerealista.Id, 300, empresa.Id);
                    // O1 is tied to a different company Id and must not show in the tree. The
                    // soybean item stays single, and ZZ Trading keeps only V1 and V2.
                    contrato("O1", trading.Id, 7, 999999);

                    // The tree nests year, stock item, customer and contracts. ZZ Trading's two
                    // contracts add up to 1000 + 500 = 1500, and ZZ Cerealista has its single
                    // contract of 300.
                    var noAno = new ArvoreDeContratosDeVendaDeGraosReader().ConsultaArvore().AnosAgricolas.Single(a => a.IdAnoAgricola == ano.Id);
                    Assert.Equal("ZZ 23/24", noAno.Nome);
                    var item = Assert.Single(noAno.ItensDeEstoque);
                    Assert.Equal("ZZ Soja", item.Nome);
                    var clientes = item.Clientes.ToDictionary(c => c.Nome);
                    Assert.Equal(new[] { "V1", "V2" }, clientes["ZZ Trading"].Contratos.Select(c => c.Numero).OrderBy(n => n));
                    Assert.Equal(1500, clientes["ZZ Trading"].Contratos.Sum(c => c.QuantidadeNegociada));
                    Assert.Equal(300, Assert.Single(clientes["ZZ Cerealista"].Contratos).QuantidadeNegociada);
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ContasCorrentesPermitidasAoUsuarioComSeusAutorizados()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    Func<string, string, bool, ContaCorrenteEntity> conta = (nome, situacao, cobranca) => w.Seed(new ContaCorrenteEntity
                    {
                        IdEmpresa = empresa.Id, Nome = nome, IdBanco = 1, TipoDeConta = "BANCO CONTA MOVIMENTO", Situacao = situacao, PossuiCobranca = cobranca, Numero = "1", CodigoAgencia = "1"
                    });
                    var cobranca = conta("ZZ Cobranca", "ATIVA", true);
                    var inativa = conta("ZZ Inativa", "INATIVA", true);
                    var semCobranca = conta("ZZ Movimento", "ATIVA", false);
                    var alheia = conta("ZZ Alheia", "ATIVA", true);
                    // Permissions go to the current user for three accounts; ZZ Alheia, active and
                    // with collection, gets none.
                    foreach (var c in new[] { cobranca, inativa, semCobranca })
                        w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = c.Id, IdUsuario = w.Db.IdUsuario });

                    var reader = new ContaCorrenteReader();
                    // The permitted list keeps the inactive account too, and each entry lists the
                    // current user as its only authorised user.
                    var permitidas = reader.ListaContasPermitidas().Where(c => c.IdEmpresa == empresa.Id).ToList();
                    Assert.Equal(new[] { "ZZ Cobranca", "ZZ Inativa", "ZZ Movimento" }, permitidas.Select(c => c.Nome));
                    Assert.All(permitidas, c => Assert.Equal(new[] { w.Db.IdUsuario }, c.IdsUsuariosAutorizados));
                    // The active bank-account list drops ZZ Inativa by status and also leaves out
                    // ZZ Alheia. Only ZZ Cobranca passes the collection-contract query: ZZ Inativa
                    // is inactive and ZZ Movimento has no collection. ZZ Alheia, though active
                    // with collection, is left out as well.
                    Assert.Equal(new[] { "ZZ Cobranca", "ZZ Movimento" }, reader.ListaContasBancariasAtivas().Where(c => c.IdEmpresa == empresa.Id).Select(c => c.Nome).OrderBy(n => n));
                    Assert.Equal(new[] { "ZZ Cobranca" }, reader.ListaContasComContratoDeCobranca(empresa.Id).Select(c => c.Nome));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ContasAPagarEmAbertoComSuasOrigens()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1, "ClienteFornecedor", 1, "Empresa", 1);
                // Helper that seeds a payable for company, supplier, currency and year 1, issued
                // 2024-01-05 and due 2024-02-01. Its value and principal are equal, and its
                // observations are "Obs " followed by the document number.
                Func<string, string, decimal, Domain.entity.ContaAPagar> conta = (documento, origem, principal) => w.Seed(new Domain.entity.ContaAPagar
                {
                    Origem = origem, IdEmpresa = 1, IdFornecedor = 1, IdMoeda = 1, IdAnoAgricola = 1, NumeroDocumento = documento, Observacoes = "Obs " + documento,
                    DataEmissao = new DateTime(2024, 1, 5), DataVencimento = new DateTime(2024, 2, 1), DataFluxoDeCaixa = new DateTime(2024, 2, 1), Valor = principal, ValorPrincipal = principal
                });
                var nota = conta("ZZ-NF", "Nota fiscal", 500);
                var importada = conta("ZZ-IMP", "Importação", 80);
                var quitada = conta("ZZ-PAGA", "Nota fiscal", 100);
                w.Seed(new Domain.entity.PagamentoDeTitulo { IdContaAPagar = nota.Id, DataPagamento = new DateTime(2024, 2, 1), ValorPrincipal = 200, ValorPago = 210, ValorDosJuros = 10 });
                w.Seed(new Domain.entity.PagamentoDeTitulo { IdContaAPagar = nota.Id, DataPagamento = new DateTime(2024, 3, 1), ValorPrincipal = 100, ValorPago = 100 });
                // ZZ-NF receives two payments, principal 200 (paid 210 with 10 interest) and
                // principal 100. ZZ-PAGA is paid its full 100.
                w.Seed(new Domain.entity.PagamentoDeTitulo { IdContaAPagar = quitada.Id, DataPagamento = new DateTime(2024, 2, 1), ValorPrincipal = 100, ValorPago = 100 });
                var emitente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Emitente", IsFornecedor = true, Ativo = true });
                // Local helper that seeds a supplier invoice with the given number and net value,
                // entered 2024-01-03, plus an integration row of type "CONTA A PAGAR" tying that
                // invoice to ZZ-NF.
                void origem(int numero, decimal valor)
                {
                    var nf = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = emitente.Id, NumeroNotaFiscal = numero, DataDeEmissao = new DateTime(2024, 1, 2), DataDeEntrada = new DateTime(2024, 1, 3), ValorLiquido = valor });
                    w.Seed(new Domain.entity.IntegracaoDeNotaFiscalDeFornecedor { TipoDeIntegracao = "CONTA A PAGAR", IdObjeto = nota.Id, IdNotaFiscal = nf.Id, Data = new DateTime(2024, 1, 3), UidFatura = Guid.NewGuid(), Valor = valor, ValorDoObjeto = 500 });
                }
                origem(10, 300); origem(11, 200);

                // Only open payables are listed. ZZ-PAGA, whose principal of 100 is fully paid,
                // drops out, and the dictionary keeps the other two by Id.
                var contas = new ContaAPagarComOrigensReader().ListaContasAPagarComOrigens().Where(c => new[] { nota.Id, importada.Id, quitada.Id }.Contains(c.Id)).ToDictionary(c => c.Id);
                Assert.Equal(new[] { nota.Id, importada.Id }, contas.Keys.OrderBy(i => i));
                // Saldo of ZZ-NF is principal 500 minus paid principal 200 + 100, which gives 200.
                // ValorPago sums the amounts actually paid, 210 + 100 = 310, and the last payment
                // date is 2024-03-01.
                Assert.Equal(200, contas[nota.Id].Saldo);
                Assert.Equal(310, contas[nota.Id].ValorPago);
                Assert.Equal(new DateTime(2024, 3, 1), contas[nota.Id].DataDoUltimoPagamento);
                // Each integrated invoice becomes an origin described as "NF", its number, " - "
                // and the issuer name, with its integrated value and entry date.
                Assert.Equal(new[] { "NF 10 - ZZ Emitente:300:2024-01-03", "NF 11 - ZZ Emitente:200:2024-01-03" }, contas[nota.Id].Origens.Select(o => o.Descricao + ":" + o.ValorTotal.ToString("0") + ":" + o.DataEntrada.ToString("yyyy-MM-dd")).OrderBy(d => d));
                // ZZ-IMP has origin "Importação" and no integration row. It gets a single origin
                // built from its own observations, value and issue date, and its balance is its
                // whole 80.
                var antiga = Assert.Single(contas[importada.Id].Origens);
                Assert.Equal(Tuple.Create("Obs ZZ-IMP", 80m, new DateTime(2024, 1, 5)), Tuple.Create(antiga.Descricao, antiga.ValorTotal, antiga.DataEntrada));
                Assert.Equal(80, contas[importada.Id].Saldo);
            }
        }

        [Fact]
        public void AnosAgricolasAtivosDoMaisRecenteAoMaisAntigo()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    Func<int, bool, AnoAgricolaEntity> ano = (inicial, ativo) => w.Seed(new AnoAgricolaEntity
                    {
                        AnoInicial = inicial, AnoFinal = inicial + 1, AnoFormatado = "ZZ " + inicial + "/" + (inicial + 1), DataInicial = new DateTime(inicial, 7, 1), DataFinal = new DateTime(inicial + 1, 6, 30), Ativo = ativo
                    });
                    // Years 2090 and 2092 are active and 2091 is inactive; they are seeded in the
                    // order 2090, 2092, 2091.
                    var antigo = ano(2090, true); ano(2092, true); ano(2091, false);
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var reader = new AnoAgricolaReader();
                    // Only active years are listed, latest first: 2092/2093, then 2090/2091.
                    Assert.Equal(new[] { "ZZ 2092/2093", "ZZ 2090/2091" }, reader.ListaAnosAtivos().Select(a => a.AnoFormatado).Where(n => n.StartsWith("ZZ")));
                    // ConsultaAno returns the stored fields, with DataFinal 2091-06-30 for the
                    // 2090 year, and returns null for an Id with no row.
                    var consultado = reader.ConsultaAno(antigo.Id);
                    Assert.Equal(Tuple.Create(2090, 2091, new DateTime(2091, 6, 30), true), Tuple.Create(consultado.AnoInicial, consultado.AnoFinal, consultado.DataFinal, consultado.Ativo));
                    Assert.Null(reader.ConsultaAno(-1));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void HierarquiaDeContasDoBudgetPelaOrdem()
        {
            using (var w = new Work(fixture))
            {
                // Helper that seeds a budget account with a name, an Ordem string, a level and an
                // optional parent Id, all with Natureza "D".
                Func<string, string, int, int?, ContaDoBudgetEntity> conta = (nome, ordem, grau, mae) => w.Seed(new ContaDoBudgetEntity { Nome = nome, Ordem = ordem, Grau = grau, IdContaMae = mae, Natureza = "D" });
                var despesas = conta("ZZ Despesas", "2", 1, null);
                var receitas = conta("ZZ Receitas", "1", 1, null);
                var insumos = conta("ZZ Insumos", "2.2", 2, despesas.Id);
                conta("ZZ Pessoal", "2.1", 2, despesas.Id);
                conta("ZZ Adubos", "2.2.1", 3, insumos.Id);

                // The ZZ filter applies only to the root level; children are read from each root's
                // Contas. Roots follow Ordem, "1" before "2", although ZZ Despesas was seeded
                // first. Its children follow "2.1" then "2.2", and ZZ Adubos (2.2.1) hangs under
                // ZZ Insumos.
                var raizes = new ContaDoBudgetReader().ConsultaHierarquia().Contas.Where(c => c.Nome.StartsWith("ZZ")).ToList();
                Assert.Equal(new[] { "ZZ Receitas", "ZZ Despesas" }, raizes.Select(c => c.Nome));
                Assert.Empty(raizes[0].Contas);
                Assert.Equal(new[] { "ZZ Pessoal", "ZZ Insumos" }, raizes[1].Contas.Select(c => c.Nome));
                Assert.Equal("ZZ Adubos", Assert.Single(raizes[1].Contas[1].Contas).Nome);
                // The single-account lookup names the parent account, and a root account has a
                // null parent name.
                Assert.Equal("ZZ Despesas", new ContaDoBudgetReader().ConsultaConta(insumos.Id).NomeDaContaMae);
                Assert.Null(new ContaDoBudgetReader().ConsultaConta(receitas.Id).NomeDaContaMae);
            }
        }

        [Fact]
        public void BudgetComColunasDoAnoEVerbasSomadasNasContasSinteticas()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2080, AnoFinal = 2081, AnoFormatado = "ZZ 80/81", DataInicial = new DateTime(2080, 7, 1), DataFinal = new DateTime(2081, 6, 30), Ativo = true });
                    var budget = w.Seed(new BudgetEntity { Numero = 7, Versao = 2, IdAnoAgricola = ano.Id, Titulo = "ZZ Safra" });
                    // Two companies are linked to the budget, which the reader shows as the first
                    // name plus the count of the rest: "ZZ Alfa + 1".
                    foreach (var razao in new[] { "ZZ Alfa", "ZZ Beta" })
                        w.Seed(new RelacaoBudgetEmpresaEntity { IdBudget = budget.Id, IdEmpresa = w.Seed(new EmpresaEntity { Nome = razao, RazaoSocial = razao, Ativa = true }).Id });
                    var custos = w.Seed(new ContaDoBudgetEntity { Nome = "ZZ Custos", Ordem = "1", Grau = 1, Natureza = "D" });
                    var adubo = w.Seed(new ContaDoBudgetEntity { Nome = "ZZ Adubo", Ordem = "1.1", Grau = 2, IdContaMae = custos.Id, Natureza = "D" });
                    var semente = w.Seed(new ContaDoBudgetEntity { Nome = "ZZ Semente", Ordem = "1.2", Grau = 2, IdContaMae = custos.Id, Natureza = "D" });
                    // Adubo gets initial value 5, month 1 = 100 and month 12 = 50. Semente gets
                    // month 1 = 30 and month 2 = 20.
                    w.Seed(new VerbaDeBudgetEntity { IdBudget = budget.Id, IdConta = adubo.Id, ValorInicial = 5, Valor01 = 100, Valor12 = 50 });
                    w.Seed(new VerbaDeBudgetEntity { IdBudget = budget.Id, IdConta = semente.Id, Valor01 = 30, Valor02 = 20 });
                    CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var dto = new BudgetReader().ConsultaBudget(budget.Id);
                    Assert.Equal("ZZ Alfa + 1", dto.NomesDasEmpresas);
                    // Columns follow the agricultural year that starts on 2080-07-01: column 0 is
                    // July 2080 and column 11 is June 2081.
                    Assert.Equal(Tuple.Create(2080, 7), Tuple.Create(dto.Colunas[0].Ano, dto.Colunas[0].Mes));
                    Assert.Equal(Tuple.Create(2081, 6), Tuple.Create(dto.Colunas[11].Ano, dto.Colunas[11].Mes));
                    var total = dto.Verbas.Single(v => v.IdConta == custos.Id);
                    // The synthetic ZZ Custos account sums its two children, whose totals are 100
                    // + 50 = 150 and 30 + 20 = 50. That gives month 01 = 130, month 02 = 20, month
                    // 12 = 50 and a total of 200. The initial value 5 is carried separately and is
                    // not part of ValorTotal.
                    Assert.Equal(new[] { 150m, 50m }, total.VerbasSubordinadas.Select(v => v.ValorTotal));
                    Assert.Equal(Tuple.Create(130m, 20m, 50m, 200m, 5m), Tuple.Create(total.Valor01, total.Valor02, total.Valor12, total.ValorTotal, total.ValorInicial));
                    // An unknown budget Id yields null.
                    Assert.Null(new BudgetReader().ConsultaBudget(-1));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ConciliacoesDeSaldosDaContaEAsUltimasDeCada()
        {
            using (var w = new Work(fixture))
            {
                Func<string, ContaCorrenteEntity> conta = nome => w.Seed(new ContaCorrenteEntity { IdEmpresa = 900001, Nome = nome, IdBanco = 1, TipoDeConta = "Caixa", Situacao = "ATIVA" });
                var caixa = conta("ZZ Caixa"); var banco = conta("ZZ Banco");
                Func<ContaCorrenteEntity, int, decimal, ConciliacaoDeSaldoEntity> conciliacao = (cc, dia, saldo) => w.Seed(new ConciliacaoDeSaldoEntity { IdContaCorrente = cc.Id, Data = new DateTime(2024, 3, dia), IdUsuario = 1, Saldo = saldo });
                // Caixa gets balances on 9 and 1 March, seeded in that order, and banco gets one
                // of -40 on 5 March.
                conciliacao(caixa, 9, 250); conciliacao(caixa, 1, 100); conciliacao(banco, 5, -40);

                var reader = new ConciliacoesDeSaldosReader();
                // The per-account list comes newest first: 250 (9 March), then 100 (1 March).
                Assert.Equal(new[] { 250m, 100m }, reader.ListaConciliacoesDaConta(caixa.Id).Select(c => c.Saldo));
                // The current list holds one row per account of the filtered company, carrying its
                // latest reconciliation, so there are two rows in all.
                var atuais = reader.ListaConciliacoesAtuais().Itens.Where(i => i.IdEmpresa == 900001).ToDictionary(i => i.NomeDaContaCorrente);
                Assert.Equal(Tuple.Create(250m, (DateTime?)new DateTime(2024, 3, 9)), Tuple.Create(atuais["ZZ Caixa"].Saldo, atuais["ZZ Caixa"].Data));
                Assert.Equal(-40m, atuais["ZZ Banco"].Saldo);
                Assert.Equal(2, atuais.Count);
            }
        }

        [Fact]
        public void BalancoDeAdiantamentosAFuncionariosComSaldoInicialEMovimentosDoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var filtro = new DataTransfer.DTO.FiltroDoBalancoDeAdiantamentosAFuncionariosDTO { IdsEmpresas = new System.Collections.Generic.List<int> { 900001 }, Periodo = new DataTransfer.DTO.PeriodoDTO(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)) };
                    var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 99077, Classificacao = "ZZ.7", SequenciaClassificacao = "ZZ.7", Nome = "Adiantamentos a funcionarios", Grau = 1, Natureza = "D", Ativa = true });
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                    // Before the account parameter exists, the reader throws a plain Exception
                    // whose message contains "não parametrizada". The parameter is then set to
                    // reduced code 99077 of the seeded account, and the cache is cleared again.
                    Assert.Contains("não parametrizada", Assert.Throws<Exception>(() => new BalancoDeAdiantamentosAFuncionariosReader().ConsultaBalanco(filtro)).Message);
                    w.Parametro("CONTA_CONTABIL_ADIANTAMENTOS_A_FUNCIONARIOS", "99077");
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var bia = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Bia", Cpf = "111", IsFuncionario = true, Ativo = true });
                    var caio = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Caio", Cpf = "222", IsFuncionario = true, Ativo = true });
                    var quite = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Quite", Cpf = "333", IsFuncionario = true, Ativo = true });
                    var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 900001, DataReferencia = new DateTime(2024, 1, 3), DataEHoraAtualizacao = new DateTime(2024, 1, 3) });
                    // Helper that seeds a posting on the advance account for one employee. The
                    // posting's own reference date, not the January date of the shared entry,
                    // places it before or inside the period.
                    Action<ClienteFornecedorEntity, string, decimal, DateTime> partida = (f, natureza, valor, data) => w.Seed(new Domain.entity.PartidaContabil
                    {
                        IdContaContabil = conta.Id, IdEmpresa = 900001, IdClienteFornecedor = f.Id, IdLancamento = lancamento.Id, Natureza = natureza, Valor = valor, DataReferencia = data, Historico = natureza
                    });
                    partida(bia, "DEBITO", 500, new DateTime(2024, 1, 10)); partida(bia, "CREDITO", 200, new DateTime(2024, 1, 31)); partida(bia, "CREDITO", 100, new DateTime(2024, 2, 15));
                    partida(caio, "DEBITO", 80, new DateTime(2024, 2, 3)); partida(caio, "DEBITO", 20, new DateTime(2024, 2, 29)); partida(caio, "DEBITO", 999, new DateTime(2024, 3, 1));
                    partida(quite, "DEBITO", 50, new DateTime(2024, 1, 3)); partida(quite, "CREDITO", 50, new DateTime(2024, 1, 4));

                    var itens = new BalancoDeAdiantamentosAFuncionariosReader().ConsultaBalanco(filtro).Itens;
                    // The period runs from 2024-02-01 to 2024-02-29. Bia's 500 debit less the 200
                    // credit before it gives an initial balance of 300, plus a 100 credit inside
                    // the period. Caio has 80 + 20 = 100 in debits inside, with the 29th counting,
                    // while the 999 on 1 March falls outside. ZZ Quite nets 50 - 50 = 0 before the
                    // period, has no movement in it and is not listed.
                    Assert.Equal(new[] { "ZZ Bia:111:300:0:100", "ZZ Caio:222:0:100:0" },
                        itens.Select(i => $"{i.NomeDoFuncionario}:{i.CpfDoFuncionario}:{i.SaldoInicial:0}:{i.Debitos:0}:{i.Creditos:0}"));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
