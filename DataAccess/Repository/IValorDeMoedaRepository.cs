/*
 * Contract for ValorDeMoedaBO lookups; the two UsandoPool queries take no moeda id, which only
 * ConsultaValor and CriaPool receive.
 */
using System;
using Domain.Financeiro;
namespace DataAccess.Repository
{
    public interface IValorDeMoedaRepository
    {
            ValorDeMoedaBO ConsultaValorMaisRecenteUsandoPool();
        ValorDeMoedaBO ConsultaValorUsandoPool(DateTime data, int diasDeTolerancia);
        void CriaPool(int idMoeda, DateTime dataInicial, DateTime dataFinal);
        ValorDeMoedaBO ConsultaValor(int idMoeda, DateTime data);
}
}
