/*
 * Checks the single DTO that the input-application reader builds: open crop fields, their
 * applications, stock balances in storage places the current user may use, and purchases still to
 * receive. The test seeds one farm with an open and a closed field, two items, and two storage
 * places, only one of which has a permission for w.Db.IdUsuario. It adds stock movements in both
 * places, one application sheet covering both fields, and one purchase order item. Each list in
 * the DTO is then checked after filtering it down to these seeded rows.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;
using static Tests.ReadersDN.AtivosELavourasTests;

namespace Tests.ReadersAgricola
{
    /// <summary>AplicacoesDeInsumosMDTOReader: what the input-application app downloads (open fields, their applications, balances, purchases to receive).</summary>
    [Collection("Database")]
    public class AplicacoesDeInsumosMDTOTests
    {
        private readonly DatabaseFixture fixture;

        public AplicacoesDeInsumosMDTOTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LavourasAbertasComAplicacoesSaldosDosLocaisPermitidosEComprasAReceber()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                var empresa = Empresa(w);
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2040, AnoFinal = 2041, AnoFormatado = "H8 40/41", Ativo = true, DataInicial = new DateTime(2040, 7, 1), DataFinal = new DateTime(2041, 6, 30) });
                var fazenda = w.Seed(new Fazenda { Nome = "H8 Fazenda MDTO", Ativa = 1, IdEmpresa = empresa });
                var talhao = w.Seed(new Talhao { Codigo = "H8M", Nome = "H8 Talhão", IdFazenda = fazenda.Id });
                var centro = w.Seed(new CentroDeCusto { Nome = "H8 Talhão", Ativo = true });
                Lavoura lavoura(bool aberta) => w.Seed(new Lavoura { IdAnoAgricola = ano.Id, IdFazenda = fazenda.Id, IdTalhao = talhao.Id, IdCultura = 1, IdCentroDeCusto = centro.Id, Safra = "VERAO", Area = 10, Situacao = aberta });
                var aberta = lavoura(true); var fechada = lavoura(false);
                ItemDeEstoqueEntity item(string nome, int tipo) => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = tipo });
                var herbicida = item("H8 Herbicida MDTO", 1); var graos = item("H8 Grãos MDTO", 2);
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "H8 Depósito", IdEmpresa = empresa, ArmazenaInsumos = true });
                var vedado = w.Seed(new LocalDeArmazenagemEntity { Nome = "H8 Vedado", IdEmpresa = empresa, ArmazenaInsumos = true });
                // This permission is what lets the balance of "H8 Depósito" into dto.Estoques; "H8
                // Vedado" has no permission.
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = local.Id, IdUsuario = w.Db.IdUsuario });
                void movimento(LocalDeArmazenagemEntity l, ItemDeEstoqueEntity i, string natureza, decimal quantidade) => w.Seed(new MovimentoDeEstoque { IdLocal = l.Id, IdItem = i.Id, Origem = "H8", Natureza = natureza, Quantidade = quantidade, DataReferencia = new DateTime(2040, 8, 1), DataEHora = DateTime.Now });
                movimento(local, herbicida, "ENTRADA", 100); movimento(local, herbicida, "SAIDA", 30); movimento(local, graos, "ENTRADA", 5); movimento(vedado, herbicida, "ENTRADA", 9);
                var ficha = w.Seed(new FichaDeAplicacaoDeInsumosEntity { IdAnoAgricola = ano.Id, IdFazenda = fazenda.Id, IdLocalDeArmazenagem = local.Id, DataDaAplicacao = new DateTime(2040, 9, 1) });
                foreach (var l in new[] { aberta, fechada })
                    w.Seed(new AplicacaoDeInsumoEntity { IdFicha = ficha.Id, IdLavoura = l.Id, IdItemDeEstoque = herbicida.Id, Dose = 2, Area = 10, QuantidadeTotal = 20 });
                Compras.ItemDeOrdem(w, Compras.Ordem(w, empresa, 1, new DateTime(2040, 8, 1)), herbicida.Id, 50m, 1m, 20m);

                var dto = new AplicacoesDeInsumosMDTOReader().ListaAplicacoes();

                // The closed field, with Situacao false, is left out.
                Assert.Equal(new[] { aberta.Id }, dto.Lavouras.Where(l => l.IdFazenda == fazenda.Id).Select(l => l.Id));
                Assert.Contains(dto.AnosAgricolas, a => a.Id == ano.Id && a.Nome == "H8 40/41");
                Assert.Contains(dto.Talhoes, t => t.Id == talhao.Id && t.Codigo == "H8M");
                // Only the open field's application comes back. Its storage place is taken from
                // the sheet, because the application row itself has none.
                Assert.Equal(new[] { (aberta.Id, 20m, local.Id) }, dto.Aplicacoes.Where(a => a.IdFicha == ficha.Id).Select(a => (a.IdLavoura, a.QuantidadeTotal, a.IdLocalDeArmazenagem)));
                // The herbicide balance is 100 in less 30 out, which gives 70. The 9 in the place
                // without permission and the 5 of the grain item (IdTipo 2) are not listed.
                Assert.Equal(new[] { (herbicida.Id, 70m) }, dto.Estoques.Where(e => e.IdLocalDeArmazenagem == local.Id || e.IdLocalDeArmazenagem == vedado.Id).Select(e => (e.IdItemDeEstoque, e.Quantidade)));
                // The 30 still to receive matches 50 less the 20 passed as the last argument to
                // ItemDeOrdem.
                Assert.Equal(30m, dto.ComprasAReceber.Single(c => c.IdItemDeEstoque == herbicida.Id).Quantidade);
            }
        }
    }
}
