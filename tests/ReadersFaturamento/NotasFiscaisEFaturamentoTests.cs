/*
 * Database tests for the billing readers: the month's service invoices, the check of one billable,
 * the billing queue, the supplier entry invoices (also through the fleet integration reader) and
 * the sale invoices. Two helpers seed a service-order billable due in September 2024 and a
 * supplier invoice with one stock item, using the Compras helpers. Several tests expect supplier
 * invoices to reach neither a billable nor a fleet client, as the SeedNota summary explains.
 * Parameters set the stock item ids for parts (987771) and services (987772) and turn on the
 * purchases customisation flag.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Constants.VO;
using DataTransfer.DTO;
using Xunit;
using static Tests.ReadersOZ.VendasEAdiantamentosTests;

namespace Tests.ReadersFaturamento
{
    /// <summary>Readers of invoices and billing: the month's service invoices, supplier (entry) invoices, sale invoices,
    /// the check of a billable's supplier invoices and the billing queue.</summary>
    [Collection("Database")]
    public class NotasFiscaisEFaturamentoTests
    {
        /// <summary>
        /// Supplied by xUnit through the "Database" collection; every test wraps it in its own
        /// Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public NotasFiscaisEFaturamentoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void NotasDeServicosDoMesComCobrancaContaUnidadeDoClienteEDepartamentos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "FT Serviços" });
                var unidade = w.Seed(new UnidadeDeNegocioEntity { Nome = "FT Unidade do cliente", Ativa = true });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente", IsCliente = true, Ativo = true, IdUnidadeDeNegocio = unidade.Id });
                // Credit account the single service revenue of invoice 1 is booked against.
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "FT.1", SequenciaClassificacao = "FT.1", Nome = "Receita de serviços", Grau = 1, Natureza = "C", Ativa = true });
                // The payment method "BOLETO" reaches an invoice only through one of its items
                // that points at this contract.
                var contrato = w.Seed(new ContratoDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroContrato = "FT-1", FormaDeCobranca = "BOLETO", DataContratacao = new DateTime(2024, 1, 1), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31), Ativo = true });
                NotaFiscalDeServicosEntity nota(int numero, DateTime emissao) => w.Seed(new NotaFiscalDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroDaNota = numero, DataDeEmissao = emissao, ValorTotalBruto = 100m, ValorTotalLiquido = 100m });
                // Invoice 2 is seeded before invoice 1 but issued later in June; invoice 3 falls
                // in July and is outside the month.
                var segunda = nota(2, new DateTime(2024, 6, 20));
                var primeira = nota(1, new DateTime(2024, 6, 5));
                nota(3, new DateTime(2024, 7, 1));
                var item = w.Seed(new ItemDeNotaFiscalDeServicosEntity { IdNota = primeira.Id, IdContrato = contrato.Id, Descricao = "Manutenção", Quantidade = 1, Valor = 100m, ValorUnitario = 100m });
                w.Seed(new ReceitaDeNotaFiscalDeServicosEntity { IdNota = primeira.Id, IdContaContabil = conta.Id, Valor = 100m });
                // The billable ties the department "Obras" to invoice 1's item. Its cost centre is
                // a single space, which is expected to yield no cost centre at all.
                w.Seed(new FaturavelEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdSacado = cliente.Id, Origem = "Ordem de serviço", IdOrigem = 1, Descricao = "Peças", Situacao = "Faturado", DataDeVencimento = new DateTime(2024, 7, 1), IdItemDeNotaFiscal = item.Id, NomeDoDepartamento = "Obras", NomeDoCentroDeCustos = " " });
                w.Parametro("DORNEVO_CUSTOMIZACAO_COMPRAS", "S");

                var notas = SemCaches(w, () => new NotasFiscaisDeServicosReader().ListaNotas(empresa.Id, 2024, 6)).Notas;

                // Invoices come ordered by issue date (June 5, then June 20), not in seeding
                // order.
                Assert.Equal(new[] { primeira.Id, segunda.Id }, notas.Select(n => n.Id));
                Assert.Equal("BOLETO", notas[0].FormaDeCobranca);
                Assert.Equal((conta.Id, "Receita de serviços"), (notas[0].ContaDeCredito.Id, notas[0].ContaDeCredito.Nome));
                // The business unit comes from the client, since the invoice itself names none.
                Assert.Equal((unidade.Id, "FT Unidade do cliente"), (notas[0].IdUnidadeDeNegocio.Value, notas[0].UnidadeDeNegocio.Nome));
                Assert.Equal(new[] { "Obras" }, notas[0].Departamentos);
                Assert.Empty(notas[0].CentrosDeCustos);
                // Invoice 2 has no items, so it has no payment method ("" rather than null) and no
                // credit account.
                Assert.Equal("", notas[1].FormaDeCobranca);
                Assert.Null(notas[1].ContaDeCredito);
            }
        }

        /// <summary>A billable from a service order, due on the day of September given.</summary>
        private static int SeedFaturavelComNotas(Work w, int dia, int idEmpresa, int idCliente, int numeroDaOS, decimal materiais, decimal servicos) =>
            w.Seed(new FaturavelEntity
            {
                IdEmpresa = idEmpresa, IdCliente = idCliente, IdSacado = idCliente, Origem = "Ordem de serviço", IdOrigem = numeroDaOS, Descricao = "OS",
                DataDeVencimento = new DateTime(2024, 9, dia), Situacao = "Aguardando encaminhamento", ValorMateriais = materiais, ValorServicos = servicos
            }).Id;

        /// <summary>A supplier invoice with one item of the stock item given: no table records the order number or the client of the
        /// purchase order it was bought on (view_itemDeNotaFiscalDeFornecedor.ItemNumeroDoPedido and ItemIdClienteDaOS are null), so
        /// it is tied to no billable nor to a client's fleet service orders.</summary>
        private static int SeedNota(Work w, int numero, int idItemDeEstoque, decimal valor, int? idEmpresa = null)
        {
            // Every call seeds a new supplier, always with the same CNPJ.
            var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "FT Fornecedor", Cnpj = "98700000000199", IsFornecedor = true, Ativo = true }).Id;
            // The entry date is the day numero % 20 + 1 of August 2024; for example 11 gives
            // August 12 and 21 gives August 2.
            var nota = Compras.Nota(w, fornecedor, numero, new DateTime(2024, 8, numero % 20 + 1), idEmpresa).Id;
            // A single item of the value and stock item given.
            Compras.ItemDeNota(w, nota, valor, idItemDeEstoque);
            return nota;
        }

        [Fact]
        public void VerificacaoDoFaturavelSemNotasDeFornecedoresVinculadas()
        {
            using (var w = new Work(fixture))
            {
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "987771");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "987772");
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente da OS", IsCliente = true, Ativo = true }).Id;
                // Only PDF is required for this client, so the XML flag is expected false.
                w.Seed(new RequisitosParaFaturamentoEntity { IdCliente = cliente, NotaFiscalEmPdf = true });
                // A billable for company 1 with 300 of materials and no services.
                var faturavel = SeedFaturavelComNotas(w, 2, 1, cliente, 5501, 300m, 0m);
                // A supplier invoice of 300 of the parts item, the same value as the billable's
                // materials, which is still expected to stay unlinked.
                SeedNota(w, 11, 987771, 300m);

                var verificacao = SemCaches(w, () => new VerificacaoDeFaturavelReader().VerificaFaturavel(faturavel));

                Assert.True(verificacao.ExigeNotaFiscalEmPdf);
                Assert.False(verificacao.ExigeNotaFiscalEmXml);
                Assert.Empty(verificacao.NotasFiscais);
                // An id with no billable makes the reader throw.
                Assert.Throws<Exception>(() => new VerificacaoDeFaturavelReader().VerificaFaturavel(987999));
            }
        }

        [Fact]
        public void FilaDeFaturamentoSemNotasDeFornecedoresVinculadas()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "FT Fila" });
                w.Parametro("DORNEVO_CUSTOMIZACAO_COMPRAS", "S");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "987771");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "987772");
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente da fila", IsCliente = true, Ativo = true }).Id;
                w.Seed(new RequisitosParaFaturamentoEntity { IdCliente = cliente, NotaFiscalEmPdf = true, NotaFiscalEmXml = true });
                // Due on September 12 and 13; the queue lists them in that order.
                var primeiro = SeedFaturavelComNotas(w, 12, empresa.Id, cliente, 5601, 300m, 100m);
                var segundo = SeedFaturavelComNotas(w, 13, empresa.Id, cliente, 5602, 40m, 0m);
                var nota = SeedNota(w, 21, 987771, 300m, empresa.Id);
                // A PDF file is attached to the supplier invoice. Since that invoice is tied to no
                // billable, neither queue item is expected to show a PDF.
                w.Seed(new ArquivoEntity { Nome = "nf21", Extensao = "pdf", IdUsuario = 1, ArquivadoEm = DateTime.Now, Origem = "Nota Fiscal de Fornecedor", IdOrigem = nota });
                // An annotation explaining the missing XML, likewise expected not to show up as
                // observations on the queue item.
                w.Seed(new AnotacaoEntity { IdMotivo = MotivoDeAnotacaoVO.JustificativaAusenciaNFXml.Id, IdObjeto = nota, IdVinculo = 1, IdUsuario = 1, DataDeCriacao = DateTime.Now, Texto = "sem\nxml" });

                // The collection initializer adds the id to the list the DTO already holds;
                // ConsiderarQualquerSituacao lets the "Aguardando encaminhamento" billables
                // through.
                var filtro = new FiltroDeFaturaveisDTO { IdsEmpresas = { empresa.Id }, ConsiderarQualquerSituacao = true };
                var fila = SemCaches(w, () => new FilaDeFaturamentoReader().Lista(filtro));

                Assert.Equal(new[] { primeiro, segundo }, fila.Itens.Select(i => i.Id));
                var semNotas = fila.Itens[0];
                // With no linked supplier invoice, the parts, services and retention values are 0
                // and the parts invoice number is null.
                Assert.Equal((0m, 0m, 0m, (string)null), (semNotas.ValorNFPecas, semNotas.ValorNFServicos, semNotas.ValorRetencoes, semNotas.NumeroNFPecas));
                Assert.False(semNotas.PossuiNFPdf || semNotas.PossuiNFXml || semNotas.PossuiObservacoes);
                Assert.False(fila.Itens[1].PossuiNFPdf);
                // The second billable also has no invoices, and the reader is still expected to
                // report it as authorised.
                Assert.True(fila.Itens[1].PossuiAutorizacao);
            }
        }

        [Fact]
        public void NotasDeEntradaDoPeriodoEDoFornecedorEBuscaPeloNumeroDaOS()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "FT Entradas" });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "FT Fornecedor A", NomeFantasia = "FTA", Cnpj = "98700000000272", IsFornecedor = true, Ativo = true });
                var outro = w.Seed(new ClienteFornecedorEntity { Nome = "FT Fornecedor B", NomeFantasia = "FTB", IsFornecedor = true, Ativo = true });
                // Seeds an invoice of 100 for the test company, with the given number of items at
                // 50 each.
                int seed(int idFornecedor, int numero, DateTime entrada, int itens = 1)
                {
                    var id = Compras.Nota(w, idFornecedor, numero, entrada, empresa.Id, 100m).Id;
                    for (var i = 0; i < itens; i++) Compras.ItemDeNota(w, id, 50m);
                    return id;
                }
                // Invoice 31 is the one later given a payable integration and a freight bill.
                var comFrete = seed(fornecedor.Id, 31, new DateTime(2024, 10, 5), 2);
                seed(fornecedor.Id, 32, new DateTime(2024, 10, 2));
                // Invoice 33 belongs to the other supplier and invoice 34 falls in November, so
                // neither should be listed.
                seed(outro.Id, 33, new DateTime(2024, 10, 3));
                seed(fornecedor.Id, 34, new DateTime(2024, 11, 1));
                w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = comFrete, TipoDeIntegracao = "CONTA A PAGAR", IdObjeto = 1, Valor = 40m, Data = new DateTime(2024, 10, 6) });
                // A transport bill of 55 whose origin is invoice 31, which becomes the invoice's
                // freight value.
                w.Seed(new ConhecimentoDeTransporteEntity { IdEmpresa = empresa.Id, DataDeEmissao = new DateTime(2024, 10, 5), DataDeEntrada = new DateTime(2024, 10, 5), Origem = "Nota Fiscal de Fornecedor", IdOrigem = comFrete, ValorTotalLiquido = 55m });

                var filtro = new FiltroDeNotasFiscaisDeEntradaDTO { Periodo = new PeriodoDTO(new DateTime(2024, 10, 1), new DateTime(2024, 10, 31)), IdsFornecedores = { fornecedor.Id } };
                var notas = SemCaches(w, () => new NotasFiscaisDeEntradaReader().ListaNotas(filtro)).Notas;

                // Ordered by entry date: 32 on October 2, then 31 on October 5.
                Assert.Equal(new[] { 32, 31 }, notas.Select(n => n.NumeroNotaFiscal));
                var nota = notas[1];
                Assert.Empty(nota.NumerosDosPedidos);
                // Traced for invoice 31: net 100, 40 integrated as payables, 55 of freight.
                Assert.Equal((100m, 40m, 55m), (nota.ValorLiquido, nota.ValorContasAPagar, nota.ValorTotalLiquidoFrete.Value));
                Assert.Equal(("FT Fornecedor A", "98700000000272", "FT Entradas"), (nota.Fornecedor.Nome, nota.Fornecedor.Cnpj, nota.Empresa.Nome));
                Assert.Null(notas[0].IdConhecimentoDeTransporte);

                // Searching by service-order number with invoice 31's id as text, which must match
                // none of this company's invoices.
                var busca = new ArgumentosParaBuscaDTO { Campo = Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.NumeroDaOS, Conteudo = comFrete.ToString() };
                Assert.Empty(SemCaches(w, () => new NotasFiscaisDeEntradaReader().ListaNotas(busca)).Notas.Where(n => n.IdEmpresa == empresa.Id));
            }
        }

        [Fact]
        public void NotasDeEntradaDoClienteParaOSistemaDeFrotasSemClienteDaOrdem()
        {
            using (var w = new Work(fixture))
            {
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "987771");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "987772");
                var municipio = w.Seed(new MunicipioEntity { Nome = "FT Município", CodigoIBGE = "9870001" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente de frotas", Cnpj = "98700000000360", IsCliente = true, Ativo = true });
                // A repair shop with a municipal registration and a town, as a fleet service
                // supplier would have.
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "FT Oficina", Cnpj = "98700000000441", InscricaoMunicipal = "IM-1", IdMunicipio = municipio.Id, IsFornecedor = true, Ativo = true });
                var nota = Compras.Nota(w, fornecedor.Id, 41, new DateTime(2024, 12, 3)).Id;
                // One parts item of 300 and one services item of 120, the two parameter ids.
                Compras.ItemDeNota(w, nota, 300m, 987771);
                Compras.ItemDeNota(w, nota, 120m, 987772);
                // An ISS retention of 6 and a payable integration, which are still expected to
                // produce no report row for the client.
                w.Seed(new RetencaoEmNotaFiscalDeFornecedorEntity { IdNota = nota, NomeDoImposto = "ISS", Valor = 6m });
                w.Seed(new IntegracaoDeNotaFiscalDeFornecedor { IdNotaFiscal = nota, TipoDeIntegracao = "CONTA A PAGAR", Data = new DateTime(2024, 12, 3), IdObjeto = 987851, Valor = 412.2m, DataVencimento = new DateTime(2025, 1, 10) });

                var relatorio = SemCaches(w, () => new DataAccess.IntegracaoFrotasReader.NotasFiscaisDeEntradaReader().ListaNotas("98700000000360", new PeriodoDTO(new DateTime(2024, 12, 1), new DateTime(2024, 12, 31))));

                // no table records the client of the service order a purchase was for (view_itemDeNotaFiscalDeFornecedor.ItemIdClienteDaOS)
                Assert.Empty(relatorio.Itens);
                Assert.Equal("Sucesso", relatorio.Mensagem);
                // A CNPJ that differs only in its last digit is refused before the period is
                // looked at, even though the period is empty.
                var invalido = Assert.Throws<Exception>(() => new DataAccess.IntegracaoFrotasReader.NotasFiscaisDeEntradaReader().ListaNotas("98700000000361", new PeriodoDTO()));
                Assert.Equal("O cnpj informado é inválido.", invalido.Message);
            }
        }

        [Fact]
        public void NotasDeSaidaComItensConfirmadosFaturasEDuplicatasRecebidas()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "FT Saídas" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Comprador", IsCliente = true, Ativo = true });
                var sc = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "sc", Multiplo = 1 });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "FT Soja", Ativo = true, IdGrupo = 1, IdUnidade = sc.Id, IdTipo = 1 });
                // Every sale invoice is for the same company and client, with a net value of 1000,
                // and is issued and shipped on the same day of March 2025.
                NotaFiscalDeSaidaEntity nota(string numero, int tipo, int dia) => w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdTipo = tipo, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2025, 3, dia), DataDeSaida = new DateTime(2025, 3, dia), ValorLiquido = 1000m });
                var faturada = nota("51", TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Id, 10);
                var notaFatura = nota("52", TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura.Id, 5);
                // Invoice 53 is moved to April 1 after seeding, which puts it outside the March
                // period.
                nota("53", TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Id, 31).DataDeEmissao = new DateTime(2025, 4, 1);
                // Writes the changed issue date to the database before the read.
                w.Db.SubmitChanges();
                ItemDeNotaFiscalDeSaidaEntity item(int idNota, decimal quantidade) => w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = idNota, IdItem = soja.Id, IdUnidadeDeMedida = sc.Id, Quantidade = quantidade, CfopSaida = 5101 });
                var confirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = faturada.Id, DataDaEntrega = new DateTime(2025, 3, 12) });
                // Ten bags confirmed as 9 worth 450, and twenty confirmed in full worth 1000.
                w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = item(faturada.Id, 10m).Id, Quantidade = 9m, ValorTotal = 450m });
                w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = item(faturada.Id, 20m).Id, Quantidade = 20m, ValorTotal = 1000m });
                // The invoice-with-bill (52) has a single item of 5 bags and no delivery
                // confirmation.
                item(notaFatura.Id, 5m);
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2025, 3, 10), TipoDeFatura = "Venda", ValorTotalBruto = 1450m, ValorTotalLiquido = 1450m });
                // The bill's item points at invoice 51 through the origin "NF DE SAÍDA", which is
                // how invoice 51 gets its IdFatura.
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = faturada.Id, Especificacao = "", UnidadeDeMedida = "sc", Quantidade = 29m, ValorLiquido = 1450m });
                // With a note id the receivable's origin is "NF Saída" and points at the note;
                // without one it points at the bill.
                ContaAReceber receber(int? idFatura, int? idNota, decimal valor) => w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa.Id, IdMoeda = 1, IdFatura = idFatura, Origem = idNota != null ? "NF Saída" : "Fatura", IdOrigem = idNota ?? idFatura, Tipo = "Titulo", ValorPrincipal = valor, DataEmissao = new DateTime(2025, 3, 10), DataVencimento = new DateTime(2025, 4, 10), DataFluxoDeCaixa = new DateTime(2025, 4, 10) });
                void recebe(ContaAReceber conta, decimal valor, int dia) => w.Seed(new RecebimentoDeTitulo { IdContaAReceber = conta.Id, DataRecebimento = new DateTime(2025, 4, dia), ValorPrincipal = valor, ValorRecebido = valor });
                var duplicata = receber(fatura.Id, null, 1450m);
                // Two receipts of the bill's receivable, 600 on April 3 and 400 on April 8.
                recebe(duplicata, 600m, 3);
                recebe(duplicata, 400m, 8);
                // Invoice 52 gets two receivables of its own, 600 left open and 400 received on
                // April 2.
                receber(null, notaFatura.Id, 600m);
                recebe(receber(null, notaFatura.Id, 400m), 400m, 2);

                var filtro = new FiltroDeNotasFiscaisDeSaidaDTO { IsFiltrarEmpresas = true, IdsEmpresas = { empresa.Id }, Periodo = new PeriodoDTO(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31)) };
                var relatorio = SemCaches(w, () => new NotasFiscaisDeSaidaReader().ListaNotas(filtro));

                // Ordered by issue date: 52 on March 5 before 51 on March 10.
                Assert.Equal(new[] { "52", "51" }, relatorio.Notas.Select(n => n.NumeroNotaFiscal));
                var a = relatorio.Notas[1];
                // Invoice 51 traced: quantity 10 + 20 = 30 bags; confirmed 9 + 20 = 29; confirmed
                // value 450 + 1000 = 1450.
                Assert.Equal((30m, "sc", 29m, 1450m), (a.Quantidade.Value, a.AbreviaturaDaUnidadeDeMedida, a.QuantidadeConfirmada, a.ValorLiquidoConfirmado));
                // Its receivable of 1450 has 600 + 400 = 1000 received, and the date is the later
                // receipt, April 8.
                Assert.Equal((fatura.Id, 1450m, 1000m, new DateTime(2025, 4, 8)), (a.IdFatura.Value, a.ValorTotalDasDuplicatas, a.ValorRecebido, a.DataRecebimento.Value));
                Assert.Equal(new[] { 5101 }, a.Cfops);
                var b = relatorio.Notas[0];
                // Invoice 52 sums its receivables 600 + 400 = 1000 with 400 received, and has no
                // bill.
                Assert.Equal((1000m, 400m, (int?)null), (b.ValorTotalDasDuplicatas, b.ValorRecebido, b.IdFatura));
                // Products are keyed by stock item id.
                Assert.Equal("FT Soja", relatorio.Produtos[soja.Id].Nome);
            }
        }
    }
}
