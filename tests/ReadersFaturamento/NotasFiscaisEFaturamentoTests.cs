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
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "FT.1", SequenciaClassificacao = "FT.1", Nome = "Receita de serviços", Grau = 1, Natureza = "C", Ativa = true });
                var contrato = w.Seed(new ContratoDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroContrato = "FT-1", FormaDeCobranca = "BOLETO", DataContratacao = new DateTime(2024, 1, 1), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31), Ativo = true });
                NotaFiscalDeServicosEntity nota(int numero, DateTime emissao) => w.Seed(new NotaFiscalDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroDaNota = numero, DataDeEmissao = emissao, ValorTotalBruto = 100m, ValorTotalLiquido = 100m });
                var segunda = nota(2, new DateTime(2024, 6, 20));
                var primeira = nota(1, new DateTime(2024, 6, 5));
                nota(3, new DateTime(2024, 7, 1));
                var item = w.Seed(new ItemDeNotaFiscalDeServicosEntity { IdNota = primeira.Id, IdContrato = contrato.Id, Descricao = "Manutenção", Quantidade = 1, Valor = 100m, ValorUnitario = 100m });
                w.Seed(new ReceitaDeNotaFiscalDeServicosEntity { IdNota = primeira.Id, IdContaContabil = conta.Id, Valor = 100m });
                w.Seed(new FaturavelEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdSacado = cliente.Id, Origem = "Ordem de serviço", IdOrigem = 1, Descricao = "Peças", Situacao = "Faturado", DataDeVencimento = new DateTime(2024, 7, 1), IdItemDeNotaFiscal = item.Id, NomeDoDepartamento = "Obras", NomeDoCentroDeCustos = " " });
                w.Parametro("DORNEVO_CUSTOMIZACAO_COMPRAS", "S");

                var notas = SemCaches(w, () => new NotasFiscaisDeServicosReader().ListaNotas(empresa.Id, 2024, 6)).Notas;

                Assert.Equal(new[] { primeira.Id, segunda.Id }, notas.Select(n => n.Id));
                Assert.Equal("BOLETO", notas[0].FormaDeCobranca);
                Assert.Equal((conta.Id, "Receita de serviços"), (notas[0].ContaDeCredito.Id, notas[0].ContaDeCredito.Nome));
                Assert.Equal((unidade.Id, "FT Unidade do cliente"), (notas[0].IdUnidadeDeNegocio.Value, notas[0].UnidadeDeNegocio.Nome));
                Assert.Equal(new[] { "Obras" }, notas[0].Departamentos);
                Assert.Empty(notas[0].CentrosDeCustos);
                Assert.Equal("", notas[1].FormaDeCobranca);
                Assert.Null(notas[1].ContaDeCredito);
            }
        }

        /// <summary>A billable from a service order, due on the day of September given, and the supplier invoice items bought for it: the item's order
        /// number is the order's, its client the billable's; each invoice with its withholdings, PDF file and justification counts.</summary>
        private static int SeedFaturavelComNotas(Work w, int dia, int idEmpresa, int idCliente, int numeroDaOS, decimal materiais, decimal servicos) =>
            w.Seed(new FaturavelEntity
            {
                IdEmpresa = idEmpresa, IdCliente = idCliente, IdSacado = idCliente, Origem = "Ordem de serviço", IdOrigem = numeroDaOS, Descricao = "OS",
                DataDeVencimento = new DateTime(2024, 9, dia), Situacao = "Aguardando encaminhamento", ValorMateriais = materiais, ValorServicos = servicos
            }).Id;

        private static void SeedItemDeNota(Work w, int idNota, int numero, int idItemDeEstoque, decimal valor, decimal retencoes, string numeroDaOS, int idCliente) =>
            w.Db.ExecuteCommand("INSERT INTO view_itemDeNotaFiscalDeFornecedor (NotaId, ItemId, NotaNumeroNotaFiscal, NotaDataDeEntrada, NotaDataDeEmissao, NotaNomeDoFornecedor, NotaCnpjDoFornecedor, ItemIdItem, ItemValorLiquido, NotaValorTotalDasRetencoes, ItemNumeroDoPedido, ItemIdClienteDaOS) VALUES ({0}, {0}, {1}, {2}, {2}, 'FT Fornecedor', '98700000000199', {3}, {4}, {5}, {6}, {7})",
                idNota, numero, new DateTime(2024, 8, numero % 20 + 1), idItemDeEstoque, valor, retencoes, numeroDaOS, idCliente);

        [Fact]
        public void VerificacaoDasNotasDoFornecedorDaOrdemDoFaturavel()
        {
            using (var w = new Work(fixture))
            {
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "987771");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "987772");
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente da OS", IsCliente = true, Ativo = true }).Id;
                w.Seed(new RequisitosParaFaturamentoEntity { IdCliente = cliente, NotaFiscalEmPdf = true });
                var faturavel = SeedFaturavelComNotas(w, 2, 1, cliente, 5501, 300m, 0m);
                SeedItemDeNota(w, 987801, 11, 987771, 300m, 0m, "5501", cliente);
                SeedItemDeNota(w, 987802, 12, 987772, 50m, 0m, "5501", cliente);
                SeedItemDeNota(w, 987803, 13, 987771, 70m, 0m, "5502", cliente);
                SeedItemDeNota(w, 987804, 14, 987771, 80m, 0m, "5501", cliente + 1);
                w.Db.ExecuteCommand("INSERT INTO view_PDFDeNFDeFornecedor (IdNota, IdArquivo) VALUES (987801, 77)");
                w.Db.ExecuteCommand("INSERT INTO view_contagemDeJustificativasPorNFDeFornecedor (IdNota, NfXml) VALUES (987801, 2)");

                var verificacao = SemCaches(w, () => new VerificacaoDeFaturavelReader().VerificaFaturavel(faturavel));

                Assert.True(verificacao.ExigeNotaFiscalEmPdf);
                Assert.False(verificacao.ExigeNotaFiscalEmXml);
                var nota = Assert.Single(verificacao.NotasFiscais);
                Assert.Equal((987801, 11, 300m, 0m), (nota.IdNota, nota.NumeroDaNota, nota.ValorPecas, nota.ValorServicos));
                Assert.Equal((77, (int?)null, 2), (nota.IdArquivoPdf.Value, nota.IdArquivoXml, nota.JustificativasXml));
                Assert.Equal("FT Fornecedor", nota.NomeDoFornecedor);
                Assert.Throws<Exception>(() => new VerificacaoDeFaturavelReader().VerificaFaturavel(987999));
            }
        }

        [Fact]
        public void FilaDeFaturamentoComNotasDosFornecedoresJustificativasERequisitosDoCliente()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "FT Fila" });
                w.Parametro("DORNEVO_CUSTOMIZACAO_COMPRAS", "S");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "987771");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "987772");
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente da fila", IsCliente = true, Ativo = true }).Id;
                w.Seed(new RequisitosParaFaturamentoEntity { IdCliente = cliente, NotaFiscalEmPdf = true, NotaFiscalEmXml = true });
                var primeiro = SeedFaturavelComNotas(w, 12, empresa.Id, cliente, 5601, 300m, 100m);
                var segundo = SeedFaturavelComNotas(w, 13, empresa.Id, cliente, 5602, 40m, 0m);
                SeedItemDeNota(w, 987811, 21, 987771, 300m, 5m, "5601", cliente);
                SeedItemDeNota(w, 987812, 22, 987772, 100m, 7m, "5601", cliente);
                w.Db.ExecuteCommand("INSERT INTO view_PDFDeNFDeFornecedor (IdNota, IdArquivo) VALUES (987811, 81), (987812, 82)");
                w.Db.ExecuteCommand("INSERT INTO view_contagemDeJustificativasPorNFDeFornecedor (IdNota, NfXml) VALUES (987811, 1)");
                w.Seed(new AnotacaoEntity { IdMotivo = MotivoDeAnotacaoVO.JustificativaAusenciaNFXml.Id, IdObjeto = 987811, IdVinculo = 1, IdUsuario = 1, DataDeCriacao = DateTime.Now, Texto = "sem\nxml" });

                var filtro = new FiltroDeFaturaveisDTO { IdsEmpresas = { empresa.Id }, ConsiderarQualquerSituacao = true };
                var fila = SemCaches(w, () => new FilaDeFaturamentoReader().Lista(filtro));

                Assert.Equal(new[] { primeiro, segundo }, fila.Itens.Select(i => i.Id));
                var comNotas = fila.Itens[0];
                Assert.Equal((300m, 100m, 12m), (comNotas.ValorNFPecas, comNotas.ValorNFServicos, comNotas.ValorRetencoes));
                Assert.Equal(("21", "22"), (comNotas.NumeroNFPecas, comNotas.NumeroNFServicos));
                Assert.True(comNotas.PossuiNFPdf && comNotas.PossuiNFXml && comNotas.PossuiRSE && comNotas.PossuiObservacoes);
                Assert.Equal("Xml da NF 21 ausente: sem xml ", comNotas.Observacoes);
                Assert.False(fila.Itens[1].PossuiNFPdf);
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
                void item(int idNota, int idItem, int idFornecedor, int numero, DateTime entrada, string pedido) =>
                    w.Db.ExecuteCommand("INSERT INTO view_itemDeNotaFiscalDeFornecedor (NotaId, ItemId, NotaIdEmpresa, NotaIdFornecedor, NotaNumeroNotaFiscal, NotaDataDeEntrada, NotaDataDeEmissao, NotaValorLiquido, NotaValorIntegrado, ItemNumeroDoPedido) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {5}, 100, 40, NULLIF({6}, ''))",
                        idNota, idItem, empresa.Id, idFornecedor, numero, entrada, pedido ?? "");
                item(987821, 1, fornecedor.Id, 31, new DateTime(2024, 10, 5), "7001");
                item(987821, 2, fornecedor.Id, 31, new DateTime(2024, 10, 5), "7002");
                item(987822, 3, fornecedor.Id, 32, new DateTime(2024, 10, 2), null);
                item(987823, 4, outro.Id, 33, new DateTime(2024, 10, 3), "7001");
                item(987824, 5, fornecedor.Id, 34, new DateTime(2024, 11, 1), null);
                w.Seed(new ConhecimentoDeTransporteEntity { IdEmpresa = empresa.Id, DataDeEmissao = new DateTime(2024, 10, 5), DataDeEntrada = new DateTime(2024, 10, 5), Origem = "Nota Fiscal de Fornecedor", IdOrigem = 987821, ValorTotalLiquido = 55m });

                var filtro = new FiltroDeNotasFiscaisDeEntradaDTO { Periodo = new PeriodoDTO(new DateTime(2024, 10, 1), new DateTime(2024, 10, 31)), IdsFornecedores = { fornecedor.Id } };
                var notas = SemCaches(w, () => new NotasFiscaisDeEntradaReader().ListaNotas(filtro)).Notas;

                Assert.Equal(new[] { 32, 31 }, notas.Select(n => n.NumeroNotaFiscal));
                var nota = notas[1];
                Assert.Equal(new[] { "7001", "7002" }, nota.NumerosDosPedidos);
                Assert.Equal((100m, 40m, 55m), (nota.ValorLiquido, nota.ValorContasAPagar, nota.ValorTotalLiquidoFrete.Value));
                Assert.Equal(("FT Fornecedor A", "98700000000272", "FT Entradas"), (nota.Fornecedor.Nome, nota.Fornecedor.Cnpj, nota.Empresa.Nome));
                Assert.Null(notas[0].IdConhecimentoDeTransporte);

                var busca = new ArgumentosParaBuscaDTO { Campo = Constants.Constants.CamposDeBuscaDeNotasFiscaisDeFornecedores.NumeroDaOS, Conteudo = "7001" };
                var daOS = SemCaches(w, () => new NotasFiscaisDeEntradaReader().ListaNotas(busca)).Notas.Where(n => n.IdEmpresa == empresa.Id);
                Assert.Equal(new[] { 33, 31 }, daOS.Select(n => n.NumeroNotaFiscal));
            }
        }

        [Fact]
        public void NotasDeEntradaDoClienteParaOSistemaDeFrotasComRetencoesEPagamentos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 0, "NotaFiscalDeFornecedor", 987831);
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS", "987771");
                w.Parametro("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS", "987772");
                var municipio = w.Seed(new MunicipioEntity { Nome = "FT Município", CodigoIBGE = "9870001" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FT Cliente de frotas", Cnpj = "98700000000360", IsCliente = true, Ativo = true });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "FT Oficina", Cnpj = "98700000000441", InscricaoMunicipal = "IM-1", IdMunicipio = municipio.Id, IsFornecedor = true, Ativo = true });
                w.Db.ExecuteCommand("INSERT INTO view_itemDeNotaFiscalDeFornecedor (NotaId, ItemId, NotaIdFornecedor, NotaNumeroNotaFiscal, NotaDataDeEntrada, NotaDataDeEmissao, ItemIdItem, ItemValorLiquido, ItemNumeroDoPedido, ItemIdClienteDaOS) VALUES " +
                    "(987831, 1, {0}, 41, '2024-12-03', '2024-12-01', 987771, 300, '8001', {1}), (987831, 2, {0}, 41, '2024-12-03', '2024-12-01', 987772, 120, '8001', {1}), " +
                    "(987832, 3, {0}, 42, '2025-01-03', '2025-01-01', 987771, 10, '8002', {1}), (987833, 4, {0}, 43, '2024-12-04', '2024-12-04', 987771, 10, '8003', {2})", fornecedor.Id, cliente.Id, fornecedor.Id);
                w.Seed(new RetencaoEmNotaFiscalDeFornecedorEntity { IdNota = 987831, NomeDoImposto = "ISS", Valor = 6m });
                w.Seed(new RetencaoEmNotaFiscalDeFornecedorEntity { IdNota = 987831, NomeDoImposto = "IRPJ", Valor = 1.8m });
                var empresa = w.Seed(new EmpresaEntity { Nome = "FT Frotas" });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2024, AnoFinal = 2025, AnoFormatado = "FT 24/25", DataInicial = new DateTime(2024, 7, 1), DataFinal = new DateTime(2025, 6, 30), Ativo = true });
                var conta = w.Seed(new ContaAPagar { IdEmpresa = empresa.Id, IdFornecedor = fornecedor.Id, IdAnoAgricola = ano.Id, IdMoeda = 1, Origem = "Nota Fiscal de Fornecedor", Tipo = "Titulo", Valor = 412.2m, ValorPrincipal = 412.2m, DataVencimento = new DateTime(2025, 1, 10), DataFluxoDeCaixa = new DateTime(2025, 1, 10) });
                w.Db.ExecuteCommand("INSERT INTO view_integracaoDeNotaFiscalDeFornecedor (IdNotaFiscal, TipoDeIntegracao, Data, IdObjeto, Valor, DataVencimento, ValorPago) VALUES (987831, 'CONTA A PAGAR', '2024-12-03', {0}, 412.2, '2025-01-10', 412.2)", conta.Id);
                foreach (var (dia, valor) in new[] { (5, 212.2m), (9, 200m) })
                    w.Seed(new PagamentoDeTitulo { IdContaAPagar = conta.Id, DataPagamento = new DateTime(2025, 1, dia), ValorPrincipal = valor, ValorPago = valor });

                var relatorio = SemCaches(w, () => new DataAccess.IntegracaoFrotasReader.NotasFiscaisDeEntradaReader().ListaNotas("98700000000360", new PeriodoDTO(new DateTime(2024, 12, 1), new DateTime(2024, 12, 31))));

                var nf = Assert.Single(relatorio.Itens);
                Assert.Equal("Sucesso", relatorio.Mensagem);
                Assert.Equal((41, 300m, 120m, 420m), (nf.NF.Numero, nf.NF.ValorPecas, nf.NF.ValorServicos, nf.NF.ValorTotal));
                Assert.Equal(new[] { "8001" }, nf.NF.NumerosDasOS);
                Assert.Equal(("FT Oficina", "IM-1", "FT Município"), (nf.Fornecedor.Nome, nf.Fornecedor.InscricaoMunicipal, nf.Fornecedor.Municipio));
                Assert.Equal((6m, 1.8m, 0m), (nf.Retencoes.Iss, nf.Retencoes.Irrf, nf.Retencoes.Inss));
                var pagamento = Assert.Single(nf.Pagamentos);
                Assert.Equal((conta.Id, 412.2m, new DateTime(2025, 1, 9)), (pagamento.IdContaAPagar, pagamento.ValorPago, pagamento.DataDoPagamento.Value));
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
                NotaFiscalDeSaidaEntity nota(string numero, int tipo, int dia) => w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdTipo = tipo, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2025, 3, dia), DataDeSaida = new DateTime(2025, 3, dia), ValorLiquido = 1000m });
                var faturada = nota("51", TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Id, 10);
                var notaFatura = nota("52", TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura.Id, 5);
                nota("53", TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Id, 31).DataDeEmissao = new DateTime(2025, 4, 1);
                w.Db.SubmitChanges();
                ItemDeNotaFiscalDeSaidaEntity item(int idNota, decimal quantidade) => w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = idNota, IdItem = soja.Id, IdUnidadeDeMedida = sc.Id, Quantidade = quantidade, CfopSaida = 5101 });
                var confirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = faturada.Id, DataDaEntrega = new DateTime(2025, 3, 12) });
                w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = item(faturada.Id, 10m).Id, Quantidade = 9m, ValorTotal = 450m });
                w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = item(faturada.Id, 20m).Id, Quantidade = 20m, ValorTotal = 1000m });
                item(notaFatura.Id, 5m);
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2025, 3, 10), TipoDeFatura = "Venda", ValorTotalBruto = 1450m, ValorTotalLiquido = 1450m });
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = faturada.Id, Especificacao = "", UnidadeDeMedida = "sc", Quantidade = 29m, ValorLiquido = 1450m });
                ContaAReceber receber(int? idFatura, int? idNota, decimal valor) => w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa.Id, IdMoeda = 1, IdFatura = idFatura, Origem = idNota != null ? "NF Saída" : "Fatura", IdOrigem = idNota ?? idFatura, Tipo = "Titulo", ValorPrincipal = valor, DataEmissao = new DateTime(2025, 3, 10), DataVencimento = new DateTime(2025, 4, 10), DataFluxoDeCaixa = new DateTime(2025, 4, 10) });
                void recebe(ContaAReceber conta, decimal valor, int dia) => w.Seed(new RecebimentoDeTitulo { IdContaAReceber = conta.Id, DataRecebimento = new DateTime(2025, 4, dia), ValorPrincipal = valor, ValorRecebido = valor });
                var duplicata = receber(fatura.Id, null, 1450m);
                recebe(duplicata, 600m, 3);
                recebe(duplicata, 400m, 8);
                receber(null, notaFatura.Id, 600m);
                recebe(receber(null, notaFatura.Id, 400m), 400m, 2);

                var filtro = new FiltroDeNotasFiscaisDeSaidaDTO { IsFiltrarEmpresas = true, IdsEmpresas = { empresa.Id }, Periodo = new PeriodoDTO(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31)) };
                var relatorio = SemCaches(w, () => new NotasFiscaisDeSaidaReader().ListaNotas(filtro));

                Assert.Equal(new[] { "52", "51" }, relatorio.Notas.Select(n => n.NumeroNotaFiscal));
                var a = relatorio.Notas[1];
                Assert.Equal((30m, "sc", 29m, 1450m), (a.Quantidade.Value, a.AbreviaturaDaUnidadeDeMedida, a.QuantidadeConfirmada, a.ValorLiquidoConfirmado));
                Assert.Equal((fatura.Id, 1450m, 1000m, new DateTime(2025, 4, 8)), (a.IdFatura.Value, a.ValorTotalDasDuplicatas, a.ValorRecebido, a.DataRecebimento.Value));
                Assert.Equal(new[] { 5101 }, a.Cfops);
                var b = relatorio.Notas[0];
                Assert.Equal((1000m, 400m, (int?)null), (b.ValorTotalDasDuplicatas, b.ValorRecebido, b.IdFatura));
                Assert.Equal("FT Soja", relatorio.Produtos[soja.Id].Nome);
            }
        }
    }
}
