/*
 * Builds the freight-on-purchases report. Freight documents are filtered either by settlement
 * state or by a list of ids and materialized into the report's item list. Each item then gets its
 * storage-location names and the accounting account and cost centre of its largest debit. The
 * location and debit queries are built first and only enumerated when the two load steps turn them
 * into lookups keyed by note id and document id. Both entry points fill and return the same report
 * instance held by the reader, so each call replaces the Itens of the object returned before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra.Constants;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class FretesDeComprasReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();
        private readonly FretesDeComprasDTO relatorio = new FretesDeComprasDTO();

        #region Tipos do Repositório

        private class LocalDeArmazenagem
        {
            public int IdNota { get; set; }
            public string NomeDoLocal { get; set; }
        }

        public class Debito
        {
            public int IdConhecimento { get; set; }
            public int CodigoReduzidoDaConta { get; set; }
            public string NomeDaConta { get; set; }
            public int? IdCentroDeCusto { get; set; }
            public string NomeDoCentroDeCusto { get; set; }
            public decimal Valor { get; set; }
        }

        #endregion

        private List<int> IdsDasEmpresasPermitidas => repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

        #region Metodos

        public FretesDeComprasDTO ListaFretes(bool incluirFretesALiquidar, bool incluirFretesLiquidados)
        {
            var queryFretes = recuperaFretes(incluirFretesALiquidar, incluirFretesLiquidados);
            var queryLocaisDeArmazenagem = recuperaLocaisDeArmazenagem();
            // The debit query is built from the freight query, not from the materialized list, so
            // the freight query must exist first.
            var querDebitos = recuperaDebitos(queryFretes);

            // Items are materialized before the two load steps, because those steps iterate
            // relatorio.Itens and write into each item.
            relatorio.Itens = queryFretes.ToList();
            carregaLocaisDeArmazenagem(queryLocaisDeArmazenagem);
            carregaDebitos(querDebitos);

            return relatorio;
        }

        public FretesDeComprasDTO ListaFretes(IEnumerable<int> idsFretes)
        {
            var queryFretes = recuperaFretes(idsFretes);
            var queryLocaisDeArmazenagem = recuperaLocaisDeArmazenagem();
            var querDebitos = recuperaDebitos(queryFretes);

            relatorio.Itens = queryFretes.ToList();
            carregaLocaisDeArmazenagem(queryLocaisDeArmazenagem);
            carregaDebitos(querDebitos);

            return relatorio;
        }

        private IQueryable<FretesDeComprasDTO.Item> recuperaFretes(bool incluirFretesALiquidar, bool incluirFretesLiquidados)
        {
            // && binds tighter than ||, so with both flags true every document passes and with
            // both false none does. Documents with a null DataFechamento pass only when
            // incluirFretesALiquidar is set.
            return QueryItens.Where(conhecimento =>
                incluirFretesALiquidar && conhecimento.DataFechamento == null ||
                incluirFretesLiquidados && conhecimento.DataFechamento != null);
        }

        private IQueryable<FretesDeComprasDTO.Item> recuperaFretes(IEnumerable<int> idsFretes)
        {
            var queryFretes = QueryItens.Where(conhecimento => idsFretes.Contains(conhecimento.Id));

            return queryFretes;
        }

        private void carregaLocaisDeArmazenagem(IEnumerable<LocalDeArmazenagem> queryLocaisDeArmazenagem)
        {
            var locaisDeArmazenagemPorNota = queryLocaisDeArmazenagem.ToLookup(i => i.IdNota);

            foreach (var conhecimento in relatorio.Itens)
            {
                // Items with no IdOrigem have no note to match and are left unchanged.
                if (!conhecimento.IdOrigem.HasValue)
                    continue;

                var locaisDeArmazenagem = locaisDeArmazenagemPorNota[conhecimento.IdOrigem.Value];

                // A lookup returns an empty sequence for a missing key, so this guard skips notes
                // with no location. Names are joined with ", ", so locations A and B give "A, B".
                if (!locaisDeArmazenagem.Any())
                    continue;

                var nomesLocais = locaisDeArmazenagem.Select(l => l.NomeDoLocal).ToList();
                conhecimento.NomesDosLocaisDeArmazenagem = MyString.FromList(nomesLocais, ", ");
            }
        }

        private void carregaDebitos(IEnumerable<Debito> queryDebitos)
        {
            var debitosPorConhecimento = queryDebitos.ToLookup(d => d.IdConhecimento);

            foreach (var conhecimento in relatorio.Itens)
            {
                // Only the largest debit sets the account: debits of 100 and 250 pick the 250 one.
                // On a tie the stable sort keeps the first in query order. An item with no debits
                // is left unchanged.
                var debito = debitosPorConhecimento[conhecimento.Id].OrderByDescending(d => d.Valor).FirstOrDefault();

                if (debito == null)
                    continue;

                conhecimento.NomeDaContaContabil = $"{debito.CodigoReduzidoDaConta} - {debito.NomeDaConta}";
                // A debit with no cost centre sets this to null instead of producing " - ".
                conhecimento.NomeDoCentroDeCustos = 
                    debito.IdCentroDeCusto == null 
                    ? null 
                    : $"{debito.IdCentroDeCusto} - {debito.NomeDoCentroDeCusto}";
            }
        }

        #endregion

    }
}
