/*
 * Builds the detailed agricultural-operations report for one agricultural year and safra. Lista
 * fills the reader's own relatorio field in a fixed order. First, operation rows of the permitted
 * companies are read from the view. Next, the lavouras linked to each order are attached to every
 * row of that order. Normaliza runs last on the filled report. Every call on one reader returns
 * the same DTO instance, with its Itens replaced each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RelatorioDetalhadoDeOperacoesAgricolasReader : BasicReader
    {
        /// <summary>
        /// safra is compared for equality, so the whole value must match. A year or safra with no
        /// operations yields an empty Itens list, and the attach step then loops over nothing.
        /// </summary>
        public RelatorioDetalhadoDeOperacoesAgricolasDTO Lista(int idAnoAgricola, string safra)
        {
            var idsEmpresas = new DataAccess.Repository.EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            // ToList runs the database query here. Itens must be set before
            // carregaLavourasDasOrdens, which walks relatorio.Itens.
            relatorio.Itens = recuperaItens(idsEmpresas, idAnoAgricola, safra).ToList();

            // Only the year and safra are passed. Lavouras whose order has no row in Itens are
            // never looked up, so they do not reach the report.
            var lavourasDasOrdens = recuperaLavourasDasOrdens(idAnoAgricola, safra);
            carregaLavourasDasOrdens(lavourasDasOrdens);

            // Called after Itens and every LavourasDaOrdem are set, so it works on the complete
            // report.
            relatorio.Normaliza();

            return relatorio;
        }

        /// <summary>
        /// Created once per reader instance and shared by Lista and carregaLavourasDasOrdens. A
        /// second Lista call on the same reader overwrites Itens and LavourasDaOrdem on this
        /// object, so references returned earlier see the new data.
        /// </summary>
        private readonly RelatorioDetalhadoDeOperacoesAgricolasDTO relatorio = new RelatorioDetalhadoDeOperacoesAgricolasDTO();

        /// <summary>
        /// Filters the view by company, year and exact safra, and orders by realization date, then
        /// by order id for rows with the same date. Each row is mapped to a report item. The result
        /// is a deferred query that runs at the ToList in Lista.
        /// </summary>
        private IEnumerable<RelatorioDetalhadoDeOperacoesAgricolasDTO.Item> recuperaItens( IEnumerable<int> idsEmpresas,  int idAnoAgricola, string safra)
        {
            // Most item fields copy the view's columns one to one. LavouraDoApontamento is null
            // when IdLavoura is null. Otherwise AreaDePlantio and IdTalhao must be non-null too,
            // because their .Value is read. Variedade is built only when IdVariedade has a value,
            // so a lavoura without a variety keeps both IdVariedade and Variedade null.
            return Db.GetTable<OperacaoPorLavouraDBView>().Where(operacao =>
                                                                idsEmpresas.Contains(operacao.IdEmpresa)
                                                                && operacao.IdAnoAgricola == idAnoAgricola
                                                                && operacao.Safra == safra).OrderBy(operacao => operacao.DataDaRealizacao)
                                                                                           .ThenBy(operacao => operacao.IdOrdem)
                                                                                           .Select(operacao => new RelatorioDetalhadoDeOperacoesAgricolasDTO.Item
                                                                                           {
                                                                                               AreaRealizada = operacao.AreaRealizada,
                                                                                               CodigoDeFrotaDaMaquina = operacao.CodigoDeFrotaDaMaquina,
                                                                                               DataDaRealizacao = operacao.DataDaRealizacao,
                                                                                               DescricaoDaMaquina = operacao.DescricaoDaMaquina,
                                                                                               DescricaoDoImplemento1 = operacao.DescricaoDoImplemento1,
                                                                                               DescricaoDoImplemento2 = operacao.DescricaoDoImplemento2,
                                                                                               HorasTrabalhadas = operacao.HorasTrabalhadas,
                                                                                               HorimetroInicial = operacao.HorimetroInicial,
                                                                                               HorimetroFinal = operacao.HorimetroFinal,
                                                                                               IdAnoAgricola = operacao.IdAnoAgricola,
                                                                                               IdCultura = operacao.IdCultura,
                                                                                               IdFazenda = operacao.IdFazenda,
                                                                                               IdFornecedor = operacao.IdFornecedor,
                                                                                               IdImplemento1 = operacao.IdImplemento1,
                                                                                               IdImplemento2 = operacao.IdImplemento2,
                                                                                               IdLavouraDoApontamento = operacao.IdLavoura,
                                                                                               IdMaquina = operacao.IdMaquina,
                                                                                               IdOperacaoAgricola = operacao.IdOperacaoAgricola,
                                                                                               IdOperador = operacao.IdOperador,
                                                                                               IdOrdem = operacao.IdOrdem,
                                                                                               NomeDaCultura = operacao.NomeDaCultura,
                                                                                               NomeDaFazenda = operacao.NomeDaFazenda,
                                                                                               NomeDaOperacao = operacao.NomeDaOperacao,
                                                                                               NomeDoAnoAgricola = operacao.NomeDoAnoAgricola,
                                                                                               NomeDoFornecedor = operacao.NomeDoFornecedor,
                                                                                               NomeDoOperador = operacao.NomeDoOperador,
                                                                                               Safra = operacao.Safra,
                                                                                               Situacao = operacao.Situacao,
                                                                                               LavouraDoApontamento = operacao.IdLavoura == null ? null : new RelatorioDetalhadoDeOperacoesAgricolasDTO.Lavoura
                                                                                               {
                                                                                                   AreaDePlantio = operacao.AreaDePlantio.Value, // Nullable!
                                                                                                   CodigoDoTalhao = operacao.CodigoDoTalhao,
                                                                                                   Id = operacao.IdLavoura.Value, // Nullable!
                                                                                                   IdTalhao = operacao.IdTalhao.Value, // Nullable!
                                                                                                   IdVariedade = operacao.IdVariedade,
                                                                                                   Variedade = operacao.IdVariedade == null ? null : new RelatorioDetalhadoDeOperacoesAgricolasDTO.Variedade
                                                                                                   {
                                                                                                       Id = operacao.IdVariedade.Value,
                                                                                                       Nome = operacao.NomeDaVariedade // Nullable
                                                                                                   }
                                                                                               }
                                                                                           });
        }

        /// <summary>
        /// Attaches to each item the lavouras of its order. ToLookup groups the input once by
        /// IdOrdem. Indexing a lookup with a missing key returns an empty sequence, so items of an
        /// order without lavouras get an empty list, never null. Example: lavouras A and B on order
        /// 7 and none on order 9 give every order-7 item its own new list [A, B], and every order-9
        /// item an empty list.
        /// </summary>
        private void carregaLavourasDasOrdens(IEnumerable<RelatorioDetalhadoDeOperacoesAgricolasDTO.LavouraDeOrdem> lavourasDasOrdens)
        {
            var lookupLavoursasDasOrdens = lavourasDasOrdens.ToLookup(l => l.IdOrdem);
            foreach (var item in relatorio.Itens)
            {
                item.LavourasDaOrdem = lookupLavoursasDasOrdens[item.IdOrdem].ToList();
            }
        }
    }
}
