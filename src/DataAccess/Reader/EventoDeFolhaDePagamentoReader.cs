/*
 * Looks up a single payroll event by numeric id or by code. It projects event rows into a DTO
 * carrying the event's category, type, active flag, TimeStamp and all of its debit and credit
 * account ids. Both lookups filter the same projected query and return null when no row matches.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public class EventoDeFolhaDePagamentoReader : BasicReader
    {
        /// <summary>
        /// Deferred projection shared by both ConsultaEvento overloads. Each overload appends its
        /// own filter, so only the matching row's columns are fetched.
        /// </summary>
        public IQueryable<EventoDeFolhaDePagamentoDTO> QueryEventos
        {
            get
            {
                return Db.GetTable<EventoDeFolhaDePagamentoEntity>().Select(evento => new EventoDeFolhaDePagamentoDTO
                {
                    Categoria = evento.Categoria,
                    Codigo = evento.Codigo,
                    Id = evento.Id,
                    IsAtivo = evento.IsAtivo,
                    Nome = evento.Nome,
                    Tipo = evento.Tipo,
                    IdContaCreditoLiquidoAPagar = evento.IdContaCreditoLiquidoAPagar,
                    IdContaDebitoSalarioMensal = evento.IdContaDebitoSalarioMensal,
                    IdContaDebitoDecimoTerceiro = evento.IdContaDebitoDecimoTerceiro,
                    IdContaDebitoProLabore = evento.IdContaDebitoProLabore,
                    IdContaDebitoAdtoSalario = evento.IdContaDebitoAdtoSalario,
                    IdContaDebitoAdtoDecimoTerceiro = evento.IdContaDebitoAdtoDecimoTerceiro,
                    IdContaDebitoFerias = evento.IdContaDebitoFerias,
                    IdContaDebitoRescisao = evento.IdContaDebitoRescisao,
                    IdContaDebitoAutonomos = evento.IdContaDebitoAutonomos,
                    IdContaDebitoTributo = evento.IdContaDebitoTributo,
                    IdContaCreditoSalarioMensal = evento.IdContaCreditoSalarioMensal,
                    IdContaCreditoDecimoTerceiro = evento.IdContaCreditoDecimoTerceiro,
                    IdContaCreditoProLabore = evento.IdContaCreditoProLabore,
                    IdContaCreditoAdtoSalario = evento.IdContaCreditoAdtoSalario,
                    IdContaCreditoAdtoDecimoTerceiro = evento.IdContaCreditoAdtoDecimoTerceiro,
                    IdContaCreditoFerias = evento.IdContaCreditoFerias,
                    IdContaCreditoRescisao = evento.IdContaCreditoRescisao,
                    IdContaCreditoAutonomos = evento.IdContaCreditoAutonomos,
                    IdContaCreditoTributo = evento.IdContaCreditoTributo,
                    TimeStamp = evento.TimeStamp
                });
            }
        }

        public EventoDeFolhaDePagamentoDTO ConsultaEvento(int idEvento)
        {
            // FirstOrDefault yields null for an unknown id, so callers must check the result
            // before using it.
            return QueryEventos.FirstOrDefault(e => e.Id == idEvento);
        }

        public EventoDeFolhaDePagamentoDTO ConsultaEvento(string codigo)
        {
            // Trimming and upper-casing both sides makes the match ignore surrounding spaces and
            // letter case, so " fer01 " finds an event stored as "FER01". If several codes
            // normalize to the same text, the first row the database returns is used, with no
            // ordering applied.
            return QueryEventos.FirstOrDefault(e => e.Codigo.Trim().ToUpper() == codigo.Trim().ToUpper());
        }
    }
}
