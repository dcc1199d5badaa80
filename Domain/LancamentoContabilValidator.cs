using System;
using System.Linq;
using Domain.interfaces;

namespace Domain
{
    /// <summary>
    /// Keeps accounting entries dated on or before the limit date (system parameter DATA_LIMITE_LANCAMENTOS_CONTABEIS) from being
    /// written or deleted, unless the user holds an authorisation in force whose reference period covers the date.
    /// Forecasts (previsões) are not bound by the limit.
    /// </summary>
    public class LancamentoContabilValidator
    {
        private readonly IRepositorio repositorio;

        public LancamentoContabilValidator(IRepositorio repositorio)
        {
            this.repositorio = repositorio;
        }

        public void Valida(DateTime dataDeReferencia, int idUsuario, bool isPrevisao)
        {
            if (isPrevisao) return;
            var limite = repositorio.ParametrosDeSistema.ValorDeParametroAsNullableDateTime("DATA_LIMITE_LANCAMENTOS_CONTABEIS");
            if (limite == null || dataDeReferencia.Date > limite.Value.Date) return;
            var autorizado = repositorio.AutorizacoesDeLancamentoForaDoPrazo.ListaAutorizacoesVigentes(idUsuario)
                .Any(a => a.DataDeReferenciaInicial.Date <= dataDeReferencia.Date && a.DataDeReferenciaFinal.Date >= dataDeReferencia.Date);
            if (!autorizado)
                throw new Exception(string.Format("Lançamento fora do prazo: a data {0:dd/MM/yyyy} não é posterior à data limite para lançamentos contábeis ({1:dd/MM/yyyy})!", dataDeReferencia, limite));
        }
    }
}
