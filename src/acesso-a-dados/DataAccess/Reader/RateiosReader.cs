/*
 * Builds the rateio report per company, cost center and account, with the mode chosen by a system
 * parameter. When the parameter is false, rateio rows of the permitted companies are filtered,
 * grouped and summed in the database. When it is true, cash-mode items and rateio credits are read
 * separately. Each credit is then copied onto the item with the same account and cost center,
 * matched through a string key that both the item loop and CreditoDeRateio build the same way.
 */
using DataAccess.DBView;
using DataAccess.Repository;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public partial class RateiosReader : BasicReader
    {
        public RelatorioDeRateioDTO ConsultaRelatorio(int idAnoAgricola, DateTime? dataInicial, DateTime? dataFinal)
        {
            var relatorio = new RelatorioDeRateioDTO();
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            var regimeDeCaixa = new ParametroDeSistemaRepository().ValorDeParametroAsBool("RATEIO_EM_REGIME_DE_CAIXA");
            
            // Only this branch uses idAnoAgricola; the cash branch filters by companies and dates
            // alone.
            if (!regimeDeCaixa)
            {
                var itens = recuperaItensRegimeDeCompetencia(idsEmpresas,  idAnoAgricola, dataInicial, dataFinal);
                relatorio.Itens = itens.ToList();
            }
            else 
            { 
                var itens = recuperaItensRegimeDeCaixa(idsEmpresas, dataInicial, dataFinal);
                var creditos = recuperaCreditosDeRateios(dataInicial, dataFinal);

                relatorio.Itens = itens.ToList();

                // Keys come from CreditoDeRateio.GetHashCode. ToDictionary throws if two credits
                // produce the same key.
                var creditosPorContaEcentroDeCusto = creditos.ToDictionary(r => r.GetHashCode());
                foreach (var item in relatorio.Itens)
                {
                    // Rebuilds the same key as CreditoDeRateio: account 123 and cost center 45
                    // give "000123" + "0045" = "0001230045", which is then hashed. Items with no
                    // matching credit keep the CreditosDeRateio value they were read with.
                    var id = (item.IdConta.ToString("000000") + item.IdCentroDeCusto.ToString("0000")).GetHashCode();
                    if (!creditosPorContaEcentroDeCusto.ContainsKey(id))
                        continue;

                    item.CreditosDeRateio = creditosPorContaEcentroDeCusto[id].Valor;
                }
            }

            return relatorio;
        }

        private IQueryable<RelatorioDeRateioDTO.Item> recuperaItensRegimeDeCompetencia(  List<int> idsEmpresas,  int idAnoAgricola, DateTime? dataInicial, DateTime? dataFinal)
         {
            // An idAnoAgricola of 0 means any year, and a null date means no bound on that side.
            // Both date bounds are inclusive.
            var rateios = Db.GetTable<RateioDBView>().Where(rateio =>
                                                        idsEmpresas.Contains(rateio.IdEmpresa)
                                                        && (idAnoAgricola == 0 || rateio.IdAnoAgricola == idAnoAgricola)
                                                        && (dataInicial == null || rateio.DataReferencia >= dataInicial)
                                                        && (dataFinal == null || rateio.DataReferencia <= dataFinal));
            // Names and codes are part of the group key next to the ids so they can be projected
            // from grupo.Key. Each group sums its debit, rateio-credit and other-credit values.
            var itens = rateios.GroupBy(rateio => new
            {
                rateio.IdEmpresa,
                rateio.IdCentroDeCusto,
                rateio.IdContaContabil,
                rateio.NomeDaEmpresa,
                rateio.NomeDoCentroDeCusto,
                rateio.ClassificacaoDaConta,
                rateio.CodigoReduzidoDaConta,
                rateio.NomeDaConta
            }).Select(grupo => new RelatorioDeRateioDTO.Item
            {
                IdEmpresa = grupo.Key.IdEmpresa,
                IdCentroDeCusto = grupo.Key.IdCentroDeCusto,
                IdConta = grupo.Key.IdContaContabil,
                NomeDaEmpresa = grupo.Key.NomeDaEmpresa,
                NomeDoCentroDeCusto = grupo.Key.NomeDoCentroDeCusto,
                ClassificacaoDaConta = grupo.Key.ClassificacaoDaConta,
                CodigoReduzidoDaConta = grupo.Key.CodigoReduzidoDaConta,
                NomeDaConta = grupo.Key.NomeDaConta,
                Debitos = grupo.Sum(rateio => rateio.ValorDebitos),
                CreditosDeRateio = grupo.Sum(rateio => rateio.ValorCreditosDeRateio),
                OutrosCreditos = grupo.Sum(rateio => rateio.ValorOutrosCreditos)
            });
            // Drops groups whose three sums are all zero; a group with debits 0, rateio credits 0
            // and other credits 5 stays. The query is still deferred and runs at the caller's
            // ToList.
            itens = itens.Where(r => r.Debitos != 0 || r.CreditosDeRateio != 0 || r.OutrosCreditos != 0);

            return itens;
        }


        /// <summary>
        /// Holds one credit total per account and cost center. The ids have private getters, so
        /// outside code can set them but only GetHashCode reads them. That hash is the dictionary
        /// key in ConsultaRelatorio and must keep the same format as the key built in the item loop
        /// there.
        /// </summary>
        private class CreditoDeRateio
        {
            public int IdContaContabil { private get; set; }
            public int IdCentroDeCusto { private get; set; }
            public decimal Valor { get; set; }
            public override int GetHashCode()
            {
                return (this.IdContaContabil.ToString("000000") + this.IdCentroDeCusto.ToString("0000")).GetHashCode();
            }
        }
    }
}
