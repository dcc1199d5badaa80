/*
 * Builds a LogContabilDTO for a date range by materializing the items returned by recuperaItens
 * for that range into its item list.
 */
using System;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class LogContabilReader : BasicReader
    {
        public LogContabilDTO GeraRelatorio(DateTime dataInicial, DateTime dataFinal)
        {
            var retorno = new LogContabilDTO();
            var itens    = recuperaItens(dataInicial, dataFinal);
            retorno.Itens = itens.ToList();
            return retorno;
        }
    }
}
