/*
 * Lists purchase orders that still have quantity to receive, for one supplier and optionally one
 * company. A system parameter decides whether the supplier is matched alone or together with every
 * supplier sharing its CNPJ root. ListaOrdens resolves the supplier ids, recuperaItens builds a
 * deferred query over order item rows, and carregaOrdens runs it once and groups the rows into
 * orders with their items.
 */
namespace DataAccess.Reader
{
    using DataAccess.DBView;
    using DataAccess.Repository;
    using DataTransfer.DTO;
    using DataTransfer.Funcoes;
    using Domain;
    using Domain.interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class OrdemDeCompraComSaldoAReceberReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();

        /// <summary>
        /// Read from the system parameters on every access, so a change to the parameter takes
        /// effect on the next ListaOrdens call.
        /// </summary>
        public bool IsPermitirVinculacaoDeOCpelaRaizDoCnpj
        {
            get { return repositorio.ParametrosDeSistema.ValorDeParametroAsBool("PERMITIR_VINCULACAO_DE_OC_PELA_RAIZ_DO_CNPJ"); }
        }

        public List<OrdemDeCompraComSaldoAReceberDTO> ListaOrdens(int idFornecedor, int? idEmpresa)
        {
            var idsFornecedores = !IsPermitirVinculacaoDeOCpelaRaizDoCnpj ? new List<int> { idFornecedor } : carregaListaDeFornecedoresComMesmaRaizDeCnpj(idFornecedor);

            var itens = recuperaItens(idsFornecedores, idEmpresa);
            return carregaOrdens(itens);
        }

        /// <summary>
        /// Throws when the supplier does not exist. A natural person, or a company whose CNPJ
        /// equals the literal compared below, gets a list with only its own id. Otherwise the
        /// result is every supplier from ListaFornecedoresComCnpj whose RaizDoCnpj equals this
        /// supplier's.
        /// </summary>
        private List<int> carregaListaDeFornecedoresComMesmaRaizDeCnpj(int idFornecedor)
        {
            var fornecedor = repositorio.ClientesFornecedores.Consulta(idFornecedor);
            if (fornecedor == null) throw new Exception("Fornecedor não encontrado!");
            // Gives the loaded supplier a repository when it has none, before its properties are
            // read below.
            fornecedor.Repositorio = fornecedor.Repositorio ?? repositorio;
            if (!fornecedor.Juridica || fornecedor.Cnpj == "00000000000000") return new List<int> { fornecedor.Id };
            var fornecedores = repositorio.ClientesFornecedores.ListaFornecedoresComCnpj();
            return fornecedores.Where(f => f.RaizDoCnpj == fornecedor.RaizDoCnpj).Select(f => f.Id).ToList();
        }

        private IQueryable<ItemDeOrdemDeCompraDBView> recuperaItens(List<int> idsFornecedores, int? idEmpresa)
        {
            // Narrows to the given company only if it is among the permitted ones. A company that
            // is not permitted leaves an empty set, and the query then returns no rows.
            var idsEmpresas = idEmpresa.HasValue
                ? repositorio.Empresas.ListaIdsDasEmpresasPermitidas().Where(e => e == idEmpresa.Value)
                : repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Keeps rows with Situacao 1 and a pending balance. For example, 10 ordered and 4
            // received is kept, while 10 ordered and 10 received is dropped. The query is not run
            // here.
            var query = from item in Db.GetTable<ItemDeOrdemDeCompraDBView>()
                where idsEmpresas.Contains(item.IdEmpresa)
                    && item.Situacao == 1
                    && idsFornecedores.Contains(item.IdFornecedor)
                    && item.QuantidadePedida > item.QuantidadeRecebida
                select item;

            return query;
        }

        private List<OrdemDeCompraComSaldoAReceberDTO> carregaOrdens(IEnumerable<ItemDeOrdemDeCompraDBView> queryItens)
        {
            // ToLookup runs the item query once and groups the rows by order id. The order header
            // fields are taken from the first row of each group, since every row of an order
            // carries them.
            var ordens = queryItens.ToLookup(i => i.IdOrdem);
            var ret = new List<OrdemDeCompraComSaldoAReceberDTO>();

            foreach (var itens in ordens)
            {
                var captado = itens.First();

                var ordem = new OrdemDeCompraComSaldoAReceberDTO
                {
                    DataDeElaboracao = captado.DataDeElaboracao,
                    EnderecoDeEntrega = captado.EnderecoDeEntrega,
                    Id = captado.IdOrdem,
                    IdFornecedor = captado.IdFornecedor,
                    NomeDaCultura = captado.NomeDaCultura,
                    NomeDaEmpresa = captado.NomeDaEmpresa,
                    NomeDaMoeda = captado.NomeDaMoeda,
                    NomeFantasiaDoFornecedor = captado.NomeFantasiaDoFornecedor,
                    NumeroDoPedido = captado.NumeroDoPedido,
                    Itens = new List<OrdemDeCompraComSaldoAReceberDTO.Item>(),
                };

                ret.Add(ordem);

                foreach (var item in itens)
                {
                    var itemDaOrdem = new OrdemDeCompraComSaldoAReceberDTO.Item
                    {
                        AbreviaturaDaUnidade = item.AbreviaturaDaUnidadeDeMedida,
                        Id = item.IdItemDeOrdem ?? 0,
                        IdItemDeEstoque = item.IdItemDeEstoque,
                        IdOrdem = item.IdOrdem,
                        IdUnidadeDeMedida = item.IdUnidadeDeMedida,
                        NomeDoItem = item.NomeDoItem,
                        NumeroDoPedido = item.NumeroDoPedido,
                        PrecoUnitario = item.PrecoUnitario,
                        Quantidade = item.QuantidadePedida,
                        QuantidadeRecebida = item.QuantidadeRecebida,
                        ValorDoDesconto = item.ValorDoDesconto,
                        ValorUnitarioMedio = item.ValorUnitarioMedio ?? 0,
                        IdMoeda = item.IdMoeda,
                        IdItemDeImobilizado = item.IdItemDeImobilizado,
                        UnidadeDeTrabalho = item.UnidadeDeTrabalho,
                        DescricaoDeItemDeImobilizado = item.DescricaoDoBem,
                        Destino = item.Destino
                    };

                    ordem.Itens.Add(itemDaOrdem);
                }
            }

            return ret;
        }
    }
}
