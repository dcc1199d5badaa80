/*
 * Builds the delivery-confirmation listing for a filter. It narrows the permitted company ids by
 * the filter and loads the matching confirmations. It then attaches to each confirmation the id of
 * an invoice reached through its outgoing note, plus the appropriations of its confirmation item,
 * and normalizes the result. Invoices are filtered by the same company, client, state-registration
 * and date rules as the confirmations, so a confirmation can only be linked to an invoice inside
 * the same window.
 */
using Constants;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ConfirmacoesDeEntregaReader : BasicReader
    {
        /// <summary>
        /// Repository created once per reader instance; here it only supplies the permitted company
        /// ids.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();

        public ConfirmacoesDeEntregaDTO ListaConfirmacoes(FiltroDeConfirmacoesDeEntregaDTO filtro)
        {
            var result = new ConfirmacoesDeEntregaDTO();

            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // The filter can only narrow the permitted companies, never add to them: permitted
            // {1,2,3} with filter {2,5} gives {2}. An empty list leaves both queries below with no
            // rows.
            var idsEmpresas = filtro.IsFiltrarEmpresas ?
                idsEmpresasPermitidas.Where(id => filtro.IdsEmpresas.Contains(id)).ToList() :
                idsEmpresasPermitidas.ToList();

            // Each optional criterion is skipped when its flag is off. Both period bounds are
            // inclusive and are compared against DataDeSaida.
            result.Confirmacoes = QueryConfirmacoes.Where(
                confirmacao =>
                    idsEmpresas.Contains(confirmacao.IdEmpresa) &&
                    (!filtro.IsFiltrarClientes || filtro.IdsClientes.Contains(confirmacao.IdCliente)) &&
                    (!filtro.IsFiltrarInscricoesEstaduais || filtro.IdsInscricoesEstaduais.Contains(confirmacao.IdInscricaoEstadual)) &&
                    (!filtro.Periodo.ConsiderarDataInicial || confirmacao.DataDeSaida >= filtro.Periodo.DataInicial) &&
                    (!filtro.Periodo.ConsiderarDataFinal || confirmacao.DataDeSaida <= filtro.Periodo.DataFinal))
                .ToList();

            // Grouped by note id, because a note can appear several times: QueryFaturas yields one
            // row per pair of note item and invoice item.
            var faturas =
                QueryFaturas.Where(fatura =>
                    idsEmpresas.Contains(fatura.IdEmpresa) &&
                    (!filtro.IsFiltrarClientes || filtro.IdsClientes.Contains(fatura.IdCliente)) &&
                    (!filtro.IsFiltrarInscricoesEstaduais || filtro.IdsInscricoesEstaduais.Contains(fatura.IdInscricaoEstadual)) &&
                    (!filtro.Periodo.ConsiderarDataInicial || fatura.DataDeSaida >= filtro.Periodo.DataInicial) &&
                    (!filtro.Periodo.ConsiderarDataFinal || fatura.DataDeSaida <= filtro.Periodo.DataFinal))
                .ToLookup(f => f.IdNota);

            // A lookup returns an empty sequence for a missing key, so notes without an invoice
            // get null. When several rows share a note, the IdFatura of the first row is used.
            foreach (var c in result.Confirmacoes)
                c.IdFatura = faturas[c.IdNota].Any() ?
                    faturas[c.IdNota].First().IdFatura :
                    (int?)null;

            // Appropriations are read without any filter and grouped by confirmation item id, so
            // each confirmation needs only a key lookup.
            var apropriacoes =
                QueryApropriacoes
                    .ToLookup(a => a.IdItemDeConfirmacaoDeEntrega);

            // Confirmations with no item id, or whose item has no appropriations, get null rather
            // than an empty list.
            foreach (var confirmacao in result.Confirmacoes)
                confirmacao.Apropriacoes = 
                    confirmacao.IdItemDeConfirmacao.HasValue &&
                    apropriacoes.Contains(confirmacao.IdItemDeConfirmacao.Value) ?
                        apropriacoes[confirmacao.IdItemDeConfirmacao.Value].ToList() :
                        null;

            result.Normaliza();

            return result;
        }

        /// <summary>
        /// Links outgoing notes to invoice items through a composite key of origin type and origin
        /// id, where the type is the literal "NF DE SAÍDA" and the id is the note id. The join with
        /// note items multiplies rows but contributes no fields: a note with 3 items and 1 matching
        /// invoice item yields 3 identical rows.
        /// </summary>
        private IQueryable<Fatura> QueryFaturas =>
            Db.GetTable<NotaFiscalDeSaidaEntity>().Join(
                   Db.GetTable<ItemDeNotaFiscalDeSaidaEntity>(),
                   nota => nota.Id,
                   itemDeNota => itemDeNota.IdNota,
                   (nota, itemDeNota) => new { nota, itemDeNota })
               .Join(Db.GetTable<ItemDeFaturaEntity>(),
                   tableTransparances => new
                   {
                       TipoDeOrigem = "NF DE SAÍDA",
                       IdOrigem = tableTransparances.nota.Id
                   },
                   itemDeFatura => new
                   {
                       TipoDeOrigem = itemDeFatura.TipoDeOrigem,
                       IdOrigem = itemDeFatura.IdOrigem
                   },
                   (tableTransparances, itemDeFatura) =>
                       new Fatura
                       {
                           DataDeSaida = tableTransparances.nota.DataDeSaida,
                           IdCliente = tableTransparances.nota.IdCliente,
                           IdEmpresa = tableTransparances.nota.IdEmpresa,
                           IdFatura = itemDeFatura.IdFatura,
                           IdInscricaoEstadual = (int)tableTransparances.nota.IdInscricaoEstadual,
                           IdNota = tableTransparances.nota.Id
                       }
               );

        /// <summary>
        /// Flat row projected by QueryFaturas, holding the note fields needed for filtering and the
        /// invoice id to copy onto confirmations.
        /// </summary>
        private class Fatura
        {
            public int IdFatura { get; set; }

            public int IdNota { get; set; }

            public int IdEmpresa { get; set; }

            public int IdCliente { get; set; }

            public int IdInscricaoEstadual { get; set; }

            public DateTime DataDeSaida { get; set; }
        }
    }
}
