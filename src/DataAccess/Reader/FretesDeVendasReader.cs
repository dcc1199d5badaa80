/*
 * Builds the sales-freight report. Freight items are selected either by closing status or by an
 * explicit id list and stored in the shared relatorio DTO. Each item then gets storage-location
 * names matched by IdNota and the account and cost center of its largest debit matched by
 * conhecimento id. Both ListaFretes overloads run these steps in the same order. The two carrega
 * steps must follow the assignment of relatorio.Itens, because they iterate it and write into its
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.entity;
using Infra.TypeExtension;

namespace DataAccess.Reader {
    public partial class FretesDeVendasReader : BasicReader {
        private class LocalDeArmazenagem {
            public int IdNota { get; set; }
            public string NomeDoLocal { get; set; }
        }

        public class Debito {
            public int IdConhecimento { get; set; }
            public DateTime? DataDeFechamento { get; set; }
            public int CodigoReduzidoDaConta { get; set; }
            public string NomeDaConta { get; set; }
            public int? IdCentroDeCusto { get; set; }
            public string NomeDoCentroDeCusto { get; set; }
            public decimal Valor { get; set; }
        }

        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// There is one report instance per reader. Every ListaFretes call replaces its Itens and
        /// returns this same object, so a second call on the same reader changes what an earlier
        /// call returned.
        /// </summary>
        private readonly FretesDeVendasDTO relatorio = new FretesDeVendasDTO();

        private List<int> IdsDasEmpresasPermitidas => repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

        /// <summary>
        /// The two flags are ORed over the closing date. true/false gives open freights only,
        /// false/true gives closed ones only, true/true gives all, and false/false gives an empty
        /// report. The same flags filter the debits, so the debit lookup holds only rows with the
        /// same closing status.
        /// </summary>
        public FretesDeVendasDTO ListaFretes(bool incluirFretesALiquidar, bool incluirFretesLiquidados) {
            var queryFretes = recuperaFretes(incluirFretesALiquidar, incluirFretesLiquidados);

            var queryLocaisDeArmazenagem = recuperaLocaisDeArmazenagem();

            var queryDebitos = recuperaDebitos(incluirFretesALiquidar, incluirFretesLiquidados);

            relatorio.Itens = queryFretes.ToList();

            carregaNomesDosLocaisDeArmazenagem(queryLocaisDeArmazenagem);
            carregaDebitos(queryDebitos);

            return relatorio;
        }

        /// <summary>
        /// This runs the same steps as the overload above, but freights and debits are limited to
        /// the given ids. An empty id list yields an empty Itens.
        /// </summary>
        public FretesDeVendasDTO ListaFretes(IEnumerable<int> idsFretes) {
            var queryFretes = recuperaFretes(idsFretes);
            var queryLocaisDeArmazenagem = recuperaLocaisDeArmazenagem();
            var queryDebitos = recuperaDebitos(idsFretes);
            relatorio.Itens = queryFretes.ToList();
            carregaNomesDosLocaisDeArmazenagem(queryLocaisDeArmazenagem);
            carregaDebitos(queryDebitos);
            return relatorio;
        }

        private IQueryable<FretesDeVendasDTO.Item> recuperaFretes(
                bool incluirFretesALiquidar, bool incluirFretesLiquidados) {
            return QueryItens
                    .Where(conhecimento =>
                            (incluirFretesALiquidar && conhecimento.DataDeFechamento == null)
                            || (incluirFretesLiquidados && conhecimento.DataDeFechamento != null));
        }

        /// <summary>
        /// The id list is the only filter here, so closing status plays no part.
        /// </summary>
        private IQueryable<FretesDeVendasDTO.Item> recuperaFretes(IEnumerable<int> idsFretes) {
            return QueryItens.Where(conhecimento => idsFretes.Contains(conhecimento.Id));
        }

        private IQueryable<Debito> recuperaDebitos(bool incluirFretesALiquidar, bool incluirFretesLiquidados) {
            return QueryDebitos
                    .Where(debito =>
                            (incluirFretesALiquidar && debito.DataDeFechamento == null)
                            || (incluirFretesLiquidados && debito.DataDeFechamento != null));
        }

        private IQueryable<Debito> recuperaDebitos(IEnumerable<int> idsFretes) {
            return QueryDebitos.Where(debito => idsFretes.Contains(debito.IdConhecimento));
        }

        private void carregaNomesDosLocaisDeArmazenagem(
                IEnumerable<LocalDeArmazenagem> queryLocaisDeArmazenagem) {
            var lookupLocaisDeArmazenagem =
                    queryLocaisDeArmazenagem.ToLookup(i => i.IdNota);
            foreach (var item in relatorio.Itens) {
                // Indexing a lookup with an absent key returns an empty sequence instead of
                // throwing. Items with no locations are skipped and keep their current names.
                var locaisDeArmazenagem = lookupLocaisDeArmazenagem[item.IdNota];
                if (!locaisDeArmazenagem.Any()) continue;
                var nomes = locaisDeArmazenagem.Select(l => l.NomeDoLocal).ToList();
                item.NomesDosLocaisDeArmazenagem = Infra.TypeExtension.MyString.FromList(nomes, ", ");
            }
        }

        private void carregaDebitos(IEnumerable<Debito> queryDebitos) {
            var lookupDebitos = queryDebitos.ToLookup(d => d.IdConhecimento);
            foreach (var item in relatorio.Itens) {
                // This keeps only the debit with the highest Valor. For example, debits of 120 and
                // 300 on one conhecimento give the 300 row's account. When values are equal, the
                // earlier row in query order wins, because the ordering is stable.
                var debito = lookupDebitos[item.Id].OrderByDescending(d => d.Valor).FirstOrDefault();
                if (debito == null) continue;
                item.NomeDaContaContabil = $"{debito.CodigoReduzidoDaConta} - {debito.NomeDaConta}";
                // Without a cost center id, the name becomes null instead of an "id - name"
                // string.
                item.NomeDoCentroDeCustos = debito.IdCentroDeCusto == null ? null : $"{debito.IdCentroDeCusto} - {debito.NomeDoCentroDeCusto}";
            }
        }
    }
}
