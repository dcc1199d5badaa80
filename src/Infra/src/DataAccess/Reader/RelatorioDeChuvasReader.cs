/*
 * Builds a rainfall report in which each farm becomes a group and each rain gauge becomes a row of
 * per-column totals, either daily or monthly. MontaRelatorio works out the date window and column
 * count, then builds three deferred LINQ queries. carregaGrupos runs the farm query to create one
 * group per farm. carregaItens runs the gauge and rain queries into lookups and fills each group's
 * rows. Groups must exist before rows are filled, and the report's own clean-up and averaging run
 * last, on the filled data.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public class RelatorioDeChuvasReader : BasicReader
    {
        private class Fazenda
        {
            public int id { get; set; }
            public string Nome { get; set; }
        }

        private class Pluviometro
        {
            public int Id { get; set; }
            public int IdFazenda { get; set; }
            public string Nome { get; set; }
            public bool Ativo { get; set; }
        }

        private class Chuva
        {
            public DateTime Data { get; set; }
            public int IdPluviometro { get; set; }
            public int? Valor { get; set; }
        }

        /// <summary>
        /// Any frequencia other than the exact string "Diária" is treated as monthly. For daily,
        /// the window starts 29 days before dataFinal and has 31 columns. For monthly, it starts on
        /// the first of the month eleven months earlier, so a final date in March starts the window
        /// on the first of the previous April, with 12 columns.
        /// </summary>
        public RelatorioDeChuvasDTO MontaRelatorio(DateTime dataFinal, string frequencia)
        {
            var numeroDeColunas = frequencia == "Diária" ? 31 : 12;
            var dataInicial = frequencia == "Diária" ? dataFinal.AddDays(-29) : new DateTime(dataFinal.AddMonths(-11).Year, dataFinal.AddMonths(-11).Month, 1);
            // The monthly end comes from MyDate.UltimoDiaDoMes for dataFinal's month and year, so
            // the whole final month is queried. The daily end keeps dataFinal as given.
            dataFinal = frequencia == "Diária" ? dataFinal : MyDate.UltimoDiaDoMes(dataFinal.Month, dataFinal.Year);

            var relatorio = new RelatorioDeChuvasDTO();

            // The queries are only composed here. They run when carregaGrupos and carregaItens
            // enumerate them.
            var queryFazendas = recuperaFazendas();
            var queryPluviometros = recuperaPluviometros();
            var queryChuvas = recuperaChuvas(dataInicial, dataFinal);

            carregaGrupos(relatorio, queryFazendas, numeroDeColunas);
            carregaItens(relatorio, queryPluviometros, queryChuvas, dataInicial, frequencia, numeroDeColunas);

            relatorio.RemoveGruposVazios();
            relatorio.CalculaMediasDosGrupos();

            return relatorio;
        }

        /// <summary>
        /// Farms come back ordered by name, so groups appear in the report in that order.
        /// </summary>
        private IQueryable<Fazenda> recuperaFazendas()
        {
            var query = from fazenda in Db.Fazendas
                        orderby fazenda.Nome
                        select new Fazenda
                        {
                            Nome = fazenda.Nome,
                            id = fazenda.Id
                        };

            return query;
        }

        /// <summary>
        /// Because of the inner join, a gauge whose IdFazenda matches no farm is left out.
        /// </summary>
        private IQueryable<Pluviometro> recuperaPluviometros()
        {
            var query = from fazenda in Db.Fazendas
                        join pluviometro in Db.GetTable<PluviometroEntity>() on fazenda.Id equals pluviometro.IdFazenda
                        select new Pluviometro
                        {
                            Ativo = pluviometro.Ativo,
                            Nome = pluviometro.Nome,
                            Id = pluviometro.Id,
                            IdFazenda = pluviometro.IdFazenda
                        };

            return query;
        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        private IQueryable<Chuva> recuperaChuvas(DateTime dataInicial, DateTime dataFinal)
        {
            var query = from chuva in Db.GetTable<ChuvaEntity>()
                        where chuva.Data >= dataInicial && chuva.Data <= dataFinal
                        select new Chuva
                        {
                            Data = chuva.Data,
                            IdPluviometro = chuva.IdPluviometro,
                            Valor = chuva.Valor
                        };
            return query;
        }

        /// <summary>
        /// Each group gets a value array sized to the column count, with every entry starting as
        /// null.
        /// </summary>
        private void carregaGrupos(RelatorioDeChuvasDTO relatorio, IQueryable<Fazenda> queryFazendas, int numeroDeColunas)
        {
            relatorio.Grupos = new List<RelatorioDeChuvasDTO.Grupo>();
            var fazendas = queryFazendas.ToList();
            foreach (var fazenda in fazendas)
            {
                var grupo = new RelatorioDeChuvasDTO.Grupo();
                grupo.IdFazenda = fazenda.id;
                grupo.NomeDaFazenda = fazenda.Nome;
                grupo.Valor = new int?[numeroDeColunas];
                relatorio.Grupos.Add(grupo);
            }
        }

        /// <summary>
        /// Rows go into groups already created by carregaGrupos. A group whose farm has no gauges
        /// ends up with an empty Itens list.
        /// </summary>
        private void carregaItens(RelatorioDeChuvasDTO relatorio, IQueryable<Pluviometro> queryPluviometros, IQueryable<Chuva> queryChuvas, DateTime dataInicial, string frequencia, int numeroDeColunas)
        {
            var lookupPluviometros = queryPluviometros.ToLookup(p => p.IdFazenda);
            var lookupChuvas = queryChuvas.ToLookup(c => c.IdPluviometro);

            foreach (var grupo in relatorio.Grupos)
            {
                grupo.Itens = new List<RelatorioDeChuvasDTO.Item>();

                if (!lookupPluviometros.Contains(grupo.IdFazenda))
                    continue;

                var pluviometros = lookupPluviometros[grupo.IdFazenda];
                foreach (var pluviometro in pluviometros)
                {
                    // An inactive gauge is listed only if it has rain records in the window, even
                    // when those records have null values. An active gauge is always listed, even
                    // with no records.
                    if (!pluviometro.Ativo && !lookupChuvas.Contains(pluviometro.Id))
                        continue;

                    var item = new RelatorioDeChuvasDTO.Item();
                    item.IdPluviometro = pluviometro.Id;
                    item.NomeDoPluviometro = pluviometro.Nome;
                    item.Valor = new int?[numeroDeColunas];
                    grupo.Itens.Add(item);

                    if (!lookupChuvas.Contains(pluviometro.Id))
                        continue;
                    var chuvas = lookupChuvas[pluviometro.Id];
                    foreach (var chuva in chuvas)
                    {
                        // Null readings leave the column and the accumulated total untouched, so a
                        // column stays null until a real value arrives.
                        if (chuva.Valor == null)
                            continue;
                        var coluna = frequencia == "Diária" ? dataInicial.DiferencaEmDias(chuva.Data) : dataInicial.DiferencaEmMeses(chuva.Data) - 1;
                        // A record whose computed column falls outside 0 to numeroDeColunas - 1 is
                        // dropped rather than risking an out-of-range index.
                        if (coluna < 0 || coluna > numeroDeColunas - 1)
                            continue;

                        // Several records landing in the same column are summed. For example,
                        // readings of 5 and 3 in one column give 8, and ValorAcumulado adds every
                        // counted reading across all columns.
                        item.Valor[coluna] = item.Valor[coluna] == null ? chuva.Valor : item.Valor[coluna] + chuva.Valor;
                        item.ValorAcumulado = item.ValorAcumulado == null ?
                            chuva.Valor : item.ValorAcumulado + chuva.Valor;
                    }
                }
            }
        }
    }
}
