/*
 * Checks the CT-e, purchase-note and sales-note readers against the shared database. Each test
 * seeds linked rows through a Work built from the fixture, reads them back by id, by a list of ids
 * or by Sefaz receipt, and asserts on the assembled objects. The expectations pin down totals
 * summed from the items, duplicatas ordered by due date, and empty child lists where nothing was
 * seeded. Names prefixed ZZ and odd numbers keep the seeded rows apart from others in the
 * database.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersNotas
{
    /// <summary>Readers of fiscal documents: the CT-e and the notas fiscais de compra and de saída (NF-e), each with its parts.</summary>
    [Collection("Database")]
    public class NotasFiscaisTests
    {
        /// <summary>
        /// xUnit supplies this fixture through the constructor, and classes in the Database
        /// collection do not run in parallel.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public NotasFiscaisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CTeComComponentesNFesUnidadesEDuplicatas()
        {
            using (var w = new Work(fixture))
            {
                // CT-e with a total of 300 and a net invoice of 280; the second CT-e gives the
                // list read a neighbour whose component and duplicatas must stay separate.
                var cte = w.Seed(new CTeEntity { NumeroDoCTe = "ZZ-77", DataDeEmissao = new DateTime(2024, 3, 1), ValorTotalPrestacaoServico = 300, ValorLiquidoDaFatura = 280, ProdutoPredominante = "Soja" });
                var outro = w.Seed(new CTeEntity { NumeroDoCTe = "ZZ-78", DataDeEmissao = new DateTime(2024, 3, 2) });
                w.Seed(new ComponenteDeValorDeCTeEntity { IdCTe = cte.Id, Nome = "Frete peso", Valor = 250 });
                w.Seed(new ComponenteDeValorDeCTeEntity { IdCTe = outro.Id, Nome = "Pedágio", Valor = 9 });
                var nfe = w.Seed(new NFeDeCTeEntity { IdCTe = cte.Id, ChaveDeAcesso = "4124" });
                w.Seed(new UnidadeDeTransporteDeNFeDeCTeEntity { IdNFeDeCTe = nfe.Id, TipoDeUnidade = 1, Identificacao = "AAA1234" });
                // Seeds a conta a receber keyed by origin and source id; NumeroParcela is the
                // value printed with no decimals, so 180 becomes "180".
                Func<string, int, decimal, DateTime, ContaAReceber> conta = (origem, id, valor, vencimento) => w.Seed(new ContaAReceber
                {
                    Origem = origem, IdOrigem = id, ValorPrincipal = valor, NumeroParcela = valor.ToString("0"), DataVencimento = vencimento, DataEmissao = vencimento, DataFluxoDeCaixa = vencimento
                });
                // The later due date is seeded first, and the NF Saída row shares the CT-e id but
                // not its origin.
                conta("CTe", cte.Id, 180, new DateTime(2024, 5, 1)); conta("CTe", cte.Id, 100, new DateTime(2024, 4, 1)); conta("NF Saída", cte.Id, 1, new DateTime(2024, 4, 1));

                var lido = new CTeReader().ConsultaCTe(cte.Id);
                Assert.Equal("ZZ-77", lido.NumeroDoCTe);
                Assert.Equal(300, lido.ValoresDaPrestacaoDeServico.ValorTotal);
                Assert.Equal("Frete peso", lido.ValoresDaPrestacaoDeServico.Componentes.Single().Nome);
                Assert.Equal("AAA1234", lido.Documentos.NFes.Single().UnidadesDeTransporte.Single().Identificacao);
                // Expected by due date: 100 due 1 April, then 180 due 1 May, with the NF Saída row
                // absent.
                Assert.Equal(new[] { 100m, 180m }, lido.Cobranca.Duplicatas.Select(d => d.Valor));
                // 280 equals both the seeded ValorLiquidoDaFatura and the duplicata sum 100 + 180.
                Assert.Equal(280, lido.Cobranca.ValorLiquido);

                var lista = new CTeReader().ListaCTes(new[] { cte.Id, outro.Id });
                Assert.Equal(9, lista.Single(c => c.Id == outro.Id).ValoresDaPrestacaoDeServico.Componentes.Single().Valor);
                // Assert.Empty needs a non-null collection, so a CT-e without duplicatas must
                // still get an empty list.
                Assert.Empty(lista.Single(c => c.Id == outro.Id).Cobranca.Duplicatas);
                Assert.Null(new CTeReader().ConsultaCTe(-1));
            }
        }

        [Fact]
        public void NotaDeCompraComFornecedorItensImpostosARecuperarEIntegracoes()
        {
            using (var w = new Work(fixture))
            {
                // State, city and supplier are chained so the state sigla ZQ can be resolved; the
                // supplier has both a CNPJ and a CPF, and the CNPJ is the one expected back.
                var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "ZQ", Nome = "Estado ZQ" });
                var municipio = w.Seed(new MunicipioEntity { Nome = "Cidade ZQ", CodigoIBGE = "9999999", IdEstado = uf.Id });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", Juridica = true, Cnpj = "11222333000144", Cpf = "123", IdMunicipio = municipio.Id, IsFornecedor = true, Ativo = true });
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Compradora", Ativa = true });
                var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdEmpresa = empresa.Id, IdFornecedor = fornecedor.Id, NumeroNotaFiscal = 4411, SerieNotaFiscal = "1", IdTipoDeEntrada = 1,
                    DataDeEmissao = new DateTime(2024, 6, 1), DataDeEntrada = new DateTime(2024, 6, 2), ValorLiquido = 300, ValorTotalDosProdutos = 300 });
                // The stock account is reached only through item, group and account, which is the
                // path IdContaEstoque is expected to follow.
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 1401, Classificacao = "H8.1401", SequenciaClassificacao = "H8.1401", Nome = "Estoque ZZ", Grau = 99, Natureza = "DEVEDORA", Ativa = true });
                var grupo = w.Seed(new GrupoDeEstoqueEntity { Nome = "Grupo ZZ", IdContaContabil = conta.Id });
                var estoque = w.Seed(new ItemDeEstoqueEntity { Nome = "Adubo ZZ", IdGrupo = grupo.Id });
                w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdItem = estoque.Id, Quantidade = 10, ValorLiquido = 200, ValorIcms = 12, GeraCreditoIcms = true, ValorIpi = 5, Destino = "Consumo" });
                // Recoverable taxes are expected as 12 + 7 = 19, the two credit-flagged amounts,
                // leaving out the first item's IPI 5, which has no credit flag.
                w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, Quantidade = 1, ValorLiquido = 100, ValorIcmsSt = 7, GeraCreditoIcmsSt = true, Destino = "Consumo" });
                w.Seed(new NotaReferenciadaPorNotaDeFornecedorEntity { IdNota = nota.Id, IdNotaDeSaidaReferenciada = 77 });
                w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = nota.Id, IdObjeto = 5, TipoDeIntegracao = "CONTA A PAGAR", Valor = 40, Data = new DateTime(2024, 6, 3), UidFatura = Guid.NewGuid() });
                // Matched to the note by origin and id; as an xml file it is expected as
                // IdArquivoXml, while the PDF id stays null.
                var xml = w.Seed(new ArquivoEntity { Nome = "nf4411", Extensao = "xml", IdUsuario = 1, ArquivadoEm = DateTime.Now, Origem = "Nota Fiscal de Fornecedor", IdOrigem = nota.Id });

                // Cache entries for this database name are removed before the reads, so the
                // readers build their results from the rows just seeded, and again after them.
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // The list path and the single-note path read the same note so their results can
                // be compared.
                var lida = new NotaFiscalDeCompraReader().ListaNotas(new[] { nota.Id }).Single();
                var consultada = new NotaFiscalDeCompraReader().ConsultaNota(nota.Id);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                Assert.Equal("ZZ Fornecedor", lida.NomeDoFornecedor);
                Assert.Equal("11222333000144", lida.CnpjCpfDoFornecedor);
                Assert.Equal("ZQ", lida.SiglaDoEstadoDoRemetente);
                Assert.Equal("ZZ Compradora", lida.Empresa.Nome);
                // No accounting entry was seeded, so the note is expected to read as not posted.
                Assert.Equal("Não", lida.Contabilizada);
                Assert.Equal(300, lida.ValorLiquidoDosItens);
                Assert.Equal(19, lida.ValorImpostosARecuperar);
                Assert.Equal(40, lida.ValorIntegrado);
                Assert.Equal(5, lida.Integracoes.Single().IdObjeto);
                Assert.Equal(77, lida.NotasReferenciadas.Single().IdNotaDeSaidaReferenciada);
                // The single-note read must agree: number 4411, both items and the same 19 in
                // recoverable taxes.
                Assert.Equal((4411, 2, 19m), (consultada.NumeroNotaFiscal, consultada.Itens.Count, consultada.ValorImpostosARecuperar));
                Assert.Equal(conta.Id, lida.Itens.Single(i => i.IdItem == estoque.Id).IdContaEstoque);
                Assert.Equal((xml.Id, (int?)null), (consultada.IdArquivoXml, consultada.IdArquivoPdf));
                // without an accounting entry each item gets a classification of its own net value
                Assert.Equal(new[] { 200m, 100m }, lida.Itens.OrderByDescending(i => i.ValorLiquido).Select(i => i.ClassificacaoContabil.Itens.Single().Valor));
            }
        }

        [Fact]
        public void NotaDeSaidaComItensTotaisDuplicatasEContrato()
        {
            using (var w = new Work(fixture))
            {
                // This client is both the delivery place and the contract client, so its name
                // shows up in two expectations.
                var local = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Armazém de entrega", IsCliente = true, Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2051, AnoFinal = 2052, AnoFormatado = "H5 51/52", Ativo = true, DataInicial = new DateTime(2051, 7, 1), DataFinal = new DateTime(2052, 6, 30) });
                var contrato = w.Seed(new ContratoDeVendaDeGraosEntity { Numero = "CV-9", IdCliente = local.Id, IdAnoAgricola = ano.Id, DataDoContrato = new DateTime(2024, 1, 5) });
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { NumeroNotaFiscal = "9901", SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2024, 7, 1), DataDeSaida = new DateTime(2024, 7, 1), IdLocalDeEntrega = local.Id, NumeroReciboSefaz = "REC-ZZ1" });
                var soja = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, Quantidade = 1000, ValorLiquido = 900, ValorIcms = 108, ValorFrete = 20, IdContratoDeVendaDeGraos = contrato.Id });
                // Milho has ICMS 36 and no freight, and its whole 500 comes from lavoura 3.
                var milho = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, Quantidade = 500, ValorLiquido = 300, ValorIcms = 36 });
                w.Seed(new LavouraDeOrigemDeNotaFiscalDeSaidaEntity { IdItemDeNota = milho.Id, IdLavoura = 3, Quantidade = 500, Percentagem = 100 });
                // Duplicatas link by the NF Saída origin and the note id, and are seeded with the
                // later due date first.
                Action<decimal, DateTime> duplicata = (valor, vencimento) => w.Seed(new ContaAReceber { Origem = "NF Saída", IdOrigem = nota.Id, ValorPrincipal = valor, DataVencimento = vencimento, DataEmissao = vencimento, DataFluxoDeCaixa = vencimento });
                duplicata(700, new DateTime(2024, 9, 1)); duplicata(500, new DateTime(2024, 8, 1));
                w.Seed(new VolumeDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, Especie = "Granel", PesoLiquido = 1500 });
                w.Seed(new EventoNotaFiscalDeSaidaEntity { IdNota = nota.Id, NomeEvento = "Autorização", DataEHora = new DateTime(2024, 7, 1, 10, 0, 0) });

                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                var lida = new NotaFiscalDeSaidaReader().Consulta(nota.Id);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                Assert.Equal("ZZ Armazém de entrega", lida.LocalDeEntrega.Nome);
                // Sums over the items: ICMS 108 + 36 = 144, freight 20 + 0 = 20, net 900 + 300 =
                // 1200.
                Assert.Equal(144, lida.ValorTotalIcms);
                Assert.Equal(20, lida.ValorTotalFrete);
                Assert.Equal(1200, lida.ValorTotalDosItens);
                // By due date: 500 due 1 August, then 700 due 1 September.
                Assert.Equal(new[] { 500m, 700m }, lida.Duplicatas.Select(d => d.ValorPrincipal));
                Assert.Equal(3, lida.Itens.Single(i => i.Id == milho.Id).LavourasDeOrigem.Single().IdLavoura);
                Assert.Empty(lida.Itens.Single(i => i.Id == soja.Id).LavourasDeOrigem);
                // Contract number, formatted crop year and client name are joined with " - ".
                Assert.Equal("CV-9 - H5 51/52 - ZZ Armazém de entrega", lida.Itens.Single(i => i.Id == soja.Id).DescricaoDoContratoDeVendaDeGraos);
                Assert.Equal("Granel", lida.Volumes.Single().Especie);
                Assert.Equal("Autorização", lida.Eventos.Single().NomeEvento);

                // The receipt number REC-ZZ1 alone finds the same note.
                Assert.Equal(nota.Id, new NotaFiscalDeSaidaReader().Consulta("REC-ZZ1").Id);
                Assert.Equal(2, new NotaFiscalDeSaidaReader().Lista(new[] { nota.Id }).Single().Itens.Count);
                // The cast picks the string overload; a null receipt number throws a plain
                // Exception with this message.
                Assert.Equal("Número do recibo da Sefaz não informado!", Assert.Throws<Exception>(() => new NotaFiscalDeSaidaReader().Consulta((string)null)).Message);
            }
        }
    }
}
