/*
 * Checks that an aggregate saved through its repository comes back the same through that
 * repository's query, and that keys generated by the database reach the child rows. It also checks
 * that deletes take the child rows with them. Each test opens a Work scope on the shared
 * DatabaseFixture, and most save through a repository, call w.Db.SubmitChanges, then read back
 * either through the repository or directly through w.Db.GetTable. Tests whose rows point at fixed
 * parent ids call w.Pais first with those table names and ids. w.Seed stores rows straight into a
 * table, such as the service invoice a contract is billed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ControleAgricola;
using Domain.Vendas;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Repositories A to E: what they save comes back through them, with the keys the database gives.</summary>
    [Collection("Database")]
    public class RepositoriesAETests
    {
        /// <summary>
        /// xUnit injects this for every class in the "Database" collection and keeps those classes
        /// from running in parallel.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public RepositoriesAETests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void BateladaNovaLevaSuaChaveAosIngredientesEDestinos()
        {
            using (var w = new Work(fixture))
            {
                var batelada = new BateladaDeRacaoBO { DataDeProducao = new DateTime(2024, 3, 1), IdItemDeEstoque = 1, NumeroDaBatelada = 7, QuantidadeAProduzir = 100 };
                batelada.Ingredientes.Add(new BateladaDeRacaoBO.Ingrediente { IdProduto = 2, Quantidade = 60 });
                batelada.Destinos.Add(new BateladaDeRacaoBO.Destino { IdItemDePedido = 3, Quantidade = 100 });
                new BateladaDeRacaoRepository().SalvaBatelada(batelada);
                w.Db.SubmitChanges();

                // A nonzero Id after the submit shows the generated key came back onto the BO.
                Assert.NotEqual(0, batelada.Id);
                var lida = new BateladaDeRacaoRepository().ConsultaBatelada(batelada.Id);
                Assert.Equal(60, lida.Ingredientes.Single().Quantidade);
                // The destination was added without IdBatelada, so the matching value shows the
                // new batch key was carried to the child row.
                Assert.Equal(batelada.Id, lida.Destinos.Single().IdBatelada);
                new BateladaDeRacaoRepository().ExcluiBateladas(new[] { batelada.Id });
                w.Db.SubmitChanges();
                // After the submitted delete, both the ingredient and destination tables are
                // checked directly, and neither may keep rows for the batch.
                Assert.False(w.Db.GetTable<IngredienteDeBateladaEntity>().Any(i => i.IdBatelada == batelada.Id));
                Assert.False(w.Db.GetTable<DestinoDeBateladaEntity>().Any(d => d.IdBatelada == batelada.Id));
            }
        }

        [Fact]
        public void ContratoDeVendaDeGraosTrazAsEntregasSalvas()
        {
            using (var w = new Work(fixture))
            {
                var contrato = new ContratoDeVendaDeGraosBO { Numero = "CV-1", DataDoContrato = new DateTime(2024, 2, 1), IdCliente = 1, IdEmpresa = 1, IdItemDeEstoque = 1, IdAnoAgricola = 1, IdUnidadeDeNegocio = 1 };
                contrato.Entregas.Add(new ContratoDeVendaDeGraosBO.Entrega { DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), Quantidade = 500 });
                // Instalments are stored as VencimentoDeContratoDeVendaDeGraosEntity rows, which
                // is the table checked after the delete.
                contrato.Parcelas.Add(new ContratoDeVendaDeGraosBO.Parcela { Data = new DateTime(2024, 4, 10), Quantidade = 500, ValorEstimado = 60000 });
                contrato.ComprasVinculadas.Add(new ContratoDeVendaDeGraosBO.CompraVinculada { IdItemDeOrdem = 1, Quantidade = 100 });
                new ContratoDeVendaDeGraosRepository().Salva(contrato);
                w.Db.SubmitChanges();

                var lido = new ContratoDeVendaDeGraosRepository().Consulta(contrato.Id);
                // Two values are compared as one tuple: the instalment's estimate of 60000 and the
                // linked purchase's quantity of 100.
                Assert.Equal((60000m, 100m), (lido.Parcelas.Single().ValorEstimado, lido.ComprasVinculadas.Single().Quantidade));
                var entrega = lido.Entregas.Single();
                Assert.Equal(500, entrega.Quantidade);
                // IdContratoDeVenda was not set on the delivery, so equality shows the generated
                // contract key reached it.
                Assert.Equal(contrato.Id, entrega.IdContratoDeVenda);

                // deleted: its deliveries, instalments and linked purchases go
                new ContratoDeVendaDeGraosRepository().Exclui(contrato.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<EntregaDeContratoDeVendaDeGraosEntity>().Any(e => e.IdContratoDeVenda == contrato.Id));
                Assert.False(w.Db.GetTable<VencimentoDeContratoDeVendaDeGraosEntity>().Any(v => v.IdContratoDeVenda == contrato.Id));
                Assert.False(w.Db.GetTable<CompraVinculadaAContratoDeVendaEntity>().Any(c => c.IdContrato == contrato.Id));
            }
        }

        [Fact]
        public void BudgetGravaAsVerbasComValorEOsVinculosAsEmpresas()
        {
            using (var w = new Work(fixture))
            {
                var budget = new BudgetBO { IdAnoAgricola = 1, Titulo = "Safra" };
                budget.IdsEmpresas.Add(5);
                budget.VerbasAnaliticas.Add(new BudgetBO.Verba { IdConta = 10, Valor03 = 250 });
                // The verba for account 11 has no value. Only account 10 is expected in the table,
                // so the save writes no row for a verba without any value.
                budget.VerbasAnaliticas.Add(new BudgetBO.Verba { IdConta = 11 });
                new BudgetRepository().SalvaBudget(budget);
                w.Db.SubmitChanges();

                // A first save gives version 1.
                Assert.Equal(1, budget.Versao);
                var verbas = w.Db.GetTable<VerbaDeBudgetEntity>().Where(v => v.IdBudget == budget.Id).ToList();
                Assert.Equal(new[] { 10 }, verbas.Select(v => v.IdConta));
                // The company link lives in its own relation table, as one row for company 5.
                Assert.Equal(new[] { 5 }, w.Db.GetTable<RelacaoBudgetEmpresaEntity>().Where(r => r.IdBudget == budget.Id).Select(r => r.IdEmpresa));
                new BudgetRepository().ExcluiBudget(budget.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<VerbaDeBudgetEntity>().Any(v => v.IdBudget == budget.Id) || w.Db.GetTable<RelacaoBudgetEmpresaEntity>().Any(r => r.IdBudget == budget.Id));
            }
        }

        [Fact]
        public void CulturaSalvaEConsultada()
        {
            using (var w = new Work(fixture))
            {
                var cultura = new CulturaBO { Nome = "Soja ZZ", Ativo = true, IdUnidadeDeMedida = 1, PesoEspecifico = 60 };
                new CulturaRepository().Salva(cultura);
                w.Db.SubmitChanges();
                Assert.Equal("Soja ZZ", new CulturaRepository().Consulta(cultura.Id).Nome);
            }
        }

        [Fact]
        public void AjustesDeCompetenciaDoLancamento()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "ContaContabil", 2, "LancamentoContabil", 77, 78);
                var repositorio = new AjusteDeCompetenciaRepository();
                repositorio.SalvaAjuste(new AjusteDeCompetenciaDTO { IdEmpresa = 1, IdContaContabil = 2, IdLancamento = 77, Valor = 10.5m, DataDeReferenciaOriginal = new DateTime(2024, 1, 31), DataDeReferenciaAjustada = new DateTime(2024, 2, 29) });
                // The second adjustment is on entry 78, so getting a single row back for 77 proves
                // the listing filters by entry. 2024-02-29 is a valid leap-year date.
                repositorio.SalvaAjuste(new AjusteDeCompetenciaDTO { IdEmpresa = 1, IdContaContabil = 2, IdLancamento = 78, Valor = 1, DataDeReferenciaOriginal = new DateTime(2024, 1, 31), DataDeReferenciaAjustada = new DateTime(2024, 2, 29) });
                var ajuste = repositorio.ListaAjustesDoLancamento(77).Single();
                Assert.Equal(10.5m, ajuste.Valor);
                Assert.Equal(new DateTime(2024, 2, 29), ajuste.DataDeReferenciaAjustada);
            }
        }

        [Fact]
        public void BalancaComSeusUsuariosAutorizados()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1);
                var balanca = new BalancaDTO { Nome = "Balança ZZ", Prefixo = "ZZ", IdEmpresa = 1, Ativa = true, Comunicacao = "TCP", CoeficienteDeCorrecao = 1 };
                // The context's own IdUsuario is the one authorised user, and the read must return
                // exactly that list.
                balanca.IdsUsuariosAutorizados.Add(w.Db.IdUsuario);
                new BalancaRepository().SalvaBalanca(balanca);
                // Read straight after SalvaBalanca, with no SubmitChanges call in the test.
                var lida = new BalancaRepository().ConsultaBalanca(balanca.Id);
                Assert.Equal("ZZ", lida.Prefixo);
                Assert.Equal(new[] { w.Db.IdUsuario }, lida.IdsUsuariosAutorizados);
            }
        }

        [Fact]
        public void EquivalenciasDoDominio()
        {
            using (var w = new Work(fixture))
            {
                var dto = new EquivalenciasDTO { Dominio = "ZZ" };
                dto.Equivalencias.Add(new EquivalenciasDTO.Equivalencia { Variavel = "UF", ValorOriginal = "Paraná", ValorEquivalente = "PR" });
                new EquivalenciaRepository().SalvaEquivalencias(dto);
                // Listed by domain "ZZ", the one pair saved must map Paraná to PR.
                var lidas = new EquivalenciaRepository().ListaEquivalencias("ZZ").Equivalencias;
                Assert.Equal("PR", lidas.Single().ValorEquivalente);
            }
        }

        [Fact]
        public void ContratoDeServicosComItens()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "ClienteFornecedor", 1, "Servico", 1);
                var contrato = new ContratoDeServicosDTO { NumeroContrato = "CS-ZZ", IdCliente = 1, IdEmpresa = 1, IdUnidadeDeNegocio = 1, Ativo = true, DataContratacao = new DateTime(2023, 12, 15), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31) };
                contrato.Itens.Add(new ContratoDeServicosDTO.Item { DescricaoParaNF = "Assessoria", IdServico = 1, IdSacado = 1, IdContaDeReceita = 1, DiaDeVencimento = 10, ValorTotal = 1200 });
                contrato.Itens[0].Parcelas.Add(new ContratoDeServicosDTO.Parcela { DataDeVencimento = new DateTime(2024, 2, 10), Valor = 100, Situacao = "Faturamento autorizado" });
                new ContratoDeServicosRepository().Salva(contrato);
                var nota = w.Seed(new NotaFiscalDeServicosEntity { IdEmpresa = 1, IdCliente = 1, NumeroDaNota = 77, DataDeEmissao = new DateTime(2024, 2, 12) });
                var item = w.Seed(new ItemDeNotaFiscalDeServicosEntity { IdNota = nota.Id, IdContrato = contrato.Id, Valor = 100 });
                // Saving the contract leaves one FaturavelEntity for the item, with origin text
                // "Item de contrato de serviços" and the item id. Single fails if there are none
                // or several.
                var faturavel = w.Db.GetTable<FaturavelEntity>().Single(f => f.IdOrigem == contrato.Itens[0].Id && f.Origem == "Item de contrato de serviços");
                // After this link to the seeded invoice item and the submit, the read-back parcel
                // is expected to carry invoice number 77 as the text "77".
                faturavel.IdItemDeNotaFiscal = item.Id;
                w.Db.SubmitChanges();
                var lido = new ContratoDeServicosRepository().Consulta(contrato.Id);
                Assert.Equal("CS-ZZ", lido.NumeroContrato);
                Assert.Equal(1200, lido.Itens.Single().ValorTotal);
                Assert.Equal(contrato.Id, lido.Itens.Single().IdContrato);
                Assert.Equal((100m, "77"), (lido.Itens.Single().Parcelas.Single().Valor, lido.Itens.Single().Parcelas.Single().NumeroDaNotaFiscal));
                // The February 2024 window contains the invoice dated 12 February, so 100 is
                // expected as billed. Single picks this contract out of any other contracts' rows.
                var faturamento = new ContratoDeServicosRepository().ListaFaturamentoPorContrato(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)).Single(f => f.IdContrato == contrato.Id);
                Assert.Equal(100m, faturamento.ValorFaturado);
            }
        }

        [Fact]
        public void ContratoDeServicosExcluidoLevaOsItens()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "ClienteFornecedor", 1, "Servico", 1);
                var contrato = new ContratoDeServicosDTO { NumeroContrato = "CS-ZX", IdCliente = 1, IdEmpresa = 1, IdUnidadeDeNegocio = 1, Ativo = true, DataContratacao = new DateTime(2023, 12, 15), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31) };
                contrato.Itens.Add(new ContratoDeServicosDTO.Item { DescricaoParaNF = "Assessoria", IdServico = 1, IdSacado = 1, IdContaDeReceita = 1, DiaDeVencimento = 10, ValorTotal = 1200 });
                new ContratoDeServicosRepository().Salva(contrato);
                w.Db.SubmitChanges();

                new ContratoDeServicosRepository().Exclui(contrato);
                // Checked with no SubmitChanges after Exclui in the test.
                Assert.False(w.Db.GetTable<ItemDeContratoDeServicosEntity>().Any(i => i.IdContrato == contrato.Id));
            }
        }

        [Fact]
        public void ContratoDeServicosComParcelaFaturadaNaoSeExclui()
        {
            // No Work variable is needed, since the contract is built only in memory and never
            // saved.
            using (new Work(fixture))
            {
                var contrato = new ContratoDeServicosDTO { Id = 1 };
                // An excluded item whose parcel is "Faturado" must make Exclui throw a plain
                // Exception whose message mentions billed parcels.
                contrato.ItensExcluidos.Add(new ContratoDeServicosDTO.Item { Id = 2, Parcelas = new List<ContratoDeServicosDTO.Parcela> { new ContratoDeServicosDTO.Parcela { Situacao = "Faturado" } } });
                var erro = Assert.Throws<Exception>(() => new ContratoDeServicosRepository().Exclui(contrato));
                Assert.Contains("parcelas faturadas", erro.Message);
            }
        }
    }
}
