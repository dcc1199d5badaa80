/*
 * Lists service orders for the agricultural year, limited to companies the repository permits,
 * with optional crop-season, farm, crop and operation filters. Each listed order then receives its
 * plot codes and crop names from matching QueryLavouras rows. The lavoura query repeats the year,
 * season, farm and crop filters but not the company or operation ones.
 */
using DataAccess.Context;
using DataTransfer.Proxy;
using Domain.enums;
using Domain.interfaces;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class OrdemDeServicoProxyReader : BasicReader
    {
        /// <summary>
        /// Each reader builds its own Repositorio; it is used here only to get the permitted
        /// company ids.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        public List<OrdemDeServicoProxy> ListaOrdens(int idAnoAgricola, string safra, int idFazenda, int idCultura, int idOperacao)
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var queryOrdens = QueryOrdens.Where(o => idsEmpresas.Contains(o.IdEmpresa));
            queryOrdens = queryOrdens.Where(o => o.IdAnoAgricola == idAnoAgricola);
            // A null or empty safra and ids of 0 or less mean "no filter" for that field.
            if (!string.IsNullOrEmpty(safra))
                queryOrdens = queryOrdens.Where(o => o.Safra == safra);
            if (idFazenda > 0)
                queryOrdens = queryOrdens.Where(o => o.IdFazenda == idFazenda);
            if (idCultura > 0)
                queryOrdens = queryOrdens.Where(o => o.IdCultura == idCultura);
            if (idOperacao > 0)
                queryOrdens = queryOrdens.Where(o => o.IdOperacao == idOperacao);
            // Orders sharing an issue date are ordered by Id.
            queryOrdens = queryOrdens.OrderBy(o => o.DataDeEmissao).ThenBy(o => o.Id);

            var ordens = queryOrdens.ToList();

            var queryLavouras = QueryLavouras.Where(l => l.IdAnoAgricola == idAnoAgricola);
            if (!string.IsNullOrEmpty(safra))
                queryLavouras = queryLavouras.Where(o => o.Safra == safra);
            if (idFazenda > 0)
                queryLavouras = queryLavouras.Where(o => o.IdFazenda == idFazenda);
            if (idCultura > 0)
                queryLavouras = queryLavouras.Where(o => o.IdCultura == idCultura);
            // Grouped by service order so each order reads only its own plots and crops.
            var lavouras = queryLavouras.ToLookup(l => l.IdOrdemDeServico);
            foreach (var ordem in ordens)
            {
                // Orders without matching lavoura rows keep CodigosDosTalhoes and NomeDaCultura as
                // QueryOrdens returned them.
                if (!lavouras.Contains(ordem.Id))
                    continue;
                var lavouraDaOrdem = lavouras[ordem.Id];
                // Duplicates are removed before joining with ", ", so plot rows T1, T2, T1 give
                // the codes T1 and T2 once each.
                var codigosDosTalhoes = lavouraDaOrdem.Select(l => l.CodigoDoTalhao).Distinct().ToList();
                var nomesDasCulturas = lavouraDaOrdem.Select(l => l.NomeDaCultura).Distinct().ToList();
                ordem.CodigosDosTalhoes = MyString.FromList(codigosDosTalhoes, ", ");
                ordem.NomeDaCultura = MyString.FromList(nomesDasCulturas, ", ");
            }

            return ordens;
        }

        /// <summary>
        /// Row shape for QueryLavouras: one plot and crop per service order, with the fields the
        /// lavoura filters use.
        /// </summary>
        class LavouraDeOrdem
        {
            public int IdOrdemDeServico { get; set; }
            public int IdAnoAgricola { get; set; }
            public string Safra { get; set; }
            public int IdCultura { get; set; }
            public int IdFazenda { get; set; }
            public string NomeDaCultura { get; set; }
            public string CodigoDoTalhao { get; set; }
        }
    }
}
