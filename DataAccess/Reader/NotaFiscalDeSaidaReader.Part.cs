/*
 * Builds deferred LINQ queries over the outgoing-invoice tables, each projecting entity rows field
 * by field into DTO types: the notes, their items, the crops the items came from and the
 * duplicatas. Nothing runs against the database until a caller enumerates the result, so callers
 * can add filters first, such as by note id. Every one of the four queries yields an IdNota. The
 * crops reach it through a join to the item table. The duplicatas come from receivables whose
 * origin id is the note, not from an invoice table.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using static DataTransfer.DTO.NotaFiscalDeSaidaDTO;

namespace DataAccess.Reader
{
    public partial class NotaFiscalDeSaidaReader : BasicReader
    {
        /// <summary>
        /// Copies the note's columns one to one, with no join and no ordering. Any order a caller
        /// needs must be added on top of this query.
        /// </summary>
        IQueryable<NotaFiscalDeSaidaDTO> QueryNotas => from n in Db.GetTable<NotaFiscalDeSaidaEntity>()
            select new NotaFiscalDeSaidaDTO
            {
                Id = n.Id, TimeStamp = n.TimeStamp, TipoDeNotaFiscal = n.TipoDeNotaFiscal, IdTipo = n.IdTipo, IdEmpresa = n.IdEmpresa, IdInscricaoEstadual = n.IdInscricaoEstadual,
                IdCliente = n.IdCliente, IdNaturezaDeOperacao = n.IdNaturezaDeOperacao, IdAnoAgricola = n.IdAnoAgricola, IdPedido = n.IdPedido, IdPesagem = n.IdPesagem,
                IdLocalDeEntrega = n.IdLocalDeEntrega, DataDeEmissao = n.DataDeEmissao, DataDeSaida = n.DataDeSaida, NumeroNotaFiscal = n.NumeroNotaFiscal,
                SerieNotaFiscal = n.SerieNotaFiscal, ChaveDeAcesso = n.ChaveDeAcesso, SituacaoNFe = n.SituacaoNFe, NumeroReciboSefaz = n.NumeroReciboSefaz,
                CodigoSituacaoSefaz = n.CodigoSituacaoSefaz, MotivoRejeicaoSefaz = n.MotivoRejeicaoSefaz, Finalidade = n.Finalidade, IsConsumidorFinal = n.IsConsumidorFinal,
                DispensaConfirmacao = n.DispensaConfirmacao, Observacoes = n.Observacoes, InformacoesAdicionaisFisco = n.InformacoesAdicionaisFisco,
                InformacoesComplementares = n.InformacoesComplementares, IdTransportadora = n.IdTransportadora, ModalidadeFrete = n.ModalidadeFrete,
                PlacaDoVeiculo = n.PlacaDoVeiculo, IdUnidadeDaFederacaoDoVeiculo = n.IdUnidadeDaFederacaoDoVeiculo, PlacaDoReboque = n.PlacaDoReboque,
                IdUnidadeDaFederacaoDoReboque = n.IdUnidadeDaFederacaoDoReboque, ValorTotalDosProdutos = n.ValorTotalDosProdutos,
                ValorAcrescimosEDescontos = n.ValorAcrescimosEDescontos, ValorLiquido = n.ValorLiquido
            };

        /// <summary>
        /// Items are not joined to their note here, so IdNota is the only link a caller can filter
        /// on to get one note's items.
        /// </summary>
        IQueryable<Item> QueryItens => from i in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>()
            select new Item
            {
                // TimeStamp is carried along with the business fields, so each item DTO keeps the
                // value its row had when it was read.
                Id = i.Id, TimeStamp = i.TimeStamp, IdNota = i.IdNota, IdItem = i.IdItem, CfopSaida = i.CfopSaida, Especificacoes = i.Especificacoes, IdUnidadeDeMedida = i.IdUnidadeDeMedida,
                IdLocalDeArmazenagem = i.IdLocalDeArmazenagem, IdRomaneio = i.IdRomaneio, IdContratoDeServicos = i.IdContratoDeServicos, IdContratoDeVendaDeGraos = i.IdContratoDeVendaDeGraos,
                IdImovelRural = i.IdImovelRural, IdContaDeReceita = i.IdContaDeReceita, IdCentroDeCusto = i.IdCentroDeCusto, IdUnidadeDeNegocio = i.IdUnidadeDeNegocio,
                NumeroDoLote = i.NumeroDoLote, Quantidade = i.Quantidade, ValorUnitario = i.ValorUnitario, ValorTotal = i.ValorTotal, ValorDesconto = i.ValorDesconto,
                ValorFrete = i.ValorFrete, ValorSeguro = i.ValorSeguro, ValorOutrasDespesas = i.ValorOutrasDespesas, ValorAcrescimosEDescontos = i.ValorAcrescimosEDescontos,
                ValorLiquido = i.ValorLiquido, CstIcms = i.CstIcms, Csosn = i.Csosn, ValorBcIcms = i.ValorBcIcms, AliquotaIcms = i.AliquotaIcms, ValorIcms = i.ValorIcms,
                ValorIcmsDesonerado = i.ValorIcmsDesonerado, ValorBcIcmsSt = i.ValorBcIcmsSt, ValorIcmsSt = i.ValorIcmsSt, ValorIpi = i.ValorIpi, ValorPis = i.ValorPis, ValorCofins = i.ValorCofins
            };

        /// <summary>
        /// An inner join, so a crop row whose item is missing is dropped. IdNota is taken from the
        /// joined item, which lets these rows be filtered by note like the other queries.
        /// </summary>
        IQueryable<LavouraDeOrigem> QueryLavourasDeOrigem => from l in Db.GetTable<LavouraDeOrigemDeNotaFiscalDeSaidaEntity>()
            join i in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>() on l.IdItemDeNota equals i.Id
            select new LavouraDeOrigem { Id = l.Id, IdNota = i.IdNota, IdItemDeNota = l.IdItemDeNota, IdLavoura = l.IdLavoura, Quantidade = l.Quantidade, Percentagem = l.Percentagem };

        /// <summary>As duplicatas das notas: as contas a receber de origem "NF Saída".</summary>
        IQueryable<Duplicata> QueryDuplicatas => from c in Db.GetTable<ContaAReceber>()
            where c.Origem == "NF Saída" && c.IdOrigem != null
            select new Duplicata { IdNota = c.IdOrigem.Value, IdContaAReceber = c.Id, NumeroParcela = c.NumeroParcela, DataVencimento = c.DataVencimento, ValorPrincipal = c.ValorPrincipal };
    }
}
