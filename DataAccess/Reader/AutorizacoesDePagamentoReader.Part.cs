/*
 * Supplies two queries over payment-authorization items: the items with their payable's supplier,
 * document and due date, and the bank accounts those suppliers can be paid into. Both start from
 * the item table, so each can be filtered by IdAutorizacao the same way.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AutorizacoesDePagamentoReader
    {
        /// <summary>
        /// Sorted by supplier name, then due date, then item id, so rows that tie on name and date
        /// still come in a fixed order.
        /// </summary>
        IQueryable<AutorizacaoDePagamentoDTO.Item> QueryItens =>
            from item in Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>()
            join conta in Db.GetTable<Domain.entity.ContaAPagar>() on item.IdContaAPagar equals conta.Id
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
            orderby fornecedor.Nome, conta.DataVencimento, item.Id
            select new AutorizacaoDePagamentoDTO.Item
            {
                Id = item.Id, IdAutorizacao = item.IdAutorizacao, IdContaAPagar = item.IdContaAPagar, IdFornecedor = conta.IdFornecedor,
                NomeDoFornecedor = fornecedor.Nome, NumeroDocumento = conta.NumeroDocumento, DataVencimento = conta.DataVencimento,
                ValorAutorizado = item.ValorAutorizado
            };

        /// <summary>
        /// A supplier with several bank accounts yields one row per account for each of its items,
        /// so the same account repeats once per item. A supplier with no account produces no rows.
        /// </summary>
        IQueryable<AutorizacaoDePagamentoDTO.ContaFavorecida> QueryContasCorrentes =>
            from item in Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>()
            join conta in Db.GetTable<Domain.entity.ContaAPagar>() on item.IdContaAPagar equals conta.Id
            join cc in Db.GetTable<ContaCorrenteDeClienteFornecedorEntity>() on conta.IdFornecedor equals cc.IdClienteFornecedor
            select new AutorizacaoDePagamentoDTO.ContaFavorecida
            {
                IdAutorizacao = item.IdAutorizacao, IdFornecedor = conta.IdFornecedor, IdConta = cc.Id, IdBanco = cc.IdBanco,
                CodigoAgencia = cc.CodigoAgencia, Numero = cc.Numero, TipoDeConta = cc.TipoDeConta, NomeDoFavorecido = cc.NomeDoFavorecido
            };
    }
}
