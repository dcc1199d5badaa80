/*
 * Defines the deferred queries from which a delivery confirmation is assembled. They cover invoice
 * items and volumes, each left-joined to what was confirmed for them, plus classification readings
 * taken at exit (from the invoice's weighing) and at the destination. They also cover the
 * allocations of confirmed items to sales contracts. None of them filters by invoice; each carries
 * IdNota or IdItemDeNota so the caller can narrow and group them. Both reading queries fill the
 * same DTO, sorted by the variable's sequence, so exit and destination readings line up variable
 * by variable.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ConfirmacaoDeEntregaReader
    {
        /// <summary>Each item of a sales invoice with what was received of it (Id 0 while unconfirmed), the classification of the invoice's weighing
        /// (exit) and the one made at the destination.</summary>
        private IQueryable<ConfirmacaoDeEntregaDTO.Item> QueryItens =>
            from itemDeNota in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>()
            join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on itemDeNota.IdNota equals nota.Id
            join c in Db.GetTable<ClassificacaoDeProdutoEntity>() on nota.IdPesagem equals c.IdPesagem into classificacoes
            from saida in classificacoes.DefaultIfEmpty()
            join i in Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>() on itemDeNota.Id equals i.IdItemDeNota into itens
            from item in itens.DefaultIfEmpty()
            select new ConfirmacaoDeEntregaDTO.Item
            {
                // There is one row per pairing, so an invoice item repeats if its weighing has
                // several classifications or it has several confirmation items. Id 0 and a null
                // TimeStamp mark an item not yet confirmed, and its weights come out 0.
                // ClassificacaoDeSaida is null when the invoice's weighing has no classification.
                // ClassificacaoDeEntrada is null while unconfirmed or when the confirmation
                // records no classification table.
                Id = item == null ? 0 : item.Id, TimeStamp = item == null ? null : item.TimeStamp, IdNota = itemDeNota.IdNota, IdItemDeNota = itemDeNota.Id, IdItemDeEstoque = itemDeNota.IdItem,
                QuantidadeFaturada = itemDeNota.Quantidade, Quantidade = item.Quantidade, ValorUnitario = item.ValorUnitario, ValorTotal = item.ValorTotal,
                PesoBruto = item == null ? 0 : item.PesoBruto, Tara = item == null ? 0 : item.Tara, PesoLiquido = item == null ? 0 : item.PesoLiquido,
                ClassificacaoDeSaida = saida == null ? null : new ConfirmacaoDeEntregaDTO.Classificacao { IdTabela = saida.IdTabela, QuantidadeBase = saida.QuantidadeBase },
                ClassificacaoDeEntrada = item == null || item.IdTabelaDeClassificacao == null ? null
                    : new ConfirmacaoDeEntregaDTO.Classificacao { IdTabela = item.IdTabelaDeClassificacao.Value, QuantidadeBase = item.QuantidadeBaseClassificacao }
            };

        /// <summary>
        /// Lists every invoice volume, each with its confirmed counterpart. The left join keeps
        /// volumes nobody has confirmed yet.
        /// </summary>
        private IQueryable<ConfirmacaoDeEntregaDTO.Volume> QueryVolumes =>
            from volumeDeNota in Db.GetTable<VolumeDeNotaFiscalDeSaidaEntity>()
            join v in Db.GetTable<VolumeDeConfirmacaoDeEntregaEntity>() on volumeDeNota.Id equals v.IdVolumeDeNota into volumes
            from volume in volumes.DefaultIfEmpty()
            select new ConfirmacaoDeEntregaDTO.Volume
            {
                // As with items, Id 0 and a null TimeStamp mark an unconfirmed volume. Especie and
                // the billed quantity always come from the invoice volume, so they are present
                // even before confirmation.
                Id = volume == null ? 0 : volume.Id, TimeStamp = volume == null ? null : volume.TimeStamp, IdNota = volumeDeNota.IdNota, IdVolumeDeNota = volumeDeNota.Id,
                Especie = volumeDeNota.Especie, QuantidadeFaturada = volumeDeNota.Quantidade, Quantidade = volume.Quantidade, PesoBruto = volume.PesoBruto, PesoLiquido = volume.PesoLiquido
            };

        /// <summary>The readings of the classification of the weighing each invoice left with, repeated for each item of the invoice.</summary>
        private IQueryable<ConfirmacaoDeEntregaDTO.ItemDeClassificacao> QueryItensDeClassificacaoDeSaida =>
            from leitura in Db.GetTable<ItemDeClassificacaoDeProdutoEntity>()
            join classificacao in Db.GetTable<ClassificacaoDeProdutoEntity>() on leitura.IdClassificacao equals classificacao.Id
            join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on classificacao.IdPesagem equals nota.IdPesagem
            join itemDeNota in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() on nota.Id equals itemDeNota.IdNota
            join variavel in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on leitura.IdVariavel equals variavel.Id
            orderby variavel.Sequencia
            select new ConfirmacaoDeEntregaDTO.ItemDeClassificacao
            {
                // The join through the invoice's items repeats each reading once per item.
                // Filtering by IdItemDeNota therefore gives every item the full reading set of its
                // invoice, and each invoice sharing the weighing gets the readings too. A reading
                // whose variable matches no row is dropped by the inner join.
                IdNota = nota.Id, IdItemDeNota = itemDeNota.Id, IdVariavel = leitura.IdVariavel, NomeDaVariavel = variavel.Nome, Leitura = leitura.Leitura,
                PercentagemDesconto = leitura.PercentagemDesconto, QuantidadeBase = leitura.QuantidadeBase, QuantidadeDesconto = leitura.QuantidadeDesconto, IsDescontoFixado = leitura.IsDescontoFixado
            };

        /// <summary>
        /// Destination readings are stored per confirmation item. The invoice id is taken from the
        /// confirmation they belong to, and the invoice item id from the confirmation item.
        /// </summary>
        private IQueryable<ConfirmacaoDeEntregaDTO.ItemDeClassificacao> QueryItensDeClassificacaoDeEntrada =>
            from leitura in Db.GetTable<ItemDeClassificacaoNoDestinoEntity>()
            join item in Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>() on leitura.IdItemDeConfirmacaoDeEntrega equals item.Id
            join confirmacao in Db.GetTable<ConfirmacaoDeEntregaEntity>() on item.IdConfirmacao equals confirmacao.Id
            join variavel in Db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on leitura.IdVariavel equals variavel.Id
            orderby variavel.Sequencia
            select new ConfirmacaoDeEntregaDTO.ItemDeClassificacao
            {
                // The fields mirror the exit query one for one, so callers can treat both sets of
                // readings alike.
                IdNota = confirmacao.IdNota, IdItemDeNota = item.IdItemDeNota, IdVariavel = leitura.IdVariavel, NomeDaVariavel = variavel.Nome, Leitura = leitura.Leitura,
                PercentagemDesconto = leitura.PercentagemDesconto, QuantidadeBase = leitura.QuantidadeBase, QuantidadeDesconto = leitura.QuantidadeDesconto, IsDescontoFixado = leitura.IsDescontoFixado
            };

        /// <summary>
        /// Lists every allocation, unfiltered. Each one links to a confirmed item through
        /// IdItemDeConfirmacaoDeEntrega, which matches the Id of an Item row.
        /// </summary>
        private IQueryable<ConfirmacaoDeEntregaDTO.ApropriacaoPorContrato> QueryApropriacoes =>
            from a in Db.GetTable<ApropriacaoDeEntregaAContratoDeVendaEntity>()
            select new ConfirmacaoDeEntregaDTO.ApropriacaoPorContrato { Id = a.Id, TimeStamp = a.TimeStamp, IdItemDeConfirmacaoDeEntrega = a.IdItemDeConfirmacaoDeEntrega, IdContrato = a.IdContrato, Quantidade = a.Quantidade, Percentagem = a.Percentagem };
    }
}
