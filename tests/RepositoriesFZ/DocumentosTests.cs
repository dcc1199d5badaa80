/*
 * Round-trip tests for document repositories. Each test builds a business object with its child
 * collections, saves it through its repository and calls SubmitChanges on the Work's Db. It then
 * reads the object back through a new repository instance and checks values, lookups and what a
 * delete removes. Each test opens its own Work from the shared DatabaseFixture inside a using
 * block and disposes it at the end. Every save or delete is followed by SubmitChanges before the
 * results are read. Repositories are created fresh for each call, so no repository instance
 * carries state from one step to the next.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.ControleAgricola;
using Domain.Financeiro;
using Domain.Servicos;
using Domain.Vendas;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Documents with items: service invoices, invoices to customers, payrolls, cargo manifests and work orders.</summary>
    [Collection("Database")]
    public class DocumentosTests
    {
        /// <summary>
        /// Shared fixture that xUnit injects for the Database collection. Each test passes it to a
        /// new Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public DocumentosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Saves a service invoice with one item and one tax and checks that both come back. It
        /// also checks ConsultaUltimoNumeroDeNota for the invoice's company and series, and for a
        /// series that has no invoices.
        /// </summary>
        [Fact]
        public void NotaFiscalDeServicosComItensEImpostosEUltimoNumero()
        {
            using (var w = new Work(fixture))
            {
                var nota = new NotaFiscalDeServicosBO { IdEmpresa = 901, IdCliente = 2, Serie = "ZZ", NumeroDaNota = 41, DataDeEmissao = new DateTime(2024, 5, 2) };
                nota.Itens.Add(new NotaFiscalDeServicosBO.Item { Descricao = "Colheita", Quantidade = 10, ValorUnitario = 150, Valor = 1500 });
                nota.Impostos.Add(new NotaFiscalDeServicosBO.Imposto { IdImposto = 1, BaseDeCalculoDoImposto = 1500, Aliquota = 5, ValorDevido = 75 });
                new NotaFiscalDeServicosRepository().Salva(nota);
                w.Db.SubmitChanges();

                var lida = new NotaFiscalDeServicosRepository().ConsultaNota(nota.Id);
                Assert.Equal(1500, lida.Itens.Single().Valor);
                Assert.Equal(75, lida.Impostos.Single().ValorDevido);
                // The note just saved has number 41 under company 901 and series ZZ, and the
                // assert expects exactly 41. Series YY has no notes, and the repository answers 0
                // for it rather than null.
                Assert.Equal(41, new NotaFiscalDeServicosRepository().ConsultaUltimoNumeroDeNota(901, "ZZ"));
                Assert.Equal(0, new NotaFiscalDeServicosRepository().ConsultaUltimoNumeroDeNota(901, "YY"));
            }
        }

        /// <summary>
        /// Checks that re-saving a service invoice leaves a tax row alone when that row has the
        /// same IdNota but TipoDeNota Produtos. The test expects Salva to touch only the taxes of
        /// its own note type.
        /// </summary>
        [Fact]
        public void NotaFiscalDeServicosSalvaNaoApagaImpostoDeOutroTipoDeNota()
        {
            using (var w = new Work(fixture))
            {
                var nota = new NotaFiscalDeServicosBO { IdEmpresa = 901, IdCliente = 2, Serie = "ZZ", NumeroDaNota = 42, DataDeEmissao = new DateTime(2024, 5, 3) };
                nota.Impostos.Add(new NotaFiscalDeServicosBO.Imposto { IdImposto = 1, BaseDeCalculoDoImposto = 1500, Aliquota = 5, ValorDevido = 75 });
                new NotaFiscalDeServicosRepository().Salva(nota);
                w.Db.SubmitChanges();
                // Seeded directly as an entity, not through the BO. The repository therefore meets
                // it only as an existing row that shares IdNota with the service note.
                var outro = w.Seed(new ImpostoSobreNotaFiscalEntity { IdNota = nota.Id, TipoDeNota = "Produtos", IdImposto = 1, ValorDevido = 30 });

                // Re-saves the note exactly as it was read back. The only difference the
                // repository can react to is the extra row seeded above.
                new NotaFiscalDeServicosRepository().Salva(new NotaFiscalDeServicosRepository().ConsultaNota(nota.Id));
                w.Db.SubmitChanges();
                Assert.True(w.Db.GetTable<ImpostoSobreNotaFiscalEntity>().Any(i => i.Id == outro.Id));
            }
        }

        /// <summary>
        /// Saves an invoice whose item points to a service note through TipoDeOrigem and IdOrigem
        /// 901. It then finds the invoice by that note id and gets null for another id. After
        /// ExcluiFatura, no discount row and no ContaAReceber row may refer to it.
        /// </summary>
        [Fact]
        public void FaturaDaNotaFiscalDeServicos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 2, "Empresa", 1, "AnoAgricola", 1);
                var fatura = new FaturaBO { IdEmpresa = 1, IdCliente = 2, IdAnoAgricola = 1, DataDeEmissao = new DateTime(2024, 5, 3), TipoDeFatura = "Serviços", ValorTotalLiquido = 1500 };
                fatura.Itens.Add(new FaturaBO.Item { TipoDeOrigem = "NOTA FISCAL DE SERVIÇOS", IdOrigem = 901, Quantidade = 1, ValorBruto = 1500, ValorLiquido = 1500 });
                fatura.Descontos.Add(new FaturaBO.Desconto { IdContaContabil = 1, NomeDoDesconto = "ISS", Valor = 75 });
                // The installment's 1425 equals the 1500 net total minus the 75 ISS discount.
                fatura.Duplicatas.Add(new FaturaBO.Duplicata { DataVencimento = new DateTime(2024, 6, 3), NumeroParcela = "1", ValorPrincipal = 1425 });
                new FaturaRepository().SalvaFatura(fatura);
                w.Db.SubmitChanges();

                // The lookup goes from the origin note id to the invoice. Id 902 appears in no
                // invoice item, so null is expected.
                var lida = new FaturaRepository().ConsultaFaturaDeNotaFiscalDeServicos(901);
                Assert.Equal(fatura.Id, lida.Id);
                Assert.Equal(1500, lida.Itens.Single().ValorLiquido);
                Assert.Null(new FaturaRepository().ConsultaFaturaDeNotaFiscalDeServicos(902));
                new FaturaRepository().ExcluiFatura(fatura.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<DescontoEmFaturaEntity>().Any(d => d.IdFatura == fatura.Id) || w.Db.GetTable<Domain.entity.ContaAReceber>().Any(c => c.IdFatura == fatura.Id));
            }
        }

        /// <summary>
        /// Saves a payroll with one earning and checks that ListaFolhas filters by company, year
        /// and month. Month 4 returns only this payroll and month 5 returns none, even though
        /// DataDeLancamento falls in month 5. The filter therefore follows DataDeReferencia.
        /// </summary>
        [Fact]
        public void FolhasDaEmpresaNoMesComProventos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("CentroDeCusto", 2);
                var folha = new FolhaDePagamentoBO { IdEmpresa = 901, IdAnoAgricola = 1, IdCentroDeCusto = 2, DataDeReferencia = new DateTime(2024, 4, 30), DataDeLancamento = new DateTime(2024, 5, 5), Historico = "Folha de abril", Categoria = "Mensal" };
                folha.Proventos.Add(new FolhaDePagamentoBO.Provento { IdEvento = 1, Valor = 3200 });
                new FolhaDePagamentoRepository().SalvaFolha(folha);
                w.Db.SubmitChanges();

                Assert.Equal(3200, new FolhaDePagamentoRepository().ConsultaFolha(folha.Id).Proventos.Single().Valor);
                Assert.Equal(new[] { folha.Id }, new FolhaDePagamentoRepository().ListaFolhas(901, 2024, 4).Select(f => f.Id));
                Assert.Empty(new FolhaDePagamentoRepository().ListaFolhas(901, 2024, 5));
                // ExcluiFolhas takes a batch of ids. The following assert shows that the earnings
                // rows go along with the payroll.
                new FolhaDePagamentoRepository().ExcluiFolhas(new[] { folha.Id });
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ProventoEmFolhaDePagamentoEntity>().Any(p => p.IdFolha == folha.Id));
            }
        }

        /// <summary>
        /// Manifest numbers are stored as strings. Seeding 9, 12 and 10 and expecting 12 shows that
        /// the maximum is taken numerically; a string comparison would give 9. An inscription with
        /// no manifests yields 0, and deleting id -1 throws a plain Exception.
        /// </summary>
        [Fact]
        public void NumeroDoUltimoManifestoDaInscricao()
        {
            using (var w = new Work(fixture))
            {
                foreach (var numero in new[] { "9", "12", "10" }) w.Seed(new MDFeEntity { IdInscricaoEstadual = 901, IdEmpresa = 1, NumeroDoManifesto = numero, DataDeEmissao = new DateTime(2024, 6, 1) });

                Assert.Equal(12, new MDFeRepository().ConsultaNumeroDoUltimoManifesto(901));
                Assert.Equal(0, new MDFeRepository().ConsultaNumeroDoUltimoManifesto(902));
                Assert.Throws<Exception>(() => new MDFeRepository().ExcluiMDFe(-1));
            }
        }

        /// <summary>
        /// Saves two manifests with the same number and inscription, one per product. Each has one
        /// note, one transport unit, one driver and one vehicle, and only the Soja manifest is
        /// linked to the seeded CT-e. Deleting the Soja manifest must leave the Milho one intact.
        /// </summary>
        [Fact]
        public void MDFesNovosComNotasEProdutoEOExcluidoSemSuasLinhas()
        {
            using (var w = new Work(fixture))
            {
                var cte = w.Seed(new CTeEntity { IdInscricaoEstadual = 903, NumeroDoCTe = "5", DataDeEmissao = new DateTime(2024, 6, 1) });
                // Select is lazy, so ToList runs the save for each product in order. Naming each
                // unit U- plus the product lets the read-back check pair every manifest with its
                // own unit.
                var mdfes = new[] { "Soja", "Milho" }.Select(produto =>
                {
                    var mdfe = new MDFeBO { IdEmpresa = 1, IdInscricaoEstadual = 903, NumeroDoManifesto = "1", DataDeEmissao = new DateTime(2024, 6, 2), InfoProdutoPredominante = new MDFeBO.ProdutoPredominante { Descricao = produto } };
                    mdfe.NotasFiscais.Add(new MDFeBO.NotaFiscal { NumeroNotaFiscal = produto, DataDeEmissao = new DateTime(2024, 6, 2) });
                    mdfe.NotasFiscais[0].UnidadesDeTransporte.Add(new MDFeBO.UnidadeDeTransporte { IdentificacaoDaUnidade = "U-" + produto, TipoDeUnidade = 1 });
                    mdfe.Condutores.Add(new MDFeBO.Condutor { IdCondutor = 4 });
                    mdfe.Veiculos.Add(new MDFeBO.Veiculo { IdVeiculo = 5, IdProprietario = 6 });
                    if (produto == "Soja") mdfe.CTes.Add(new MDFeBO.CTe { IdCTe = cte.Id });
                    new MDFeRepository().SalvaMDFe(mdfe);
                    w.Db.SubmitChanges();
                    return mdfe;
                }).ToList();

                // Each manifest must return exactly one note holding exactly one unit, and that
                // unit's id must be U- followed by the manifest's own product description.
                foreach (var lido in mdfes.Select(m => new MDFeRepository().ConsultaMDFe(m.Id)))
                    Assert.Equal("U-" + lido.InfoProdutoPredominante.Descricao, Assert.Single(Assert.Single(lido.NotasFiscais).UnidadesDeTransporte).IdentificacaoDaUnidade);

                // deleted: its notes and their units, drivers, vehicles and product go; its CT-e stays, without it
                new MDFeRepository().ExcluiMDFe(mdfes[0].Id);
                w.Db.SubmitChanges();
                // The note id is read from the BO kept since the save, because the note row no
                // longer exists after the delete.
                var idNota = mdfes[0].NotasFiscais[0].Id;
                Assert.False(w.Db.GetTable<NotaFiscalDeMDFeEntity>().Any(n => n.IdMDFe == mdfes[0].Id));
                Assert.False(w.Db.GetTable<UnidadeDeTransporteDeNotaFiscalDeMDFeEntity>().Any(u => u.IdNotaFiscal == idNota));
                Assert.False(w.Db.GetTable<CondutorDeMDFeEntity>().Any(c => c.IdMDFe == mdfes[0].Id) || w.Db.GetTable<VeiculoDeMDFeEntity>().Any(v => v.IdMDFe == mdfes[0].Id));
                Assert.False(w.Db.GetTable<ProdutoPredominanteDeMDFeEntity>().Any(p => p.IdMDFe == mdfes[0].Id));
                // Raw SQL reads the CT-e's IdMDFe column directly. Single would throw if the row
                // were gone, so the expected null shows that the delete clears the link and keeps
                // the CT-e.
                Assert.Null(w.Db.ExecuteQuery<int?>("SELECT [IdMDFe] FROM [CTe] WHERE [Id] = {0}", cte.Id).Single());
                Assert.Equal("Milho", new MDFeRepository().ConsultaMDFe(mdfes[1].Id).InfoProdutoPredominante.Descricao);
            }
        }

        /// <summary>
        /// Saves a work order with two target fields, one input, one machine and one operator, then
        /// records an apontamento against it. The test checks the read-back, then checks that
        /// ExcluiOrdens removes the order, each child table and the apontamento.
        /// </summary>
        [Fact]
        public void OrdemDeServicoComApontamento()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 3, "ItemDeImobilizado", 901);
                var dia = new DateTime(2024, 10, 10);
                var ordem = new OrdemDeServicoBO { Numero = "OS-ZZ", IdAnoAgricola = 1, IdCultura = 2, IdFazenda = 3, IdOperacaoAgricola = 4, IdUsuario = w.Db.IdUsuario, DataDeEmissao = dia, DataExecucaoInicial = dia, DataExecucaoFinal = dia.AddDays(2), Safra = "Verão", Situacao = "Aberta" };
                // Sequencia runs opposite to IdLavoura: field 7 gets 2 and field 8 gets 1.
                ordem.Lavouras.Add(new OrdemDeServicoBO.LavouraAlvo { IdLavoura = 7, Area = 20, Sequencia = 2 });
                ordem.Lavouras.Add(new OrdemDeServicoBO.LavouraAlvo { IdLavoura = 8, Area = 15, Sequencia = 1 });
                ordem.Insumos.Add(new OrdemDeServicoBO.Insumo { IdItemDeEstoque = 9, Dose = 2, QuantidadeTotal = 70 });
                ordem.Maquinas.Add(new OrdemDeServicoBO.Maquina { IdItemDeImobilizado = 901 });
                ordem.Operadores.Add(new OrdemDeServicoBO.Operador { IdOperador = 902 });
                new OrdemDeServicoRepository().SalvaOrdem(ordem);
                w.Db.SubmitChanges();
                var apontamento = new OrdemDeServicoBO.Apontamento { IdOrdemDeServico = ordem.Id, AreaRealizada = 35, HorasTrabalhadas = 6 };
                new OrdemDeServicoRepository().SalvaApontamento(apontamento);
                w.Db.SubmitChanges();

                var salva = new OrdemDeServicoRepository().ConsultaOrdem(ordem.Id);
                Assert.Equal("OS-ZZ", salva.Numero);
                // Sorting by IdLavoura gives sequences 2, 1, and Reverse turns that into 1, 2.
                // Each field therefore keeps its own Sequencia; renumbering in insertion order
                // would give 1, 2 before the reverse and fail the assert.
                Assert.Equal(new[] { 1, 2 }, salva.Lavouras.OrderBy(l => l.IdLavoura).Select(l => l.Sequencia).Reverse());
                // QuantidadeRetirada was never set, and the saved input must read back as null,
                // not zero.
                Assert.Null(Assert.Single(salva.Insumos).QuantidadeRetirada);
                Assert.Equal(35, new OrdemDeServicoRepository().ConsultaApontamento(apontamento.Id).AreaRealizada);
                Assert.Equal(new[] { apontamento.Id }, new OrdemDeServicoRepository().ListaApontamentos(new[] { apontamento.Id }).Select(a => a.Id));
                Assert.Equal((1, 1), (salva.Maquinas.Count, salva.Operadores.Count));

                new OrdemDeServicoRepository().ExcluiOrdens(new[] { ordem.Id });
                w.Db.SubmitChanges();
                Assert.Null(new OrdemDeServicoRepository().ConsultaOrdem(ordem.Id));
                Assert.False(w.Db.GetTable<LavouraDeOrdemDeServicoEntity>().Any(l => l.IdOrdemDeServico == ordem.Id));
                Assert.False(w.Db.GetTable<InsumoDeOrdemDeServicoEntity>().Any(i => i.IdOrdemDeServico == ordem.Id));
                Assert.False(w.Db.GetTable<MaquinaDeOrdemDeServicoEntity>().Any(m => m.IdOrdemDeServico == ordem.Id));
                Assert.False(w.Db.GetTable<OperadorDeOrdemDeServicoEntity>().Any(o => o.IdOrdemDeServico == ordem.Id));
                // Listing by the apontamento's id returns nothing once its order is deleted.
                Assert.Empty(new OrdemDeServicoRepository().ListaApontamentos(new[] { apontamento.Id }));
            }
        }
    }
}
