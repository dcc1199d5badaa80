/*
 * Builds the lists ContratoDeServicosRepository works with from a caller's contract query: summary
 * proxies carrying the client's name, full contract DTOs, item DTOs, and the instalments attached
 * to those items. Each helper adds its projection to the given IQueryable and runs it once with
 * ToList. The exception is listaParcelas, which fills existing lists in place. It needs the
 * contract DTOs to already hold their items, because it only appends to items it finds there.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Repository
{
    public partial class ContratoDeServicosRepository
    {
        /// <summary>
        /// This is an inner join with ClienteFornecedorEntity on IdCliente, so a contract whose
        /// client id matches no row is left out. Results are sorted by NumeroContrato.
        /// </summary>
        private List<ContratoDeServicosProxy> montaContratosProxy(IQueryable<ContratoDeServicosEntity> contratos)
        {
            return (from contrato in contratos
                    join cliente in Db.GetTable<ClienteFornecedorEntity>() on contrato.IdCliente equals cliente.Id
                    orderby contrato.NumeroContrato
                    select new ContratoDeServicosProxy
                    {
                        Id = contrato.Id,
                        NumeroContrato = contrato.NumeroContrato,
                        IdCliente = contrato.IdCliente,
                        NomeDoCliente = cliente.Nome,
                        NomeDoProjeto = contrato.NomeDoProjeto,
                        DataInicio = contrato.DataInicio,
                        DataTermino = contrato.DataTermino
                    }).ToList();
        }

        /// <summary>
        /// A plain column copy that keeps the caller's order. Items and instalments are not loaded
        /// here.
        /// </summary>
        private List<ContratoDeServicosDTO> montaContratos(IQueryable<ContratoDeServicosEntity> contratos)
        {
            return contratos.Select(contrato => new ContratoDeServicosDTO
            {
                Ativo = contrato.Ativo,
                DataContratacao = contrato.DataContratacao,
                DataDoUltimoReajuste = contrato.DataDoUltimoReajuste,
                DataInicio = contrato.DataInicio,
                DataTermino = contrato.DataTermino,
                FormaDeCobranca = contrato.FormaDeCobranca,
                Id = contrato.Id,
                IdCliente = contrato.IdCliente,
                IdEmpresa = contrato.IdEmpresa,
                IdRepresentante = contrato.IdRepresentante,
                IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio,
                NomeDoIndiceDeReajuste = contrato.NomeDoIndiceDeReajuste,
                NomeDoProjeto = contrato.NomeDoProjeto,
                NumeroContrato = contrato.NumeroContrato,
                Observacao = contrato.Observacao,
                SituacaoDoProjeto = contrato.SituacaoDoProjeto,
                TimeStamp = contrato.TimeStamp
            }).ToList();
        }

        /// <summary>
        /// Copies each item column unchanged. Each item's Parcelas is filled afterwards by
        /// listaParcelas.
        /// </summary>
        private List<ContratoDeServicosDTO.Item> montaItens(IQueryable<ItemDeContratoDeServicosEntity> itens)
        {
            return itens.Select(item => new ContratoDeServicosDTO.Item
            {
                Comissao = item.Comissao,
                DescricaoParaNF = item.DescricaoParaNF,
                DiaDeVencimento = item.DiaDeVencimento,
                FormaDeRemuneracao = item.FormaDeRemuneracao,
                Id = item.Id,
                IdContaDeReceita = item.IdContaDeReceita,
                IdContrato = item.IdContrato,
                IdSacado = item.IdSacado,
                IdServico = item.IdServico,
                TimeStamp = item.TimeStamp,
                ValorTotal = item.ValorTotal,
                VencimentoPrimeiraFatura = item.VencimentoPrimeiraFatura
            }).ToList();
        }

        /// <summary>The instalments (billables of origin "Item de contrato de serviços") of the contracts' items.</summary>
        private void listaParcelas(IQueryable<ContratoDeServicosEntity> contratos, List<ContratoDeServicosDTO> dtos)
        {
            // Composes the caller's contract query into a single database query. It selects
            // billables whose IdOrigem is an item of one of those contracts and whose Origem
            // equals the exact text below, ordered by due date.
            var faturaveis = from faturavel in Db.GetTable<FaturavelDBView>()
                             join item in Db.GetTable<ItemDeContratoDeServicosEntity>() on faturavel.IdOrigem equals item.Id
                             join contrato in contratos on item.IdContrato equals contrato.Id
                             where faturavel.Origem == "Item de contrato de serviços"
                             orderby faturavel.DataDeVencimento
                             select faturavel;
            // montaParcelas runs the query. ToLookup groups the result by IdItem and keeps the
            // source order within each group.
            var parcelasPorItem = montaParcelas(faturaveis).ToLookup(p => p.IdItem);
            // A lookup returns an empty sequence for a missing key, so an item with no billables
            // gets nothing appended. For example, if items 7 and 8 exist and two billables point
            // at item 7, item 7 gains two instalments and item 8 gains none. Instalments are
            // appended, not replaced, so a second call adds them again.
            foreach (var item in dtos.SelectMany(c => c.Itens))
                item.Parcelas.AddRange(parcelasPorItem[item.Id]);
        }
    }
}
