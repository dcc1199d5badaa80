using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.Estoques;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Weighing justifications and the animals' movements.</summary>
    [Collection("Database")]
    public class EstoquesERebanhoTests
    {
        private readonly DatabaseFixture fixture;

        public EstoquesERebanhoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void JustificativaDaPesagem()
        {
            using (var w = new Work(fixture))
            {
                new JustificativaDeDiferencaDePesagemRepository().SalvaJustificativa(new JustificativaDeDiferencaDePesagemBO { IdPesagem = 901, IdUsuario = w.Db.IdUsuario, Data = new DateTime(2024, 3, 1), PesoJustificadoEntrada = 35, Texto = "Umidade" });
                w.Db.SubmitChanges();
                Assert.Equal(35, new JustificativaDeDiferencaDePesagemRepository().ConsultaJustificativaDaPesagem(901).PesoJustificadoEntrada);

                new JustificativaDeDiferencaDePesagemRepository().ExcluiJustificativa(901);
                w.Db.SubmitChanges();
                Assert.Throws<Exception>(() => new JustificativaDeDiferencaDePesagemRepository().ExcluiJustificativa(901));
            }
        }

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
                new MovimentoDeAnimalRepository().Exclui(901, venda.Id);
                w.Db.SubmitChanges();
                Assert.Equal(210, new MovimentoDeAnimalRepository().Lista(901).Single().Peso);
                Assert.Throws<Exception>(() => new MovimentoDeAnimalRepository().Exclui(901, venda.Id));
            }
        }

        [Fact]
        public void InventarioDeRacoesComOsConsumosQueOriginou()
        {
            using (var w = new Work(fixture))
            {
                var inventario = w.Seed(new InventarioDeRacoesEmGranjaEntity { IdGranja = 1, IdLocalDeArmazenagem = 2, IdAnoAgricola = 3, Ano = 2024, Mes = 5 });
                void movimento(string origem, decimal quantidade) => w.Seed(new MovimentoDeEstoque { Origem = origem, IdOrigem = inventario.Id, IdItem = 7, IdLocal = 2, Natureza = "S", Quantidade = quantidade, Valor = quantidade * 2, DataEHora = new DateTime(2024, 5, 31) });
                movimento("ConsumoDeRacao", 40);
                movimento("Ajuste", 5);

                var lido = new InventarioDeRacoesEmGranjaRepository().Consulta(inventario.Id);
                Assert.Equal(5, lido.Mes);
                Assert.Equal(40, lido.Itens.Single().Consumo);
                Assert.Null(new InventarioDeRacoesEmGranjaRepository().Consulta(-1));
            }
        }
    }
}
