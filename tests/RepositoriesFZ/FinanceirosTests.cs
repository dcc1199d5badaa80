using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Financeiro;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Cheque sequences, payment notifications and the banks' collection occurrences.</summary>
    [Collection("Database")]
    public class FinanceirosTests
    {
        private readonly DatabaseFixture fixture;

        public FinanceirosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FaixaDeChequesDaConta()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 1, 5);
                new SequenciaDeChequesRepository().Salva(new SequenciaDeChequesBO { IdContaCorrente = 901, DataDeRegistro = data, NumeroInicial = 100, NumeroFinal = 150 });
                new SequenciaDeChequesRepository().Salva(new SequenciaDeChequesBO { IdContaCorrente = 901, DataDeRegistro = data, NumeroInicial = 20, NumeroFinal = 40 });
                w.Db.SubmitChanges();

                Assert.Equal(20, new SequenciaDeChequesRepository().MenorNumeroDeChequeDaConta(901));
                Assert.Equal(150, new SequenciaDeChequesRepository().MaiorNumeroDeChequeDaConta(901));
                Assert.Equal(0, new SequenciaDeChequesRepository().MaiorNumeroDeChequeDaConta(902));
            }
        }

        [Fact]
        public void NotificacoesIncluidasRecebemChave()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 6, 3);
                var notificacao = new NotificacaoDePagamentoDTO { IdEmpresa = 1, IdFornecedor = 2, ValorTotal = 320, DataDoPagamento = data, DataDoEnvio = data, Email = "zz@fazenda", FormaDePagamento = "PIX" };
                new NotificacaoDePagamentoRepository().Inclui(new[] { notificacao });

                Assert.NotEqual(0, notificacao.Id);
                Assert.Equal(320, w.Db.GetTable<NotificacaoDePagamentoEntity>().Where(n => n.Id == notificacao.Id).Select(n => n.ValorTotal).Single());
            }
        }

        [Fact]
        public void OcorrenciasDeCobrancaDoBanco()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new TipoDeOcorrenciaDeCobrancaEntity { CodigoDoBanco = "Z99", CodigoDaOcorrencia = "02", Descricao = "Entrada confirmada" });
                w.Seed(new TipoDeOcorrenciaDeCobrancaEntity { CodigoDoBanco = "Z99", CodigoDaOcorrencia = "06", Descricao = "Liquidação" });
                w.Seed(new TipoDeOcorrenciaDeCobrancaEntity { CodigoDoBanco = "Z98", CodigoDaOcorrencia = "02", Descricao = "Outro banco" });

                Assert.Equal(new[] { "02", "06" }, new TipoDeOcorrenciaDeCobrancaRepository().ListaTipos("Z99").Select(t => t.CodigoDaOcorrencia));
            }
        }
    }
}
