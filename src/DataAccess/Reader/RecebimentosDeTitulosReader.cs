/*
 * Builds a receivables listing from a filter. A chain of query-setup calls on the partial class
 * narrows the item query, then the item query is run once into Itens. The empresa, conta corrente
 * and cliente lists are then derived in memory from those items. The setup calls run in a fixed
 * order before Itens is read, and the auxiliary lists depend on Itens already being filled.
 */
using DataAccess.Repository;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RecebimentosDeTitulosReader : RepositoryBase
    {
        public RecebimentosDeTitulosDTO ListaRecebimentos(FiltroDeRecebimentosDeTitulosDTO filtro)
        {
            var recebimentos = new RecebimentosDeTitulosDTO();

            InicializaQueries(filtro);
            AplicaFiltrosGerais(filtro);
            AplicaFiltrosComposicoesDoRecebimento(filtro);
            AplicaFiltroDeNomesClientesFornecedoresENomesECpfsECnpjsSacadosEmItens(filtro);

            // ToList runs the query once, and the auxiliary lists below are grouped from this
            // in-memory list rather than by querying again.
            recebimentos.Itens = Itens.ToList();

            AtribuiDadosAuxiliares(recebimentos);
            return recebimentos;
        }
        private void AtribuiDadosAuxiliares(RecebimentosDeTitulosDTO recebimentos)
        {
            AtribuiEmpresas(recebimentos);
            AtribuiContasCorrentes(recebimentos);
            AtribuiClientes(recebimentos);
        }
        private void AtribuiContasCorrentes(RecebimentosDeTitulosDTO recebimentos)
        {
            // Items without a conta corrente are dropped before grouping, so Value below cannot
            // throw. The key includes the name, so one id carried with two different names gives
            // two entries.
            var contasCorrentes = recebimentos.Itens.Where(item => item.IdContaCorrente.HasValue).GroupBy(item => new { item.IdContaCorrente, item.NomeDaContaCorrente }).Select(grupo => new RecebimentosDeTitulosDTO.ContaCorrente
            {
                Id = grupo.Key.IdContaCorrente.Value, Nome = grupo.Key.NomeDaContaCorrente
            });
            recebimentos.ContasCorrentes = contasCorrentes.ToList();
        }
        private void AtribuiClientes(RecebimentosDeTitulosDTO recebimentos)
        {
            var clientes = recebimentos.Itens.GroupBy(item => new { item.IdCliente, item.NomeDoCliente, item.CpfDoCliente, item.CnpjDoCliente }).Select(grupo => new RecebimentosDeTitulosDTO.Cliente
            {
                Id = grupo.Key.IdCliente, Nome = grupo.Key.NomeDoCliente, Cpf = grupo.Key.CpfDoCliente, Cnpj = grupo.Key.CnpjDoCliente
            });
            recebimentos.Clientes = clientes.ToList();
        }
        private void AtribuiEmpresas(RecebimentosDeTitulosDTO recebimentos)
        {
            var empresas = recebimentos.Itens.GroupBy(item => new { item.IdEmpresa, item.NomeDaEmpresa }).Select(grupo => new RecebimentosDeTitulosDTO.Empresa
            {
                Id = grupo.Key.IdEmpresa, Nome = grupo.Key.NomeDaEmpresa
            });
            recebimentos.Empresas = empresas.ToList();
        }
    }
}
