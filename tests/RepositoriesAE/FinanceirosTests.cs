using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.entity;
using Domain.Financeiro;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Banks, financing categories, payables' debits, service payment authorisations and the advance-billing balance.</summary>
    [Collection("Database")]
    public class FinanceirosTests
    {
        private readonly DatabaseFixture fixture;

        public FinanceirosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void BancoConsultadoComESemPool()
        {
            using (var w = new Work(fixture))
            {
                var banco = w.Seed(new Banco { Codigo = "Z01", Nome = "Banco ZZ" });
                Assert.Equal("Z01", new BancoRepository().Consulta(banco.Id).Codigo);
                var repositorio = new BancoRepository();
                repositorio.CriaPool();
                Assert.Equal("Banco ZZ", repositorio.Consulta(banco.Id).Nome);
                Assert.Null(repositorio.Consulta(-1));
            }
        }

        [Fact]
        public void CategoriaDeFinanciamentoSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                var categoria = new CategoriaDeFinanciamentoBO { Nome = "Custeio ZZ" };
                new CategoriaDeFinanciamentoRepository().SalvaCategoria(categoria);
                w.Db.SubmitChanges();
                Assert.Equal("Custeio ZZ", new CategoriaDeFinanciamentoRepository().ConsultaCategoria(categoria.Id).Nome);

                new CategoriaDeFinanciamentoRepository().ExcluiCategoria(categoria.Id);
                w.Db.SubmitChanges();
                Assert.Null(new CategoriaDeFinanciamentoRepository().ConsultaCategoria(categoria.Id));
                Assert.Throws<Exception>(() => new CategoriaDeFinanciamentoRepository().ExcluiCategoria(categoria.Id));
            }
        }

        [Fact]
        public void DebitosDasContasAPagarSemRepeticao()
        {
            using (var w = new Work(fixture))
            {
                void debito(int idConta, int idPartida, decimal valor) => w.Db.ExecuteCommand(
                    "INSERT INTO view_DebitoDeContaAPagar (IdContaAPagar, IdLancamento, IdPartida, IdContaContabil, Valor) VALUES ({0}, 1, {1}, 5, {2})", idConta, idPartida, valor);
                debito(901, 1, 10);
                debito(901, 1, 10);
                debito(901, 2, 5);
                debito(902, 3, 7);

                Assert.Equal(15, new DebitoDeContaAPagarRepository().ListaDebitosDeContasAPagar(new[] { 901 }).Sum(d => d.Valor));
                var comPool = new DebitoDeContaAPagarRepository();
                comPool.CarregaPool();
                Assert.Equal(new[] { 1, 2, 3 }, comPool.ListaDebitosDeContasAPagar(new[] { 901, 902, 903 }).Select(d => d.IdPartida).OrderBy(i => i));
            }
        }

        [Fact]
        public void AutorizacaoDePagamentoDeServicosSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                var autorizacao = new AutorizacaoDePagamentoDeServicosDTO { Data = new DateTime(2024, 4, 2), IdEmpresa = 1, IdFornecedor = 2, TipoDeServico = "Frete", ValorAutorizado = 1500 };
                var repositorio = new AutorizacaoDePagamentoDeServicosRepository();
                repositorio.Salva(autorizacao);
                var entity = repositorio.Consulta(autorizacao.Id);
                Assert.Equal(1500, entity.ValorAutorizado);

                repositorio.Exclui(entity);
                Assert.Null(repositorio.Consulta(autorizacao.Id));
            }
        }

        [Fact]
        public void BalancoDeFaturamentoAntecipadoSoComSaldo()
        {
            using (var w = new Work(fixture))
            {
                void linha(int idEmpresa, int idCliente, decimal creditos, decimal debitos) => w.Db.ExecuteCommand(
                    "INSERT INTO view_balancoDeFaturamentoAntecipado (IdEmpresa, IdCliente, NomeDaEmpresa, NomeDoCliente, ValorCreditos, ValorDebitos) VALUES ({0}, {1}, 'ZZ', {2}, {3}, {4})", idEmpresa, idCliente, "Cliente " + idCliente, creditos, debitos);
                linha(901, 1, 100, 40);
                linha(901, 2, 50, 50);
                linha(902, 3, 80, 0);

                var filtro = new BalancoDeFaturamentoAntecipadoDTO.Filtro { ConsiderarComSaldo = true };
                filtro.IdsEmpresas.Add(901);
                var detalhe = new BalancoDeFaturamentoAntecipadoRepository().Consulta(filtro).Detalhes.Single();
                Assert.Equal(1, detalhe.IdCliente);
                Assert.Equal(60, detalhe.ValorCreditos - detalhe.ValorDebitos);
            }
        }

        [Fact]
        public void CreditosDasContasAReceberSemRepeticao()
        {
            using (var w = new Work(fixture))
            {
                void credito(int idConta, int idPartida, decimal valor) => w.Db.ExecuteCommand(
                    "INSERT INTO view_CreditoDeContaAReceber (IdContaAReceber, IdLancamento, IdPartida, IdContaContabil, Valor) VALUES ({0}, 1, {1}, 5, {2})", idConta, idPartida, valor);
                credito(901, 1, 30);
                credito(901, 1, 30);
                credito(902, 2, 8);

                Assert.Equal(30, new CreditoDeContaAReceberRepository().ListaCreditosDeContaAReceber(901).Single().Valor);
                var comPool = new CreditoDeContaAReceberRepository();
                comPool.CarregaPool();
                Assert.Equal(38, comPool.ListaCreditosDeContasAReceber(new[] { 901, 902 }).Sum(c => c.Valor));
                Assert.Empty(comPool.ListaCreditosDeContaAReceber(903));
            }
        }

        [Fact]
        public void ChequeAEmitirSalvoEExcluido()
        {
            using (var w = new Work(fixture))
            {
                new ChequeAEmitirRepository().Salva(new ChequeAEmitirBO { IdContaCorrente = 901, Data = new DateTime(2024, 8, 1), NomeDoFavorecido = "Favorecido ZZ", Valor = 870 });
                w.Db.SubmitChanges();
                var id = w.Db.GetTable<ChequeAEmitirEntity>().Where(c => c.IdContaCorrente == 901).Select(c => c.Id).Single();
                Assert.Equal("Favorecido ZZ", new ChequeAEmitirRepository().Consulta(id).NomeDoFavorecido);

                new ChequeAEmitirRepository().Exclui(new[] { id });
                w.Db.SubmitChanges();
                Assert.Null(new ChequeAEmitirRepository().Consulta(id));
            }
        }

        [Fact]
        public void UltimaConciliacaoDaConta()
        {
            using (var w = new Work(fixture))
            {
                new ConciliacaoDeSaldoRepository().SalvaConciliacao(new ConciliacaoDeSaldoBO { IdContaCorrente = 901, Data = new DateTime(2024, 3, 31), Saldo = 100 });
                new ConciliacaoDeSaldoRepository().SalvaConciliacao(new ConciliacaoDeSaldoBO { IdContaCorrente = 901, Data = new DateTime(2024, 4, 30), Saldo = 250 });
                new ConciliacaoDeSaldoRepository().SalvaConciliacao(new ConciliacaoDeSaldoBO { IdContaCorrente = 902, Data = new DateTime(2024, 5, 31), Saldo = 7 });
                w.Db.SubmitChanges();

                var ultima = new ConciliacaoDeSaldoRepository().ConsultaUltimaConciliacaoDaConta(901);
                Assert.Equal(250, ultima.Saldo);
                new ConciliacaoDeSaldoRepository().ExcluiConciliacao(ultima.Id);
                w.Db.SubmitChanges();
                Assert.Equal(100, new ConciliacaoDeSaldoRepository().ConsultaUltimaConciliacaoDaConta(901).Saldo);
            }
        }
    }
}
