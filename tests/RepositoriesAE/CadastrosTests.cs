/*
 * Round-trip tests for registry repositories: test companies, CFOPs, invoice numbering,
 * commitments, company addresses, cost activations, drivers, supplier equivalences, customer
 * categories, cost centres, companies and customers. One test writes over its own MySQL connection
 * and reads the repository's Trace output. The others seed or save through a Work, submit, read
 * back and exclude, expecting a plain Exception when an id or key is not there. Tests that remove
 * the database's cache do so before their reads and again in finally. Later steps often read ids
 * that a save has written back into the object it was given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.Servicos;
using Domain.Vendas;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Test companies (MySQL), CFOPs, invoice numbering, commitments, company addresses, cost activations, drivers and suppliers' equivalences.</summary>
    [Collection("Database")]
    public class CadastrosTests
    {
        /// <summary>
        /// Shared fixture of the "Database" collection, passed to each Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CadastrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EmpresasDaBaseDeTesteEscritasComIdENome()
        {
            // Runs outside any Work, on its own connection to the Teste database, which is closed
            // at the end of the block before the repository is called.
            using (var conexao = new MySqlConnection("server=127.0.0.1;database=Teste;uid=root;pwd=YOUR_PASSWORD"))
            {
                conexao.Open();
                // Replaces every Empresa row with two known rows, ids 7 and 9, so the expected
                // output can be exact.
                new MySqlCommand("DELETE FROM Empresa; INSERT INTO Empresa VALUES (7, 'Fazenda Boa Vista'), (9, 'Agro Sul')", conexao).ExecuteNonQuery();
            }
            var saida = new StringWriter();
            // Consulta reports through Trace, so a listener writing into a StringWriter captures
            // those lines.
            var ouvinte = new TextWriterTraceListener(saida);
            Trace.Listeners.Add(ouvinte);
            // Removing the listener in finally keeps later traces out of this writer, even when
            // Consulta throws.
            try { new EmpresaTesteRepository().Consulta(); }
            finally { Trace.Listeners.Remove(ouvinte); }
            // Expects one line per company, id then name; the empty entry after the trailing
            // newline is dropped.
            Assert.Equal(new[] { "7 - Fazenda Boa Vista", "9 - Agro Sul" }, saida.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void CfopsUtilizaveisEmNFSeECTe()
        {
            using (var w = new Work(fixture))
            {
                // Both CFOPs have explicit ids above 95000 and are flagged for one document kind
                // each.
                w.Seed(new CfopEntity { Id = 95933, Nome = "Serviço ZZ", Natureza = "S", UtilizavelEmNFSe = true });
                w.Seed(new CfopEntity { Id = 95353, Nome = "Transporte ZZ", Natureza = "S", UtilizavelEmCTe = true });

                Assert.Contains(new CfopRepository().ListaCfopsUtilizaveisEmNFSe(), c => c.Id == 95933);
                // The NFSe list holds the NFSe CFOP but not the CTe one.
                Assert.DoesNotContain(new CfopRepository().ListaCfopsUtilizaveisEmNFSe(), c => c.Id == 95353);
                // Filtering ids above 95000 sets aside other CFOPs in the table. Only 95353 may
                // remain, so the NFSe CFOP is absent from the CTe list.
                Assert.Equal(new[] { 95353 }, new CfopRepository().ListaCfopsUtilizaveisEmCTe().Where(c => c.Id > 95000).Select(c => c.Id));
            }
        }

        [Fact]
        public void ControleDeNotasPorEmpresaTipoESerie()
        {
            using (var w = new Work(fixture))
            {
                // Same company and type, two series with different last numbers.
                new ControleNotasFiscaisRepository().Salva(new ControleNotasFiscaisBO { IdEmpresa = 901, TipoDeNota = "NFSe", Serie = "1", NumeroDaUltimaNota = 41 });
                new ControleNotasFiscaisRepository().Salva(new ControleNotasFiscaisBO { IdEmpresa = 901, TipoDeNota = "NFSe", Serie = "2", NumeroDaUltimaNota = 7 });
                w.Db.SubmitChanges();

                // Series 1 gives 41, not the 7 of series 2, so the lookup uses all three keys.
                Assert.Equal(41, new ControleNotasFiscaisRepository().Consulta(901, "NFSe", "1").NumeroDaUltimaNota);
                // A type with no row gives null.
                Assert.Null(new ControleNotasFiscaisRepository().Consulta(901, "NFe", "1"));
                // Saving with an Id that does not exist throws.
                Assert.Throws<Exception>(() => new ControleNotasFiscaisRepository().Salva(new ControleNotasFiscaisBO { Id = 999999 }));
            }
        }

        [Fact]
        public void EmpenhoComSumarioDeComprasZerado()
        {
            using (var w = new Work(fixture))
            {
                var empenho = w.Seed(new EmpenhoEntity { IdEmpresa = 1, NumeroEmpenho = "E-ZZ", NumeroDotacao = "D-1", DataInicioVigencia = new DateTime(2024, 1, 1), DataTerminoVigencia = new DateTime(2024, 12, 31), ValorPecas = 300 });

                // no table ties a purchase to an empenho: its summary holds zeros
                Assert.Equal(300, new EmpenhoRepository().ConsultaEmpenho(empenho.Id).ValorPecas);
                Assert.Equal(0, new EmpenhoRepository().ConsultaSumarioDeCompras(empenho.Id).ValorOrdensPecas);
                // An id 1000 above, with no empenho, still yields a summary carrying that id,
                // filled with zeros rather than null.
                var semCompras = new EmpenhoRepository().ConsultaSumarioDeCompras(empenho.Id + 1000);
                Assert.Equal(empenho.Id + 1000, semCompras.IdEmpenho);
                Assert.Equal(0, semCompras.ValorNotasPecas);
            }
        }

        [Fact]
        public void EnderecoDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                // The address is added through the collection initializer and marked as sede.
                var empresa = new EmpresaBO { Nome = "ZZ Sede", RazaoSocial = "ZZ Sede Ltda", Ativa = true, Enderecos = { new EmpresaBO.Endereco { Logradouro = "Rua ZZ", Numero = "10", IsSede = true, IdMunicipio = 4 } } };
                new EmpresaRepository().SalvaEmpresa(empresa);
                w.Db.SubmitChanges();
                // The address is found by empresa.Id, read after the save.
                var idEndereco = w.Db.GetTable<EnderecoDeEmpresaEntity>().Single(e => e.IdEmpresa == empresa.Id).Id;
                var lido = new EnderecoDeEmpresaRepository().ConsultaEndereco(idEndereco);
                Assert.Equal("Rua ZZ", lido.Logradouro);
                Assert.True(lido.IsSede);
                // Deleting the company takes its address with it, so the address lookup then gives
                // null.
                new EmpresaRepository().ExcluiEmpresa(empresa.Id);
                w.Db.SubmitChanges();
                Assert.Null(new EnderecoDeEmpresaRepository().ConsultaEndereco(idEndereco));
            }
        }

        [Fact]
        public void AtivacoesDeCustosDaSafraEDaCultura()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Ativadora" });
                // The company is seeded first and the cache removed afterwards, so the reads below
                // start from the database.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // Same year 901 for crops 3 and 4.
                    new AtivacaoDeCustosRepository().SalvaAtivacao(new AtivacaoDeCustosBO { IdEmpresa = empresa.Id, IdAnoAgricola = 901, IdCultura = 3 });
                    new AtivacaoDeCustosRepository().SalvaAtivacao(new AtivacaoDeCustosBO { IdEmpresa = empresa.Id, IdAnoAgricola = 901, IdCultura = 4 });
                    w.Db.SubmitChanges();

                    // Filtering by year and crop leaves a single activation.
                    var ativacao = new AtivacaoDeCustosRepository().ListaAtivacoes(901, 3).Single();
                    Assert.Equal(empresa.Id, ativacao.IdEmpresa);
                    // Deletes by object; the overload that lists by id then returns nothing.
                    new AtivacaoDeCustosRepository().ExcluiAtivacoes(new[] { ativacao });
                    w.Db.SubmitChanges();
                    Assert.Empty(new AtivacaoDeCustosRepository().ListaAtivacoes(new[] { ativacao.Id }));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void CondutoresExcluidosSoSeTodosExistem()
        {
            using (var w = new Work(fixture))
            {
                new CondutorRepository().SalvaCondutor(new CondutorBO { Nome = "Motorista ZZ", Cpf = "11122233344", IsAtivo = true });
                w.Db.SubmitChanges();
                var condutor = new CondutorRepository().ListaCondutores().Single(c => c.Nome == "Motorista ZZ");
                // The id is taken from the list by name, then used to consult the CPF.
                Assert.Equal("11122233344", new CondutorRepository().ConsultaCondutor(condutor.Id).Cpf);

                // With a missing id (-1) in the list the delete throws, and the single-id delete
                // after it still succeeds.
                Assert.Throws<Exception>(() => new CondutorRepository().ExcluiCondutores(new[] { condutor.Id, -1 }));
                new CondutorRepository().ExcluiCondutores(new[] { condutor.Id });
                w.Db.SubmitChanges();
                Assert.Null(new CondutorRepository().ConsultaCondutor(condutor.Id));
            }
        }

        [Fact]
        public void EquivalenciasDoFornecedorPorValorSemRepetir()
        {
            using (var w = new Work(fixture))
            {
                // Every equivalence here belongs to supplier 901 in class Produto.
                EquivalenciaFornecedorBO equivalencia(string valor, int idEquivalente) => new EquivalenciaFornecedorBO { IdFornecedor = 901, Classe = "Produto", Valor = valor, IdEquivalente = idEquivalente };
                // SOJA is saved twice, pointing to equivalents 1 and 2.
                foreach (var e in new[] { equivalencia("SOJA", 1), equivalencia("SOJA", 2), equivalencia("MILHO", 3) }) new EquivalenciaFornecedorRepository().SalvaEquivalencia(e);
                // Same supplier in class Unidade, which must not appear among the Produto keys.
                new EquivalenciaFornecedorRepository().SalvaEquivalencia(new EquivalenciaFornecedorBO { IdFornecedor = 901, Classe = "Unidade", Valor = "SC", IdEquivalente = 4 });
                w.Db.SubmitChanges();

                // The dictionary is keyed by Valor, and the two SOJA rows give one key without
                // error.
                var porValor = new EquivalenciaFornecedorRepository().ListaEquivalenciasAsDictionary(901, "Produto");
                // Only MILHO and SOJA remain; which SOJA equivalent wins is not checked.
                Assert.Equal(new[] { "MILHO", "SOJA" }, porValor.Keys.OrderBy(k => k));
                Assert.Equal(3, porValor["MILHO"].IdEquivalente);
            }
        }

        [Fact]
        public void CategoriasDeClientesPorNome()
        {
            using (var w = new Work(fixture))
            {
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // Varejo is saved before Atacado.
                    new CategoriaDeClienteFornecedorRepository().SalvaCategoria(new CategoriaDeClienteFornecedorDTO { Nome = "ZZ Varejo", Ativa = true });
                    new CategoriaDeClienteFornecedorRepository().SalvaCategoria(new CategoriaDeClienteFornecedorDTO { Nome = "ZZ Atacado", Ativa = true });
                    w.Db.SubmitChanges();

                    var categorias = new CategoriaDeClienteFornecedorRepository().ListaCategorias().Where(c => c.Nome.StartsWith("ZZ ")).ToList();
                    // Atacado comes first, so the list is sorted by name.
                    Assert.Equal(new[] { "ZZ Atacado", "ZZ Varejo" }, categorias.Select(c => c.Nome));
                    // categorias[1] is Varejo, and consulting by its id returns the same name.
                    Assert.Equal("ZZ Varejo", new CategoriaDeClienteFornecedorRepository().ConsultaCategoria(categorias[1].Id).Nome);
                    // Deleting the missing id -1 throws.
                    Assert.Throws<Exception>(() => new CategoriaDeClienteFornecedorRepository().ExcluiCategoria(-1));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void CentroDeCustoDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                // The cost centre is tied to origin Lavoura with id 901.
                new CentroDeCustoRepository().Salva(new CentroDeCustoBO { Nome = "Lavoura ZZ", Origem = "Lavoura", IdOrigem = 901, Ativo = true, Tipo = "Produtivo" });
                w.Db.SubmitChanges();
                // Looked up by origin type and origin id, not by its own id.
                var centro = new CentroDeCustoRepository().Consulta("Lavoura", 901);
                Assert.Equal("Lavoura ZZ", centro.Nome);
                Assert.Contains(new CentroDeCustoRepository().Lista("Lavoura"), c => c.Id == centro.Id);

                new CentroDeCustoRepository().Exclui("Lavoura", 901);
                w.Db.SubmitChanges();
                // A second delete for the same origin throws.
                Assert.Throws<Exception>(() => new CentroDeCustoRepository().Exclui("Lavoura", 901));
            }
        }

        [Fact]
        public void EmpresaPeloCnpjSemFormatacaoNoCache()
        {
            using (var w = new Work(fixture))
            {
                // the new company's key reaches its address (EmpresaEntity announces it), and the next new company keeps it
                EmpresaBO nova(string nome, string logradouro) => new EmpresaBO { Nome = nome, RazaoSocial = nome + " Ltda", CnpjCpf = nome == "ZZ Agropecuária" ? "99.888.777/0001-66" : null, Ativa = true,
                    Enderecos = { new EmpresaBO.Endereco { Logradouro = logradouro, IdMunicipio = 4, IsSede = true } } };
                // Only the first company gets a CNPJ, stored with dots, slash and dash.
                new EmpresaRepository().SalvaEmpresa(nova("ZZ Agropecuária", "Estrada ZZ"));
                w.Db.SubmitChanges();
                // A second company with no CNPJ is saved right after.
                new EmpresaRepository().SalvaEmpresa(nova("ZZ Outra", "Estrada YY"));
                w.Db.SubmitChanges();
                // The id is taken from the table by name.
                var id = w.Db.GetTable<EmpresaEntity>().Where(e => e.Nome == "ZZ Agropecuária").Select(e => e.Id).Single();
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // The lookup uses the same 14 digits without punctuation and must find the
                    // company, so the stored CNPJ is compared unformatted.
                    var empresa = new EmpresaRepository().ConsultaEmpresaPeloCnpjCpf("99888777000166");
                    Assert.Equal(id, empresa.Id);
                    // EnderecoDaSede comes from the address flagged IsSede.
                    Assert.Equal("Estrada ZZ", empresa.EnderecoDaSede.Logradouro);
                    // RazaoSocial is Nome + " Ltda", read with the cache bypassed.
                    Assert.Equal("ZZ Agropecuária Ltda", new EmpresaRepository().ConsultaEmpresaSemUsarCache(id).RazaoSocial);
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void ClientesComCnpjNoCache()
        {
            using (var w = new Work(fixture))
            {
                // saved as a new client is sent: without Pix data
                var categoria = new CategoriaDeClienteFornecedorDTO { Nome = "ZZ Cooperativas", Ativa = true };
                new CategoriaDeClienteFornecedorRepository().SalvaCategoria(categoria);
                var cooperativa = new ClienteFornecedorBO { Nome = "ZZ Cooperativa", IsCliente = true, Juridica = true, Cnpj = "99888777000166", Ativo = true };
                // The link takes categoria.Id right after SalvaCategoria, with no SubmitChanges in
                // between.
                cooperativa.Categorias.Add(new ClienteFornecedorBO.Categoria { IdCategoria = categoria.Id });
                // One bank account is attached besides the category.
                cooperativa.ContasCorrentes.Add(new ClienteFornecedorBO.ContaCorrente { IdBanco = 1, CodigoAgencia = "0001", Numero = "1234-5" });
                new ClienteFornecedorRepository().Salva(cooperativa);
                // A second customer is seeded directly beside the cooperative.
                w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Sem Cnpj", IsCliente = true, Juridica = true, Cnpj = "00000000000000", Ativo = true });
                w.Db.SubmitChanges();
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    // Among the clients named with "ZZ ", only the cooperative is listed.
                    Assert.Equal(new[] { "ZZ Cooperativa" }, new ClienteFornecedorRepository().ListaClientesComCnpj().Where(c => c.Nome.StartsWith("ZZ ")).Select(c => c.Nome));
                    // Found by CNPJ, then read again by id.
                    var cliente = new ClienteFornecedorRepository().ConsultaPeloCnpj("99888777000166");
                    Assert.Equal("ZZ Cooperativa", new ClienteFornecedorRepository().Consulta(cliente.Id).Nome);
                    // Deleting id -1 throws.
                    Assert.Throws<Exception>(() => new ClienteFornecedorRepository().ExcluiClienteFornecedor(-1));
                    new ClienteFornecedorRepository().ExcluiClienteFornecedor(cliente.Id);
                    w.Db.SubmitChanges();
                    // No category link or bank account of the deleted customer remains.
                    Assert.False(w.Db.GetTable<ClienteFornecedorCategoriaEntity>().Any(c => c.IdClienteFornecedor == cliente.Id) || w.Db.GetTable<ContaCorrenteDeClienteFornecedorEntity>().Any(c => c.IdClienteFornecedor == cliente.Id));
                    // The category is deleted after the customer's links to it are gone.
                    new CategoriaDeClienteFornecedorRepository().ExcluiCategoria(categoria.Id);
                }
                finally
                {
                    // Drops whatever the reads cached from this test's rows, even when an
                    // assertion fails.
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }
    }
}
