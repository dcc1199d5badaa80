/*
 * Covers the financial repositories and one reader. The areas are banks, financing categories, and
 * debits and credits drawn from the accounting entries of payables and receivables. They also
 * include service and payment authorisations, the advance-billing balance, cheques, budget
 * accounts and allocations, reconciliations, deposit accounts, out-of-period authorisations,
 * advance accounts, mutual and financing contracts, payroll events, foreign-currency documents,
 * current accounts and receivables. Most tests save through a repository, call w.Db.SubmitChanges
 * and read back through the repository or w.Db.GetTable. The lancamento helper seeds entries under
 * matching and non-matching origins, and tests reading cached data clear the cache around their
 * work.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.Financeiro;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Banks, financing categories, payables' debits, service payment authorisations and the advance-billing balance.</summary>
    [Collection("Database")]
    public class FinanceirosTests
    {
        /// <summary>
        /// Supplied by xUnit for the "Database" collection and handed to each Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public FinanceirosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void BancoConsultadoComESemPool()
        {
            using (var w = new Work(fixture))
            {
                // The bank is seeded directly, so its Id is known before either repository
                // instance queries it.
                var banco = w.Seed(new Banco { Codigo = "Z01", Nome = "Banco ZZ" });
                Assert.Equal("Z01", new BancoRepository().Consulta(banco.Id).Codigo);
                var repositorio = new BancoRepository();
                // The second instance calls CriaPool before querying, so Consulta is exercised
                // both with and without it. Both must find the seeded bank, and -1 must give null.
                repositorio.CriaPool();
                Assert.Equal("Banco ZZ", repositorio.Consulta(banco.Id).Nome);
                Assert.Null(repositorio.Consulta(-1));
            }
        }

        [Fact]
        public void CategoriaDeFinanciamentoSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                var categoria = new CategoriaDeFinanciamentoBO { Nome = "Custeio ZZ" };
                // SalvaCategoria must fill categoria.Id, which the lookup and the delete below
                // rely on.
                new CategoriaDeFinanciamentoRepository().SalvaCategoria(categoria);
                w.Db.SubmitChanges();
                Assert.Equal("Custeio ZZ", new CategoriaDeFinanciamentoRepository().ConsultaCategoria(categoria.Id).Nome);

                new CategoriaDeFinanciamentoRepository().ExcluiCategoria(categoria.Id);
                w.Db.SubmitChanges();
                Assert.Null(new CategoriaDeFinanciamentoRepository().ConsultaCategoria(categoria.Id));
                // Deleting an already removed category must throw.
                Assert.Throws<Exception>(() => new CategoriaDeFinanciamentoRepository().ExcluiCategoria(categoria.Id));
            }
        }

        /// <summary>An entry of origin <paramref name="origem"/>: one partida of each (natureza, valor).</summary>
        private static int[] lancamento(Work w, string origem, int idOrigem, params (string Natureza, decimal Valor)[] partidas)
        {
            // Seeds a single entry for empresa 1, dated 1 March 2024, carrying the given Origem
            // and IdOrigem. The debit and credit repositories below are matched on these two
            // fields.
            var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 3, 1), Origem = origem, IdOrigem = idOrigem, Historico = "ZZ", DataEHoraAtualizacao = new DateTime(2024, 3, 1) });
            // One PartidaContabil per tuple, all on conta contábil 5. The Ids come back in the
            // order the tuples were given, so callers can index the expected debits.
            return partidas.Select(p => w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = 1, IdContaContabil = 5, Natureza = p.Natureza, Valor = p.Valor, DataReferencia = new DateTime(2024, 3, 1) }).Id).ToArray();
        }

        [Fact]
        public void DebitosDosLancamentosDasContasAPagar()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Debitos", Ativa = true });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", IsFornecedor = true, Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "ZZ 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                // Each call seeds a new payable of 15 for the seeded empresa, fornecedor and ano,
                // and returns its Id.
                int conta() => w.Seed(new ContaAPagar { IdEmpresa = empresa.Id, IdFornecedor = fornecedor.Id, IdAnoAgricola = ano.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", Valor = 15, ValorPrincipal = 15, DataVencimento = new DateTime(2024, 4, 1), DataFluxoDeCaixa = new DateTime(2024, 4, 1) }).Id;
                int a = conta(), b = conta();
                // Payable a gets debits of 10 and 5 and a credit of 15. Payable b gets a debit of
                // 7 and a credit of 7.
                var debitosDeA = lancamento(w, "ContasAPagar", a, ("DEBITO", 10), ("DEBITO", 5), ("CREDITO", 15));
                var debitosDeB = lancamento(w, "ContasAPagar", b, ("DEBITO", 7), ("CREDITO", 7));
                // An entry of origin "MovimentacaoFinanceira" for the same id as a. Its 99 must
                // not be counted, because only "ContasAPagar" entries belong to the payable.
                lancamento(w, "MovimentacaoFinanceira", a, ("DEBITO", 99), ("CREDITO", 99));

                // The sum of 15 is the 10 + 5 debits. It excludes a's credit and the 99 entry of
                // the other origin.
                Assert.Equal(15, new DebitoDeContaAPagarRepository().ListaDebitosDeContasAPagar(new[] { a }).Sum(d => d.Valor));
                var comPool = new DebitoDeContaAPagarRepository();
                comPool.CarregaPool();
                // With the pool loaded, asking for a, b and b + 1 (an id this test seeds no entry
                // for) returns a's two debit partidas and b's single debit. The ids are compared
                // after sorting.
                Assert.Equal(new[] { debitosDeA[0], debitosDeA[1], debitosDeB[0] }, comPool.ListaDebitosDeContasAPagar(new[] { a, b, b + 1 }).Select(d => d.IdPartida).OrderBy(i => i));
            }
        }

        [Fact]
        public void AutorizacaoDePagamentoDeServicosSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                var autorizacao = new AutorizacaoDePagamentoDeServicosDTO { Data = new DateTime(2024, 4, 2), IdEmpresa = 1, IdFornecedor = 2, TipoDeServico = "Frete", ValorAutorizado = 1500 };
                var repositorio = new AutorizacaoDePagamentoDeServicosRepository();
                // Salva and Consulta run with no SubmitChanges in the test. Salva must fill
                // autorizacao.Id, and Consulta returns the entity that Exclui then takes.
                repositorio.Salva(autorizacao);
                var entity = repositorio.Consulta(autorizacao.Id);
                Assert.Equal(1500, entity.ValorAutorizado);

                repositorio.Exclui(entity);
                // After Exclui, the same key gives null.
                Assert.Null(repositorio.Consulta(autorizacao.Id));
            }
        }

        [Fact]
        public void BalancoDeFaturamentoAntecipadoSoComSaldo()
        {
            using (var w = new Work(fixture))
            {
                // This sets up two empresas and two clients. Only the first empresa is put in the
                // filter, so everything seeded under "ZZ Outra" must stay out.
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Antecipado" });
                var outra = w.Seed(new EmpresaEntity { Nome = "ZZ Outra" });
                ClienteFornecedorEntity cliente(string nome) => w.Seed(new ClienteFornecedorEntity { Nome = nome, IsCliente = true, Ativo = true });
                var a = cliente("ZZ Cliente A");
                var b = cliente("ZZ Cliente B");
                void faturavel(EmpresaEntity e, ClienteFornecedorEntity c, string situacao, decimal valor) => w.Seed(new FaturavelEntity
                    { IdEmpresa = e.Id, IdCliente = c.Id, IdSacado = c.Id, Origem = "Manual", Situacao = situacao, ValorTotal = valor, DataDeVencimento = new DateTime(2024, 1, 1) });
                // Under the filtered empresa, client A has 100 received in advance, 40 compensated
                // and 999 billed. The billed situation counts as neither a credit nor a debit.
                faturavel(empresa, a, "Recebido por adiantamento", 100);
                faturavel(empresa, a, "Compensado", 40);
                faturavel(empresa, a, "Faturado", 999);
                // Client B's 50 in and 50 compensated leave a balance of 0, so ConsiderarComSaldo
                // = true must drop B.
                faturavel(empresa, b, "Recebido por adiantamento", 50);
                faturavel(empresa, b, "Compensado", 50);
                // The 80 for client A under the other empresa must not be added to A's credits.
                faturavel(outra, a, "Recebido por adiantamento", 80);

                var filtro = new BalancoDeFaturamentoAntecipadoDTO.Filtro { ConsiderarComSaldo = true };
                filtro.IdsEmpresas.Add(empresa.Id);
                var detalhe = new BalancoDeFaturamentoAntecipadoRepository().Consulta(filtro).Detalhes.Single();
                // The single detail left is client A, with credits of 100 and debits of 40.
                Assert.Equal((a.Id, "ZZ Cliente A", 100m, 40m), (detalhe.IdCliente, detalhe.NomeDoCliente, detalhe.ValorCreditos, detalhe.ValorDebitos));
            }
        }

        [Fact]
        public void CreditosDosLancamentosDasContasAReceber()
        {
            using (var w = new Work(fixture))
            {
                // Each call seeds a receivable of principal 30 for empresa 1 and client 1, and
                // returns its Id.
                int conta() => w.Seed(new ContaAReceber { IdEmpresa = 1, IdCliente = 1, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = 30, DataEmissao = new DateTime(2024, 3, 1), DataVencimento = new DateTime(2024, 4, 1), DataFluxoDeCaixa = new DateTime(2024, 4, 1) }).Id;
                int a = conta(), b = conta();
                lancamento(w, "ContasAReceber", a, ("DEBITO", 30), ("CREDITO", 30));
                lancamento(w, "ContasAReceber", b, ("DEBITO", 8), ("CREDITO", 8));
                // The "RecebimentoDeTitulo" entry for a must not count. Only "ContasAReceber"
                // entries give credits.
                lancamento(w, "RecebimentoDeTitulo", a, ("DEBITO", 99), ("CREDITO", 99));

                // For a, exactly one credit is returned: the 30 from its own entry.
                Assert.Equal(30, new CreditoDeContaAReceberRepository().ListaCreditosDeContaAReceber(a).Single().Valor);
                var comPool = new CreditoDeContaAReceberRepository();
                comPool.CarregaPool();
                // With the pool loaded, a and b give 30 + 8 = 38 in credits.
                Assert.Equal(38, comPool.ListaCreditosDeContasAReceber(new[] { a, b }).Sum(c => c.Valor));
                // b + 1 has no seeded entry, so the pooled listing is empty.
                Assert.Empty(comPool.ListaCreditosDeContaAReceber(b + 1));
            }
        }

        [Fact]
        public void ChequeAEmitirSalvoEExcluido()
        {
            using (var w = new Work(fixture))
            {
                new ChequeAEmitirRepository().Salva(new ChequeAEmitirBO { IdContaCorrente = 901, Data = new DateTime(2024, 8, 1), NomeDoFavorecido = "Favorecido ZZ", Valor = 870 });
                w.Db.SubmitChanges();
                // The cheque is found by its account 901, and Single requires it to be the only
                // cheque to emit on that account.
                var id = w.Db.GetTable<ChequeAEmitirEntity>().Where(c => c.IdContaCorrente == 901).Select(c => c.Id).Single();
                Assert.Equal("Favorecido ZZ", new ChequeAEmitirRepository().Consulta(id).NomeDoFavorecido);

                // Exclui takes a collection of Ids.
                new ChequeAEmitirRepository().Exclui(new[] { id });
                w.Db.SubmitChanges();
                Assert.Null(new ChequeAEmitirRepository().Consulta(id));
            }
        }

        [Fact]
        public void ContasDoBudgetSalvasEExcluidas()
        {
            using (var w = new Work(fixture))
            {
                var mae = new ContaDoBudgetBO { Nome = "Custeio ZZ", Grau = 1, Natureza = "D", Ordem = "1" };
                // The parent is saved and submitted first, because the child's IdContaMae needs
                // the parent's generated Id.
                new ContaDoBudgetRepository().SalvaConta(mae);
                w.Db.SubmitChanges();
                var filha = new ContaDoBudgetBO { Nome = "Sementes ZZ", Grau = 2, Natureza = "D", Ordem = "1.1", IdContaMae = mae.Id };
                new ContaDoBudgetRepository().SalvaConta(filha);
                w.Db.SubmitChanges();
                Assert.Equal(2, new ContaDoBudgetRepository().ConsultaConta(filha.Id).Grau);
                // IdContaMae is read from the table itself to confirm the link was stored.
                Assert.Equal(mae.Id, w.Db.GetTable<ContaDoBudgetEntity>().Where(c => c.Id == filha.Id).Select(c => c.IdContaMae).Single());

                // Both accounts are removed in one call, parent first in the array.
                new ContaDoBudgetRepository().ExcluiContas(new[] { mae.Id, filha.Id });
                w.Db.SubmitChanges();
                Assert.DoesNotContain(new ContaDoBudgetRepository().ListaContas(), c => c.Nome.EndsWith(" ZZ"));
                // The single-Id ExcluiConta must throw once the account is gone.
                Assert.Throws<Exception>(() => new ContaDoBudgetRepository().ExcluiConta(mae.Id));
            }
        }

        [Fact]
        public void UltimaConciliacaoDaConta()
        {
            using (var w = new Work(fixture))
            {
                // Account 901 gets 100 on 31 March and 250 on 30 April. Account 902 gets 7 on 31
                // May.
                new ConciliacaoDeSaldoRepository().SalvaConciliacao(new ConciliacaoDeSaldoBO { IdContaCorrente = 901, Data = new DateTime(2024, 3, 31), Saldo = 100 });
                new ConciliacaoDeSaldoRepository().SalvaConciliacao(new ConciliacaoDeSaldoBO { IdContaCorrente = 901, Data = new DateTime(2024, 4, 30), Saldo = 250 });
                new ConciliacaoDeSaldoRepository().SalvaConciliacao(new ConciliacaoDeSaldoBO { IdContaCorrente = 902, Data = new DateTime(2024, 5, 31), Saldo = 7 });
                w.Db.SubmitChanges();

                var ultima = new ConciliacaoDeSaldoRepository().ConsultaUltimaConciliacaoDaConta(901);
                // 250 is 901's latest reconciliation, even though 902 has a later one. The lookup
                // is therefore limited to the account.
                Assert.Equal(250, ultima.Saldo);
                new ConciliacaoDeSaldoRepository().ExcluiConciliacao(ultima.Id);
                w.Db.SubmitChanges();
                // After the April one is deleted, the March balance of 100 becomes the latest.
                Assert.Equal(100, new ConciliacaoDeSaldoRepository().ConsultaUltimaConciliacaoDaConta(901).Saldo);
            }
        }

        [Fact]
        public void ContasParaDepositoDaEmpresaSubstituidas()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 901, "ContaCorrente", 1, 2);
                var repositorio = new ContaCorrenteParaDepositoRepository();
                // Accounts 1 and 2 are registered for deposits for empresa 901.
                repositorio.Salva(901, new[] { 1, 2 }.Select(c => new ContaCorrenteParaDepositoDTO { IdEmpresa = 901, IdContaCorrente = c }).ToList());
                var mantida = repositorio.Lista(901).Single(c => c.IdContaCorrente == 2);
                // Saving a list that holds only the kept DTO replaces the set. Account 1's link
                // goes, and account 2's keeps its original Id.
                repositorio.Salva(901, new[] { mantida }.ToList());
                Assert.Equal(new[] { mantida.Id }, repositorio.Lista(901).Select(c => c.Id));

                // A DTO without IdContaCorrente makes Salva throw with exactly this message.
                var semConta = Assert.Throws<Exception>(() => repositorio.Salva(901, new[] { new ContaCorrenteParaDepositoDTO { IdEmpresa = 901 } }.ToList()));
                Assert.Equal("Conta corrente não informada!", semConta.Message);
            }
        }

        [Fact]
        public void AutorizacoesForaDoPrazoVigentesDoUsuario()
        {
            using (var w = new Work(fixture))
            {
                var hoje = DateTime.Today;
                // Each authorisation covers the reference period from two months ago to one month
                // ago. Its validity runs from ten days ago to today plus the given number of days,
                // and each gets a new Uid.
                AutorizacaoDeLancamentoForaDoPrazoBO autorizacao(int diasDeVigencia, DateTime? cancelamento) => new AutorizacaoDeLancamentoForaDoPrazoBO { Uid = Guid.NewGuid(), IdUsuario = 901, IdUsuarioCriador = 1, Motivo = "Fechamento", DataDeReferenciaInicial = hoje.AddMonths(-2), DataDeReferenciaFinal = hoje.AddMonths(-1), DataDeVigenciaInicial = hoje.AddDays(-10), DataDeVigenciaFinal = hoje.AddDays(diasDeVigencia), DataEHoraDaCriacao = hoje, DataEHoraDoCancelamento = cancelamento };
                var vigente = autorizacao(5, null);
                // -1 makes this one's validity end yesterday.
                var vencida = autorizacao(-1, null);
                var cancelada = autorizacao(5, null);
                foreach (var a in new[] { vigente, vencida, cancelada }) new AutorizacaoDeLancamentoForaDoPrazoRepository().Salva(a);
                w.Db.SubmitChanges();
                // The third authorisation is saved again with its cancellation time set to today,
                // after the first submit.
                cancelada.DataEHoraDoCancelamento = hoje;
                new AutorizacaoDeLancamentoForaDoPrazoRepository().Salva(cancelada);
                w.Db.SubmitChanges();

                // Only the one valid through today + 5 and not cancelled is listed for user 901.
                Assert.Equal(new[] { vigente.Uid }, new AutorizacaoDeLancamentoForaDoPrazoRepository().ListaAutorizacoesVigentes(901).Select(a => a.Uid));
                // Looking up by Uid strings returns the expired and the cancelled authorisations
                // alike, so this lookup does not filter by validity.
                Assert.Equal(2, new AutorizacaoDeLancamentoForaDoPrazoRepository().ListaAutorizacoesIdentificadas(new[] { vencida.Uid.ToString(), cancelada.Uid.ToString() }).Count);
            }
        }

        [Fact]
        public void SaldoDaContaDeAdiantamentoNaData()
        {
            using (var w = new Work(fixture))
            {
                var conta = new ContaDeAdiantamentoBO { Nome = "Adiantamento ZZ", IdEmpresa = 901, IdTitular = 5, IdContaContabil = 7, Ativa = true };
                new ContaDeAdiantamentoRepository().Salva(conta);
                w.Db.SubmitChanges();
                // The saved account is found again by empresa 901 and titular 5, which gives its
                // Id.
                var id = new ContaDeAdiantamentoRepository().Consulta(901, 5).Id;
                void adiantamento(string natureza, int dia, decimal valor) => w.Seed(new Adiantamento { IdContaDeAdiantamento = id, Natureza = natureza, Data = new DateTime(2024, 5, dia), DataEHora = new DateTime(2024, 5, dia), Valor = valor });
                // A debit of 100 on 2 May, then credits of 30 on the 10th and 50 on the 20th.
                adiantamento("DEBITO", 2, 100);
                adiantamento("CREDITO", 10, 30);
                adiantamento("CREDITO", 20, 50);

                // On 15 May the balance is the 100 debit less the 30 credit, which is 70. The
                // credit on the 20th is not yet counted.
                Assert.Equal(70, new ContaDeAdiantamentoRepository().ConsultaSaldo(id, new DateTime(2024, 5, 15)));
                // On 1 May no movement has happened yet, so the balance is 0.
                Assert.Equal(0, new ContaDeAdiantamentoRepository().ConsultaSaldo(id, new DateTime(2024, 5, 1)));
            }
        }

        [Fact]
        public void ChequesDaContaPelaSequencia()
        {
            using (var w = new Work(fixture))
            {
                // A sequence from 10 to 20 on account 901. The cheques below refer to it only by
                // IdSequencia.
                var sequencia = w.Seed(new SequenciaDeChequesEntity { IdContaCorrente = 901, DataDeRegistro = new DateTime(2024, 1, 2), NumeroInicial = 10, NumeroFinal = 20 });
                // Cheques are saved in the order 12, 10, 11.
                new ChequeRepository().Salva(new[] { 12, 10, 11 }.Select(n => new ChequeBO { IdSequencia = sequencia.Id, Numero = n, Situacao = "Disponível" }));
                w.Db.SubmitChanges();

                // ListaNumeros returns the numbers in ascending order whatever order they were
                // saved in.
                Assert.Equal(new[] { 10, 11, 12 }, new ChequeRepository().ListaNumeros(901));
                var proximos = new ChequeRepository().Lista(901, 11, 5);
                // Starting at 11, only 11 and 12 come back, in order, and 10 is left out.
                Assert.Equal(new[] { 11, 12 }, proximos.Select(c => c.Numero));
                // IdContaCorrente 901 is reported on the cheque, although the BO only set
                // IdSequencia.
                Assert.Equal(901, new ChequeRepository().Consulta(proximos[0].Id).IdContaCorrente);
            }
        }

        [Fact]
        public void ApropriacaoDoBudgetSomaOsItensDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                var caixa = w.Seed(new ContaCorrenteEntity { IdEmpresa = 1, Nome = "AE Caixa", IdBanco = 1, TipoDeConta = "Caixa", Situacao = "Ativa" });
                // An outflow of 100 described as "Sementes" from the seeded cash account.
                var movimento = w.Movimento(caixa, "SAIDA", new DateTime(2024, 3, 1), 100, "Sementes");
                var apropriacao = new ApropriacaoDoBudgetBO { Origem = "Movimentação Financeira", IdOrigem = movimento.Id };
                // The allocation is split 60% / 60 and 40% / 40 across budget accounts 1 and 2.
                apropriacao.IncluiItem(new ApropriacaoDoBudgetBO.Item { IdConta = 1, Percentagem = 60, Valor = 60 });
                apropriacao.IncluiItem(new ApropriacaoDoBudgetBO.Item { IdConta = 2, Percentagem = 40, Valor = 40 });
                new ApropriacaoDoBudgetRepository().Salva(apropriacao);
                w.Db.SubmitChanges();
                // Each item is stored as its own row carrying the origin's Id, so two rows are
                // expected.
                Assert.Equal(2, w.Db.GetTable<ApropriacaoDoBudgetEntity>().Count(a => a.IdOrigem == movimento.Id));

                var lida = new ApropriacaoDoBudgetRepository().Consulta("Movimentação Financeira", movimento.Id);
                // Valor 100 and Descricao "Sementes" match the movement the allocation points at.
                Assert.Equal((100m, "Sementes"), (lida.Valor, lida.Descricao));
                Assert.Equal(new[] { 1, 2 }, lida.Itens.Select(i => i.IdConta).OrderBy(i => i));
                // No allocation exists for origin id -1, so Consulta returns null.
                Assert.Null(new ApropriacaoDoBudgetRepository().Consulta("Movimentação Financeira", -1));
            }
        }

        [Fact]
        public void ContratosDeMutuoOrdenadosPorCedenteEFavorecido()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, 2, 3, 901, 902, "ContaContabil", 0, "ContaCorrente", 0);
                ContratoDeMutuoDTO contrato(int cedente, int favorecido) => new ContratoDeMutuoDTO { IdCedente = cedente, IdFavorecido = favorecido, Data = new DateTime(2024, 1, 1), Ativo = true };
                // Contracts are saved in the order 902→1, 901→3, 901→2, without a SubmitChanges in
                // the test.
                foreach (var c in new[] { contrato(902, 1), contrato(901, 3), contrato(901, 2) }) new ContratoDeMutuoRepository().SalvaContratoDTO(c);

                // Only cedentes above 900 are kept, which isolates this test's contracts from
                // other rows.
                var contratos = new ContratoDeMutuoRepository().ListaContratosDTO().Contratos.Where(c => c.IdCedente > 900);
                // The listing must order by cedente and then favorecido: 901-2, 901-3, 902-1.
                Assert.Equal(new[] { "901-2", "901-3", "902-1" }, contratos.Select(c => c.IdCedente + "-" + c.IdFavorecido));
                Assert.True(new ContratoDeMutuoRepository().ConsultaContrato(901, 3).Ativo);
                // Deleting contract -1 must throw, not pass silently.
                Assert.Throws<Exception>(() => new ContratoDeMutuoRepository().ExcluiContrato(-1));
            }
        }

        [Fact]
        public void EventosDeFolhaExcluidosSoSeTodosExistem()
        {
            using (var w = new Work(fixture))
            {
                new EventoDeFolhaDePagamentoRepository().SalvaEvento(new EventoDeFolhaDePagamentoBO { Codigo = "ZZ01", Nome = "Salário ZZ", Tipo = "Provento", IsAtivo = true, IdContaDebitoSalarioMensal = 41 });
                w.Db.SubmitChanges();
                // The saved event is found again by its code ZZ01.
                var evento = new EventoDeFolhaDePagamentoRepository().ListaEventos().Single(e => e.Codigo == "ZZ01");
                Assert.Equal(41, new EventoDeFolhaDePagamentoRepository().ConsultaEvento(evento.Id).IdContaDebitoSalarioMensal);

                // A list holding one existing id and -1 must make ExcluiEventos throw.
                Assert.Throws<Exception>(() => new EventoDeFolhaDePagamentoRepository().ExcluiEventos(new[] { evento.Id, -1 }));
            }
        }

        [Fact]
        public void AutorizacaoDePagamentoComAsContasAutorizadas()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 0, "ClienteFornecedor", 0, "AnoAgricola", 0, "ContaAPagar", 77, 78);
                // The reference date is today + 10, because the listing and the projection below
                // are queried for that same date.
                var autorizacao = new AutorizacaoDePagamentoBO { IdContaCorrente = 901, DataDeReferencia = DateTime.Today.AddDays(10), PagamentoAutorizado = true };
                // Payables 77 and 78 are authorised for 300 and 200.
                autorizacao.Itens.Add(new AutorizacaoDePagamentoBO.Item { IdContaAPagar = 77, ValorAutorizado = 300 });
                autorizacao.Itens.Add(new AutorizacaoDePagamentoBO.Item { IdContaAPagar = 78, ValorAutorizado = 200 });
                new AutorizacaoDePagamentoRepository().Salva(autorizacao);
                w.Db.SubmitChanges();

                var doDia = new AutorizacaoDePagamentoRepository().Lista(901, DateTime.Today.AddDays(10)).Single();
                // The day's single authorisation carries both items, 300 + 200 = 500.
                Assert.Equal(500, doDia.Itens.Sum(i => i.ValorAutorizado));
                Assert.Equal(autorizacao.Id, new AutorizacaoDePagamentoRepository().ConsultaAutorizacaoQueContemContaAPagar(78).Id);
                // Payable 79 is in no authorisation, so the lookup returns null.
                Assert.Null(new AutorizacaoDePagamentoRepository().ConsultaAutorizacaoQueContemContaAPagar(79));
                Assert.Throws<Exception>(() => new AutorizacaoDePagamentoRepository().Exclui(new[] { -1 }));
                // The projection for account 901 on that date shows the 500 authorised as a future
                // outflow of -500.
                Assert.Equal(-500, new ProjecaoDeSaldoEmContaCorrenteReader().ConsultaProjecao(DateTime.Today.AddDays(10), 901).ValorDaMovimentacaoFutura);
                new AutorizacaoDePagamentoRepository().Exclui(new[] { autorizacao.Id });
                w.Db.SubmitChanges();
                // Deleting the authorisation also removes its item rows.
                Assert.False(w.Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>().Any(i => i.IdAutorizacao == autorizacao.Id));
                // Once the authorisation is gone, the future movement for that date and account
                // drops back to 0.
                Assert.Equal(0, new ProjecaoDeSaldoEmContaCorrenteReader().ConsultaProjecao(DateTime.Today.AddDays(10), 901).ValorDaMovimentacaoFutura);
            }
        }

        [Fact]
        public void UltimaBaixaDoAdiantamento()
        {
            using (var w = new Work(fixture))
            {
                // Valor is dia * 10, so day 1 gives 10, day 20 gives 200 and day 9 gives 90.
                // "Baixa" entries are CREDITO and everything else is DEBITO.
                AdiantamentoAFornecedorBO adiantamento(string tipo, int dia, string origem, int idOrigem) => new AdiantamentoAFornecedorBO { IdContaDeAdiantamento = 901, Tipo = tipo, Natureza = tipo == "Baixa" ? "CREDITO" : "DEBITO", Data = new DateTime(2024, 2, dia), DataEHora = new DateTime(2024, 2, dia), Valor = dia * 10, OrigemDaBaixa = origem, IdOrigemDaBaixa = idOrigem, IdUsuario = w.Db.IdUsuario };
                new AdiantamentoAFornecedorRepository().Salva(new[] { adiantamento("Adiantamento", 1, null, 0), adiantamento("Baixa", 20, "ContaAPagar", 7), adiantamento("Baixa", 9, "ContaAPagar", 8) });
                w.Db.SubmitChanges();

                // The latest write-off by date is day 20, worth 200, although the day-9 write-off
                // follows it in the saved array.
                Assert.Equal(200, new AdiantamentoAFornecedorRepository().ConsultaUltimaBaixa(901).Valor);
                // The write-off is found by its origin, ContaAPagar 8, which is the day-9 entry.
                var baixa = new AdiantamentoAFornecedorRepository().ConsultaBaixa("ContaAPagar", 8);
                Assert.Equal(new DateTime(2024, 2, 9), baixa.Data);
                new AdiantamentoAFornecedorRepository().Exclui(baixa.Id);
                w.Db.SubmitChanges();
                // A second delete of the same write-off must throw.
                Assert.Throws<Exception>(() => new AdiantamentoAFornecedorRepository().Exclui(baixa.Id));
            }
        }

        [Fact]
        public void DocumentosEmMoedaEstrangeiraPorMoedaESituacao()
        {
            using (var w = new Work(fixture))
            {
                DocumentoEmMoedaEstrangeiraBO documento(int idDocumento, int situacao) => new DocumentoEmMoedaEstrangeiraBO { TipoDeDocumento = "ContaAPagar", IdDocumento = idDocumento, IdMoeda = 901, IdSituacaoDoCambio = situacao, DataDoCambioInicial = new DateTime(2024, 1, 2), DataDoCambioFinal = new DateTime(2024, 2, 2), TaxaDeCambioInicial = 5, ValorPrincipal = 100 };
                // Document 1 has exchange situation 1 and document 2 has situation 2, both in
                // currency 901.
                new DocumentoEmMoedaEstrangeiraRepository().Salva(new[] { documento(1, 1), documento(2, 2) });
                w.Db.SubmitChanges();

                // Filtering by type, currency 901 and situation 2 leaves only document 2.
                Assert.Equal(new[] { 2 }, new DocumentoEmMoedaEstrangeiraRepository().Lista("ContaAPagar", 901, 2).Select(d => d.IdDocumento));
                Assert.Equal(100, new DocumentoEmMoedaEstrangeiraRepository().Consulta("ContaAPagar", 1).ValorPrincipal);
                // Both documents are removed by type and id list, and the lookup for document 1
                // then gives null.
                new DocumentoEmMoedaEstrangeiraRepository().Exclui("ContaAPagar", new[] { 1, 2 });
                w.Db.SubmitChanges();
                Assert.Null(new DocumentoEmMoedaEstrangeiraRepository().Consulta("ContaAPagar", 1));
            }
        }

        [Fact]
        public void ContratoDeFinanciamentoComAsParcelasDasEmpresasDoMesmoCnpj()
        {
            using (var w = new Work(fixture))
            {
                var matriz = w.Seed(new EmpresaEntity { Nome = "ZZ Matriz", RazaoSocial = "ZZ Agro", CnpjCpf = "99.888.777/0001-66" });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "Banco ZZ", IsFornecedor = true, Ativo = true });
                // The cache is cleared after the empresa and fornecedor are seeded, and again in
                // the finally block, so cached lookups see this test's rows and none are left
                // behind.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var contrato = new ContratoDeFinanciamentoBO { NumeroDoContrato = "CF-ZZ", IdEmpresa = matriz.Id, IdFornecedor = fornecedor.Id, IdMoeda = 1, DataDaContratacao = new DateTime(2024, 1, 10), ValorTomado = 1000, NumeroDeParcelas = 2 };
                    // Installments are added as 2 and then 1.
                    contrato.Parcelas.Add(new ContratoDeFinanciamentoBO.Parcela { Sequencia = 2, DataDeVencimento = new DateTime(2025, 1, 10), ValorDaAmortizacao = 500 });
                    contrato.Parcelas.Add(new ContratoDeFinanciamentoBO.Parcela { Sequencia = 1, DataDeVencimento = new DateTime(2024, 7, 10), ValorDaAmortizacao = 500 });
                    new ContratoDeFinanciamentoRepository().SalvaContrato(contrato);
                    w.Db.SubmitChanges();

                    // After the round trip the installments come back ordered 1, 2.
                    Assert.Equal(new[] { 1, 2 }, new ContratoDeFinanciamentoRepository().ConsultaContrato(contrato.Id).Parcelas.Select(p => p.Sequencia));
                    var proxy = new ContratoDeFinanciamentoRepository().ListaContratosDaEmpresaEFornecedor(matriz.Id, fornecedor.Id).Single();
                    // The listing by empresa and fornecedor returns one item carrying the
                    // fornecedor's name.
                    Assert.Equal("Banco ZZ", proxy.NomeDoFornecedor);
                    Assert.Throws<Exception>(() => new ContratoDeFinanciamentoRepository().ExcluiContrato(-1));
                    new ContratoDeFinanciamentoRepository().ExcluiContrato(contrato.Id);
                    w.Db.SubmitChanges();
                    // Deleting the contract also removes its installment rows.
                    Assert.False(w.Db.GetTable<ParcelaDeFinanciamentoEntity>().Any(p => p.IdContrato == contrato.Id));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void ContasCorrentesDasEmpresasNoCache()
        {
            using (var w = new Work(fixture))
            {
                var conta = new ContaCorrenteBO { Nome = "Conta ZZ", IdEmpresa = 901, IdBanco = 1, Numero = "1234-5", CodigoAgencia = "0001", Situacao = "Ativa", TipoDeConta = "Corrente" };
                // The current user is put on the account's authorised list.
                conta.IdsUsuariosAutorizados.Add(w.Db.IdUsuario);
                new ContaCorrenteRepository().Salva(conta);
                w.Db.SubmitChanges();
                // The cache is cleared after the account is saved, so the listings below are not
                // served from data cached earlier.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var lida = new ContaCorrenteRepository().ListaContasDasEmpresas(new[] { 901 }).Single();
                    Assert.Equal("1234-5", lida.Numero);
                    // The account is among the permitted ids for the current user, who was
                    // authorised on it before saving.
                    Assert.Contains(lida.Id, new ContaCorrenteRepository().ListaIdsDasContasCorrentesPermitidas());
                    Assert.Throws<Exception>(() => new ContaCorrenteRepository().Exclui(-1));
                    new ContaCorrenteRepository().Exclui(lida.Id);
                    w.Db.SubmitChanges();
                    // Deleting the account also removes its permission rows.
                    Assert.False(w.Db.GetTable<PermissaoDeContaCorrenteEntity>().Any(p => p.IdContaCorrente == lida.Id));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void ContaAReceberDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 10, 1);
                // The receivable belongs to origin "Fatura" 901 and falls due 30 days after 1
                // October 2024.
                var conta = new ContaAReceberBO { Origem = "Fatura", IdOrigem = 901, IdEmpresa = 1, IdCliente = 2, IdMoeda = 1, IdAnoAgricola = 1, NumeroDocumento = "F-1", NumeroParcela = "1/1", DataEmissao = data, DataVencimento = data.AddDays(30), DataFluxoDeCaixa = data.AddDays(30), ValorPrincipal = 1500, Tipo = "Fatura" };
                new ContaAReceberRepository().Salva(conta);
                w.Db.SubmitChanges();

                // The lookups by origin see the single receivable: one row in the list, and its
                // due date from Consulta.
                Assert.Equal(1500, new ContaAReceberRepository().Lista("Fatura", 901).Single().ValorPrincipal);
                Assert.Equal(data.AddDays(30), new ContaAReceberRepository().Consulta("Fatura", 901).DataVencimento);
                new ContaAReceberRepository().Exclui(conta.Id);
                w.Db.SubmitChanges();
                // After the delete, Consulta by Id returns null.
                Assert.Null(new ContaAReceberRepository().Consulta(conta.Id));
            }
        }
    }
}
