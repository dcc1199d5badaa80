/*
 * Provides two deferred queries for service receipts. One returns the receipt headers with their
 * company and client names. The other returns every receipt item across all receipts, for the
 * class's other members to narrow, for example by IdRecibo.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ReciboDeServicosReader
    {
        /// <summary>
        /// The inner joins leave out a receipt whose company or client row is missing. No totals
        /// are computed here.
        /// </summary>
        IQueryable<ReciboDeServicosDTO> QueryRecibos =>
            from recibo in Db.GetTable<ReciboDeServicosEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on recibo.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on recibo.IdCliente equals cliente.Id
            select new ReciboDeServicosDTO
            {
                Id = recibo.Id, TimeStamp = recibo.TimeStamp, DataDeEmissao = recibo.DataDeEmissao, DataDeVencimento = recibo.DataDeVencimento,
                IdEmpresa = recibo.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdCliente = recibo.IdCliente, NomeDoCliente = cliente.Nome,
                ValorDoDesconto = recibo.ValorDoDesconto, Observacoes = recibo.Observacoes
            };

        /// <summary>
        /// Items are not joined to their receipt, so an item whose IdRecibo matches no receipt is
        /// still returned.
        /// </summary>
        IQueryable<ReciboDeServicosDTO.Item> QueryItens =>
            Db.GetTable<ItemDeReciboDeServicosEntity>().Select(item => new ReciboDeServicosDTO.Item
            {
                Id = item.Id, IdRecibo = item.IdRecibo, IdContaCredito = item.IdContaCredito, IdUnidadeDeNegocio = item.IdUnidadeDeNegocio,
                Descricao = item.Descricao, Valor = item.Valor
            });
    }
}
