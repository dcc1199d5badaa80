/*
 * Provides the queries behind the outgoing-invoice listings: notes, items with their lookups, the
 * faturas that bill plain notes, and the duplicatas of note-faturas. A note is settled by one of
 * two routes, told apart by origin strings. Either its id appears on fatura items with
 * TipoDeOrigem "NF DE SAÍDA", which QueryFaturas follows, or it has receivables with Origem "NF
 * Saída", which QueryContasAReceber follows. QueryFaturas applies Distinct to note–fatura pairs,
 * so several items on one fatura give one row. Its received amount sums over all of that fatura's
 * receivables. In QueryContasAReceber, a receivable with several receipt rows appears once per
 * receipt.
 */
using System.Linq;
using Constants.VO;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeSaidaReader
    {
        /// <summary>
        /// Compared with the fatura item's TipoDeOrigem in QueryFaturas. A note counts as billed by
        /// a fatura only when an item carries this exact text and the note's id.
        /// </summary>
        private const string OrigemItemDeFatura = "NF DE SAÍDA";
        /// <summary>
        /// Compared with the receivable's Origem in QueryContasAReceber. Its wording and case
        /// differ from the fatura origin above, so the two constants are not interchangeable.
        /// </summary>
        private const string OrigemDuplicata = "NF Saída";

        /// <summary>The outgoing invoices with their client and the name of their type (plain note or note-fatura).</summary>
        IQueryable<NotasFiscaisDeSaidaDTO.Nota> QueryNotas =>
            from nota in Db.GetTable<NotaFiscalDeSaidaEntity>()
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
            select new NotasFiscaisDeSaidaDTO.Nota
            {
                // A null state-registration id becomes 0. NomeDoTipo is the note-fatura name only
                // when IdTipo equals that type's id. Any other IdTipo, including an unknown one,
                // is shown as a plain note.
                Id = nota.Id, IdEmpresa = nota.IdEmpresa, IdInscricaoEstadual = nota.IdInscricaoEstadual ?? 0, IdCliente = nota.IdCliente, NomeDoCliente = cliente.Nome,
                NumeroNotaFiscal = nota.NumeroNotaFiscal, SerieNotaFiscal = nota.SerieNotaFiscal, DataDeEmissao = nota.DataDeEmissao, DataDeSaida = nota.DataDeSaida,
                NomeDoTipo = nota.IdTipo == TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura.Id ? TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura.Nome : TipoDeNotaFiscalDeSaidaVO.NotaFiscal.Nome,
                SituacaoNFe = nota.SituacaoNFe, ValorLiquido = nota.ValorLiquido
            };

        /// <summary>The items of the invoices: product, unit, storage place, grain sale contract, CFOP and what the client confirmed receiving.</summary>
        IQueryable<Item> QueryItens =>
            from item in Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>()
            join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on item.IdNota equals nota.Id
            join c in Db.GetTable<ItemDeConfirmacaoDeEntregaEntity>() on item.Id equals c.IdItemDeNota into cs
            from confirmacao in cs.DefaultIfEmpty()
            join u in Db.GetTable<UnidadeDeMedidaEntity>() on item.IdUnidadeDeMedida equals (int?)u.Id into us
            from unidade in us.DefaultIfEmpty()
            join p in Db.GetTable<ItemDeEstoqueEntity>() on item.IdItem equals (int?)p.Id into ps
            from produto in ps.DefaultIfEmpty()
            join l in Db.GetTable<LocalDeArmazenagemEntity>() on item.IdLocalDeArmazenagem equals (int?)l.Id into ls
            from local in ls.DefaultIfEmpty()
            join k in Db.GetTable<ContratoDeVendaDeGraosEntity>() on item.IdContratoDeVendaDeGraos equals (int?)k.Id into ks
            from contrato in ks.DefaultIfEmpty()
            select new Item
            {
                // Items are inner-joined to their note but left-joined to confirmation, unit,
                // product, storage place and contract. An item lacking any of these still appears,
                // and the looked-up values come back null. An item with several confirmation rows
                // appears once per confirmation. IdInscricaoEstadual is not defaulted to 0 here,
                // unlike in the note query.
                IdNota = nota.Id, IdEmpresa = nota.IdEmpresa, IdInscricaoEstadual = nota.IdInscricaoEstadual, IdCliente = nota.IdCliente, DataDeEmissao = nota.DataDeEmissao,
                Quantidade = item.Quantidade, QuantidadeConfirmada = confirmacao.Quantidade, ValorLiquidoConfirmado = confirmacao.ValorTotal,
                AbreviaturaDaUnidadeDeMedida = unidade.Abreviatura, IdProduto = item.IdItem, NomeDoProduto = produto.Nome,
                IdLocalDeArmazenagem = item.IdLocalDeArmazenagem, NomeDoLocalDeArmazenagem = local.Nome,
                IdContrato = item.IdContratoDeVendaDeGraos, NumeroDoContrato = contrato.Numero, Cfop = item.CfopSaida
            };

        /// <summary>The faturas that bill each plain note (items of fatura of origin "NF DE SAÍDA"), with what was received of their duplicatas.</summary>
        IQueryable<Fatura> QueryFaturas =>
            (from nota in Db.GetTable<NotaFiscalDeSaidaEntity>()
             join item in Db.GetTable<ItemDeFaturaEntity>() on new { TipoDeOrigem = OrigemItemDeFatura, IdOrigem = nota.Id } equals new { item.TipoDeOrigem, item.IdOrigem }
             join fatura in Db.GetTable<FaturaEntity>() on item.IdFatura equals fatura.Id
             select new { nota, fatura }).Distinct()
            .Select(f => new Fatura
            {
                IdFatura = f.fatura.Id, IdNota = f.nota.Id, IdEmpresa = f.nota.IdEmpresa, IdCliente = f.nota.IdCliente, IdInscricaoEstadual = f.nota.IdInscricaoEstadual ?? 0,
                DataDeSaida = f.nota.DataDeSaida, ValorTotalLiquido = f.fatura.ValorTotalLiquido,
                ValorRecebido = (from c in Db.GetTable<ContaAReceber>() where c.IdFatura == f.fatura.Id
                                 join r in Db.GetTable<RecebimentoDeTituloDBView>() on c.Id equals r.IdContaAReceber
                                 select (decimal?)r.ValorRecebido).Sum() ?? 0,
                DataRecebimento = (from c in Db.GetTable<ContaAReceber>() where c.IdFatura == f.fatura.Id
                                   join r in Db.GetTable<RecebimentoDeTituloDBView>() on c.Id equals r.IdContaAReceber
                                   select (System.DateTime?)r.DataDoUltimoRecebimento).Max()
            });

        /// <summary>The duplicatas of the note-faturas (contas a receber of origin "NF Saída"), with what was received of each.</summary>
        IQueryable<ContaAReceberDeNotaFiscalFatura> QueryContasAReceber =>
            from conta in Db.GetTable<ContaAReceber>()
            join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on conta.IdOrigem equals (int?)nota.Id
            join r in Db.GetTable<RecebimentoDeTituloDBView>() on conta.Id equals r.IdContaAReceber into rs
            from recebimento in rs.DefaultIfEmpty()
            where conta.Origem == OrigemDuplicata
            select new ContaAReceberDeNotaFiscalFatura
            {
                IdNota = nota.Id, IdContaAReceber = conta.Id, IdEmpresa = nota.IdEmpresa, IdInscricaoEstadual = nota.IdInscricaoEstadual ?? 0, IdCliente = nota.IdCliente,
                DataDeSaida = nota.DataDeSaida, ValorTotal = conta.ValorPrincipal, ValorRecebido = (decimal?)recebimento.ValorRecebido ?? 0,
                DataRecebimento = (System.DateTime?)recebimento.DataDoUltimoRecebimento
            };
    }
}
