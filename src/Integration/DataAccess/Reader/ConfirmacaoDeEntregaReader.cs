/*
 * Reads delivery confirmations for outgoing invoices. QueryConfirmacoes pairs every outgoing
 * invoice with its confirmation through a left join, filling defaults when none exists, and
 * ConsultaConfirmacaoDaNota takes one invoice's row and attaches its items, volumes,
 * classification lines and per-contract appropriations with further queries.
 */
using DataAccess.Find;
using DataTransfer.DTO;
using System.Linq;
using Domain.Constants;
using DataAccess.Entity;
using System.Linq.Expressions;
using System.Data.Linq;
using DataTransfer.DTO.Entity;

namespace DataAccess.Reader
{
    public partial class ConfirmacaoDeEntregaReader : BasicReader
    {
        /// <summary>
        /// Invoices without a confirmation still yield a row: Id is 0, DataDaEntrega falls back to
        /// the emission date, TimeStamp is null and a missing crop year becomes 0. An invoice with
        /// several confirmations yields one row per confirmation.
        /// </summary>
        public IQueryable<ConfirmacaoDeEntregaDTO> QueryConfirmacoes
        {
            get
            {
                var notas = Db.GetTable<NotaFiscalDeSaidaEntity>();
                var entregas = Db.GetTable<ConfirmacaoDeEntregaEntity>();
                return
                    from nota in notas
                    join confirmacao in entregas on nota.Id equals confirmacao.IdNota into confirmacoes
                    from confirmacao in confirmacoes.DefaultIfEmpty()
                    select new ConfirmacaoDeEntregaDTO
                    {
                        DataDaEntrega = confirmacao != null ? confirmacao.DataDaEntrega : nota.DataDeEmissao,
                        DataDeEmissao = nota.DataDeEmissao,
                        Id = confirmacao == null ? 0 : confirmacao.Id,
                        IdAnoAgricola = nota.IdAnoAgricola ?? 0,
                        IdCliente = nota.IdCliente,
                        IdEmpresa = nota.IdEmpresa,
                        IdNota = nota.Id,
                        NumeroNFSaida = nota.NumeroNotaFiscal,
                        SerieNFSaida = nota.SerieNotaFiscal,
                        NumeroNFEntrada = confirmacao.NumeroNFEntrada,
                        NumeroRomaneioEntrada = confirmacao.NumeroRomaneioEntrada,
                        NumeroTicketEntrada = confirmacao.NumeroTicketEntrada,
                        TimeStamp = confirmacao == null ? null : confirmacao.TimeStamp
                    };
            }
        }

        /// <summary>
        /// Returns null when no row matches idNota; otherwise the first matching row, filled in
        /// with its child collections.
        /// </summary>
        public ConfirmacaoDeEntregaDTO ConsultaConfirmacaoDaNota(int idNota)
        {
            var confirmacao = QueryConfirmacoes.FirstOrDefault(c => c.IdNota == idNota);
            if (confirmacao != null)
            {
                confirmacao.Itens = QueryItens.Where(i => i.IdNota == idNota).ToList();
                confirmacao.Volumes = QueryVolumes.Where(v => v.IdNota == idNota).ToList();

                // Grouped by invoice item id so each item below picks its own classification
                // lines; a lookup returns an empty sequence for an id with no lines, giving an
                // empty list.
                var itensDeClassificacaoDeSaida = QueryItensDeClassificacaoDeSaida.Where(i => i.IdNota == idNota).ToLookup(i => i.IdItemDeNota);
                var itensDeClassificacaoDeEntrada = QueryItensDeClassificacaoDeEntrada.Where(i => i.IdNota == idNota).ToLookup(i => i.IdItemDeNota);

                foreach (var item in confirmacao.Itens)
                {
                    // Classification lines are attached only when the item already carries the
                    // matching classification object.
                    if (item.ClassificacaoDeSaida != null) item.ClassificacaoDeSaida.Itens = itensDeClassificacaoDeSaida[item.IdItemDeNota].ToList();
                    if (item.ClassificacaoDeEntrada != null) item.ClassificacaoDeEntrada.Itens = itensDeClassificacaoDeEntrada[item.IdItemDeNota].ToList();
                    // Appropriations are queried once per item, matched on the item's own Id.
                    item.ApropriacoesPorContrato = QueryApropriacoes.Where(a => a.IdItemDeConfirmacaoDeEntrega == item.Id).ToList();
                }
            }
            return confirmacao;
        }
    }
}
