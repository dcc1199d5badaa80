/*
 * Exercises the readers behind the grain receipt dashboard and behind matching imported receipt
 * tickets to local ones. Each test seeds tickets through a Work, runs one reader and checks the
 * result. The dashboard test checks which tickets enter the boards and how the loads, weights,
 * percentages and minutes between loads come out. The matching test checks when an imported ticket
 * gets a local id, and the last test checks which company field names the producer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;
using static Tests.ReadersOZ.VendasEAdiantamentosTests;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over grain receipt: the receipt dashboard's boards and matching imported receipt tickets to ours.</summary>
    [Collection("Database")]
    public class RecepcaoDeGraosTests
    {
        private readonly DatabaseFixture fixture;

        public RecepcaoDeGraosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PainelDaRecepcaoPorDataProdutorFazendaTalhaoEVeiculo()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Produtora", RazaoSocial = "OZ Produtora SA" });
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Fazenda Painel", Ativa = 1, IdEmpresa = empresa.Id, InscricaoEstadual = "IE-OZ" });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Soja Painel", Ativo = true });
                var silo = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Silo Painel", IdEmpresa = empresa.Id });
                var lavoura = w.Seed(new Lavoura { IdFazenda = fazenda.Id, IdCentroDeCusto = w.Seed(new CentroDeCusto { Nome = "OZT1", Ativo = true }).Id, Safra = "OZ", Area = 1, IdTalhao = w.Seed(new Talhao { Codigo = "OZT1", IdFazenda = fazenda.Id }).Id });
                // Every ticket shares the item, producer, farm, plot and silo. Only the day, hour,
                // weight, plate and purpose vary, and the purpose defaults to ARMAZENAGEM.
                void romaneio(int dia, int hora, int peso, string placa, string finalidade = "ARMAZENAGEM") => w.Seed(new Romaneio { IdAnoAgricola = 1, IdItemDeEstoque = soja.Id, IdProdutor = empresa.Id, IdFazenda = fazenda.Id, IdLavoura = lavoura.Id, IdLocalDestino = silo.Id, Finalidade = finalidade, TipoDeOrigem = "LAVOURA", PlacaDoVeiculo1 = placa, NomeDoMotorista = "Zé", PesoLiquidoFinalDestino = peso, DataDaEntrada = new DateTime(2024, 3, dia, hora, 0, 0) });
                romaneio(4, 8, 30000, "AAA1");
                romaneio(4, 9, 20000, "BBB2");
                romaneio(4, 11, 25000, "AAA1");
                romaneio(5, 10, 25000, "AAA1");
                // Inside the window and otherwise like the first four, but its VENDA purpose keeps
                // it out of every board; the next ticket, on 9 March, falls after the window.
                romaneio(4, 12, 99999, "AAA1", "VENDA");
                romaneio(9, 12, 99999, "AAA1");

                var painel = SemCaches(w, () => new PainelDaRecepcaoDeGraosReader().ConsultaPainel(new DateTime(2024, 3, 1), new DateTime(2024, 3, 5), new List<int> { soja.Id }, new List<int> { silo.Id }));
                // Day 4 has loads at 8:00, 9:00 and 11:00, so the gaps of 60 and 120 minutes
                // average 90, and 75000 of the 100000 total is 75%. Day 5 has a single load with
                // no gap, so its interval is 0.
                Assert.Equal(new[] { (3, 90, 75000, 75m), (1, 0, 25000, 25m) }, painel.QuadroPorData.Itens.Select(i => (i.NumeroDeCargas, i.IntervaloEntreCargas, i.Peso, i.Percentual)));
                Assert.Equal((4, 100000), (painel.QuadroPorData.NumeroDeCargas, painel.QuadroPorData.Peso));
                // The producer board is labelled with the company's RazaoSocial, while the ticket
                // reader in the last test names the producer by Nome.
                Assert.Equal(new[] { "OZ Produtora SA" }, painel.QuadroPorProdutor.Itens.Select(i => i.Descricao));
                Assert.Equal(new[] { ("OZ Fazenda Painel", 4) }, painel.QuadroPorFazenda.Itens.Select(i => (i.Descricao, i.NumeroDeCargas)));
                // Across all four loads the gaps are 60, 120 and 1380 minutes, the last running
                // from 4 March 11:00 to 5 March 10:00. The plot's interval is therefore 1560 / 3 =
                // 520.
                Assert.Equal(new[] { ("OZT1", 520, 100000) }, painel.QuadroPorTalhao.Itens.Select(i => (i.Descricao, i.IntervaloEntreCargas, i.Peso)));
                Assert.Equal(new[] { ("IE-OZ", 100000) }, painel.QuadroPorCadpro.Itens.Select(i => (i.Descricao, i.Peso)));
                // Vehicles are labelled as plate, dash, driver; AAA1 sums 30000 + 25000 + 25000 =
                // 80000.
                Assert.Equal(new[] { ("AAA1 - Zé", 3, 80000), ("BBB2 - Zé", 1, 20000) }, painel.QuadroPorVeiculo.Itens.Select(i => (i.Descricao, i.NumeroDeCargas, i.Peso)));
            }
        }

        [Fact]
        public void RomaneiosImportadosAchadosPeloNumeroOuPelaNotaComOMesmoPeso()
        {
            using (var w = new Work(fixture))
            {
                // Stores the net weight as the weight minus a DESTINO discount, and ties the
                // ticket to an outgoing invoice numbered nota through an invoice item.
                int romaneio(string nota, int peso, int desconto)
                {
                    var r = w.Seed(new Romaneio { IdAnoAgricola = 1, IdItemDeEstoque = 1, PesoLiquidoFinalDestino = peso - desconto, DataDaEntrada = new DateTime(2024, 3, 1) });
                    w.Seed(new DescontoEmRomaneio { IdRomaneio = r.Id, Tipo = "DESTINO", PesoDesconto = desconto });
                    var venda = w.Seed(new NotaFiscalDeSaidaEntity { NumeroNotaFiscal = nota, DataDeEmissao = r.DataDaEntrada, DataDeSaida = r.DataDaEntrada });
                    w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = venda.Id, IdRomaneio = r.Id });
                    return r.Id;
                }
                var vendido = romaneio("98797001", 25000, 300);
                romaneio("98797003", 1000, 0);
                var importados = new List<RomaneioAgrariaDTO>
                {
                    new RomaneioAgrariaDTO { NumeroDoRomaneio = 98795001, PesoBruto = 30000 },
                    new RomaneioAgrariaDTO { NumeroDaNotaFiscalDoProdutor = 98797001, PesoBruto = 25000 },
                    new RomaneioAgrariaDTO { NumeroDaNotaFiscalDoProdutor = 98797003, PesoBruto = 999 }
                };

                // ConsultaIds writes each matched local id into its DTO in place; entries it
                // cannot match keep Id 0.
                new RomaneioDeEntradaReader().ConsultaIds(importados);
                // The first entry has no local ticket numbered 98795001. The second matches
                // through invoice 98797001 because the 24700 net weight plus the 300 discount
                // equals its gross 25000. The third has the right invoice, but 999 against 1000,
                // so it stays unmatched.
                Assert.Equal(new[] { 0, vendido, 0 }, importados.Select(r => r.Id));
            }
        }

        [Fact]
        public void RomaneioDeEntradaNomeiaOProdutorPelaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1);
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Agro Sul", RazaoSocial = "OZ Agro Sul SA" });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Soja", Ativo = true });
                var r = w.Seed(new Romaneio { IdAnoAgricola = 1, IdItemDeEstoque = soja.Id, IdProdutor = empresa.Id, PesoLiquidoFinalDestino = 30000, DataDaEntrada = new DateTime(2024, 3, 1) });

                // Here the producer name is the company's Nome, not its RazaoSocial.
                Assert.Equal("OZ Agro Sul", new RomaneioDeEntradaReader().ConsultaRomaneio(r.Id).NomeDoProdutor);
            }
        }
    }
}
