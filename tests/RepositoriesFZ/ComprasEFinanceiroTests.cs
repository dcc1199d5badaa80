/*
 * Integration tests for purchasing and finance repositories, run in the shared "Database"
 * collection. They cover purchase requisitions with their items, and supplier invoice integrations
 * feeding payables and invoice totals. They also cover title payments split by financial movement
 * and by advance offset, and billables generated from a service sheet or left untouched by a
 * cancelled purchase invoice. Each test seeds rows or saves through a repository or DAO, submits
 * through w.Db where needed, and asserts by reading repositories or tables directly.
 */
using System;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Compras;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Purchase requisitions, supplier invoices' integrations, payments and the billables a cancelled invoice marks.</summary>
    [Collection("Database")]
    public class ComprasEFinanceiroTests
    {
        /// <summary>
        /// Collection fixture injected by xUnit and passed to each Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public ComprasEFinanceiroTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RequisicaoNovaLevaSuaChaveAosItens()
        {
            using (var w = new Work(fixture))
            {
                // The new requisition's item carries no requisition key. After save and submit,
                // the item read back holds the requisition's generated id, so SalvaRequisicao
                // links items to their header.
                var requisicao = new RequisicaoDeCompraBO { Data = new DateTime(2024, 5, 2), IdEmpresa = 1, IdUsuario = 1, Titulo = "Peças", SituacaoDaRequisicao = "ABERTA" };
                requisicao.Itens.Add(new RequisicaoDeCompraBO.Item { NomeDoItem = "Filtro", Quantidade = 4, Prioridade = "ALTA" });
                new RequisicaoDeCompraRepository().SalvaRequisicao(requisicao);
                w.Db.SubmitChanges();

                var item = new RequisicaoDeCompraRepository().ConsultaRequisicao(requisicao.Id).Itens.Single();
                Assert.Equal(requisicao.Id, item.IdRequisicaoDeCompra);
                Assert.Equal(4, item.Quantidade);
                // Deleting the requisition also removes its items, which is checked directly
                // against the item table.
                new RequisicaoDeCompraRepository().ExcluiRequisicao(requisicao.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeRequisicaoDeCompraEntity>().Any(i => i.IdRequisicaoDeCompra == requisicao.Id));
            }
        }

        [Fact]
        public void IntegracoesDaContaAPagarSomamNaFatura()
        {
            using (var w = new Work(fixture))
            {
                // A fresh Guid limits the invoice total to the two integrations saved here: 300
                // for the payable plus 50 for the advance settlement gives 350.
                var fatura = Guid.NewGuid();
                var repositorio = new IntegracaoDeNotaFiscalDeFornecedorRepository();
                // The payable integration points at object 77 and invoice 901; the advance
                // settlement points at object 78 and invoice 902.
                repositorio.SalvaIntegracao(new IntegracaoDeNotaFiscalDeFornecedorBO { Data = new DateTime(2024, 6, 1), IdNotaFiscal = 901, IdObjeto = 77, TipoDeIntegracao = "CONTA A PAGAR", UidFatura = fatura, Valor = 300 });
                repositorio.SalvaIntegracao(new IntegracaoDeNotaFiscalDeFornecedorBO { Data = new DateTime(2024, 6, 1), IdNotaFiscal = 902, IdObjeto = 78, TipoDeIntegracao = "BAIXA DE ADIANTAMENTO", UidFatura = fatura, Valor = 50 });
                w.Db.SubmitChanges();

                // Listing for payable 77 returns only invoice 901, while the invoice total counts
                // both integration types.
                Assert.Equal(901, repositorio.ListaIntegracoesDaContaAPagar(77).Single().IdNotaFiscal);
                Assert.Equal(350, new FaturaDeFornecedorRepository().ConsultaValorTotalDasIntegracoesDaFatura(fatura));
            }
        }

        [Fact]
        public void PagamentosSeparamMovimentacaoECompensacaoDeAdiantamento()
        {
            using (var w = new Work(fixture))
            {
                // w.Pais is given the ids the payments reference, movement 40 and payable 5, with
                // 0 for the other tables.
                w.Pais("MovimentacaoFinanceira", 40, "AnoAgricola", 0, "ClienteFornecedor", 0, "Empresa", 0, "ContaAPagar", 5);
                // This payment is tied to movement 40. The second one, saved through the
                // repository, has no movement but is tied to advance 8.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = 5, DataPagamento = new DateTime(2024, 7, 1), FormaPagamento = "Outra", IdMovimentacaoFinanceira = 40, ValorPago = 100 });
                var repositorio = new PagamentoDeTituloRepository();
                repositorio.SalvaPagamento(new Domain.Financeiro.PagamentoDeTituloBO { IdContaAPagar = 5, DataPagamento = new DateTime(2024, 7, 2), FormaPagamento = "Outra", IdAdiantamento = 8, ValorPago = 30 });
                w.Db.SubmitChanges();
                // The pool of advance-offset payments is loaded from 1 January 2024 after the
                // submit, so it covers the 2 July payment.
                repositorio.CarregaPoolPorAdiantamentoCompensado(new DateTime(2024, 1, 1));

                // The movement lists only the payment of 100, the advance lists only the one of
                // 30, and payable 5 holds both.
                Assert.Equal(100, repositorio.ListaPagamentosDaMovimentacao(40).Single().ValorPago);
                Assert.Equal(30, repositorio.ListaCompensacoesDoAdiantamento(8).Single().ValorPago);
                Assert.Equal(2, repositorio.ListaPagamentosDoTitulo(5).Count);
            }
        }

        [Fact]
        public void FaturaveisDaFolhaDeServicosSaoUmPorItemSemALinhaDeTotal()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "FZ Tomador", IsCliente = true, Ativo = true }).Id;
                var empresa = w.Seed(new EmpresaEntity { Nome = "FZ Prestadora" }).Id;
                // The DAO returns the sheet with its id, which is then used to save two items with
                // equal values, the second flagged IsTotal.
                var folha = new DataAccess.DAO.FolhaDeServicosDAO().Salva(new FolhaDeServicos { IdEmpresa = empresa, DataDeAbertura = new DateTime(2024, 5, 3) });
                new DataAccess.DAO.ItemDeFolhaDeServicosDAO().Salva(new[]
                {
                    new ItemDeFolhaDeServicos { IdCliente = cliente, IdSacado = cliente, Quantidade = 2m, Valor = 80m },
                    new ItemDeFolhaDeServicos { IdCliente = cliente, IdSacado = cliente, Quantidade = 2m, Valor = 80m, IsTotal = true }
                }, folha.Id);
                // The sheet is read again so that its items carry their ids.
                folha = new DataAccess.DAO.FolhaDeServicosDAO().Consulta(folha.Id);

                // GeraFaturaveis runs twice. The Single below proves there is one billable per
                // non-total item, with no repeat from the second call and none for the total line.
                new FaturavelRepository().GeraFaturaveis(folha);
                new FaturavelRepository().GeraFaturaveis(folha);
                // The situation update lands on that single billable.
                new FaturavelRepository().AtualizaSituacaoDeFaturaveis(folha, "Faturamento autorizado");

                var idsItens = folha.Itens.Select(i => i.Id).ToList();
                var faturavel = w.Db.GetTable<FaturavelEntity>().Where(f => f.Origem == "Item de folha de serviços" && idsItens.Contains(f.IdOrigem)).Single();
                Assert.Equal(folha.Itens.Single(i => !i.IsTotal).Id, faturavel.IdOrigem);
                Assert.Equal("Faturamento autorizado", faturavel.Situacao);
            }
        }

        [Fact]
        public void CancelamentoDeNotaDeOrdemDeCompraSemOrigemNaoMarcaFaturaveis()
        {
            using (var w = new Work(fixture))
            {
                // no table records a purchase order's origin (view_itemDeNotaFiscalDeFornecedor.OrigemDaOrdemDeCompra is null): an invoice
                // bought on a fleet service order's purchase order marks none of the order's billables
                w.Seed(new OrdemDeServicoFrotasEntity { Uid = Guid.NewGuid(), IdCliente = 42, NumeroDaOS = 4711, DataDeFaturamento = new DateTime(2024, 7, 1), CnpjDoCliente = "1" });
                // The supplier's invoice 123 holds an item of value 10, tied to an item of a
                // purchase order from the same supplier.
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "FZ Oficina", IsFornecedor = true, Ativo = true }).Id;
                var nota = Compras.Nota(w, fornecedor, 123, new DateTime(2024, 7, 5)).Id;
                Compras.ItemDeNota(w, nota, 10m, itemDeOrdem: Compras.ItemDeOrdem(w, Compras.Ordem(w, 1, fornecedor, new DateTime(2024, 7, 1)), 1, 1m, 10m));
                // Two billables of service order 4711 are seeded, one for client 42 and one for
                // client 43; the service order seeded above has client 42.
                var daOrdem = w.Seed(new FaturavelEntity { IdEmpresa = 1, IdCliente = 42, IdSacado = 42, Origem = "Ordem de serviço", IdOrigem = 4711, Descricao = "Peças", Situacao = "Faturado", DataDeVencimento = new DateTime(2024, 8, 1) });
                var deOutroCliente = w.Seed(new FaturavelEntity { IdEmpresa = 1, IdCliente = 43, IdSacado = 43, Origem = "Ordem de serviço", IdOrigem = 4711, Descricao = "Peças", Situacao = "Faturado", DataDeVencimento = new DateTime(2024, 8, 1) });

                // Cancelling invoice 123 leaves both billables in place, and NumerosNFsCanceladas
                // stays null on each.
                new FaturavelRepository().RegistraCancelamentoDeNotaFiscalDeCompra(new NotaFiscalDeCompraDTO { Id = nota, NumeroNotaFiscal = 123 });

                var faturaveis = w.Db.GetTable<FaturavelEntity>().Where(f => f.Origem == "Ordem de serviço" && f.IdOrigem == 4711).ToList();
                Assert.Equal(new[] { daOrdem.Id, deOutroCliente.Id }, faturaveis.Select(f => f.Id).OrderBy(i => i));
                Assert.All(faturaveis, f => Assert.Null(f.NumerosNFsCanceladas));
            }
        }
    }
}
