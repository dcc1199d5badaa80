/*
 * Runs round-trip tests over many repositories. Each test seeds entities or saves business objects
 * inside a Work from the shared fixture, then reads them back through repository methods. The
 * checks cover derived flags, filters by date or owner, keys carried into child rows, cascading
 * deletes, dates parsed from text, stock balances computed from movements, and one write to a
 * MySQL database outside the fixture's database. The stock tests build their movements through the
 * shared Movimento helper. The tests share no state beyond the fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.Servicos;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Repositories F to Z: what is seeded or saved comes back through them, with the keys the database gives.</summary>
    [Collection("Database")]
    public class RepositoriesFZTests
    {
        /// <summary>
        /// The fixture that xUnit injects for the "Database" collection.
        /// </summary>
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit builds one instance for each test and hands it the collection's fixture.
        /// </summary>
        public RepositoriesFZTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// An option seeded with an exercise date and no cancellation data must read as exercised,
        /// neither pending exercise nor cancelled, with its quantity unchanged.
        /// </summary>
        [Fact]
        public void OpcaoExercidaNaoEstaAExercer()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Moeda", 1, "UnidadeDeNegocio", 1, "ClienteFornecedor", 3, "Empresa", 1, "ItemDeEstoque", 2, "AnoAgricola", 1);
                var opcao = w.Seed(new OpcaoDeVendaEntity { IdAnoAgricola = 1, IdProduto = 2, IdVendedor = 1, IdComprador = 3, IdMoeda = 1, IdUnidadeDeNegocio = 1, DataDaOpcao = new DateTime(2024, 1, 10), DataDoExercicio = new DateTime(2024, 2, 1), Quantidade = 1000, Preco = 80 });

                var lida = new OpcaoDeVendaRepository().Consulta(opcao.Id);

                Assert.True(lida.Exercida);
                Assert.False(lida.AExercer);
                Assert.False(lida.Cancelada);
                Assert.Equal(1000, lida.Quantidade);
            }
        }

        /// <summary>
        /// Two notifications share the obligation, the client and the due date, and only the second
        /// has a user. The client listing for March must return just the one without a user.
        /// </summary>
        [Fact]
        public void NotificacoesDeClientesSaoAsSemUsuario()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new NotificacaoDeObrigacaoEntity { IdObrigacao = 1, IdCliente = 5, DataEnvio = new DateTime(2024, 3, 5), DataVencimento = new DateTime(2024, 3, 10), NumeroDoAviso = 1, Destinatarios = "cliente@x" });
                w.Seed(new NotificacaoDeObrigacaoEntity { IdObrigacao = 1, IdCliente = 5, IdUsuario = 1, DataEnvio = new DateTime(2024, 3, 6), DataVencimento = new DateTime(2024, 3, 10), NumeroDoAviso = 1, Destinatarios = "usuario@x" });

                var lista = new NotificacaoDeObrigacaoRepository().ListaNotificacoesDeClientes(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

                Assert.Equal("cliente@x", lista.Single().Destinatarios);
            }
        }

        /// <summary>
        /// A folder permission given to the fixture's user must come back marked authorised, and
        /// the folder's permission keys must list exactly that permission.
        /// </summary>
        [Fact]
        public void PastaTrazAPermissaoDoUsuarioAutorizado()
        {
            using (var w = new Work(fixture))
            {
                var pasta = w.Seed(new PastaEntity { Nome = "Contratos" });
                // The user is found by the fixture's user name, so the permission points at a user
                // that exists.
                var admin = w.Db.GetTable<UsuarioEntity>().First(u => u.Nome == DatabaseFixture.Usuario);
                var permissao = w.Seed(new PermissaoPastaEntity { IdPasta = pasta.Id, IdUsuario = admin.Id });

                var lida = new PastaRepository().ConsultaPasta(pasta.Id);

                var doAdmin = lida.Permissoes.Single(p => p.IdUsuario == admin.Id);
                Assert.True(doAdmin.Autorizado);
                Assert.Equal(new List<int> { permissao.Id }, lida.IdsPermissoes);
            }
        }

        /// <summary>
        /// Two receipts belong to titles 77 and 78 but share movement 9. By title only the 77
        /// receipt returns, and by movement both return.
        /// </summary>
        [Fact]
        public void RecebimentosDoTituloTrazemOsValoresGravados()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = 77, IdMovimentacaoFinanceira = 9, DataRecebimento = new DateTime(2024, 4, 2), ValorPrincipal = 100, ValorDosJuros = 2, ValorRecebido = 102 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = 78, IdMovimentacaoFinanceira = 9, DataRecebimento = new DateTime(2024, 4, 2), ValorPrincipal = 50, ValorRecebido = 50 });

                var recebimento = new RecebimentoDeTituloRepository().ListaRecebimentosDoTitulo(77).Single();

                Assert.Equal(102, recebimento.ValorRecebido);
                Assert.Equal(2, new RecebimentoDeTituloRepository().ListaRecebimentosDaMovimentacao(9).Count);
            }
        }

        /// <summary>
        /// Saving a new receipt gives it a key, and the key reaches its item. Deleting the receipt
        /// also removes the item rows.
        /// </summary>
        [Fact]
        public void ReciboNovoLevaSuaChaveAosItens()
        {
            using (var w = new Work(fixture))
            {
                var recibo = new ReciboDeServicosBO { IdCliente = 1, IdEmpresa = 1, DataDeEmissao = new DateTime(2024, 5, 1), DataDeVencimento = new DateTime(2024, 5, 10) };
                recibo.Itens.Add(new ReciboDeServicosBO.Item { Descricao = "Colheita", IdContaCredito = 1, IdUnidadeDeNegocio = 1, Valor = 300 });
                new ReciboDeServicosRepository().SalvaRecibo(recibo);
                w.Db.SubmitChanges();

                Assert.NotEqual(0, recibo.Id);
                var item = new ReciboDeServicosRepository().ConsultaRecibo(recibo.Id).Itens.Single();
                // The item's IdRecibo holds the key that SalvaRecibo wrote into the receipt.
                Assert.Equal(recibo.Id, item.IdRecibo);
                Assert.Equal(300, item.Valor);
                new ReciboDeServicosRepository().ExcluiRecibo(recibo.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeReciboDeServicosEntity>().Any(i => i.IdRecibo == recibo.Id));
            }
        }

        /// <summary>
        /// A new reading with one exception is stored, and the exception carries the reading's key.
        /// The reading is listed only for a date range that covers its day.
        /// </summary>
        [Fact]
        public void LeituraIncluidaLevaSuaChaveAsExcecoes()
        {
            using (var w = new Work(fixture))
            {
                var leitura = new LeituraFrotasBO { IdCliente = 1, DataEHora = new DateTime(2024, 6, 1, 8, 0, 0), NumeroDeOrdensDeServico = 3 };
                leitura.Excecoes.Add(new LeituraFrotasBO.Excecao { Numero = 1, Objeto = "OS", IdObjeto = 15, Descricao = "Cliente sem cadastro" });
                new LeituraFrotasRepository().Inclui(leitura);
                w.Db.SubmitChanges();

                var excecao = new LeituraFrotasRepository().ListaExcecoesProxy().Single(e => e.IdObjeto == 15);
                Assert.Equal(leitura.Id, excecao.IdLeitura);
                // Passing June 1 as both start and end still lists a reading taken at 08:00 that
                // day. NumeroDeExcecoes counts the one exception that was added.
                var lida = new LeituraFrotasRepository().ListaLeiturasProxy(new DateTime(2024, 6, 1), new DateTime(2024, 6, 1)).Single(l => l.Id == leitura.Id);
                Assert.Equal((3, 1), (lida.NumeroDeOrdensDeServico, lida.NumeroDeExcecoes));
                // A range starting the next day must leave the reading out.
                Assert.DoesNotContain(new LeituraFrotasRepository().ListaLeiturasProxy(new DateTime(2024, 6, 2), new DateTime(2024, 6, 30)), l => l.Id == leitura.Id);
            }
        }

        /// <summary>
        /// Saving a new tag sets its Id and also writes that Id into the value objects that were
        /// passed in.
        /// </summary>
        [Fact]
        public void TagSalvaPassaSeuIdAosValores()
        {
            using (var w = new Work(fixture))
            {
                var tag = new TagDTO { Nome = "Safra", Valores = new List<TagDTO.ValorDeTag> { new TagDTO.ValorDeTag { Valor = "2024/25" } }, Associacoes = new List<TagDTO.Associacao>() };
                new TagRepository().SalvaTag(tag);
                w.Db.SubmitChanges();

                Assert.NotEqual(0, tag.Id);
                Assert.Equal(tag.Id, tag.Valores.Single().IdTag);
                Assert.Equal("2024/25", new TagRepository().ConsultaTag(tag.Id).Valores.Single().Valor);
            }
        }

        /// <summary>
        /// Deleting a tag removes its values, and saving a second tag with a name already used
        /// throws an Exception with the message "Tag já existe!".
        /// </summary>
        [Fact]
        public void TagExcluidaComSeusValoresERepetidaRecusada()
        {
            using (var w = new Work(fixture))
            {
                // A local builder that gives each call a fresh tag with one value, so the two "ZZ
                // Safra" tags are separate objects that share a name.
                TagDTO tag(string nome) => new TagDTO { Nome = nome, Valores = new List<TagDTO.ValorDeTag> { new TagDTO.ValorDeTag { Valor = "2024/25" } }, Associacoes = new List<TagDTO.Associacao>() };
                var velha = tag("ZZ Velha");
                new TagRepository().SalvaTag(velha);
                new TagRepository().ExcluiTag(velha.Id);
                Assert.False(w.Db.GetTable<ValorDeTagEntity>().Any(v => v.IdTag == velha.Id));

                new TagRepository().SalvaTag(tag("ZZ Safra"));
                Assert.Equal("Tag já existe!", Assert.Throws<Exception>(() => new TagRepository().SalvaTag(tag("ZZ Safra"))).Message);
            }
        }

        /// <summary>
        /// Text dates in the file are parsed when it is saved. DataDaGravacao "150324" becomes
        /// 2024-03-15 and the detail's "14032024" becomes 2024-03-14, and the file is then found by
        /// account and name.
        /// </summary>
        [Fact]
        public void ArquivoDeRetornoGravaAsDatasDoBanco()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ContaCorrente", 1);
                var arquivo = new ArquivoDeRetornoDeCobrancaDTO { Nome = "RET001.txt", IdContaCorrente = 1, IdUsuario = 1, Sequencia = 1, DataDaImportacao = new DateTime(2024, 3, 20), DataDaGravacao = "150324" };
                arquivo.Detalhes.Add(new ArquivoDeRetornoDeCobrancaDTO.Detalhe { NossoNumero = "123", CodigoDaOcorrencia = "06", IsPagamento = true, DataDaOcorrencia = "14032024", ValorPrincipal = 10 });
                new OcorrenciaDeCobrancaRepository().SalvaArquivo(arquivo);

                // by name: a predicate on the key would go through LINQ to SQL's identity-cache lookup, which can't map BasicEntity.Id
                Assert.Equal(new DateTime(2024, 3, 15), w.Db.GetTable<ArquivoDeRetornoDeCobrancaEntity>().Single(a => a.Nome == "RET001.txt").DataDaGravacao);
                // The occurrence is matched through arquivo.Id, which SalvaArquivo filled in.
                Assert.Equal(new DateTime(2024, 3, 14), w.Db.GetTable<OcorrenciaDeCobrancaEntity>().Single(o => o.IdArquivo == arquivo.Id).DataDaOcorrencia);
                Assert.True(new OcorrenciaDeCobrancaRepository().ExisteArquivo(1, "RET001.txt"));
            }
        }

        /// <summary>
        /// A file whose recording date "15/3/24" does not fit the expected form makes SalvaArquivo
        /// throw a FormatException.
        /// </summary>
        [Fact]
        public void ArquivoDeRetornoComDataInvalidaERecusado()
        {
            using (new Work(fixture))
            {
                var arquivo = new ArquivoDeRetornoDeCobrancaDTO { Nome = "RET002.txt", IdContaCorrente = 1, IdUsuario = 1, DataDaGravacao = "15/3/24" };

                Assert.Throws<FormatException>(() => new OcorrenciaDeCobrancaRepository().SalvaArquivo(arquivo));
            }
        }

        /// <summary>
        /// A debit note keeps its discount, its item carries the note's new key, and deleting the
        /// note removes its items.
        /// </summary>
        [Fact]
        public void NotaDeDebitoNovaLevaSuaChaveAosItens()
        {
            using (var w = new Work(fixture))
            {
                var nota = new NotaDeDebitoBO { IdCliente = 1, IdEmpresa = 1, IdContaCredito = 1, DataDeEmissao = new DateTime(2024, 8, 1), ValorDoDesconto = 50 };
                // The items are added through AdicionaItens, not by assigning the list directly.
                nota.AdicionaItens(new[] { new NotaDeDebitoBO.Item { Descricao = "Frete", DataDoDocumento = new DateTime(2024, 7, 30), NumeroDoDocumento = "CT-1", Origem = "Manual", Valor = 250 } });
                new NotaDeDebitoRepository().SalvaNota(nota);
                w.Db.SubmitChanges();

                Assert.Equal(50, new NotaDeDebitoRepository().ConsultaNota(nota.Id).ValorDoDesconto);
                var item = new NotaDeDebitoRepository().ConsultaNota(nota.Id).Itens.Single();
                Assert.Equal(nota.Id, item.IdNota);
                Assert.Equal(250, item.Valor);
                new NotaDeDebitoRepository().ExcluiNota(nota.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeNotaDeDebitoEntity>().Any(i => i.IdNota == nota.Id));
            }
        }

        /// <summary>
        /// A maintenance type saved with SubmitChanges comes back by the key that the save set.
        /// </summary>
        [Fact]
        public void TipoDeManutencaoSalvoVoltaPelaConsulta()
        {
            using (var w = new Work(fixture))
            {
                var tipo = new Domain.Frota.TipoDeManutencaoBO { Descricao = "Troca de óleo", IsAtivo = true };
                new TipoDeManutencaoRepository().Salva(tipo);
                w.Db.SubmitChanges();

                Assert.Equal("Troca de óleo", new TipoDeManutencaoRepository().Consulta(tipo.Id).Descricao);
            }
        }

        /// <summary>
        /// Two technical losses, on Feb 10 and Apr 10, are saved for the same item and place. The
        /// February range must return only the 30-unit loss.
        /// </summary>
        [Fact]
        public void QuebrasTecnicasSaoAsDoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new QuebraTecnicaRepository();
                repositorio.SalvaQuebraTecnica(new Domain.Estoques.QuebraTecnicaBO { Data = new DateTime(2024, 2, 10), IdItemDeEstoque = 1, IdLocalDeArmazenagem = 1, Percentagem = 0.3m, Quantidade = 30 });
                repositorio.SalvaQuebraTecnica(new Domain.Estoques.QuebraTecnicaBO { Data = new DateTime(2024, 4, 10), IdItemDeEstoque = 1, IdLocalDeArmazenagem = 1, Percentagem = 0.5m, Quantidade = 50 });
                w.Db.SubmitChanges();

                var lista = repositorio.ListaQuebrasTecnicas(new DateTime(2024, 2, 1), new DateTime(2024, 2, 28));

                Assert.Equal(30, lista.Single().Quantidade);
            }
        }

        /// <summary>
        /// Builds one stock movement at place 901, item 902 and lot L1 on day dia of September
        /// 2024. DataEHora and DataReferencia are the same day and Multiplo is 1. Exits carry
        /// positive quantities, so the nature decides the sign.
        /// </summary>
        private static Domain.entity.MovimentoDeEstoque Movimento(string natureza, int dia, decimal quantidade, decimal valor) =>
            new Domain.entity.MovimentoDeEstoque { IdLocal = 901, IdItem = 902, NumeroDoLote = "L1", Natureza = natureza, DataEHora = new DateTime(2024, 9, dia), DataReferencia = new DateTime(2024, 9, dia), Quantidade = quantidade, Valor = valor, Multiplo = 1, Origem = "Teste", IdUsuario = 1 };

        /// <summary>
        /// The balance of lot L1 on Sept 3 is the day-1 entry of 100 (value 1000) minus the day-2
        /// exit of 30 (value 300), so 70 and 700. The day-5 exit falls after the date and is
        /// ignored.
        /// </summary>
        [Fact]
        public void SaldoDoLoteNaDataSomaEntradasMenosSaidas()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeEstoque", 902, "LocalDeArmazenagem", 901);
                w.Seed(Movimento("ENTRADA", 1, 100, 1000));
                w.Seed(Movimento("SAIDA", 2, 30, 300));
                w.Seed(Movimento("SAIDA", 5, 50, 500));

                var saldo = new SaldoDeEstoqueRepository().ConsultaSaldoDTO(901, 902, "L1", new DateTime(2024, 9, 3));

                Assert.Equal(70, saldo.Quantidade);
                Assert.Equal(700, saldo.Valor);
            }
        }

        /// <summary>
        /// Lot L1 gets 100 (value 1000) and lot L2 gets 40 (value 400), and 30 (value 300) leaves
        /// L1. With no lot given, the balance on Sept 3 is 100 + 40 - 30 = 110, with value 1100.
        /// </summary>
        [Fact]
        public void SaldoSemLoteSomaTodosOsLotes()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeEstoque", 902, "LocalDeArmazenagem", 901);
                w.Seed(Movimento("ENTRADA", 1, 100, 1000));
                var outroLote = Movimento("ENTRADA", 1, 40, 400);
                // The helper always gives lot L1, so the second entry is moved to L2 afterwards.
                outroLote.NumeroDoLote = "L2";
                w.Seed(outroLote);
                w.Seed(Movimento("SAIDA", 2, 30, 300));

                var repositorio = new SaldoDeEstoqueRepository();
                var saldo = repositorio.ConsultaSaldoDTO(901, 902, null, new DateTime(2024, 9, 3));
                Assert.Equal(110, saldo.Quantidade);
                Assert.Equal(1100, saldo.Valor);
                // Every movement falls before Sept 3, so the balance before that date is also 110.
                // ConsultaSaldo, called with an empty lot, returns the same all-lot total.
                Assert.Equal(110, repositorio.ConsultaSaldoAnteriorDTO(901, 902, null, new DateTime(2024, 9, 3)).Quantidade);
                Assert.Equal(110, repositorio.ConsultaSaldo(901, 902, "", new DateTime(2024, 9, 3)).Quantidade);
            }
        }

        /// <summary>
        /// The current balance per place, item and lot includes the day-5 exit, so L1 has 100 - 50
        /// = 50.
        /// </summary>
        [Fact]
        public void SaldosAtuaisSaoPorLocalItemELote()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ItemDeEstoque", 902, "LocalDeArmazenagem", 901);
                w.Seed(Movimento("ENTRADA", 1, 100, 1000));
                w.Seed(Movimento("SAIDA", 5, 50, 500));

                var saldos = new SaldoDeEstoqueRepository().ListaSaldosAtuais(new[] { 901 }, new[] { 902 });

                // The result is indexed by a ChaveLocalItem built from place 901, item 902 and lot
                // "L1".
                Assert.Equal(50, saldos[new SaldoDeEstoqueDTO.ChaveLocalItem(901, 902, "L1")].Quantidade);
            }
        }

        /// <summary>The fleet system's MySQL stand-in (stubs/MariaDB/start.sh) gets the service invoice and the debit note of the orders.</summary>
        [Fact]
        public void NotaDeServicosVaiParaORelatorioDaOrdemNoSistemaDeFrotas()
        {
            // The connection to the fleet system's MySQL database. It is used before the Work, to
            // reset and seed the orders, and after it, to read back what the repository wrote.
            const string conexao = "server=127.0.0.1; port=3306; database=frotas; uid=frotas; pwd=frotas";
            using (var mysql = new MySqlConnection(conexao))
            {
                mysql.Open();
                // Deletes this client's report rows and inserts orders 4711 and 4712, so every run
                // starts from the same two orders with no note numbers.
                new MySqlCommand("delete from integracao_os_relatorio where cnpjDoCliente = '11222333000181'; insert into integracao_os_relatorio (cnpjDoCliente, numeroDaOS) values ('11222333000181', 4711), ('11222333000181', 4712);", mysql).ExecuteNonQuery();
            }
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 42);
                // The origin names the same server, port, database and credentials as the
                // connection above, so the repository writes where the test later reads.
                w.Seed(new OrigemDeIntegracaoEntity { IdCliente = 42, NomeDoServidor = "127.0.0.1", Porta = 3306, NomeDoBancoDeDados = "frotas", NomeDoUsuario = "frotas", Senha = "frotas", MetodoDeCalculoVencimentoFaturas = "Dias" });
                // The origin is read back through ListaOrigens, so the registration below gets it
                // in the shape that repository produces.
                var origem = new ParametrosDeIntegracaoFrotasRepository().ListaOrigens().Single(o => o.IdCliente == 42);

                // Registers service invoice NF-9 against order 4711 for this client.
                new OrdemDeServicoFrotasRepository().RegistraNotasFiscaisDeServicos(origem, "11222333000181",
                    new[] { new RetornoClienteFrotasDTO { NumeroDaOS = 4711, NumeroNotaFiscal = "NF-9", NumeroDoRPS = "R1", DataDeEmissao = new DateTime(2024, 7, 1), UrlNotaFiscal = "http://127.0.0.1/nf9" } }, 0);
                // Registers debit note ND-3 against order 4712, to be stored in the same report
                // column as invoice numbers.
                new OrdemDeServicoFrotasRepository().RegistraNotasDeDebito(origem, "11222333000181",
                    new[] { new RetornoClienteFrotasDTO { NumeroDaOS = 4712, NumeroNotaFiscal = "ND-3", DataDeEmissao = new DateTime(2024, 7, 2) } });
            }
            // A fresh connection opened after the Work ends reads the MySQL rows directly, apart
            // from the Work.
            using (var mysql = new MySqlConnection(conexao))
            {
                mysql.Open();
                var nota = new MySqlCommand("select NroNotaFiscal from integracao_os_relatorio where cnpjDoCliente = '11222333000181' and numeroDaOS = 4711", mysql).ExecuteScalar();
                Assert.Equal("NF-9", nota);
                // Order 4712 must hold the debit note number, just as 4711 holds the service
                // invoice number.
                Assert.Equal("ND-3", new MySqlCommand("select NroNotaFiscal from integracao_os_relatorio where cnpjDoCliente = '11222333000181' and numeroDaOS = 4712", mysql).ExecuteScalar());
            }
        }
    }
}
