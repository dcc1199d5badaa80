/*
 * Builds two deferred queries behind the delivery confirmation list. The first gives one row per
 * sales-invoice item, with the customer and, through left joins, the invoice's confirmation and
 * that item's confirmed line. The second gives every contract allocation, which the caller matches
 * to rows by confirmation item id. An unconfirmed item keeps its row, with nulls in the
 * confirmation fields.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ConfirmacoesDeEntregaReader
    {
        /// <summary>Every item of a sales invoice, with the delivery its customer confirmed (when there is one).</summary>
        private IQueryable<ConfirmacoesDeEntregaDTO.Confirmacao> QueryConfirmacoes =>
            from nota in Db.GetTable<NotaFiscalDeSaidaEntity>()
            join item in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() on nota.Id equals item.IdNota
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
            join c in Db.GetTable<ConfirmacaoDeEntregaEntity>() on nota.Id equals c.IdNota into confirmacoes
            from confirmacao in confirmacoes.DefaultIfEmpty()
            join i in Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>() on item.Id equals i.IdItemDeNota into itens
            from itemDeConfirmacao in itens.DefaultIfEmpty()
            select new ConfirmacoesDeEntregaDTO.Confirmacao
            {
                // The inner join with the customer table drops invoices whose customer id matches
                // no row. A missing state registration becomes 0. The explicit null checks and
                // nullable casts give null ids, date and net weight when there is no confirmation
                // or no confirmed line. An invoice with more than one confirmation repeats its
                // item rows, once per confirmation.
                IdNota = nota.Id, IdItemDeNota = item.Id, IdEmpresa = nota.IdEmpresa, IdCliente = nota.IdCliente, NomeDoCliente = cliente.Nome,
                IdInscricaoEstadual = nota.IdInscricaoEstadual ?? 0, DataDeEmissao = nota.DataDeEmissao, DataDeSaida = nota.DataDeSaida,
                NumeroNFSaida = nota.NumeroNotaFiscal, SerieNFSaida = nota.SerieNotaFiscal, QuantidadeFaturada = item.Quantidade,
                IdConfirmacao = confirmacao == null ? (int?)null : confirmacao.Id, DataDaEntrega = confirmacao == null ? (System.DateTime?)null : confirmacao.DataDaEntrega,
                NumeroNFEntrada = confirmacao.NumeroNFEntrada, NumeroRomaneioEntrada = confirmacao.NumeroRomaneioEntrada, NumeroTicketEntrada = confirmacao.NumeroTicketEntrada,
                IdItemDeConfirmacao = itemDeConfirmacao == null ? (int?)null : itemDeConfirmacao.Id, QuantidadeEntregue = itemDeConfirmacao.Quantidade,
                PesoLiquidoEntregue = itemDeConfirmacao == null ? (decimal?)null : itemDeConfirmacao.PesoLiquido
            };

        /// <summary>
        /// Lists every allocation, without a filter. Rows link through IdItemDeConfirmacaoDeEntrega
        /// to the IdItemDeConfirmacao of the rows above.
        /// </summary>
        private IQueryable<ConfirmacoesDeEntregaDTO.Apropriacao> QueryApropriacoes =>
            from a in Db.GetTable<ApropriacaoDeEntregaAContratoDeVendaEntity>()
            select new ConfirmacoesDeEntregaDTO.Apropriacao { Id = a.Id, IdItemDeConfirmacaoDeEntrega = a.IdItemDeConfirmacaoDeEntrega, IdContrato = a.IdContrato, Quantidade = a.Quantidade, Percentagem = a.Percentagem };
    }
}
