/*
 * Checks a range of register readers against the shared database. Each block seeds a few rows with
 * OZ, Z or ~ prefixes, then asserts on list order, on rows a list leaves out, on lookups by id,
 * name, document or date, and on null for an id of -1. Some blocks also check text the readers
 * build, such as trimmed codes and a receipt id filled into a template. Filtering on the prefixes
 * keeps rows already in the database out of the order checks.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over registers and tables: states, currency values, varieties, vehicle owners, ISS services, business
    /// units, operations, profiles, payroll parameters, integration origins, eSocial revenues, maintenance types, units of measure,
    /// transactions done, receipts and grain classification tables.</summary>
    [Collection("Database")]
    public class CadastrosETabelasTests
    {
        /// <summary>
        /// xUnit supplies this fixture through the constructor, and classes in the Database
        /// collection do not run in parallel.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CadastrosETabelasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CadastrosSimplesEmOrdem()
        {
            using (var w = new Work(fixture))
            {
                var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "ZZ", Nome = "Zeta" });
                w.Seed(new UnidadeDaFederacaoEntity { Sigla = "ZA", Nome = "Alfa" });
                var siglas = new UnidadeDaFederacaoReader().ListaUnidades().Select(u => u.Sigla).Where(s => s.StartsWith("Z")).ToList();
                // ZA is seeded after ZZ yet comes first, so the list is ordered rather than
                // returned in seeding order.
                Assert.Equal(new[] { "ZA", "ZZ" }, siglas);
                Assert.Equal("Zeta", new UnidadeDaFederacaoReader().ConsultaUnidade(uf.Id).Nome);

                var kg = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "~KG", Multiplo = 1 });
                w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "~AB", Multiplo = 60 });
                // ~AB is seeded second yet listed first, so the list is expected in abbreviation
                // order.
                Assert.Equal(new[] { "~AB", "~KG" }, new UnidadeDeMedidaReader().ListaUnidades().Select(u => u.Abreviatura).Where(a => a.StartsWith("~")));
                w.Seed(new OperacaoAgricolaEntity { Nome = "OZ Plantio", IdUnidadeDeMedida = kg.Id });
                w.Seed(new OperacaoAgricolaEntity { Nome = "OZ Colheita", IdUnidadeDeMedida = kg.Id });
                // An operation whose unit id -1 matches no unit is expected to be missing from the
                // list.
                w.Seed(new OperacaoAgricolaEntity { Nome = "OZ Sem unidade", IdUnidadeDeMedida = -1 });
                Assert.Equal(new[] { "OZ Colheita", "OZ Plantio" }, new OperacaoAgricolaReader().ListaOperacoes().Select(o => o.Nome).Where(n => n.StartsWith("OZ ")));

                w.Seed(new ServicoISSEntity { Codigo = "14.01", Descricao = "Manutenção" });
                w.Seed(new ServicoISSEntity { Codigo = "07.02", Descricao = "Obras" });
                // A bare group code; the list must leave it out and put 07.02 before 14.01.
                w.Seed(new ServicoISSEntity { Codigo = "14", Descricao = "Grupo" });
                var servicos = new ServicoISSReader().ListaServicos().Select(s => s.Codigo).ToList();
                Assert.True(servicos.IndexOf("07.02") < servicos.IndexOf("14.01"));
                Assert.DoesNotContain("14", servicos);

                var tipo = w.Seed(new TipoDeManutencaoEntity { Descricao = "OZ Troca de óleo", IsAtivo = true });
                Assert.Equal("OZ Troca de óleo", new TipoDeManutencaoReader().Consulta(tipo.Id).Descricao);
                var perfil = w.Seed(new PerfilEntity { Nome = "OZ Gerente" });
                Assert.Equal("OZ Gerente", new PerfilReader().ConsultaPerfil(perfil.Id).Nome);
                w.Seed(new VariedadeEntity { Nome = "OZ Soja 1", IdCultura = 1, Ativo = true });
                Assert.Contains("OZ Soja 1", new VariedadeReader().ListaVariedades().Select(v => v.Nome));
            }
        }

        [Fact]
        public void ValorDaMoedaNaDataOuAnterior()
        {
            using (var w = new Work(fixture))
            {
                // Seeds a rate for a day of March 2024, with the buy rate 0.1 below the sell rate;
                // the days go in out of order.
                void valor(int dia, decimal venda) => w.Seed(new ValorDeMoedaEntity { IdMoeda = 987601, Data = new DateTime(2024, 3, dia), ValorCompra = venda - 0.1m, ValorVenda = venda });
                valor(10, 5.1m);
                valor(1, 5.0m);
                valor(20, 5.2m);

                var reader = new ValorDeMoedaReader();
                // There is no rate on the 15th, so the nearest earlier one, the 10th at 5.1, is
                // expected, while the exact-date lookup gives null.
                Assert.Equal(5.1m, reader.ConsultaValor(987601, new DateTime(2024, 3, 15)).ValorVenda);
                Assert.Null(reader.ConsultaValorDataExata(987601, new DateTime(2024, 3, 15)));
                Assert.Equal(new[] { 5.0m, 5.1m, 5.2m }, reader.ListaValores(987601, 2024, 3).Select(v => v.ValorVenda));
                // Month 0 is expected to return all three of the year's values.
                Assert.Equal(3, reader.ListaValores(987601, 2024, 0).Count);
            }
        }

        [Fact]
        public void ProprietariosPeloNomeCpfECnpj()
        {
            using (var w = new Work(fixture))
            {
                var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "MT", Nome = "Mato Grosso" });
                // One owner identified by CPF and another by CNPJ, both active in MT.
                var pessoa = w.Seed(new ProprietarioDeVeiculoEntity { Nome = "OZ Transportes", Cpf = "11122233344", IdUnidadeDaFederacao = uf.Id, IsAtivo = true });
                w.Seed(new ProprietarioDeVeiculoEntity { Nome = "OZ Fretes", Cnpj = "12345678000199", IdUnidadeDaFederacao = uf.Id, IsAtivo = true });

                var reader = new ProprietarioDeVeiculoReader();
                // The name lookup is expected to match regardless of case.
                Assert.Equal(pessoa.Id, reader.ConsultaProprietarioPeloNome("oz transportes").Id);
                Assert.Equal("OZ Fretes", reader.ConsultaProprietarioPeloCnpj("12345678000199").Nome);
                Assert.Equal(pessoa.Id, reader.ConsultaProprietarioPeloCpf("11122233344").Id);
                Assert.Null(reader.ConsultaProprietario(-1));
            }
        }

        [Fact]
        public void UnidadesDeNegocioMaesFilhasEPermitidas()
        {
            using (var w = new Work(fixture))
            {
                var mae = w.Seed(new UnidadeDeNegocioEntity { Nome = "OZ Grãos", Ativa = true });
                // OZ Soja and OZ Milho are both children of OZ Grãos; only OZ Soja is active.
                var soja = w.Seed(new UnidadeDeNegocioEntity { Nome = "OZ Soja", IdUnidadeMae = mae.Id, Ativa = true });
                var milho = w.Seed(new UnidadeDeNegocioEntity { Nome = "OZ Milho", IdUnidadeMae = mae.Id, Ativa = false });
                foreach (var id in new[] { soja.Id, milho.Id, mae.Id })
                    w.Seed(new PermissaoDeAcessoAUnidadeDeNegocioEntity { IdUnidadeDeNegocio = id, IdUsuario = 987602 });

                var reader = new UnidadeDeNegocioReader();
                // The unit read by id carries its mother's name.
                Assert.Equal("OZ Grãos", reader.ConsultaUnidade(soja.Id).NomeDaUnidadeMae);
                // Both children are listed by name, with the inactive OZ Milho included.
                Assert.Equal(new[] { "OZ Milho", "OZ Soja" }, reader.ListaUnidadesFilhas().Select(u => u.Nome).Where(n => n.StartsWith("OZ ")));
                Assert.Contains(mae.Id, reader.ListaUnidadesMae().Select(u => u.Id));
                // Though user 987602 has permissions on all three units, only the active child OZ
                // Soja is expected.
                Assert.Equal(new[] { soja.Id }, reader.ListaUnidadesPermitidas(987602).Select(u => u.Id));
            }
        }

        [Fact]
        public void ParametrosDeFolhaOrigensEReceitasDoESocial()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 2, 1);
                var conta = w.Seed(new ContaContabilEntity { Nome = "Salários", CodigoReduzido = 501, Classificacao = "3.1" });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "OZ INSS" });
                // Parameter tied to account 501 and a supplier, read back by its id.
                var parametro = w.Seed(new ParametroDeFolhaDePagamentoEntity { IdContaContabil = conta.Id, IdFornecedor = fornecedor.Id });
                // A parameter whose account id -1 matches no account; the list is expected to
                // leave it out.
                w.Seed(new ParametroDeFolhaDePagamentoEntity { IdContaContabil = -1, IdFornecedor = fornecedor.Id });
                Assert.Equal(parametro.Id, new ParametroDeFolhaDePagamentoReader().ConsultaParametro(parametro.Id).Id);
                Assert.DoesNotContain(new ParametroDeFolhaDePagamentoReader().ListaParametros(), p => p.IdContaContabil == -1);

                // o2 is seeded first and carries client 2.
                var o2 = w.Seed(new OrigemDeIntegracaoEntity { NomeDoServidor = "127.0.0.1", IdCliente = 2 });
                var o1 = w.Seed(new OrigemDeIntegracaoEntity { NomeDoServidor = "localhost", IdCliente = 1 });
                // Filtering from o2's id keeps only the two seeded origins, expected in the order
                // o2, o1.
                Assert.Equal(new[] { o2.Id, o1.Id }, new OrigemDeIntegracaoReader().ListaOrigens().Select(o => o.Id).Where(i => i >= o2.Id));

                // Only this revenue has a debit account, and its code carries spaces.
                w.Seed(new ReceitaESocialEntity { Codigo = " 1002 ", Descricao = "Férias", IdContaDebito = conta.Id });
                w.Seed(new ReceitaESocialEntity { Codigo = "1000", Descricao = "Salário" });
                var receitas = new ReceitasESocialReader().ListaReceitasParametrizadas().Receitas;
                // The single parameterized revenue comes back with its code trimmed to 1002 and
                // account 501 resolved.
                Assert.Equal("1002", Assert.Single(receitas).Codigo);
                Assert.Equal(501, receitas[0].ContaDebito.CodigoReduzido);
                // Looked up by code, a revenue without a debit account gets a null ContaDebito.
                Assert.Null(new ReceitaESocialReader().ConsultaReceitaPeloCodigo("1000").ContaDebito);
            }
        }

        [Fact]
        public void TransacoesReciboETabelasDeClassificacao()
        {
            using (var w = new Work(fixture))
            {
                // Seeds a transaction on the same screen and origin at the given hour.
                void transacao(int hora, string descricao) => w.Seed(new TransacaoRealizada { Tela = "OZ Tela", IdOrigem = 987603, DataEHora = new DateTime(2024, 1, 1, hora, 0, 0), Descricao = descricao });
                transacao(10, "alterou");
                transacao(9, "incluiu");
                // Listed by time: the 9 o'clock row comes first, though it was seeded second.
                Assert.Equal(new[] { "incluiu", "alterou" }, new TransacaoRealizadaReader().Lista("OZ Tela", 987603).Select(t => t.Descricao));
                // Expected as incluiu, the row seeded last, even though its time is the earlier
                // one.
                Assert.Equal("incluiu", new TransacaoRealizadaReader().ConsultaUltimaTransacao("OZ Tela", 987603).Descricao);

                var recibo = w.Seed(new ReciboEntity { Origem = "Pagamento", IdOrigem = 987604, Valor = 10m, DataDeEmissao = DateTime.Today, Texto = "Recibo nº [Numero do Recibo]" });
                // The [Numero do Recibo] placeholder is expected to be replaced by the receipt's
                // id.
                Assert.Equal("Recibo nº " + recibo.Id, new ReciboReader().ConsultaRecibo("Pagamento", 987604).Texto);

                var cultura = w.Seed(new CulturaEntity { Nome = "OZ Soja" });
                var tabela = w.Seed(new TabelaDeClassificacaoDeGraosEntity { IdCultura = cultura.Id, Nome = "OZ Tabela", Ativa = true });
                // Umidade has sequence 2 and is seeded before Impureza, which has sequence 1.
                var umidade = w.Seed(new VariavelDeClassificacaoDeGraosEntity { IdTabela = tabela.Id, Sequencia = 2, Nome = "Umidade" });
                var impureza = w.Seed(new VariavelDeClassificacaoDeGraosEntity { IdTabela = tabela.Id, Sequencia = 1, Nome = "Impureza" });
                // Umidade gets tolerance 15 first, then 14.
                w.Seed(new ParametroDeClassificacaoDeGraos { IdVariavel = umidade.Id, Tolerancia = 15m, Desconto = 1.5m });
                w.Seed(new ParametroDeClassificacaoDeGraos { IdVariavel = umidade.Id, Tolerancia = 14m, Desconto = 0.5m });
                // Deduction from Umidade pointing at Impureza.
                w.Seed(new DeducaoDeBaseDeClassificaoDeGraosEntity { IdVariavel = umidade.Id, IdVariavelDeducao = impureza.Id });

                var dto = new TabelaDeClassificacaoDeGraosReader().ConsultaTabela(tabela.Id);
                // Variables are expected by Sequencia, Impureza before Umidade, and a variable's
                // parameters by ascending tolerance, 14 before 15.
                Assert.Equal(new[] { "Impureza", "Umidade" }, dto.Variaveis.Select(v => v.Nome));
                Assert.Equal(new[] { 14m, 15m }, dto.Variaveis[1].Parametros.Select(p => p.Tolerancia));
                // The deduction carries the name of the variable it points at.
                Assert.Equal("Impureza", Assert.Single(dto.Variaveis[1].Deducoes).NomeVariavelDeducao);
                // The proxy list reports an active table as Ativa.
                Assert.Equal("Ativa", new TabelaDeClassificacaoDeGraosReader().ListaTabelasProxy().Single(t => t.IdTabela == tabela.Id).Situacao);
                // An id with no table gives null.
                Assert.Null(new TabelaDeClassificacaoDeGraosReader().ConsultaTabela(-1));
            }
        }
    }
}
