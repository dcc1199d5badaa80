using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of the financial side: cheques, bills to pay, budget appropriations, IRPF accounts, financing categories.</summary>
    [Collection("Database")]
    public class FinanceiroTests
    {
        private readonly DatabaseFixture fixture;

        public FinanceiroTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ChequesAEmitirDaContaPorData()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new ChequeAEmitirEntity { IdContaCorrente = 900001, Data = new DateTime(2024, 5, 2), NomeDoFavorecido = "B", Valor = 20 });
                var a = w.Seed(new ChequeAEmitirEntity { IdContaCorrente = 900001, Data = new DateTime(2024, 5, 1), NomeDoFavorecido = "A", Valor = 10 });
                w.Seed(new ChequeAEmitirEntity { IdContaCorrente = 900002, Data = new DateTime(2024, 5, 1), NomeDoFavorecido = "C", Valor = 30 });
                var lista = new ChequesAEmitirReader().ListaChequesAEmitir(900001);
                Assert.Equal(new[] { "A", "B" }, lista.Select(c => c.NomeDoFavorecido));
                Assert.Equal(10, new ChequesAEmitirReader().ConsultaChequeAEmitir(a.Id).Valor);
            }
        }

        [Fact]
        public void ChequesDaSequenciaPorNumeroEIntervaloNaoEmitido()
        {
            using (var w = new Work(fixture))
            {
                var seq = w.Seed(new SequenciaDeChequesEntity { IdContaCorrente = 900003, DataDeRegistro = new DateTime(2024, 1, 1), NumeroInicial = 1, NumeroFinal = 6 });
                foreach (var n in new[] { 1, 2, 3, 4, 6 })
                    w.Seed(new ChequeEntity { IdSequencia = seq.Id, Numero = n, Situacao = n == 1 ? "Emitido" : "Não emitido", Valor = n == 1 ? 50 : (decimal?)null, DataDeEmissao = n == 1 ? new DateTime(2024, 2, 1) : (DateTime?)null });
                var cheques = new ChequesReader().ListaCheques(900003, 2, 4, null, null).Cheques;
                Assert.Equal(new[] { 2, 3, 4 }, cheques.Select(c => c.Numero));
                Assert.Equal(50, new ChequesReader().ListaCheques(900003, 0, 0, new DateTime(2024, 1, 15), null).Cheques.Single().Valor);
                var livres = new ChequesReader().ConsultaNumerosDosChequesNaoEmitidos(900003);
                Assert.Equal(2, livres.Primeiro);
                Assert.Equal(4, livres.Ultimo);
            }
        }

        [Fact]
        public void ContaAPagarPelaOrigemComAcrescimosEDescontos()
        {
            using (var w = new Work(fixture))
            {
                Func<int, decimal, Domain.entity.ContaAPagar> conta = (idOrigem, multa) => w.Seed(new Domain.entity.ContaAPagar
                {
                    Origem = "Tributo Sobre Folha", IdOrigem = idOrigem, IdEmpresa = 1, IdFornecedor = 1, IdMoeda = 1, IdAnoAgricola = 1, NumeroDocumento = "D" + idOrigem,
                    DataEmissao = new DateTime(2024, 1, 1), DataVencimento = new DateTime(2024, 2, 1), DataFluxoDeCaixa = new DateTime(2024, 2, 1),
                    Valor = 100, ValorPrincipal = 100, ValorDaMulta = multa, ValorDosDescontos = 3
                });
                var a = conta(900001, 0); var b = conta(900002, 10);
                var dto = new ContaAPagarReader().ConsultaContaAPagarDaOrigem("Tributo Sobre Folha", 900002);
                Assert.Equal(b.Id, dto.Id);
                Assert.Equal(7, dto.ValorAcrescimosEDescontos);
                Assert.Equal(107, dto.ValorTotal);
                Assert.Equal("D900001", new ContaAPagarReader().ConsultaContaAPagar(a.Id).NumeroDocumento);
            }
        }

        [Fact]
        public void ApropriacaoDoBudgetSomaOsItensDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                Action<int, int, decimal, decimal> item = (idApropriacao, idOrigem, perc, valor) => w.Db.ExecuteCommand(
                    "INSERT INTO view_apropriacaoDoBudget (IdApropriacao, IdEmpresa, Origem, IdOrigem, IdContaDoBudget, NomeDaConta, Data, Natureza, Descricao, Percentagem, Valor) VALUES ({0}, 1, 'Conta a pagar', {1}, {0}, {2}, {3}, 'D', 'Adubo', {4}, {5})",
                    idApropriacao, idOrigem, "Conta " + idApropriacao, new DateTime(2024, 1, 1), perc, valor);
                item(1, 900001, 60, 600); item(2, 900001, 40, 400); item(3, 900002, 100, 50);
                var dto = new ApropriacaoDoBudgetReader().ConsultaApropriacao("Conta a pagar", 900001);
                Assert.Equal(1000, dto.Valor);
                Assert.Equal(new[] { "Conta 1", "Conta 2" }, dto.Itens.Select(i => i.NomeDaConta).OrderBy(n => n));
                Assert.Null(new ApropriacaoDoBudgetReader().ConsultaApropriacao("Conta a pagar", 900009));
            }
        }

        [Fact]
        public void ContasIRPFPorClassificacaoEPeloCodigoReduzido()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new ContaIRPFEntity { CodigoReduzido = 90002, Classificacao = "ZZ.2", SequenciaClassificacao = "ZZ.2", Nome = "Despesas", Natureza = "D", Grau = 1, Ativa = true });
                w.Seed(new ContaIRPFEntity { CodigoReduzido = 90001, Classificacao = "ZZ.1", SequenciaClassificacao = "ZZ.1", Nome = "Receitas", Natureza = "C", Grau = 1, Ativa = true });
                Assert.Equal(new[] { "Receitas", "Despesas" }, new ContaIRPFReader().ListaContas().Where(c => c.Classificacao.StartsWith("ZZ")).Select(c => c.Nome));
                Assert.Equal("ZZ.2", new ContaIRPFReader().ConsultaContaPeloCodigoReduzido(90002).Classificacao);
                Assert.Equal("Código reduzido inválido!", Assert.Throws<Exception>(() => new ContaIRPFReader().ConsultaContaPeloCodigoReduzido(0)).Message);
            }
        }

        [Fact]
        public void CategoriasDeFinanciamentoEAutorizacaoForaDoPrazo()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new CategoriaDeFinanciamentoEntity { Nome = "ZZ Custeio", IsAtiva = true });
                var inv = w.Seed(new CategoriaDeFinanciamentoEntity { Nome = "ZZ Investimento", IsAtiva = true });
                Assert.Equal(2, new CategoriaDeFinanciamentoReader().ListaCategorias().Count(c => c.Nome.StartsWith("ZZ")));
                Assert.Equal("ZZ Investimento", new CategoriaDeFinanciamentoReader().ConsultaCategoria(inv.Id).Nome);

                var aut = w.Seed(new AutorizacaoDeLancamentoForaDoPrazoEntity
                {
                    Uid = Guid.NewGuid(), IdUsuario = 1, IdUsuarioCriador = 1, Motivo = "Fechamento", DataEHoraDaCriacao = new DateTime(2024, 3, 1),
                    DataDeReferenciaInicial = new DateTime(2024, 1, 1), DataDeReferenciaFinal = new DateTime(2024, 1, 31),
                    DataDeVigenciaInicial = new DateTime(2024, 3, 1), DataDeVigenciaFinal = new DateTime(2024, 3, 5)
                });
                var dto = new AutorizacaoDeLancamentoForaDoPrazReader().ConsultaAutorizacao(aut.Id);
                Assert.Equal("Fechamento", dto.Motivo);
                Assert.Equal(new DateTime(2024, 1, 31), dto.PeriodoDeReferencia.DataFinal);
                Assert.Equal(new DateTime(2024, 3, 5), dto.PeriodoDeVigencia.DataFinal);
            }
        }

        [Fact]
        public void ContasAReceberPorClienteVencidasEAVencerNaData()
        {
            using (var w = new Work(fixture))
            {
                var bia = w.Seed(new ClienteFornecedorEntity { Nome = "Bia", IsCliente = true, Ativo = true });
                var ari = w.Seed(new ClienteFornecedorEntity { Nome = "Ari", IsCliente = true, Ativo = true });
                Func<int, decimal, DateTime, Domain.entity.ContaAReceber> titulo = (cliente, valor, vencimento) => w.Seed(new Domain.entity.ContaAReceber
                {
                    IdEmpresa = 900001, IdCliente = cliente, IdMoeda = 1, IdAnoAgricola = 1, IdContaCorrente = 1, ValorPrincipal = valor,
                    DataEmissao = new DateTime(2024, 1, 1), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento
                });
                var t1 = titulo(bia.Id, 100, new DateTime(2024, 2, 1)); titulo(bia.Id, 50, new DateTime(2024, 4, 1));
                var t3 = titulo(ari.Id, 80, new DateTime(2024, 2, 1));
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = t1.Id, DataRecebimento = new DateTime(2024, 2, 1), ValorPrincipal = 30, ValorRecebido = 30 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = t3.Id, DataRecebimento = new DateTime(2024, 2, 5), ValorPrincipal = 80, ValorRecebido = 80 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = t1.Id, DataRecebimento = new DateTime(2024, 6, 1), ValorPrincipal = 70, ValorRecebido = 70 });
                var filtro = new DataTransfer.DTO.FiltroDeContasAReceberPorClienteDTO { IdsEmpresas = new List<int> { 900001 }, DataDeReferencia = new DateTime(2024, 3, 1) };
                var dto = new ContasAReceberPorClienteReader().Lista(filtro);
                var item = dto.Itens.Single();
                Assert.Equal("Bia", item.NomeDoCliente);
                Assert.Equal(70, item.ValorVencido);
                Assert.Equal(50, item.ValorAVencer);
                Assert.Equal(120, dto.ValorTotal);
                filtro.DataDeReferencia = new DateTime(2024, 2, 3);
                Assert.Equal(new[] { "Ari", "Bia" }, new ContasAReceberPorClienteReader().Lista(filtro).Itens.Select(i => i.NomeDoCliente));
            }
        }

        [Fact]
        public void ContasAReceberPorOrigemComOQueFoiRecebido()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente", IsCliente = true, Ativo = true });
                Func<string, string, decimal, Domain.entity.ContaAReceber> titulo = (origem, obs, valor) => w.Seed(new Domain.entity.ContaAReceber
                {
                    IdEmpresa = 900003, IdCliente = cliente.Id, IdMoeda = 1, IdAnoAgricola = 1, IdContaCorrente = 1, ValorPrincipal = valor, Origem = origem, IdOrigem = origem == "Fatura" ? 77 : (int?)null,
                    Observacoes = obs, DataEmissao = new DateTime(2024, 1, 1), DataVencimento = new DateTime(2024, 2, 1), DataFluxoDeCaixa = new DateTime(2024, 2, 1)
                });
                var fatura = titulo("Fatura", null, 100); titulo("Importação", "Saldo de 2019", 40); var quitado = titulo("Fatura", null, 10);
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = fatura.Id, DataRecebimento = new DateTime(2024, 2, 1), ValorPrincipal = 25, ValorRecebido = 25 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = fatura.Id, DataRecebimento = new DateTime(2024, 2, 9), ValorPrincipal = 15, ValorRecebido = 15 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = quitado.Id, DataRecebimento = new DateTime(2024, 2, 9), ValorPrincipal = 10, ValorRecebido = 10 });
                var filtro = new DataTransfer.DTO.FiltroDeContasAReceberPorOrigemDTO { IdsEmpresas = new List<int> { 900003 }, IsSomenteEmAberto = true };
                var dto = new ContasAReceberPorOrigemReader().Lista(filtro);
                Assert.Equal(new[] { "Fatura", "Saldo de 2019" }, dto.Itens.Select(i => i.Origem));
                Assert.Equal(60, dto.Itens[0].Saldo);
                Assert.Equal(new DateTime(2024, 2, 9), dto.Itens[0].DataDoUltimoRecebimento);
                Assert.Equal(100, dto.Saldo);
            }
        }
    }
}
