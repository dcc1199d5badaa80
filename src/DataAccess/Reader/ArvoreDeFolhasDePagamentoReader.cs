/*
 * Builds a year, month and payroll-category tree from the distinct combinations found in the
 * payroll table. The query groups and orders by year, month and category. The loop then walks that
 * sorted list once, opening a year node when the year changes and a month node when the month
 * changes, so it relies on that order.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using System.Collections.Generic;

namespace DataAccess.Reader
{
    public class ArvoreDeFolhasDePagamentoReader : BasicReader
    {
        public ArvoreDeFolhasDePagamentoDTO ConsultaArvore()
        {
            var resumos = Db.GetTable<FolhaDePagamentoEntity>()
                .GroupBy(folha => new { folha.DataDeReferencia.Year, folha.DataDeReferencia.Month, folha.Categoria })
                .OrderBy(grupo => grupo.Key.Year).ThenBy(grupo => grupo.Key.Month).ThenBy(grupo => grupo.Key.Categoria)
                .Select(grupo => new Resumo { Ano = grupo.Key.Year, Mes = grupo.Key.Month, Categoria = grupo.Key.Categoria });

            // Runs the query once. An empty table leaves Anos empty.
            var lista = resumos.ToList();

            var arvore = new ArvoreDeFolhasDePagamentoDTO { Anos = new List<ArvoreDeFolhasDePagamentoDTO.AnoDTO>() };
            ArvoreDeFolhasDePagamentoDTO.AnoDTO ano = null;
            ArvoreDeFolhasDePagamentoDTO.MesDTO mes = null;

            foreach (var item in lista)
            {
                // Example: (2020,1,A), (2020,1,B), (2020,2,A), (2021,1,A) gives 2020 with month 1
                // [A, B] and month 2 [A], then 2021 with month 1 [A].
                if (ano == null || ano.Ano != item.Ano)
                {
                    ano = new ArvoreDeFolhasDePagamentoDTO.AnoDTO { Ano = item.Ano, Meses = new List<ArvoreDeFolhasDePagamentoDTO.MesDTO>() };
                    arvore.Anos.Add(ano);

                    // A new year always opens its first month here, so mes is never null when the
                    // branches below run.
                    mes = new ArvoreDeFolhasDePagamentoDTO.MesDTO { Mes = item.Mes, Categorias = new List<string>() };
                    mes.Categorias.Add(item.Categoria);
                    ano.Meses.Add(mes);
                }
                else if (mes.Mes != item.Mes)
                {
                    mes = new ArvoreDeFolhasDePagamentoDTO.MesDTO { Mes = item.Mes, Categorias = new List<string>() };
                    mes.Categorias.Add(item.Categoria);
                    ano.Meses.Add(mes);
                }
                else
                    mes.Categorias.Add(item.Categoria);

            }

            return arvore;
        }

        private class Resumo
        {
            public int Ano { get; set; }
            public int Mes { get; set; }
            public string Categoria { get; set; }
        }
    }
}
