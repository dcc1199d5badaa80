/*
 * Lists grain freight per ticket in one query: the ticket, its freight payment authorisation, and
 * the debit entries of the freight's accounting. The authorisation is an inner join, so a ticket
 * with no authorisation, or whose authorisation's company is not in IdsEmpresas, is left out. The
 * company filter uses the authorisation's company, not the ticket's. The debits are a left join: a
 * ticket gives one row per debit, or one row with no account, value or cost centre when it has
 * none.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FretesDeGraosReader
    {
        /// <summary>The tickets (view_romaneio) of the permitted companies with an authorised freight payment (the carrier and company of the authorisation),
        /// each debit of the freight's accounting entry (origin "FreteDeGraos") giving its cost, account and cost centre.</summary>
        private IQueryable<FretesDeGraosDTO.Item> QueryItens
        {
            get
            {
                // The property is read once per access of QueryItens, and the query captures this
                // local list.
                var idsEmpresas = IdsEmpresas;
                // The authorisation key is cast to int? to match the ticket's nullable link, and a
                // ticket whose link is null matches nothing.
                return
                    from romaneio in Db.GetTable<RomaneioDBView>()
                    join autorizacao in Db.GetTable<AutorizacaoDePagamentoDeServicosEntity>() on romaneio.IdAutorizacaoDePagamentoDoFrete equals (int?)autorizacao.Id
                    where idsEmpresas.Contains(autorizacao.IdEmpresa)
                    join p in Db.GetTable<PartidaContabilDBView>().Where(p => p.LancamentoOrigem == "FreteDeGraos" && p.PartidaNatureza == "DEBITO")
                        on romaneio.Id equals p.LancamentoIdOrigem into partidas
                    from debito in partidas.DefaultIfEmpty()
                    select new FretesDeGraosDTO.Item
                    {
                        // The null checks on debito handle the rows the left join adds with no
                        // debit. Variedade and CentroDeCustos become null objects when their id is
                        // missing, rather than objects without an id.
                        Id = romaneio.Id, IdAnoAgricola = romaneio.IdAnoAgricola, Safra = romaneio.Safra, DataDaSaida = romaneio.DataDaSaida, NumeroDoTicket = romaneio.NumeroDoTicket,
                        PlacaDoVeiculo = romaneio.PlacaDoVeiculo1, PesoLiquido = romaneio.PesoLiquidoFinalDestino, IdEmpresa = autorizacao.IdEmpresa, IdItemDeEstoque = romaneio.IdItemDeEstoque,
                        IdCliente = romaneio.IdCliente, IdTransportadora = autorizacao.IdFornecedor, IdAutorizacaoDePagamento = autorizacao.Id,
                        IdContaContabil = debito == null ? (int?)null : debito.PartidaIdContaContabil, ValorDoFrete = debito == null ? (decimal?)null : debito.PartidaValor,
                        Variedade = romaneio.IdVariedade == null ? null : new FretesDeGraosDTO.VariedadeDTO { Id = romaneio.IdVariedade.Value, Nome = romaneio.NomeDaVariedade },
                        CentroDeCustos = debito == null || debito.PartidaIdCentroDeCusto == null ? null
                            : new FretesDeGraosDTO.CentroDeCustosDTO { Id = debito.PartidaIdCentroDeCusto.Value, Nome = debito.CentroDeCustoNome }
                    };
            }
        }
    }
}
