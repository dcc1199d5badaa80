/*
 * Seeds stock items, manufacturing runs, fixed-asset maintenance, commitments, weighing
 * justifications, feed batches and herd movements, then checks the matching reader for each. Every
 * test creates the rows it reads, calls one reader method and asserts on joined names, filters,
 * order and sums that follow from the seeded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over stock, manufacturing, fixed assets and the herd.</summary>
    [Collection("Database")]
    public class EstoquesERebanhoTests
    {
        private readonly DatabaseFixture fixture;

        public EstoquesERebanhoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Uses the name as both Nome and Codigo. Group, unit and type are all id 1, so rows with
        /// those ids must already exist in the database.
        /// </summary>
        private static ItemDeEstoqueEntity item(Work w, string nome) =>
            w.Seed(new ItemDeEstoqueEntity { Nome = nome, Codigo = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });

        [Fact]
        public void FabricacaoTrazAsMateriasPrimasEmOrdem()
        {
            using (var w = new Work(fixture))
            {
                var racao = item(w, "DN Racao");
                var milho = item(w, "DN Milho");
                var soja = item(w, "DN Soja");
                // The product quantity of 1000 equals the raw materials' 700 + 300, which the sum
                // assertion depends on.
                var fabricacao = w.Seed(new FabricacaoEntity { Data = new DateTime(2024, 6, 1), IdProduto = racao.Id, IdLocalDeArmazenagemDoProduto = 1, NumeroDoLoteDoProduto = "L1", QuantidadeDeProduto = 1000m, NumeroProducao = "P-1" });
                w.Seed(new MateriaPrimaDeFabricacaoEntity { IdFabricacao = fabricacao.Id, IdItemDeEstoque = milho.Id, IdLocalDeArmazenagem = 1, NumeroDoLote = "", Quantidade = 700m });
                w.Seed(new MateriaPrimaDeFabricacaoEntity { IdFabricacao = fabricacao.Id, IdItemDeEstoque = soja.Id, IdLocalDeArmazenagem = 1, NumeroDoLote = "", Quantidade = 300m });

                var dto = new FabricacaoReader().ConsultaFabricacao(fabricacao.Id);
                Assert.Equal("DN Racao", dto.NomeDoProduto);
                // The raw materials come back milho then soja, which is both the seeding order and
                // alphabetical order.
                Assert.Equal(new[] { "DN Milho", "DN Soja" }, dto.MateriasPrimas.Select(m => m.NomeDoItem));
                Assert.Equal(dto.QuantidadeDeProduto, dto.MateriasPrimas.Sum(m => m.Quantidade));
                // No fabrication is expected to have an id 1000 past the new one, and the reader
                // must return null for it.
                Assert.Null(new FabricacaoReader().ConsultaFabricacao(fabricacao.Id + 1000));
            }
        }

        [Fact]
        public void ManutencaoDeAtivoFixoComItensEFornecedor()
        {
            using (var w = new Work(fixture))
            {
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Oficina", IsFornecedor = true, Ativo = true });
                var trator = w.Seed(new ItemDeImobilizadoEntity { IdEmpresa = 1, IdCategoria = 1, Codigo = "T1", CodigoDeFrota = "F-01", Descricao = "DN Trator", DataDeAquisicao = new DateTime(2020, 1, 1), IdContaContabil = 1, IdUnidadeDeMedida = 1, Quantidade = 1, Ativo = true });
                // The maintenance points to both the asset and the supplier, so the reader must
                // join both to fill DescricaoDoItem and NomeDoFornecedor.
                var manutencao = w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Corretiva", IdItemDeImobilizado = trator.Id, DataReferencia = new DateTime(2024, 5, 5), Notas = "", IdAnoAgricola = 1, IdFornecedor = fornecedor.Id });
                w.Seed(new ItemDeManutencaoDeAtivoFixoEntity { IdManutencao = manutencao.Id, Descricao = "Filtro", Quantidade = 2m, Unidade = "UN", Valor = 80m });
                w.Seed(new ItemDeManutencaoDeAtivoFixoEntity { IdManutencao = manutencao.Id, Descricao = "Oleo", Quantidade = 15m, Unidade = "L", Valor = 300m });

                var dto = new ManutencaoDeAtivoFixoReader().ConsultaManutencao(manutencao.Id);
                Assert.Equal("DN Trator", dto.DescricaoDoItem);
                Assert.Equal("DN Oficina", dto.NomeDoFornecedor);
                // Item values add up to 80 + 300 = 380, and the items are listed in seeding order.
                Assert.Equal(380m, dto.Itens.Sum(i => i.Valor));
                Assert.Equal(new[] { "Filtro", "Oleo" }, dto.Itens.Select(i => i.Descricao));
            }
        }

        [Fact]
        public void EmpenhosVigentesDeixamDeForaOsVencidosEOsDeOutraEmpresa()
        {
            using (var w = new Work(fixture))
            {
                // Each commitment runs 30 days and ends diasParaTerminar days from today. For
                // example, 20 spans today − 10 to today + 20, and −1 spans today − 31 to
                // yesterday.
                void empenho(int idEmpresa, string numero, int diasParaTerminar) => w.Seed(new EmpenhoEntity
                {
                    IdEmpresa = idEmpresa, NumeroEmpenho = numero, NumeroDotacao = "D", DataInicioVigencia = DateTime.Today.AddDays(-30 + diasParaTerminar),
                    DataTerminoVigencia = DateTime.Today.AddDays(diasParaTerminar), ValorPecas = 100m, ValorServicos = 50m
                });
                empenho(991, "vigente-2", 20);
                // A commitment that ends today still counts as current, so the end date is
                // inclusive. The one that ended yesterday and the one for company 992 are left
                // out.
                empenho(991, "vigente-1", 0);
                empenho(991, "vencido", -1);
                empenho(992, "outra", 20);

                var lista = new EmpenhoReader().ListaEmpenhosVigentes(991);
                // vigente-1 ends earlier than vigente-2 and comes first, although it was seeded
                // second.
                Assert.Equal(new[] { "vigente-1", "vigente-2" }, lista.Select(e => e.NumeroEmpenho));
            }
        }

        [Fact]
        public void JustificativaDaPesagemComONomeDoUsuario()
        {
            using (var w = new Work(fixture))
            {
                var usuario = w.Seed(new UsuarioEntity { Nome = "DN Balanceiro", Senha = "x", Ativo = true, IdPerfil = 1 });
                // Two justifications by the same user for different weighings; asking for 772 must
                // return only the second, joined with the user's name.
                w.Seed(new JustificativaDeDiferencaDePesagemEntity { IdPesagem = 771, IdUsuario = usuario.Id, Data = new DateTime(2024, 1, 1), PesoJustificadoEntrada = 10m, PesoJustificadoSaida = 0m, Texto = "outra" });
                w.Seed(new JustificativaDeDiferencaDePesagemEntity { IdPesagem = 772, IdUsuario = usuario.Id, Data = new DateTime(2024, 1, 2), PesoJustificadoEntrada = 0m, PesoJustificadoSaida = 35m, Texto = "umidade" });

                var dto = new JustificativaDeDiferencaDePesagemReader().ConsultaJustificativaDaPesagem(772);
                Assert.Equal("umidade", dto.Texto);
                Assert.Equal(35m, dto.PesoJustificadoSaida);
                Assert.Equal("DN Balanceiro", dto.NomeDoUsuario);
            }
        }

        [Fact]
        public void BateladasDestinadasSoAsQueNaoEntraramEmOrdemDeCarregamento()
        {
            using (var w = new Work(fixture))
            {
                int batelada(int numero) => w.Seed(new BateladaDeRacaoEntity { DataDeProducao = new DateTime(2024, 5, 1), NumeroDaBatelada = numero, IdItemDeEstoque = 1, QuantidadeProduzida = 1000m }).Id;
                int b81 = batelada(81), b82 = batelada(82), b83 = batelada(83);
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b81, IdItemDePedido = 501, Quantidade = 1000m });
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b82, IdItemDePedido = 501, Quantidade = 500m });
                w.Seed(new DestinoDeBateladaEntity { IdBatelada = b83, IdItemDePedido = 502, Quantidade = 700m });
                var ordem = w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2024, 5, 2) });
                // Batch 82 is already on a loading order, so only 81 and 83 remain, with 1000 +
                // 700 = 1700.
                w.Seed(new ItemDeOrdemDeCarregamentoDeRacaoEntity { IdOrdem = ordem.Id, IdItemDePedido = 501, Quantidade = 500m, IdBatelada = b82, NumeroDoLacre = "" });

                var destinos = new DestinoDeBateladaDeRacaoReader().ListaBateladasDestinadas(new[] { 501, 502 });
                Assert.Equal(new[] { b81, b83 }, destinos.Select(d => d.IdBatelada).OrderBy(i => i));
                Assert.Equal(1700m, destinos.Sum(d => d.Quantidade));
                Assert.All(destinos, d => Assert.Equal(new DateTime(2024, 5, 1), d.DataDeProducao));
            }
        }

        [Fact]
        public void DesempenhoPorLocalMontaAsEstadiasComPesosDeEntradaESaida()
        {
            using (var w = new Work(fixture))
            {
                var raca = w.Seed(new RacaAnimalEntity { Nome = "Nelore" });
                var pasto = w.Seed(new LocalDePecuariaEntity { Nome = "DN Pasto", IdEmpresa = 1, Ativo = true });
                var animal = w.Seed(new AnimalEntity { Codigo = "A1", IdRaca = raca.Id, Categoria = "Boi", Procedencia = "Compra" });
                void movimento(DateTime data, TipoDeMovimentoDeRebanhoVO tipo, decimal peso)
                {
                    var m = w.Seed(new MovimentoDeRebanhoEntity { Data = data, IdLocal = pasto.Id, IdTipoDeMovimento = tipo.Id, NumeroDocumento = "", UnidadeDoPreco = "", NumeroDaGTA = "" });
                    w.Seed(new MovimentoDeAnimalEntity { IdMovimento = m.Id, IdAnimal = animal.Id, Peso = peso, FaixaEtaria = "", Observacoes = "" });
                }
                // The purchase at 300 opens the stay, the February weighing at 330 falls inside
                // it, and the sale at 360 on 1 March closes it, giving one item with one stay from
                // 300 to 360.
                movimento(new DateTime(2024, 1, 1), TipoDeMovimentoDeRebanhoVO.Compra, 300m);
                movimento(new DateTime(2024, 2, 1), TipoDeMovimentoDeRebanhoVO.PesagemDeAnimais, 330m);
                movimento(new DateTime(2024, 3, 1), TipoDeMovimentoDeRebanhoVO.Venda, 360m);

                var itens = new DesempenhoPorLocalReader().ListaDesempenho(new FiltroDesempenhoPorLocalDTO { IdsLocais = new List<int> { pasto.Id } }).Itens;
                var estadia = Assert.Single(Assert.Single(itens).Estadias);
                Assert.Equal("DN Pasto", estadia.NomeDoLocal);
                Assert.Equal(300m, estadia.PesoDeEntrada);
                Assert.Equal(360m, estadia.PesoDeSaida);
                Assert.Equal(new DateTime(2024, 3, 1), estadia.DataDaSaida);
            }
        }

        [Fact]
        public void MovimentoDeRebanhoDeEntradaTrazAsNotasDeFornecedores()
        {
            using (var w = new Work(fixture))
            {
                var pasto = w.Seed(new LocalDePecuariaEntity { Nome = "DN Curral", IdEmpresa = 1, Ativo = true });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Pecuarista", IsFornecedor = true, Ativo = true });
                // A purchase movement is expected to count as an entry, so the reader fills the
                // supplier invoices and leaves NotasDeSaida null.
                var m = w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 4, 1), IdLocal = pasto.Id, IdTipoDeMovimento = TipoDeMovimentoDeRebanhoVO.Compra.Id, NumeroDocumento = "GTA", UnidadeDoPreco = "", NumeroDaGTA = "" });
                foreach (var numero in new[] { 10, 11 })
                {
                    // Invoice values are 1000 × the invoice number, so 10000 + 11000 = 21000.
                    var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = fornecedor.Id, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2024, 4, 1), DataDeEntrada = new DateTime(2024, 4, 1), ValorLiquido = 1000m * numero, ValorTotalDosProdutos = 1000m * numero });
                    w.Seed(new MovimentoDeRebanhoNotaFiscalDeFornecedorEntity { IdMovimento = m.Id, IdNota = nota.Id });
                }

                var dto = new MovimentoDeRebanhoReader().ConsultaMovimento(m.Id);
                Assert.True(dto.IsEntrada);
                Assert.Equal("DN Curral", dto.NomeDoLocal);
                Assert.Equal(21000m, dto.NotasDeFornecedores.Sum(n => n.ValorLiquido));
                Assert.All(dto.NotasDeFornecedores, n => Assert.Equal("DN Pecuarista", n.NomeDaContraparte));
                Assert.Null(dto.NotasDeSaida);
            }
        }
    }
}
