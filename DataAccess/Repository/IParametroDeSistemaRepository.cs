/*
 * Contract for ParametroDeSistemaBO settings, looked up by id or name, or listed in full. The
 * ValorDeParametro family reads a value by name as a string or converted to int, nullable int,
 * decimal, bool, nullable DateTime or an int list; another call returns the withholding DTO.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.Administracao;

namespace DataAccess.Repository
{
    public interface IParametroDeSistemaRepository
    {
        ParametroDeSistemaBO ConsultaParametro(int idParametro);

        ParametroDeSistemaBO ConsultaParametro(string nome);

        ParametrosDasRetencoesDeImpostosDTO ConsultaParametrosDasRetencoesDeImpostos();

        string ValorDeParametro(string nome);

        int ValorDeParametroAsInt(string nome);

        int? ValorDeParametroAsNulableInt(string nome);

        decimal ValorDeParametroAsDecimal(string nome);

        bool ValorDeParametroAsBool(string nome);

        System.DateTime? ValorDeParametroAsNullableDateTime(string nome);

        List<int> ValorDeParametroAsIntList(string nome);

        List<ParametroDeSistemaBO> ListaParametros();
    }
}
