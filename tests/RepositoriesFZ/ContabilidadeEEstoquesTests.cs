/*
 * Integration tests for accounting, stock and livestock repositories in the shared "Database"
 * collection. They cover entries and their debit and credit lines, and the block on deleting
 * entries dated before DATA_LIMITE_LANCAMENTOS_CONTABEIS unless an authorization covers them. They
 * also cover several delete overloads and their effect on the trial balance, average-cost
 * valuation on the stock card, and the posting and deletion of input application sheets. The
 * remaining tests cover permission versions and weighing saves that add and drop nested lines. The
 * test that sets the limit parameter clears CacheProvider after setting it and again in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.Pecuaria;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Accounting entries (and the limit date they keep), stock cards, application sheets, permissions and livestock weighings.</summary>
    [Collection("Database")]
    public class ContabilidadeEEstoquesTests
    {
        private readonly DatabaseFixture fixture;

        public ContabilidadeEEstoquesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Builds a stock movement on location 71 and item 72, dated on the given day of May 2024
        /// with reference date and time stamp equal; the stock card test registers these ids
        /// through w.Pais.
        /// </summary>
        private static MovimentoDeEstoque Movimento(string natureza, decimal quantidade, decimal valor, int dia) => new MovimentoDeEstoque
        {
            IdLocal = 71, IdItem = 72, Natureza = natureza, Quantidade = quantidade, Valor = valor, Origem = "Teste", IdUsuario = 1,
            DataReferencia = new DateTime(2024, 5, dia), DataEHora = new DateTime(2024, 5, dia)
        };

        [Fact]
        public void LancamentoSalvoGravaAsPartidasComSuaChave()
        {
            using (var w = new Work(fixture))
            {
                // A balanced entry that debits 150 to account 10 and credits 150 to account 20.
                var lancamento = new LancamentoContabilBO { DataReferencia = new DateTime(2024, 6, 1), IdEmpresa = 1, IdAnoAgricola = 1, Origem = "Teste", IdOrigem = 77, Historico = "Teste", Valor = 150 };
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida { IdContaContabil = 10, ValorDebito = 150 });
                lancamento.AdicionaPartida(new LancamentoContabilBO.Partida { IdContaContabil = 20, ValorCredito = 150 });
                // After the submit the BO holds its generated Id, and each line is stored under
                // that key.
                new LancamentoContabilRepository().Salva(lancamento);
                w.Db.SubmitChanges();

                var partidas = w.Db.GetTable<PartidaContabil>().Where(p => p.IdLancamento == lancamento.Id).ToList();
                Assert.NotEqual(0, lancamento.Id);
                // Ordered by account, the lines are 10 DEBITO then 20 CREDITO; Reverse turns that
                // into CREDITO, DEBITO, which matches the expected array.
                Assert.Equal(new[] { "CREDITO", "DEBITO" }, partidas.OrderBy(p => p.IdContaContabil).Select(p => p.Natureza).Reverse());
                // The credit line stores a positive 150, not a signed amount.
                Assert.Equal(150, partidas.Single(p => p.IdContaContabil == 20).Valor);
            }
        }

        [Fact]
        public void LancamentoAnteriorADataLimiteSoSeExcluiComAutorizacao()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    // The limit is set to 31 May 2024 in dd/MM/yyyy form, and the cache is then
                    // cleared so the repository reads the new value.
                    w.Parametro("DATA_LIMITE_LANCAMENTOS_CONTABEIS", "31/05/2024");
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                    // An entry dated 20 May falls before the limit, so deleting it throws with
                    // "fora do prazo" in the message.
                    w.Seed(new LancamentoContabilEntity { DataReferencia = new DateTime(2024, 5, 20), DataEHoraAtualizacao = DateTime.Now, IdEmpresa = 1, IdAnoAgricola = 1, Origem = "Teste", IdOrigem = 78, Historico = "Teste", Valor = 10 });
                    var erro = Assert.Throws<Exception>(() => new LancamentoContabilRepository().Exclui("Teste", 78));
                    Assert.Contains("fora do prazo", erro.Message);

                    // An authorization for the current user covers references from 1 to 31 May. It
                    // is in force from yesterday to tomorrow, so today falls inside it, and the
                    // same delete now goes through.
                    w.Seed(new AutorizacaoDeLancamentoForaDoPrazoEntity { Uid = Guid.NewGuid(), IdUsuario = w.Db.IdUsuario, IdUsuarioCriador = w.Db.IdUsuario, Motivo = "Teste", DataEHoraDaCriacao = DateTime.Now,
                        DataDeReferenciaInicial = new DateTime(2024, 5, 1), DataDeReferenciaFinal = new DateTime(2024, 5, 31), DataDeVigenciaInicial = DateTime.Today.AddDays(-1), DataDeVigenciaFinal = DateTime.Today.AddDays(1) });
                    new LancamentoContabilRepository().Exclui("Teste", 78);
                    w.Db.SubmitChanges();
                    Assert.False(w.Db.GetTable<LancamentoContabilEntity>().Any(l => l.Origem == "Teste" && l.IdOrigem == 78));
                }
                finally
                {
                    // Clearing in finally drops the cached limit even when an assert fails.
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void LancamentosExcluidosLevamAsPartidasESaemDoBalancete()
        {
            using (var w = new Work(fixture))
            {
                // A company of its own keeps the trial balance to these entries alone.
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Contábil" }).Id;
                // Seeds a degree-1, debit-nature account with the given code and a "ZZ."
                // classification, and returns its id.
                int conta(int codigo, string nome) => w.Seed(new ContaContabilEntity { CodigoReduzido = codigo, Classificacao = "ZZ." + codigo, Nome = nome, Grau = 1, Natureza = "DEVEDORA", GrupoDoDRE = "NÃO SE APLICA", Ativa = true }).Id;
                var salarios = conta(98101, "ZZ Salários"); var fornecedores = conta(98102, "ZZ Fornecedores");
                // Six entries dated 1 to 6 June, with IdOrigem 81 to 86. Each debits salaries and
                // credits suppliers by 100 times its day.
                var lancamentos = Enumerable.Range(1, 6).Select(i => w.Lanca(new LancamentoContabilBO { IdEmpresa = empresa, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 6, i), Origem = "Teste", IdOrigem = 80 + i, Historico = "Teste" },
                    Lancamentos.Debito(salarios, 100 * i), Lancamentos.Credito(fornecedores, 100 * i))).ToList();

                // Five delete overloads each remove one entry: by origin and id (82, the second),
                // by origin and id list (83, the third), by entities (the fourth), by id list (the
                // fifth) and by id (the sixth). Only the first entry, worth 100, survives.
                var repositorio = new LancamentoContabilRepository();
                repositorio.Exclui("Teste", 82);
                repositorio.Exclui("Teste", new[] { 83 });
                repositorio.Exclui(new[] { lancamentos[3] });
                repositorio.Exclui(new[] { lancamentos[4].Id });
                repositorio.Exclui(lancamentos[5].Id);
                w.Db.SubmitChanges();

                var ids = lancamentos.Select(l => l.Id).ToList();
                // Only the first entry still has lines, so every overload removed the lines along
                // with the entry.
                Assert.Equal(new[] { ids[0] }, w.Db.GetTable<PartidaContabil>().Where(p => ids.Contains(p.IdLancamento)).Select(p => p.IdLancamento).Distinct());
                // A grade row of degree 1 for the trial balance filter.
                var grau = w.Seed(new GrauDeContaContabil { Grau = 1, Digitos = 1 });
                var balancete = new BalanceteReader().ConsultaBalancete(new FiltroDoBalanceteDTO { IdsEmpresas = new List<int> { empresa }, DataInicial = new DateTime(2024, 6, 1), DataFinal = new DateTime(2024, 6, 30), IdGrau = grau.Id });
                // For June the ZZ accounts show 100 debited on salaries and 100 credited on
                // suppliers, in that order, because only the surviving entry counts.
                Assert.Equal(new[] { (100m, 0m), (0m, 100m) }, balancete.Detalhes.Where(d => d.NomeConta.StartsWith("ZZ")).Select(d => (d.Debitos, d.Creditos)));
            }
        }

        [Fact]
        public void FichaDeEstoqueValorizaAsSaidasPeloCustoMedioESalvaOsMovimentos()
        {
            using (var w = new Work(fixture))
            {
                // Registers item 72 and location 71, the ids that Movimento uses.
                w.Pais("ItemDeEstoque", 72, "LocalDeArmazenagem", 71);
                // Entries of 10 units for 100 on day 1 and 10 units for 140 on day 3, then an exit
                // of 5 units on day 4 whose value of 0 is left to be computed.
                w.Seed(Movimento("ENTRADA", 10, 100, 1));
                w.Seed(Movimento("ENTRADA", 10, 140, 3));
                var saida = w.Seed(Movimento("SAIDA", 5, 0, 4));

                // The card starts on 2 May, so the day-1 entry becomes the opening quantity of 10.
                var ficha = new FichaDeEstoqueRepository().ConsultaFicha(71, 72, null, new DateTime(2024, 5, 2));
                Assert.Equal(10, ficha.QuantidadeInicial);
                Assert.Equal(60, ficha.Itens.Last().ValorMovimento); // 5 x (100 + 140) / 20
                // The average unit cost is 240 / 20 = 12, so the balance after the exit is 240 -
                // 60 = 180.
                Assert.Equal(180, ficha.Itens.Last().ValorSaldo);

                // SalvaFicha writes the computed 60 back to the exit movement. Refresh is needed
                // because the seeded instance in memory still holds 0.
                new FichaDeEstoqueRepository().SalvaFicha(ficha);
                w.Db.SubmitChanges();
                w.Db.Refresh(System.Data.Linq.RefreshMode.OverwriteCurrentValues, saida);
                Assert.Equal(60, saida.Valor);
            }
        }

        [Fact]
        public void FichaDeAplicacaoContabilizaOCustoDosInsumosNaLavoura()
        {
            using (var w = new Work(fixture))
            {
                // w.Pais registers user 0, location 1 and cost centre 33.
                w.Pais("Usuario", 0, "LocalDeArmazenagem", 1, "CentroDeCusto", 33);
                var fazenda = w.Seed(new Fazenda { Nome = "Teste", IdEmpresa = 3 });
                // The stock group carries stock account 501 and cost account 601, both of which
                // the posting uses.
                var grupo = w.Seed(new GrupoDeEstoqueEntity { Nome = "Defensivos", IdContaContabil = 501, IdCustoDespesa = 601, Ativo = true });
                var item = w.Seed(new ItemDeEstoqueEntity { Nome = "Herbicida", IdGrupo = grupo.Id, IdTipo = 1, Ativo = true });
                // The lavoura supplies cost centre 33 and business unit 44 for the debit line.
                var lavoura = w.Seed(new Lavoura { IdFazenda = fazenda.Id, IdAnoAgricola = 1, IdCentroDeCusto = 33, IdUnidadeDeNegocio = 44, IdCultura = 1, Safra = "VERÃO" });
                var ficha = w.Seed(new FichaDeAplicacaoDeInsumosEntity { DataDaAplicacao = new DateTime(2024, 2, 10), IdAnoAgricola = 1, IdFazenda = fazenda.Id, IdLocalDeArmazenagem = 1, NomeDoAutor = "Teste" });
                var aplicacao = w.Seed(new AplicacaoDeInsumoEntity { IdFicha = ficha.Id, IdItemDeEstoque = item.Id, IdLavoura = lavoura.Id, Area = 10, Dose = 2, QuantidadeTotal = 20, Uid = Guid.NewGuid() });
                // The application's exit movement, worth 800, is the cost that gets posted.
                w.Seed(new MovimentoDeEstoque { Origem = "AplicacaoDeInsumos", IdOrigem = aplicacao.Id, IdItem = item.Id, IdLocal = 1, Natureza = "SAIDA", Quantidade = 20, Valor = 800, DataReferencia = ficha.DataDaAplicacao, DataEHora = DateTime.Now });

                var idFicha = ficha.Id;
                // Contabiliza takes DTOs holding only the sheet id. No SubmitChanges follows, yet
                // the entry is then found by origin and sheet id.
                new FichaDeAplicacaoDeInsumosRepository().Contabiliza(new[] { new FichaDeAplicacaoDeInsumosDTO { Id = idFicha } }.ToList());

                var lancamento = w.Db.GetTable<LancamentoContabilEntity>().Where(l => l.Origem == "FichaDeAplicacaoDeInsumos" && l.IdOrigem == idFicha).Single();
                // Company 3 comes from the farm the sheet points to.
                Assert.Equal(3, lancamento.IdEmpresa);
                var idLancamento = lancamento.Id;
                var partidas = w.Db.GetTable<PartidaContabil>().Where(p => p.IdLancamento == idLancamento).ToList();
                var debito = partidas.Single(p => p.Natureza == "DEBITO");
                // The debit goes to the group's cost account 601, with the lavoura's centre 33 and
                // unit 44, for 800. The credit goes to stock account 501.
                Assert.Equal(new object[] { 601, 33, 44, 800m }, new object[] { debito.IdContaContabil, debito.IdCentroDeCusto, debito.IdUnidadeDeNegocio, debito.Valor });
                Assert.Equal(501, partidas.Single(p => p.Natureza == "CREDITO").IdContaContabil);
            }
        }

        [Fact]
        public void FichaDeAplicacaoExcluidaComAsAplicacoes()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 3);
                var ficha = new FichaDeAplicacaoDeInsumosBO { DataDaAplicacao = new DateTime(2024, 2, 10), IdAnoAgricola = 1, IdFazenda = 3, IdLocalDeArmazenagem = 1, NomeDoAutor = "Teste" };
                // Two applications on lavouras 7 and 8, saved together with the sheet.
                ficha.AdicionaAplicacoes(new[] { 7, 8 }.Select(l => new FichaDeAplicacaoDeInsumosBO.Aplicacao { IdItemDeEstoque = 9, IdLavoura = l, Area = 10, Dose = 2, QuantidadeTotal = 20, Uid = Guid.NewGuid() }));
                new FichaDeAplicacaoDeInsumosRepository().SalvaFicha(ficha);
                w.Db.SubmitChanges();
                Assert.Equal(2, w.Db.GetTable<AplicacaoDeInsumoEntity>().Count(a => a.IdFicha == ficha.Id));

                // Exclui takes DTOs holding only the id. With no SubmitChanges, it removes both
                // the sheet and its applications.
                new FichaDeAplicacaoDeInsumosRepository().Exclui(new[] { new FichaDeAplicacaoDeInsumosDTO { Id = ficha.Id } }.ToList());
                Assert.Null(new FichaDeAplicacaoDeInsumosRepository().ConsultaFicha(ficha.Id));
                Assert.False(w.Db.GetTable<AplicacaoDeInsumoEntity>().Any(a => a.IdFicha == ficha.Id));
            }
        }

        [Fact]
        public void PermissaoDaUltimaVersaoDoPerfil()
        {
            using (var w = new Work(fixture))
            {
                var elemento = w.Seed(new ElementoDeInterfaceEntity { Nome = "Teste", Disponivel = true });
                // Two permission versions, dated January and February; the permission is stored
                // under the February one.
                w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2024, 1, 1) });
                var versao = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2024, 2, 1) });
                new PermissaoPorFuncionalidadeRepository().IncluiPermissoes(new[] { new PermissaoPorFuncionalidadeBO { IdPerfil = 9, IdElementoDeInterface = elemento.Id, IdVersao = versao.Id } });
                w.Db.SubmitChanges();

                // Profile 9 finds the permission; profile 8 has none.
                Assert.NotNull(new PermissaoPorFuncionalidadeRepository().ConsultaPermissao(9, elemento.Id));
                Assert.Null(new PermissaoPorFuncionalidadeRepository().ConsultaPermissao(8, elemento.Id));
            }
        }

        [Fact]
        public void PesagemVacinacaoSalva()
        {
            using (var w = new Work(fixture))
            {
                // A weighing with no lines is saved first; the BO receives its id and location 5
                // is stored.
                var pesagem = new PesagemVacinacaoBO { DataRealizacao = new DateTime(2024, 4, 2), IdLocalDePecuaria = 5 };
                new PesagemVacinacaoRepository().Salva(pesagem);
                w.Db.SubmitChanges();

                Assert.NotEqual(0, pesagem.Id);
                Assert.Equal(5, w.Db.GetTable<PesagemVacinacaoEntity>().Where(p => p.Id == pesagem.Id).Select(p => p.IdLocalDePecuaria).Single());

                // with vaccines, animals and doses; a vaccine dropped, then the weighing deleted with its lines
                pesagem.Insumos.AddRange(new[] { 901, 902 }.Select(i => new PesagemVacinacaoBO.Insumo { IdItemDeEstoque = i }));
                // Two animal lines, weighing 301 and 302, each with doses of 2 and 5, give the
                // four doses 2, 5, 2, 5 in id order.
                pesagem.Itens.AddRange(new[] { 301m, 302m }.Select(p => new PesagemVacinacaoBO.Item { IdAnimal = 1, Peso = p, SubItens = { new PesagemVacinacaoBO.SubItem { Quantidade = 2 }, new PesagemVacinacaoBO.SubItem { Quantidade = 5 } } }));
                new PesagemVacinacaoRepository().Salva(pesagem);
                w.Db.SubmitChanges();
                // Reads this weighing's doses through QuerySubItens, ordered by id.
                decimal[] doses() => new PesagemVacinacaoRepository().QuerySubItens.Where(s => s.IdPesagemVacinacao == pesagem.Id).OrderBy(s => s.Id).Select(s => s.Quantidade).ToArray();
                Assert.Equal(new[] { 2m, 5m, 2m, 5m }, doses());

                // The first input and the first dose of each line are dropped and the weighing
                // saved again. This leaves doses 5 and 5, so Salva deletes rows that are missing
                // from the BO.
                pesagem.Insumos.RemoveAt(0);
                pesagem.Itens.ForEach(i => i.SubItens.RemoveAt(0));
                new PesagemVacinacaoRepository().Salva(pesagem);
                w.Db.SubmitChanges();
                Assert.Equal(new[] { 5m, 5m }, doses());

                // Exclui removes the inputs, lines and doses together with the weighing.
                new PesagemVacinacaoRepository().Exclui(pesagem.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<InsumoDePesagemVacinacaoEntity>().Any(i => i.IdPesagemVacinacao == pesagem.Id));
                Assert.False(w.Db.GetTable<ItemDePesagemVacinacaoEntity>().Any(i => i.IdPesagemVacinacao == pesagem.Id));
                Assert.Empty(doses());
            }
        }
    }
}
