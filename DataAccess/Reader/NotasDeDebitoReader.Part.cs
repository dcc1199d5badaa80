/*
 * Defines the queries the debit-note reader projects from: a listing proxy with computed totals, a
 * full DTO with company and client names, and the note items. The proxy and the item query read
 * the same item table. ValorDosItens in a listing therefore equals the sum of Valor over the items
 * the item query returns for that note. Both note queries use inner joins. A note whose client row
 * is missing does not appear, and for the DTO neither does one whose company row is missing.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class NotasDeDebitoReader
    {
        /// <summary>
        /// Compared for equality with the fatura item's TipoDeOrigem, so only fatura items stored
        /// with exactly this text count as billing a debit note.
        /// </summary>
        private const string OrigemNotaDeDebito = "NOTA DE DÉBITO";

        /// <summary>Each debit note with its client, the sum of its items and the invoice (fatura) that billed it, if any.</summary>
        private IQueryable<NotaDeDebitoProxy> QueryNotasDeDebitoProxy =>
            from nota in Db.GetTable<NotaDeDebitoEntity>()
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
            orderby nota.DataDeEmissao, nota.Id
            select new NotaDeDebitoProxy
            {
                // The items' Valor is cast to decimal? before Sum, so a note with no items gives
                // null rather than an empty-sum error, and ?? turns that into 0. IdFatura takes
                // the first matching fatura item with no ordering applied. Null means no fatura
                // item points at this note.
                Id = nota.Id,
                IdEmpresa = nota.IdEmpresa,
                IdCliente = nota.IdCliente,
                NomeDoCliente = cliente.Nome,
                DataDeEmissao = nota.DataDeEmissao,
                NomeDoContato = nota.NomeDoContato,
                Observacoes = nota.Observacoes,
                ValorDosItens = Db.GetTable<ItemDeNotaDeDebitoEntity>().Where(i => i.IdNota == nota.Id).Sum(i => (decimal?)i.Valor) ?? 0m,
                ValorDoDesconto = nota.ValorDoDesconto,
                IdFatura = Db.GetTable<ItemDeFaturaEntity>().Where(i => i.TipoDeOrigem == OrigemNotaDeDebito && i.IdOrigem == nota.Id).Select(i => (int?)i.IdFatura).FirstOrDefault()
            };

        /// <summary>
        /// Unlike the proxy query, this one has no ordering and no item total or fatura. It adds
        /// the company name and the accounting fields: credit account, business unit, cost centre
        /// and reference period.
        /// </summary>
        private IQueryable<NotaDeDebitoDTO> QueryNotasDTO =>
            from nota in Db.GetTable<NotaDeDebitoEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on nota.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
            select new NotaDeDebitoDTO
            {
                Id = nota.Id,
                IdEmpresa = nota.IdEmpresa,
                NomeDaEmpresa = empresa.Nome,
                IdCliente = nota.IdCliente,
                NomeDoCliente = cliente.Nome,
                DataDeEmissao = nota.DataDeEmissao,
                IdContaCredito = nota.IdContaCredito,
                IdUnidadeDeNegocio = nota.IdUnidadeDeNegocio,
                IdCentroDeCusto = nota.IdCentroDeCusto,
                ValorDoDesconto = nota.ValorDoDesconto,
                Observacoes = nota.Observacoes,
                NomeDoContato = nota.NomeDoContato,
                DataDeReferenciaInicial = nota.DataDeReferenciaInicial,
                DataDeReferenciaFinal = nota.DataDeReferenciaFinal
            };

        /// <summary>
        /// Items are read from their own table without a join, so they are tied to a note only
        /// through IdNota.
        /// </summary>
        private IQueryable<NotaDeDebitoDTO.Item> QueryItensDTO =>
            Db.GetTable<ItemDeNotaDeDebitoEntity>().Select(item => new NotaDeDebitoDTO.Item
            {
                Id = item.Id,
                IdNota = item.IdNota,
                DataDoDocumento = item.DataDoDocumento,
                NumeroDoDocumento = item.NumeroDoDocumento,
                IdFornecedor = item.IdFornecedor,
                NomeDoFornecedor = item.NomeDoFornecedor,
                Descricao = item.Descricao,
                Valor = item.Valor,
                Origem = item.Origem,
                IdOrigem = item.IdOrigem
            });
    }
}
