/*
 * Lists every payroll event together with the distinct ledger accounts those events reference.
 * ListaEventos loads all events through the QueryEventos projection, then walks each event's
 * nineteen nullable account ids. Each distinct id is resolved once through the repository's
 * ContasContabeis, and the results are collected in a Contas list alongside the events. A
 * dictionary keyed by account id, shared with the local helper, keeps repeated ids from causing
 * extra lookups or duplicate entries.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class EventosDeFolhaDePagamentoReader : BasicReader
    {
        /// <summary>
        /// Used here only to resolve account details by id. A new Repositorio is created with each
        /// reader instance.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Same columns as the single-event projection, minus TimeStamp, shaped into the list DTO's
        /// Evento type.
        /// </summary>
        public IQueryable<EventosDeFolhaDePagamentoDTO.Evento> QueryEventos
        {
            get
            {
                return Db.GetTable<EventoDeFolhaDePagamentoEntity>().Select(evento => new EventosDeFolhaDePagamentoDTO.Evento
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
                });
            }
        }

        public EventosDeFolhaDePagamentoDTO ListaEventos()
        {
            // Events are materialized once here, so the loop below reads them from memory, not
            // from the database.
            var eventos = new EventosDeFolhaDePagamentoDTO
            {
                Eventos = QueryEventos.ToList(),
                Contas = new List<EventosDeFolhaDePagamentoDTO.Conta>()
            };

            // Records account ids already resolved, so each account appears once in Contas however
            // many events share it.
            var contasDic = new Dictionary<int, EventosDeFolhaDePagamentoDTO.Conta>();

            // Two events that both credit account 7 produce one Contas entry and one repository
            // lookup, not two.
            foreach (var evento in eventos.Eventos)
            {
                buscaConta(evento.IdContaCreditoLiquidoAPagar);
                buscaConta(evento.IdContaDebitoSalarioMensal);
                buscaConta(evento.IdContaDebitoDecimoTerceiro);
                buscaConta(evento.IdContaDebitoProLabore);
                buscaConta(evento.IdContaDebitoAdtoSalario);
                buscaConta(evento.IdContaDebitoAdtoDecimoTerceiro);
                buscaConta(evento.IdContaDebitoFerias);
                buscaConta(evento.IdContaDebitoRescisao);
                buscaConta(evento.IdContaDebitoAutonomos);
                buscaConta(evento.IdContaDebitoTributo);
                buscaConta(evento.IdContaCreditoSalarioMensal);
                buscaConta(evento.IdContaCreditoDecimoTerceiro);
                buscaConta(evento.IdContaCreditoProLabore);
                buscaConta(evento.IdContaCreditoAdtoSalario);
                buscaConta(evento.IdContaCreditoAdtoDecimoTerceiro);
                buscaConta(evento.IdContaCreditoFerias);
                buscaConta(evento.IdContaCreditoRescisao);
                buscaConta(evento.IdContaCreditoAutonomos);
                buscaConta(evento.IdContaCreditoTributo);
            }
            return eventos;
            // Local function that captures eventos and contasDic. Null ids are skipped, so events
            // with unset accounts add nothing.
            void buscaConta(int? idConta)
            {
                if (idConta.HasValue && !contasDic.ContainsKey(idConta.Value))
                {
                    // One repository call per distinct id, so the cost grows with the number of
                    // distinct accounts, not with the number of events.
                    var conta = repositorio.ContasContabeis.ConsultaConta(idConta.Value);
                    // If ConsultaConta returns null, the id still gets an entry, with null
                    // Classificacao and Nome and CodigoReduzido 0, so callers keep the id rather
                    // than losing it.
                    var contaDTO = new EventosDeFolhaDePagamentoDTO.Conta
                    {
                        Classificacao = conta?.Classificacao,
                        CodigoReduzido = conta?.CodigoReduzido ?? 0,
                        Id = idConta.Value,
                        Nome = conta?.Nome
                    };
                    contasDic.Add(idConta.Value, contaDTO);
                    // Contas keeps first-seen order: the events' order, then the order of the
                    // calls above.
                    eventos.Contas.Add(contaDTO);
                }
            }
        }
    }
}
