/*
 * Seeds register rows and checks how the readers over them filter, order and merge: specialities,
 * supplier equivalences, e-mail models, operation natures, drivers, towns and addresses, data
 * exports and imports, and linked documents. Each test opens a Work on the shared fixture, seeds
 * rows with its own names or ids, and asserts only on those, so other data in the database does
 * not change the outcome. Several seeds are put in reverse order on purpose, so an assertion on
 * order shows the reader sorts rather than echoing insertion order.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over registers: specialities, supplier equivalences, e-mail models, drivers, towns, addresses, data exchanges.</summary>
    [Collection("Database")]
    public class CadastrosTests
    {
        /// <summary>
        /// Shared through the "Database" collection and handed to each test's Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CadastrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EspecialidadesEmOrdemAlfabetica()
        {
            using (var w = new Work(fixture))
            {
                // the specialities named on the requisitions' items, each once
                var requisicao = w.Seed(new RequisicaoDeMaterialEntity { IdLocalDeArmazenagem = Estoques.Local(w, 1), DataDeEmissao = new DateTime(2024, 1, 1), Situacao = "Aprovada", Origem = "Direta" }).Id;
                // Zootecnia is seeded twice and after Agronomia, to check both the sorting and
                // that names are not repeated.
                foreach (var e in new[] { "Zootecnia", "Agronomia", "Zootecnia" })
                    w.Seed(new ItemDeRequisicaoDeMaterialEntity { IdRequisicaoDeMaterial = requisicao, IdItemDeEstoque = 1, Quantidade = 1, Especialidade = e });
                var lista = new EspecialidadeReader().Lista();
                Assert.True(lista.IndexOf("Agronomia") < lista.IndexOf("Zootecnia"));
                // Assert.Single with a value checks that this name occurs exactly once.
                Assert.Single(lista, "Zootecnia");
            }
        }

        [Fact]
        public void EquivalenciasDoFornecedorPorClasseEValor()
        {
            using (var w = new Work(fixture))
            {
                void eq(int fornecedor, string classe, string valor, int equivalente) => w.Seed(new EquivalenciaFornecedorEntity { IdFornecedor = fornecedor, Classe = classe, Valor = valor, IdEquivalente = equivalente });
                // Supplier 987201 gets two ITEM rows and one UNIDADE row with the same value A1.
                eq(987201, "ITEM", "A1", 11);
                eq(987201, "ITEM", "B2", 12);
                eq(987201, "UNIDADE", "A1", 13);
                // Another supplier's A1 must not show up for 987201.
                eq(987202, "ITEM", "A1", 14);

                // All classes of the supplier; sorted here because the reader's order is not
                // asserted.
                Assert.Equal(new[] { 11, 12, 13 }, new EquivalenciasFornecedorReader().ListaEquivalencias(987201).Itens.Select(i => i.IdEquivalente).OrderBy(i => i));
                // Only ITEM rows with a value in the list: A1 matches 11, C3 has no row, B2 was
                // not asked for, and the UNIDADE A1 is left out.
                Assert.Equal(new[] { 11 }, new EquivalenciaFornecedorReader().ListaEquivalencias(987201, "ITEM", new[] { "A1", "C3" }).Select(e => e.IdEquivalente));
            }
        }

        [Fact]
        public void ModeloDeEmailDoTipoEEmpresa()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new DataAccess.entity.ModeloDeEmailEntity { Tipo = "COBRANCA", IdEmpresa = 987203, IdConta = 1, Assunto = "Cobrança", Texto = "..." });
                w.Seed(new DataAccess.entity.ModeloDeEmailEntity { Tipo = "PEDIDO", IdEmpresa = 987203, IdConta = 1, Assunto = "Pedido", Texto = "..." });

                // Two models share the company, so the type alone picks "Pedido".
                Assert.Equal("Pedido", new ModeloDeEmailReader().ConsultaModelo("PEDIDO", 987203).Assunto);
                Assert.Equal(2, new ModeloDeEmailReader().ListaModelos().Count(m => m.IdEmpresa == 987203));
            }
        }

        [Fact]
        public void MotoristasComAsPlacasDaReferenciaMaisRecente()
        {
            using (var w = new Work(fixture))
            {
                void m(string nome, string placa, int dia) => w.Seed(new ConhecimentoDeTransporteEntity { NomeDoMotorista = nome, PlacaDoVeiculo1 = placa, DataDeEmissao = new DateTime(2024, 1, dia), DataDeEntrada = new DateTime(2024, 1, dia) });
                // The spaced lower-case name and "DN JOAO" come back as one driver; Single on "DN
                // JOAO" would fail otherwise.
                m(" dn joao ", "AAA1111", 1);
                m("DN JOAO", "BBB2222", 9);
                m("DN ZE", "CCC3333", 5);
                // The plate is the one of the most recent document, day 9, not day 1.
                Assert.Equal("BBB2222", new MotoristaReader().ListaMotoristas().Single(x => x.Nome == "DN JOAO").Placa1);

                void p(string nome, string placa, int dia, bool cancelada) => w.Seed(new PesagemEntity { NomeDoMotorista = nome, PrimeiraPlaca = placa, DataEHoraDaEmissaoDoTicket = new DateTime(2024, 2, dia), DataEHoraDoCancelamento = cancelada ? DateTime.Today : (DateTime?)null });
                p(" dn maria ", "DDD4444", 3, false);
                // The latest weighing is cancelled, so its plate is skipped.
                p("DN MARIA", "EEE5555", 7, true);
                p("DN MARIA", "FFF6666", 2, false);
                // Among the uncancelled weighings, day 3 is later than day 2, so its plate is
                // taken.
                Assert.Equal("DDD4444", new MotoristaReader().ListaMotoristasRegistradosEmPesagens().Single(x => x.Nome == "DN MARIA").Placa1);
            }
        }

        [Fact]
        public void NaturezasDeOperacaoPorDescricao()
        {
            using (var w = new Work(fixture))
            {
                var venda = w.Seed(new NaturezaDeOperacaoEntity { Nome = "DN Venda", Descricao = "DN b venda", Cfop = 5101, IsAtiva = true });
                // Seeded second, yet expected first: its description "DN a remessa" sorts before
                // "DN b venda".
                w.Seed(new NaturezaDeOperacaoEntity { Nome = "DN Remessa", Descricao = "DN a remessa", Cfop = 5949, IsAtiva = true });

                Assert.Equal(new[] { "DN Remessa", "DN Venda" }, new NaturezaDeOperacaoReader().Lista().Where(n => n.Nome.StartsWith("DN ")).Select(n => n.Nome));
                // Looks one nature up by id; the result carries the CFOP.
                Assert.Equal(5101, new NaturezaDeOperacaoReader().Consulta(venda.Id).Cfop);
            }
        }

        [Fact]
        public void MunicipiosEEnderecosComOEstado()
        {
            using (var w = new Work(fixture))
            {
                var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "DN", Nome = "Estado DN" });
                var m1 = w.Seed(new MunicipioEntity { Nome = "Vila DN", CodigoIBGE = "9870001", IdEstado = uf.Id });
                var m2 = w.Seed(new MunicipioEntity { Nome = "Serra DN", CodigoIBGE = "9870002", IdEstado = uf.Id });
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Enderecos" });
                w.Seed(new EnderecoDeEmpresaEntity { IdEmpresa = empresa.Id, Logradouro = "Rua 2", IdMunicipio = m2.Id });
                w.Seed(new EnderecoDeEmpresaEntity { IdEmpresa = empresa.Id, Logradouro = "Rua 1", IdMunicipio = m1.Id });

                var reader = new MunicipioReader();
                // Found by IBGE code, the town carries its state's initials.
                Assert.Equal("DN", reader.ConsultaMunicipioUsandoCodigoIbge("9870002").SiglaDoEstado);
                // Only the ids asked for are returned.
                Assert.Equal(new[] { "Vila DN" }, reader.ListaMunicipios(new[] { m1.Id }).Select(m => m.Nome));
                var enderecos = new EnderecoDeEmpresaReader().ListaEnderecos(empresa.Id);
                Assert.Equal(new[] { "Serra DN", "Vila DN" }, enderecos.Select(e => e.NomeDoMunicipio));
                // Every address carries the state's initials through its town.
                Assert.All(enderecos, e => Assert.Equal("DN", e.SiglaDoEstado));
            }
        }

        [Fact]
        public void ExportacaoEImportacaoComItensEmSequencia()
        {
            using (var w = new Work(fixture))
            {
                var usuario = w.Seed(new UsuarioEntity { Nome = "dn.exporta", Ativo = true });
                var exp = w.Seed(new ExportacaoDeDadosEntity { Tipo = "LAVOURAS", DataEHora = DateTime.Now, DataInicial = DateTime.Today, DataFinal = DateTime.Today, IdUsuario = usuario.Id, Sumario = "2 itens" });
                // Items are seeded with sequence 2 before 1; the assertion below expects a then b,
                // that is, in sequence order.
                w.Seed(new ItemDeExportacaoDeDadosEntity { IdExportacao = exp.Id, Sequencia = 2, Dados = "b" });
                w.Seed(new ItemDeExportacaoDeDadosEntity { IdExportacao = exp.Id, Sequencia = 1, Dados = "a" });
                var imp = w.Seed(new ImportacaoDeDadosEntity { Tipo = "PESAGENS", DataEHora = DateTime.Now, DataDaTransacao = DateTime.Today, IdUsuario = usuario.Id });
                w.Seed(new ItemDeImportacaoDeDadosEntity { IdImportacao = imp.Id, Sequencia = 1, Dados = "x" });
                // The errors are likewise seeded out of sequence, and are expected back as data,
                // then peso.
                w.Seed(new ErroDeImportacaoDeDadosEntity { IdImportacao = imp.Id, Sequencia = 2, SequenciaDoItem = 1, DescricaoDoErro = "peso" });
                w.Seed(new ErroDeImportacaoDeDadosEntity { IdImportacao = imp.Id, Sequencia = 1, SequenciaDoItem = 1, DescricaoDoErro = "data" });

                var exportacao = new ExportacaoDeDadosReader().ConsultaExportacao(exp.Id);
                Assert.Equal("dn.exporta", exportacao.NomeDoUsuario);
                Assert.Equal(new[] { "a", "b" }, exportacao.Itens.Select(i => i.Dados));
                var importacao = new ImportacaoDeDadosReader().ConsultaImportacao(imp.Id);
                Assert.Single(importacao.Itens);
                Assert.Equal(new[] { "data", "peso" }, importacao.Erros.Select(e => e.DescricaoDoErro));
                // An id with no import gives null.
                Assert.Null(new ImportacaoDeDadosReader().ConsultaImportacao(-1));
            }
        }

        [Fact]
        public void DocumentosVinculadosPelaDataDeArquivamento()
        {
            using (var w = new Work(fixture))
            {
                var usuario = w.Seed(new UsuarioEntity { Nome = "dn.arquiva", Ativo = true });
                var tipo = w.Seed(new Domain.entity.TipoDeDocumento { Tipo = "Contrato" });
                // Every file gets the same type and origin "Compra"; only the name, the filing day
                // and the origin id change.
                void arq(string nome, int dia, int idOrigem) => w.Seed(new ArquivoEntity { Nome = nome, Extensao = "pdf", IdTipoDeDocumento = tipo.Id, Tamanho = 10, IdUsuario = usuario.Id,
                    ArquivadoEm = new DateTime(2024, 5, dia), Origem = "Compra", IdOrigem = idOrigem });
                arq("segundo", 9, 50);
                arq("primeiro", 2, 50);
                // Origin id 51 is another purchase, so "outro" stays out of the list for 50.
                arq("outro", 1, 51);

                var docs = new DocumentosVinculadosReader().ListaDocumentosVinculados("Compra", 50).Itens;
                // By filing date: day 2 before day 9, though "segundo" was seeded first.
                Assert.Equal(new[] { "primeiro", "segundo" }, docs.Select(d => d.Nome));
                // Each document carries its type's name.
                Assert.All(docs, d => Assert.Equal("Contrato", d.NomeDoTipo));
            }
        }
    }
}
