/*
 * Builds a twelve-month expense report grouped first by parent account and then by account.
 * Consulta stores the filter and a new report in fields that the private helpers read. It then
 * computes the first month of the window, derives the twelve "yyyyMM" month keys from it, and
 * fetches the item rows starting at that month. Finally it groups the rows, placing each value
 * into a per-month slot. The start month has to be computed before both the month keys and the
 * item query, because both depend on it.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.view;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class DespesasPorCentroDeCustosReader : BasicReader
    {
        /// <summary>
        /// Shared state for the helper methods. Both fields are replaced on every Consulta call, so
        /// helpers only see valid values after Consulta has assigned them.
        /// </summary>
        FiltroDeDespesasPorCentroDeCustosDTO filtro;
        DespesasPorCentroDeCustosDTO relatorio;

        public DespesasPorCentroDeCustosDTO Consulta(FiltroDeDespesasPorCentroDeCustosDTO filtro)
        {
            this.filtro = filtro;
            this.relatorio = new DespesasPorCentroDeCustosDTO();

            var dataInicial = calculaDataInicial();
            var meses = calculaMeses(dataInicial);
            var queryItens = recuperaItens(dataInicial);

            relatorio.Grupos = carregaGruposEItens(queryItens, meses);
            calculaTotais();

            return relatorio;
        }

        private DateTime calculaDataInicial()
        {
            // Steps back eleven months so the window holds twelve months ending with the month of
            // DataFinal. For example, a DataFinal in March gives April of the previous year.
            var dataInicial = filtro.DataFinal.AddMonths(-11);
            // Truncates to day 1 so the oldest month is counted in full, whatever the day of
            // DataFinal.
            dataInicial = new DateTime(dataInicial.Year, dataInicial.Month, 1);

            return dataInicial;
        }

        private List<string> calculaMeses(DateTime dataInicial)
        {
            var meses = new List<string>();

            // Index 0 is the oldest month and index 11 is the month of DataFinal. These positions
            // match the slots of Valores.
            for (int i = 0; i < 12; i++)
            {
                var mesConsiderado = dataInicial.AddMonths(i);
                var mesAno = mesConsiderado.ToString("yyyyMM");

                meses.Add(mesAno);
            }

            return meses;
        }

        private List<DespesasPorCentroDeCustosDTO.Grupo> carregaGruposEItens(IQueryable<Item> queryItens, List<string> meses)
        {
            var grupos = new List<DespesasPorCentroDeCustosDTO.Grupo>();
            // ToLookup runs the query and groups the rows in memory. The anonymous-type key
            // compares all four fields, so rows with the same IdContaMae but a different name or
            // code form separate groups.
            var gruposPorContaMae = queryItens.ToLookup(i => new
            {
                i.IdContaMae,
                i.CodigoReduzidoDaContaMae,
                i.ClassificacaoDaContaMae,
                i.NomeDaContaMae
            });
            foreach (var itensDoGrupo in gruposPorContaMae)
            {
                var grupo = new DespesasPorCentroDeCustosDTO.Grupo()
                {
                    IdConta = itensDoGrupo.Key.IdContaMae,
                    CodigoReduzido = itensDoGrupo.Key.CodigoReduzidoDaContaMae,
                    Classificacao = itensDoGrupo.Key.ClassificacaoDaContaMae,
                    Nome = itensDoGrupo.Key.NomeDaContaMae,
                    Itens = new List<DespesasPorCentroDeCustosDTO.Item>()
                };

                // Splits each parent group by account in the same way, again keyed on all four
                // account fields.
                var itensPorConta = itensDoGrupo.ToLookup(i => new
                {
                    i.IdConta,
                    i.CodigoReduzido,
                    i.Classificacao,
                    i.NomeDaConta
                });
                foreach (var itensDaConta in itensPorConta)
                {
                    var itemDoGrupo = new DespesasPorCentroDeCustosDTO.Item
                    {
                        IdConta = itensDaConta.Key.IdConta,
                        CodigoReduzido = itensDaConta.Key.CodigoReduzido,
                        Classificacao = itensDaConta.Key.Classificacao,
                        Nome = itensDaConta.Key.NomeDaConta,
                        Valores = new Decimal[12]
                    };
                    foreach (var item in itensDaConta)
                    {
                        // Pads the year to four digits and the month to two, so that Mes 4 gives
                        // "04". This makes the key match the ToString("yyyyMM") form used for the
                        // month keys.
                        string chave = string.Format("{0:0000}{1:00}", item.Ano, item.Mes);

                        // The month keys are distinct, so each row adds its Valor to at most one
                        // slot. Rows outside the window add nothing. Several rows for the same
                        // month are summed.
                        itemDoGrupo.Valores[0] += chave == meses[0] ? item.Valor : 0;
                        itemDoGrupo.Valores[1] += chave == meses[1] ? item.Valor : 0;
                        itemDoGrupo.Valores[2] += chave == meses[2] ? item.Valor : 0;
                        itemDoGrupo.Valores[3] += chave == meses[3] ? item.Valor : 0;
                        itemDoGrupo.Valores[4] += chave == meses[4] ? item.Valor : 0;
                        itemDoGrupo.Valores[5] += chave == meses[5] ? item.Valor : 0;
                        itemDoGrupo.Valores[6] += chave == meses[6] ? item.Valor : 0;
                        itemDoGrupo.Valores[7] += chave == meses[7] ? item.Valor : 0;
                        itemDoGrupo.Valores[8] += chave == meses[8] ? item.Valor : 0;
                        itemDoGrupo.Valores[9] += chave == meses[9] ? item.Valor : 0;
                        itemDoGrupo.Valores[10] += chave == meses[10] ? item.Valor : 0;
                        itemDoGrupo.Valores[11] += chave == meses[11] ? item.Valor : 0;
                    }

                    grupo.Itens.Add(itemDoGrupo);
                }

                grupos.Add(grupo);
            }

            // Only the groups are sorted, using the default string comparer on Classificacao.
            // Items inside a group keep the order in which the lookup first met them.
            var retorno = grupos.OrderBy(g => g.Classificacao).ToList();
            return retorno;
        }

        private void calculaTotais()
        {

        }

        /// <summary>
        /// One row per account and year/month, carrying both the parent and the account fields so
        /// the lookups can group on them.
        /// </summary>
        private class Item
        {
            public int IdContaMae { get; set; }
            public string NomeDaContaMae { get; set; }
            public string ClassificacaoDaContaMae { get; set; }
            public int CodigoReduzidoDaContaMae { get; set; }
            public int IdConta { get; set; }
            public string Classificacao { get; set; }
            public string NomeDaConta { get; set; }
            public int CodigoReduzido { get; set; }
            public int Ano { get; set; }
            public int Mes { get; set; }
            public Decimal Valor { get; set; }
        }
    }
}
