/*
 * Seeds two open service orders and one finalised one, each linked to an operator, a machine,
 * plots, inputs and material requisitions with stock movements. Stock items and storage places
 * with user permissions are seeded too. OrdensDeServicosMDTOReader.ListaOrdens is then called
 * once. Every list of the result is filtered to the seeded ids or "OZ" names before the asserts,
 * because the database can hold other rows.
 */
using System;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z for the field app: the open service orders with their crew, machines, fields, inputs and stock.</summary>
    [Collection("Database")]
    public class OrdensDeServicosMobileTests
    {
        private readonly DatabaseFixture fixture;

        public OrdensDeServicosMobileTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SoOrdensEmAbertoComSeusVinculosInsumosRetiradosECombustiveis()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                // Execution ends two days after issue, and each order has an area of 10.
                OrdemDeServicoEntity ordem(string numero, int dia, string situacao) => w.Seed(new OrdemDeServicoEntity { Numero = numero, DataDeEmissao = new DateTime(2024, 10, dia), DataExecucaoInicial = new DateTime(2024, 10, dia), DataExecucaoFinal = new DateTime(2024, 10, dia + 2), IdAnoAgricola = 1, Safra = "OZ", Situacao = situacao, AreaTotal = 10m });
                // OZ-2 is seeded before OZ-1 with a later date, yet plantio is expected first. The
                // "Finalizada" order must be absent from every list.
                var pulverizacao = ordem("OZ-2", 9, "Em Aberto");
                var plantio = ordem("OZ-1", 3, "Em Aberto");
                var fechada = ordem("OZ-0", 1, "Finalizada");
                var jose = w.Seed(new OperadorEntity { Nome = "OZ José", Ativo = true });
                // José is linked to an open order and to the finalised one; only the open link is
                // expected.
                w.Seed(new OperadorDeOrdemDeServicoEntity { IdOrdemDeServico = plantio.Id, IdOperador = jose.Id });
                w.Seed(new OperadorDeOrdemDeServicoEntity { IdOrdemDeServico = fechada.Id, IdOperador = jose.Id });
                var trator = w.Seed(new ItemDeImobilizadoEntity { Codigo = "OZT", Descricao = "Trator OZ", ConsomeCombustivel = true, DataDeAquisicao = new DateTime(2020, 1, 1) });
                w.Seed(new MaquinaDeOrdemDeServicoEntity { IdOrdemDeServico = pulverizacao.Id, IdItemDeImobilizado = trator.Id });
                // The plots are seeded with Sequencia 2 then 1, and the expected order is 70 then
                // 71.
                w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = plantio.Id, IdLavoura = 71, Sequencia = 2, Area = 4m });
                w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = plantio.Id, IdLavoura = 70, Sequencia = 1, Area = 6m });
                // Semente is used by an open order, herbicida only by the finalised order, and
                // diesel is a fuel. The expected item list holds semente and diesel but not
                // herbicida.
                var semente = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Semente", Ativo = true, IdGrupo = 1, IdUnidade = 3, IdTipo = TipoDeEstoqueVO.Insumo.Id });
                var herbicida = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Herbicida", Ativo = true, IdGrupo = 1, IdUnidade = 2, IdTipo = TipoDeEstoqueVO.Insumo.Id });
                var diesel = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Diesel", Ativo = true, IdGrupo = 1, IdUnidade = 2, IdTipo = TipoDeEstoqueVO.Combustivel.Id });
                w.Seed(new InsumoDeOrdemDeServicoEntity { IdOrdemDeServico = plantio.Id, IdItemDeEstoque = semente.Id, Dose = 60m, QuantidadeTotal = 600m });
                w.Seed(new InsumoDeOrdemDeServicoEntity { IdOrdemDeServico = fechada.Id, IdItemDeEstoque = herbicida.Id, Dose = 2m, QuantidadeTotal = 20m });
                var deposito = Estoques.Local(w, 1);
                // Creates an approved requisition tied to the order, books a SAIDA of the
                // withdrawn amount, and books an ENTRADA only when something came back.
                void retirada(OrdemDeServicoEntity o, ItemDeEstoqueEntity item, decimal retirado, decimal devolvido)
                {
                    var requisicao = w.Seed(new RequisicaoDeMaterialEntity { IdLocalDeArmazenagem = deposito, IdAnoAgricola = 1, DataDeEmissao = o.DataDeEmissao, Situacao = "Aprovada", Origem = "Ordem de Serviço" }).Id;
                    w.Seed(new OrdemDeServicoDeRequisicaoDeMaterialEntity { IdRequisicaoDeMaterial = requisicao, IdOrdemDeServico = o.Id });
                    Estoques.Movimento(w, "RequisicaoDeMateriais", requisicao, deposito, item.Id, "SAIDA", retirado, 0);
                    if (devolvido > 0) Estoques.Movimento(w, "RequisicaoDeMateriais", requisicao, deposito, item.Id, "ENTRADA", devolvido, 0);
                }
                // A withdrawal of 650 with 50 returned gives the net 600 asserted below.
                retirada(plantio, semente, 650, 50);
                // This withdrawal belongs to the finalised order, so its movement must not count.
                retirada(fechada, herbicida, 20, 0);
                // The session user may use both places; only the one flagged for fuel, the tank,
                // is expected in the result.
                var tanque = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Tanque", IdEmpresa = 1, ArmazenaCombustivel = true });
                var silo = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Silo", IdEmpresa = 1 });
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = tanque.Id, IdUsuario = w.Db.IdUsuario });
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = silo.Id, IdUsuario = w.Db.IdUsuario });
                var ids = new[] { plantio.Id, pulverizacao.Id, fechada.Id };

                var dto = new OrdensDeServicosMDTOReader().ListaOrdens();

                Assert.Equal(new[] { plantio.Id, pulverizacao.Id }, dto.Ordens.Where(o => ids.Contains(o.Id)).Select(o => o.Id));
                Assert.Equal(new[] { plantio.Id }, dto.Operadores.Where(o => o.IdOperador == jose.Id).Select(o => o.IdOrdem));
                Assert.Equal("OZT", dto.Equipamentos.Single(e => e.IdOrdem == pulverizacao.Id).Codigo);
                Assert.Equal(new[] { 70, 71 }, dto.Lavouras.Where(l => l.IdOrdem == plantio.Id).Select(l => l.IdLavoura));
                Assert.Equal(new[] { semente.Id }, dto.Insumos.Where(i => ids.Contains(i.IdOrdem)).Select(i => i.IdItemDeEstoque));
                // Only plantio's movements match the seeded ids: 650−50=600.
                Assert.Equal(600m, dto.MovimentosDeInsumos.Where(m => ids.Contains(m.IdOrdem)).Sum(m => m.QuantidadeRetirada - m.QuantidadeDevolvida));
                var itens = dto.ItensDeEstoque.Where(i => i.Nome.StartsWith("OZ")).ToList();
                Assert.Equal(new[] { "OZ Semente", "OZ Diesel" }, itens.Select(i => i.Nome));
                Assert.Equal(new[] { false, true }, itens.Select(i => i.IsCombustivel));
                // Semente was seeded with IdUnidade 3, which comes back as IdUnidadeDeMedida.
                Assert.Equal(3, itens[0].IdUnidadeDeMedida);
                Assert.Equal(new[] { "OZ Tanque" }, dto.LocaisDeArmazenagem.Where(l => l.Nome.StartsWith("OZ")).Select(l => l.Nome));
            }
        }
    }
}
