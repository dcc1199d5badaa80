using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeResultadoDeContratosReader
    {
        /// <summary>Each month of the report (demonstrativo.Meses, at most 12) in its column of the analytic accounts: the realised entries
        /// (no forecasts) of the companies the user may see, valued in the account's nature (credits less debits on a CREDORA one, debits
        /// less credits on the others), and their sum in ValorTotal.</summary>
        private void carregaValores(Movimento hierarquia, FiltroDoDemonstrativoDeResultadoDeContratosDTO filtro)
        {
            if (demonstrativo.Meses.Count > 12)
                throw new Exception("O período do demonstrativo não pode passar de 12 meses!");

            var inicio = new MyMonthAndYear(demonstrativo.Meses.First());
            var dataInicial = new DateTime(inicio.Ano, inicio.Mes, 1);
            var dataFinal = dataInicial.AddMonths(demonstrativo.Meses.Count);
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            var valores = (from partida in Db.GetTable<PartidaContabil>()
                           where partida.DataReferencia >= dataInicial && partida.DataReferencia < dataFinal
                              && !partida.IsPrevisao && idsEmpresas.Contains(partida.IdEmpresa)
                           group partida by new { partida.IdContaContabil, partida.DataReferencia.Year, partida.DataReferencia.Month, partida.Natureza } into grupo
                           select new { grupo.Key.IdContaContabil, grupo.Key.Year, grupo.Key.Month, grupo.Key.Natureza, Valor = grupo.Sum(p => p.Valor) })
                          .ToList().ToLookup(v => v.IdContaContabil);

            foreach (var analitica in hierarquia.Movimentos.SelectMany(g => g.Movimentos).SelectMany(s => s.Movimentos))
            {
                var colunas = new decimal[12];
                foreach (var v in valores[analitica.IdConta])
                    colunas[(v.Year - dataInicial.Year) * 12 + v.Month - dataInicial.Month] += (v.Natureza == "CREDITO") == (analitica.Natureza == "CREDORA") ? v.Valor : -v.Valor;
                analitica.Valor01 = colunas[0]; analitica.Valor02 = colunas[1]; analitica.Valor03 = colunas[2]; analitica.Valor04 = colunas[3];
                analitica.Valor05 = colunas[4]; analitica.Valor06 = colunas[5]; analitica.Valor07 = colunas[6]; analitica.Valor08 = colunas[7];
                analitica.Valor09 = colunas[8]; analitica.Valor10 = colunas[9]; analitica.Valor11 = colunas[10]; analitica.Valor12 = colunas[11];
                analitica.ValorTotal = colunas.Sum();
            }
        }
    }
}
