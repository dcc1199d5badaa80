/*
 * Round-trip tests for stock, livestock, weighing and storage repositories. Each test builds
 * objects or seeds entities, saves them through a repository, calls SubmitChanges on the Work's Db
 * and reads the data back. Several tests also fix failure behaviour: deleting an id that is
 * missing or already deleted throws, and Assert.Throws<Exception> requires exactly that type, not
 * a subclass. Two tests clear CacheProvider's cache for the connection's database around their
 * reads. Two other tests call no SubmitChanges after saving and still read the rows back.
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
using Domain.Estoques;
using Domain.Imobilizado;
using Domain.Pecuaria;
using Domain.Pesagens;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Weighing justifications, animal movements, feed inventories, stock transfers, breeds and stock groups.</summary>
    [Collection("Database")]
    public class EstoquesERebanhoTests
    {
        /// <summary>
        /// Shared fixture that xUnit injects for the Database collection. Each test passes it to a
        /// new Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public EstoquesERebanhoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Saves a justification for weighing 901, then reads and deletes it by the weighing id,
        /// not by its own id. A second delete must throw, so ExcluiJustificativa fails when the
        /// weighing has no justification.
        /// </summary>
        [Fact]
        public void JustificativaDaPesagem()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Pesagem", 901);
                new JustificativaDeDiferencaDePesagemRepository().SalvaJustificativa(new JustificativaDeDiferencaDePesagemBO { IdPesagem = 901, IdUsuario = w.Db.IdUsuario, Data = new DateTime(2024, 3, 1), PesoJustificadoEntrada = 35, Texto = "Umidade" });
                w.Db.SubmitChanges();
                Assert.Equal(35, new JustificativaDeDiferencaDePesagemRepository().ConsultaJustificativaDaPesagem(901).PesoJustificadoEntrada);
                Assert.Equal(new DateTime(2024, 3, 1), new JustificativaDeDiferencaDePesagemRepository().ConsultaJustificativaDaPesagem(901).Data);

                new JustificativaDeDiferencaDePesagemRepository().ExcluiJustificativa(901);
                w.Db.SubmitChanges();
                Assert.Throws<Exception>(() => new JustificativaDeDiferencaDePesagemRepository().ExcluiJustificativa(901));
            }
        }

        /// <summary>
        /// The sale is seeded before the purchase but carries the later date. The expected order
        /// C-1, V-1 shows that Lista sorts an animal's movements by date; sorting by insertion
        /// order or by id would put V-1 first.
        /// </summary>
        [Fact]
        public void MovimentosDoAnimalEmOrdemDeData()
        {
            using (var w = new Work(fixture))
            {
                var venda = w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 9, 1), IdLocal = 1, IdTipoDeMovimento = 2, NumeroDocumento = "V-1" });
                var compra = w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 1, 1), IdLocal = 1, IdTipoDeMovimento = 1, NumeroDocumento = "C-1" });
                w.Seed(new MovimentoDeAnimalEntity { IdMovimento = venda.Id, IdAnimal = 901, Peso = 480 });
                w.Seed(new MovimentoDeAnimalEntity { IdMovimento = compra.Id, IdAnimal = 901, Peso = 210 });

                Assert.Equal(new[] { "C-1", "V-1" }, new MovimentoDeAnimalRepository().Lista(901).Select(m => m.NumeroDocumento));
                // Exclui removes animal 901's entry in the sale movement, leaving only the
                // purchase with weight 210. Repeating the same delete throws because that entry is
                // gone.
                new MovimentoDeAnimalRepository().Exclui(901, venda.Id);
                w.Db.SubmitChanges();
                Assert.Equal(210, new MovimentoDeAnimalRepository().Lista(901).Single().Peso);
                Assert.Throws<Exception>(() => new MovimentoDeAnimalRepository().Exclui(901, venda.Id));
            }
        }

        /// <summary>
        /// Two stock movements are seeded with this inventory as origin id, but the read-back has a
        /// single item whose Consumo is 40. Only the movement with Origem ConsumoDeRacao counts;
        /// the Ajuste movement of 5 is left out. A missing id returns null rather than throwing.
        /// </summary>
        [Fact]
        public void InventarioDeRacoesComOsConsumosQueOriginou()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0, "ItemDeEstoque", 7, "LocalDeArmazenagem", 2);
                var inventario = w.Seed(new InventarioDeRacoesEmGranjaEntity { IdGranja = 1, IdLocalDeArmazenagem = 2, IdAnoAgricola = 3, Ano = 2024, Mes = 5 });
                // Local function that seeds a movement for item 7 at place 2 with Natureza S and
                // this inventory as IdOrigem. Valor is twice the quantity, so 40 gives 80.
                void movimento(string origem, decimal quantidade) => w.Seed(new MovimentoDeEstoque { Origem = origem, IdOrigem = inventario.Id, IdItem = 7, IdLocal = 2, Natureza = "S", Quantidade = quantidade, Valor = quantidade * 2, DataEHora = new DateTime(2024, 5, 31) });
                movimento("ConsumoDeRacao", 40);
                movimento("Ajuste", 5);

                var lido = new InventarioDeRacoesEmGranjaRepository().Consulta(inventario.Id);
                Assert.Equal(5, lido.Mes);
                Assert.Equal(40, lido.Itens.Single().Consumo);
                Assert.Null(new InventarioDeRacoesEmGranjaRepository().Consulta(-1));
            }
        }

        /// <summary>
        /// Salva gives the test no id, so the test finds the row by document number T-ZZ. Single
        /// requires exactly one such row.
        /// </summary>
        [Fact]
        public void TransferenciaDeEstoqueSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                new TransferenciaDeEstoqueRepository().Salva(new TransferenciaDeEstoqueBO { DataReferencia = new DateTime(2024, 6, 1), IdLocalDeOrigem = 1, IdLocalDeDestino = 2, IdItemDeEstoque = 901, Quantidade = 75, NumeroDocumento = "T-ZZ" });
                w.Db.SubmitChanges();
                var id = w.Db.GetTable<TransferenciaDeEstoqueEntity>().Where(t => t.NumeroDocumento == "T-ZZ").Select(t => t.Id).Single();
                Assert.Equal(75, new TransferenciaDeEstoqueRepository().Consulta(id).Quantidade);

                new TransferenciaDeEstoqueRepository().Exclui(id);
                w.Db.SubmitChanges();
                Assert.Throws<Exception>(() => new TransferenciaDeEstoqueRepository().Exclui(id));
            }
        }

        /// <summary>
        /// Breeds are saved, listed, read and deleted with no SubmitChanges between the steps, and
        /// each read already sees the previous change. After ExcluiRaca, ConsultaRacaDTO returns
        /// null and a second delete throws.
        /// </summary>
        [Fact]
        public void RacaSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                new RacaAnimalRepository().SalvaRaca(new RacaAnimalDTO { Nome = "Nelore ZZ" });
                // The id is taken from ListaRacas by name, because the test never reads an id back
                // from the saved DTO.
                var raca = new RacaAnimalRepository().ListaRacas().Single(r => r.Nome == "Nelore ZZ");
                Assert.Equal("Nelore ZZ", new RacaAnimalRepository().Consulta(raca.Id).Nome);

                new RacaAnimalRepository().ExcluiRaca(raca.Id);
                Assert.Null(new RacaAnimalRepository().ConsultaRacaDTO(raca.Id));
                Assert.Throws<Exception>(() => new RacaAnimalRepository().ExcluiRaca(raca.Id));
            }
        }

        /// <summary>
        /// Saves two stock groups and lists those whose names start with ZZ. They must come back in
        /// alphabetical order, Adubos before Sementes, even though Sementes was saved first.
        /// </summary>
        [Fact]
        public void GruposDeEstoquePorNomeNoCache()
        {
            using (var w = new Work(fixture))
            {
                new GrupoDeEstoqueRepository().SalvaGrupo(new GrupoDeEstoqueBO { Nome = "ZZ Sementes", Ativo = true, IdContaContabil = 3 });
                new GrupoDeEstoqueRepository().SalvaGrupo(new GrupoDeEstoqueBO { Nome = "ZZ Adubos", Ativo = true, IdContaContabil = 4, IdContaMercadoriasAReceber = 9 });
                w.Db.SubmitChanges();
                // Clearing this database's cache before listing makes ListaGrupos see the two new
                // groups. The finally block clears the cache again whatever the asserts do.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var grupos = new GrupoDeEstoqueRepository().ListaGrupos().Where(g => g.Nome.StartsWith("ZZ ")).ToList();
                    Assert.Equal(new[] { "ZZ Adubos", "ZZ Sementes" }, grupos.Select(g => g.Nome));
                    // After the sort, grupos[0] is ZZ Adubos, the only group given
                    // IdContaMercadoriasAReceber, so 9 comes back.
                    Assert.Equal(9, new GrupoDeEstoqueRepository().ConsultaGrupo(grupos[0].Id).IdContaMercadoriasAReceber);
                    Assert.Throws<Exception>(() => new GrupoDeEstoqueRepository().ExcluiGrupo(-1));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        /// <summary>
        /// Saves two animal transfers for weighing-vaccination 901, with origin movements 1 and 2
        /// and destinations 11 and 12. The origin 2 plus 10 gives the 12 read back for the second
        /// transfer.
        /// </summary>
        [Fact]
        public void TransferenciasDaPesagemVacinacaoExcluidas()
        {
            using (var w = new Work(fixture))
            {
                new TransferenciaDeAnimaisRepository().SalvaTransferencias(new[] { 1, 2 }.Select(i => new TransferenciaDeAnimaisBO { MovimentoDeOrigem = new MovimentoDeRebanhoBO { Id = i }, MovimentoDeDestino = new MovimentoDeRebanhoBO { Id = i + 10 }, IdPesagemVacinacao = 901 }));
                w.Db.SubmitChanges();
                var id = w.Db.GetTable<TransferenciaDeAnimaisEntity>().Where(t => t.IdMovimentoDeOrigem == 2 && t.IdPesagemVacinacao == 901).Select(t => t.Id).Single();
                Assert.Equal(12, new TransferenciaDeAnimaisRepository().ConsultaTransferencia(id).IdMovimentoDeDestino);

                // A batch holding one existing id and -1 throws as a whole call. The transfer is
                // then removed through its weighing-vaccination id, and Consulta returns null for
                // it.
                Assert.Throws<Exception>(() => new TransferenciaDeAnimaisRepository().ExcluiTransferencias(new[] { id, -1 }));
                new TransferenciaDeAnimaisRepository().ExcluiTransferenciasRelacionadasAPesagemVacinacao(901);
                w.Db.SubmitChanges();
                Assert.Null(new TransferenciaDeAnimaisRepository().ConsultaTransferencia(id));
            }
        }

        /// <summary>
        /// Two weighings on scale 901 get ticket numbers 1 and 2 in the order they are saved, and
        /// ConsultaPesagem finds the second by scale and ticket. Saving a BO whose Id is 999999
        /// throws.
        /// </summary>
        [Fact]
        public void PesagensNumeradasPorBalanca()
        {
            using (var w = new Work(fixture))
            {
                PesagemBO pesagem(string placa) => new PesagemBO { IdBalanca = 901, TipoDeMovimentacao = "Entrada", PrimeiraPlaca = placa, DataEHoraDaEntrada = new DateTime(2024, 3, 1, 8, 0, 0), PesoNaEntrada = 40000 };
                var primeira = pesagem("ZZZ1A11");
                new PesagemRepository().SalvaPesagem(primeira);
                // SubmitChanges runs between the two saves, and the expected tickets 1 then 2
                // follow that order.
                w.Db.SubmitChanges();
                var segunda = pesagem("ZZZ2B22");
                new PesagemRepository().SalvaPesagem(segunda);
                w.Db.SubmitChanges();

                Assert.Equal(new[] { 1, 2 }, new[] { primeira.NumeroDoTicket, segunda.NumeroDoTicket });
                Assert.Equal("ZZZ2B22", new PesagemRepository().ConsultaPesagem(901, 2).PrimeiraPlaca);
                Assert.Throws<Exception>(() => new PesagemRepository().SalvaPesagem(new PesagemBO { Id = 999999 }));
            }
        }

        /// <summary>
        /// Saves a production run of 1000 with raw materials of 600 and 400 and checks that their
        /// sum comes back as 1000. Deletion must remove the raw-material rows, and a second delete
        /// throws.
        /// </summary>
        [Fact]
        public void FabricacaoComAsMateriasPrimas()
        {
            using (var w = new Work(fixture))
            {
                var fabricacao = new FabricacaoBO { Data = new DateTime(2024, 5, 5), IdProduto = 901, IdLocalDeArmazenagemDoProduto = 2, QuantidadeDeProduto = 1000, NumeroProducao = "F-ZZ" };
                fabricacao.MateriasPrimas.Add(new FabricacaoBO.MateriaPrimaBO { IdItemDeEstoque = 902, IdLocalDeArmazenagem = 2, Quantidade = 600 });
                fabricacao.MateriasPrimas.Add(new FabricacaoBO.MateriaPrimaBO { IdItemDeEstoque = 903, IdLocalDeArmazenagem = 2, Quantidade = 400 });
                new FabricacaoRepository().SalvaFabricacao(fabricacao);
                w.Db.SubmitChanges();

                var lida = new FabricacaoRepository().ConsultaFabricacao(fabricacao.Id);
                Assert.Equal(1000, lida.MateriasPrimas.Sum(m => m.Quantidade));
                new FabricacaoRepository().ExcluiFabricacao(fabricacao.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<MateriaPrimaDeFabricacaoEntity>().Any(m => m.IdFabricacao == fabricacao.Id));
                Assert.Throws<Exception>(() => new FabricacaoRepository().ExcluiFabricacao(fabricacao.Id));
            }
        }

        /// <summary>
        /// Saves two items in group 901 and expects ListaItensDosGrupos to return them by name,
        /// Calcário before Ureia, so itens[1] is Ureia. The cache is cleared before the reads and
        /// again in finally, as in the group test.
        /// </summary>
        [Fact]
        public void ItensDosGruposPorNomeNoCache()
        {
            using (var w = new Work(fixture))
            {
                foreach (var nome in new[] { "ZZ Ureia", "ZZ Calcário" }) new ItemDeEstoqueRepository().Salva(new ItemDeEstoqueBO { Nome = nome, IdGrupo = 901, IdTipo = 1, IdUnidade = 2, Ativo = true });
                w.Db.SubmitChanges();
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var itens = new ItemDeEstoqueRepository().ListaItensDosGrupos(new[] { 901 });
                    Assert.Equal(new[] { "ZZ Calcário", "ZZ Ureia" }, itens.Select(i => i.Nome));
                    Assert.Equal("ZZ Ureia", new ItemDeEstoqueRepository().Consulta(itens[1].Id).Nome);
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        /// <summary>
        /// Saves a feed consumption for 40 cows at 2.5 per cow; 40 × 2.5 = 100, which matches the
        /// seeded movement's quantity. The saved item has no value, yet it reads back with Valor
        /// 380 from the movement that has this consumption as origin.
        /// </summary>
        [Fact]
        public void ConsumoDeRacoesDaPecuariaValoradoPeloMovimento()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0, "ItemDeEstoque", 902, "LocalDeArmazenagem", 3);
                var consumo = new ConsumoDeRacoesDaPecuariaBO { IdLocalDePecuaria = 901, DataDeReferencia = new DateTime(2024, 5, 31), NumeroDeVacas = 40 };
                consumo.Itens.Add(new ConsumoDeRacoesDaPecuariaBO.Item { IdItemDeEstoque = 902, IdLocalDeArmazenagem = 3, ConsumoPorVaca = 2.5m });
                new ConsumoDeRacoesDaPecuariaRepository().SalvaConsumo(consumo);
                w.Db.SubmitChanges();
                // Seeded only after SubmitChanges, because its IdOrigem is consumo.Id.
                w.Seed(new MovimentoDeEstoque { Origem = "Consumo de rações da pecuária", IdOrigem = consumo.Id, IdLocal = 3, IdItem = 902, Natureza = "S", Quantidade = 100, Valor = 380, DataEHora = consumo.DataDeReferencia });

                var lido = new ConsumoDeRacoesDaPecuariaRepository().ConsultaConsumo(consumo.Id);
                Assert.Equal(40, lido.NumeroDeVacas);
                Assert.Equal(380, lido.Itens.Single().Valor);
                Assert.Equal(2.5m, lido.Itens.Single().ConsumoPorVaca);
                new ConsumoDeRacoesDaPecuariaRepository().ExcluiConsumos(new[] { consumo.Id });
                w.Db.SubmitChanges();
                // After ExcluiConsumos, no consumption row points to this id any more.
                Assert.False(w.Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>().Any(i => i.IdConsumoDeRacoes == consumo.Id));
            }
        }

        /// <summary>
        /// Two boxes of 8000 and 6000 draw from one seeded order item of 14000. On read-back each
        /// item reports IdItemDeEstoque 5, which only the order item carries, so ConsultaOrdem
        /// fills that value in through IdItemDePedido. Deleting -1 throws.
        /// </summary>
        [Fact]
        public void OrdemDeCarregamentoComOsItens()
        {
            using (var w = new Work(fixture))
            {
                var pedido = w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = 1, IdItemDeEstoque = 5, Quantidade = 14000 });
                var ordem = new OrdemDeCarregamentoDeRacaoBO { IdGranja = 901, DataDeEmissao = new DateTime(2024, 6, 1), IdUsuarioDeEmissao = w.Db.IdUsuario, PlacaDoVeiculo = "ZZZ1234" };
                ordem.Itens.Add(new OrdemDeCarregamentoDeRacaoBO.Item { IdItemDePedido = pedido.Id, NumeroDaCaixa = 1, Quantidade = 8000 });
                ordem.Itens.Add(new OrdemDeCarregamentoDeRacaoBO.Item { IdItemDePedido = pedido.Id, NumeroDaCaixa = 2, Quantidade = 6000 });
                new OrdemDeCarregamentoDeRacaoRepository().SalvaOrdem(ordem);
                w.Db.SubmitChanges();

                var lida = new OrdemDeCarregamentoDeRacaoRepository().ConsultaOrdem(ordem.Id);
                Assert.Equal(14000, lida.Itens.Sum(i => i.Quantidade));
                Assert.All(lida.Itens, i => Assert.Equal(5, i.IdItemDeEstoque));
                Assert.Throws<Exception>(() => new OrdemDeCarregamentoDeRacaoRepository().ExcluiOrdem(-1));
                new OrdemDeCarregamentoDeRacaoRepository().ExcluiOrdem(ordem.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>().Any(i => i.IdOrdem == ordem.Id));
            }
        }

        /// <summary>
        /// Saves a rural property with one counterpart at 30 percent and one exploration at 70
        /// percent. It lists the property by inscription 901, reads it whole, and checks that
        /// ExcluiImoveis removes both child tables.
        /// </summary>
        [Fact]
        public void ImovelRuralComContrapartesEExploracoes()
        {
            using (var w = new Work(fixture))
            {
                var imovel = new ImovelRuralBO { Nome = "Sítio ZZ", IdInscricaoEstadual = 901, IdMunicipio = 4, Nirf = "1234567-8" };
                imovel.Contrapartes.Add(new ImovelRuralBO.Contraparte { Nome = "Arrendador", Cpf = "11122233344", CodigoDoTipo = 2, PercentagemDeParticipacao = 30 });
                imovel.Exploracoes.Add(new ImovelRuralBO.Exploracao { IdEmpresa = 1, CodigoDoTipoDeExploracao = 1, DataInicial = new DateTime(2024, 1, 1), PercentagemDeParticipacao = 70 });
                new ImovelRuralRepository().SalvaImovel(imovel);
                w.Db.SubmitChanges();

                var lido = new ImovelRuralRepository().ListaImoveisDaInscricao(901).Single();
                Assert.Equal("Sítio ZZ", lido.Nome);
                var completo = new ImovelRuralRepository().ConsultaImovel(imovel.Id);
                Assert.Equal(30, completo.Contrapartes.Single().PercentagemDeParticipacao);
                Assert.Equal(70, completo.Exploracoes.Single().PercentagemDeParticipacao);
                new ImovelRuralRepository().ExcluiImoveis(new[] { imovel.Id });
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ContraparteDeImovelRuralEntity>().Any(c => c.IdImovel == imovel.Id));
                Assert.False(w.Db.GetTable<ExploracaoDeImovelRuralEntity>().Any(e => e.IdImovel == imovel.Id));
            }
        }

        /// <summary>
        /// Closing a requisition before approval throws with the message Requisição ainda não
        /// aprovada!. After AprovaRequisicao with the current user, EncerraRequisicao succeeds, the
        /// stored Situacao is Encerrada and the item quantity is unchanged.
        /// </summary>
        [Fact]
        public void RequisicaoDeMaterialAprovadaEEncerrada()
        {
            using (var w = new Work(fixture))
            {
                var requisicao = new RequisicaoDeMaterialBO { DataDeEmissao = new DateTime(2024, 7, 7), IdAnoAgricola = 1, IdLocalDeArmazenagem = 2, NomeRequisitante = "Operador ZZ", Situacao = "Aberta", Origem = "Manual" };
                requisicao.Itens.Add(new RequisicaoDeMaterialBO.Item { IdItemDeEstoque = 901, IdUnidadeDeMedida = 1, Quantidade = 3 });
                new RequisicaoDeMaterialRepository().SalvaRequisicao(requisicao);
                w.Db.SubmitChanges();

                // One repository instance serves the failed close, the approval and the close,
                // with a single SubmitChanges after the last two.
                var repositorio = new RequisicaoDeMaterialRepository();
                Assert.Equal("Requisição ainda não aprovada!", Assert.Throws<Exception>(() => repositorio.EncerraRequisicao(requisicao.Id)).Message);
                repositorio.AprovaRequisicao(requisicao.Id, w.Db.IdUsuario);
                repositorio.EncerraRequisicao(requisicao.Id);
                w.Db.SubmitChanges();
                var lida = new RequisicaoDeMaterialRepository().ConsultaRequisicao(requisicao.Id);
                Assert.Equal("Encerrada", lida.Situacao);
                Assert.Equal(3, lida.Itens.Single().Quantidade);
            }
        }

        /// <summary>
        /// Permissions are saved in a second step, after SubmitChanges has given the place its Id.
        /// The user ids are compared after sorting, so the order they are read back in does not
        /// matter. ExcluiLocal must also remove the permission rows.
        /// </summary>
        [Fact]
        public void LocalDeArmazenagemComOsUsuariosAutorizados()
        {
            using (var w = new Work(fixture))
            {
                var local = new LocalDeArmazenagemBO { Nome = "Silo ZZ", IdEmpresa = 1, ArmazenaGraos = true };
                new LocalDeArmazenagemRepository().SalvaLocal(local);
                w.Db.SubmitChanges();
                local.IdsUsuariosAutorizados = new List<int> { w.Db.IdUsuario, 901 };
                new LocalDeArmazenagemRepository().SalvaPermissoes(local);
                w.Db.SubmitChanges();

                // ListaIdsDosLocaisPermitidos must include the new place, whose authorized users
                // contain w.Db.IdUsuario.
                Assert.Contains(local.Id, new LocalDeArmazenagemRepository().ListaIdsDosLocaisPermitidos());
                Assert.Equal(new[] { 901, w.Db.IdUsuario }.OrderBy(i => i), new LocalDeArmazenagemRepository().ConsultaLocalSemUsarCache(local.Id).IdsUsuariosAutorizados.OrderBy(i => i));
                Assert.Throws<Exception>(() => new LocalDeArmazenagemRepository().ExcluiLocal(-1));
                new LocalDeArmazenagemRepository().ExcluiLocal(local.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>().Any(p => p.IdLocalDeArmazenagem == local.Id));
            }
        }

        /// <summary>
        /// Saves a receiving-cost table with two moisture bands and no SubmitChanges. Ordered by
        /// moisture, the costs read back are 8 for 14 and 12 for 18. The table must appear in
        /// ListaTabelas, and deleting -1 throws.
        /// </summary>
        [Fact]
        public void TabelaDeCustosDeRecepcaoComAsFaixasDeUmidade()
        {
            using (var w = new Work(fixture))
            {
                var tabela = new TabelaDeCustosDeRecepcaoDTO { Nome = "Soja ZZ", IdItemDeEstoque = 901, Ativa = true, Faixas = new List<TabelaDeCustosDeRecepcaoDTO.Faixa>
                {
                    new TabelaDeCustosDeRecepcaoDTO.Faixa { Umidade = 14, CustoPorTonelada = 8 },
                    new TabelaDeCustosDeRecepcaoDTO.Faixa { Umidade = 18, CustoPorTonelada = 12 }
                } };
                new TabelaDeCustosDeRecepcaoRepository().SalvaTabela(tabela);

                var lida = new TabelaDeCustosDeRecepcaoRepository().ConsultaTabela(tabela.Id);
                Assert.Equal(new[] { 8m, 12m }, lida.Faixas.OrderBy(f => f.Umidade).Select(f => f.CustoPorTonelada));
                Assert.Contains(new TabelaDeCustosDeRecepcaoRepository().ListaTabelas(), t => t.Id == tabela.Id);
                Assert.Throws<Exception>(() => new TabelaDeCustosDeRecepcaoRepository().ExcluiTabela(-1));
            }
        }

        /// <summary>
        /// Creates two animals and saves two movements that each list both animals, then follows
        /// the movement count per animal. The count is 2 each at first and 1 each after deleting
        /// the movement tied to weighing-vaccination 902. It drops to none after the other movement
        /// is deleted, and ExcluiAnimaisSemMovimentacao then removes both animals.
        /// </summary>
        [Fact]
        public void MovimentoDeRebanhoComOsAnimais()
        {
            using (var w = new Work(fixture))
            {
                new AnimalRepository().SalvaAnimais(new[] { "ZZ-1", "ZZ-2" }.Select(c => new AnimalBO { Codigo = c, IdRaca = 1, Categoria = "Bezerro" }));
                w.Db.SubmitChanges();
                var animais = new[] { "ZZ-1", "ZZ-2" }.Select(c => new AnimalRepository().Consulta(c).Id).ToList();
                // Builds a movement for both animals, weighing 310 and 290. Only the document
                // number and the weighing-vaccination id differ between calls.
                MovimentoDeRebanhoBO movimento(string documento, int? idPesagem)
                {
                    var bo = new MovimentoDeRebanhoBO { Data = new DateTime(2024, 3, 3), IdLocal = 901, IdTipoDeMovimento = 1, NumeroDocumento = documento, IdPesagemVacinacao = idPesagem };
                    bo.Itens.Add(new MovimentoDeRebanhoBO.Item { IdAnimal = animais[0], Peso = 310, Valor = 2500 });
                    bo.Itens.Add(new MovimentoDeRebanhoBO.Item { IdAnimal = animais[1], Peso = 290, Valor = 2300 });
                    return bo;
                }
                var daPesagem = movimento("GTA-ZZ", 902);
                var compra = movimento("GTA-ZY", null);
                new MovimentoDeRebanhoRepository().Salva(new[] { daPesagem, compra });
                w.Db.SubmitChanges();
                // Counts come back keyed by animal id, and ordering by key lines them up with the
                // animals list. An animal with no movement is absent from the result, which is why
                // the last check is Empty rather than two zeros.
                int[] contagem() => new MovimentoDeRebanhoReader().ListaContagemDeMovimentosPorAnimal(animais).OrderBy(c => c.Key).Select(c => c.Value).ToArray();

                // Summing the two animals' weights gives 310 + 290 = 600.
                Assert.Equal(600, new MovimentoDeRebanhoRepository().Consulta(daPesagem.Id).Itens.Sum(i => i.Peso));
                Assert.Equal(new[] { 2, 2 }, contagem());
                new MovimentoDeRebanhoRepository().ExcluiMovimentosRelacionadosAPesagemVacinacao(902);
                w.Db.SubmitChanges();
                Assert.Null(new MovimentoDeRebanhoRepository().Consulta(daPesagem.Id));
                Assert.Equal(new[] { 1, 1 }, contagem());

                new MovimentoDeRebanhoRepository().ExcluiMovimentos(new[] { compra.Id });
                w.Db.SubmitChanges();
                Assert.Empty(contagem());
                new AnimalRepository().ExcluiAnimaisSemMovimentacao();
                Assert.Empty(new AnimalRepository().ListaAnimais(animais));
            }
        }

        /// <summary>
        /// Saves three entry movements for origin ZZ 901 and item 902, at places 1, 2 and 3 on days
        /// 9, 4 and 2. ConsultaMenorDataDeReferencia over places 1 and 2 returns day 4, because the
        /// day-2 movement is at place 3, outside the filter.
        /// </summary>
        [Fact]
        public void MovimentosDeEstoqueDaOrigemEMenorData()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeEstoque", 902, "LocalDeArmazenagem", 1, 2, 3);
                // Quantity equals the day number, so either value identifies the movement.
                MovimentoDeEstoqueBO movimento(int idLocal, int dia) => new MovimentoDeEstoqueBO { Origem = "ZZ", IdOrigem = 901, IdItem = 902, IdLocal = idLocal, Natureza = "E", Quantidade = dia, Multiplo = 1, DataEHora = new DateTime(2024, 1, dia), DataReferencia = new DateTime(2024, 1, dia), IdUsuario = w.Db.IdUsuario };
                new MovimentoDeEstoqueRepository().SalvaMovimentos(new[] { movimento(1, 9), movimento(2, 4), movimento(3, 2) });
                w.Db.SubmitChanges();

                Assert.Equal(3, new MovimentoDeEstoqueRepository().ListaMovimentos("ZZ", 901).Count);
                Assert.Equal(new DateTime(2024, 1, 4), new MovimentoDeEstoqueRepository().ConsultaMenorDataDeReferencia(new[] { 1, 2 }, 902));
                // ExcluiMovimento deletes by origin and a list of origin ids, so all three
                // movements go together.
                new MovimentoDeEstoqueRepository().ExcluiMovimento("ZZ", new[] { 901 });
                w.Db.SubmitChanges();
                Assert.Empty(new MovimentoDeEstoqueRepository().ListaMovimentos("ZZ", 901));
            }
        }
    }
}
