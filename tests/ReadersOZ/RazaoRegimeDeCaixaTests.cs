using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>RazaoRegimeDeCaixaReader: the cash movements of one account (outflows as debits, inflows as credits) with the running balance.</summary>
    [Collection("Database")]
    public class RazaoRegimeDeCaixaTests
    {
        private readonly DatabaseFixture fixture;

        public RazaoRegimeDeCaixaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RazaoDeCaixaDaContaDevedoraNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Caixa", Ativa = true });
                var outra = w.Seed(new EmpresaEntity { Nome = "OZ Caixa 2", Ativa = true });
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 98790, Classificacao = "OZ.1", SequenciaClassificacao = "OZ.1", Nome = "OZ Manutencao", Grau = 3, Natureza = "DEVEDORA", Ativa = true });
                void caixa(int idEmpresa, int mov, DateTime data, decimal? entrada, decimal? saida) =>
                    w.Db.ExecuteCommand("INSERT INTO view_LancamentoCaixa (IdEmpresa, IdMovimentacao, DataReferencia, IdContaContabil, Historico, " + (entrada.HasValue ? "ValorEntrada" : "ValorSaida") + ") VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                        idEmpresa, mov, data, conta.Id, "Mov " + mov, entrada ?? saida.Value);
                caixa(empresa.Id, 2, new DateTime(2024, 2, 10), 30M, null);
                caixa(empresa.Id, 1, new DateTime(2024, 2, 3), null, 100M);
                caixa(outra.Id, 3, new DateTime(2024, 2, 5), null, 999M);
                caixa(empresa.Id, 4, new DateTime(2024, 3, 5), null, 999M);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                var razao = new RazaoRegimeDeCaixaReader().ConsultaRazao(new FiltroDoRazaoRegimeDeCaixaDTO
                {
                    IdContaContabil = conta.Id, IdsEmpresas = new List<int> { empresa.Id },
                    ConsiderarDataInicial = true, DataInicial = new DateTime(2024, 2, 1), ConsiderarDataFinal = true, DataFinal = new DateTime(2024, 2, 29)
                });

                Assert.Equal("OZ Caixa", razao.NomesDasEmpresas);
                Assert.Equal(new[] { "Saldo inicial", "Mov 1", "Mov 2", "Totais/Saldo final" }, razao.Detalhes.Select(d => d.Historico));
                Assert.Equal(new decimal?[] { 0, 100, 70, 70 }, razao.Detalhes.Select(d => d.ValorSaldo));
                Assert.Equal(100M, razao.Detalhes.Last().ValorDebito);
                Assert.Equal(30M, razao.Detalhes.Last().ValorCredito);
            }
        }
    }
}
