/*
 * Reads, saves and deletes payroll events through the LINQ to SQL context `Db`, moving data
 * between `EventoDeFolhaDePagamentoEntity` rows and `EventoDeFolhaDePagamentoBO` objects.
 * `QueryEventos` is the one read path, and both `ListaEventos` and `ConsultaEvento` build on it.
 * `SalvaEvento` and `ExcluiEventos` only queue inserts, updates or deletes on the table. The
 * database changes when the context submits them.
 */
using Domain;
using Domain.Contabilidade;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Filters;
using System.Data.Linq.SqlClient;
using DataAccess.MobileEntity;
using DataAccess.SyncService;
using DataAccess.Transaction;
using Domain.VendaCondicionada;
using System.Data.SqlTypes;
using static Domain.Enum.StatusServicoEnum;
using static Domain.Enum.CondicionanteTipoEnum;
using Domain.VendaCondicionada.DTOs;
using Domain.Servico;
using Domain.Enum;
using Domain.MobileBO;
using DataAccess.Generic;
using Infra.Extensions;
using Domain.Contabilidade.Report;
using Domain.Relatorio.ServicoPorNotaFiscal;
using Domain.Precification.Report;
using Domain.Precification;
using Domain.Interfaces.Repository;
using Domain.Extensions;

namespace DataAccess.Repository
{
    public class EventoDeFolhaDePagamentoRepository : RepositoryBase, IEventoDeFolhaDePagamentoRepository
    {
        #region Metodo Publico

        public IQueryable<EventoDeFolhaDePagamentoBO> QueryEventos
        {
            get
            {
                // The projection stays an IQueryable, so filters that callers add are translated
                // into the same SQL query. The general credit and debit account columns are left
                // out of the projection, and `SalvaEvento` always writes them as null.
                return Db.GetTable<EventoDeFolhaDePagamentoEntity>().Select(evento =>
                    new EventoDeFolhaDePagamentoBO
                    {
                        Id = evento.Id,
                        Nome = evento.Nome,
                        Tipo = evento.Tipo,
                        Codigo = evento.Codigo,
                        Categoria = evento.Categoria,
                        IsAtivo = evento.IsAtivo,
                        IdContaCreditoLiquidoAPagar = evento.IdContaCreditoLiquidoAPagar,
                        IdContaCreditoSalarioMensal = evento.IdContaCreditoSalarioMensal,
                        IdContaCreditoDecimoTerceiro = evento.IdContaCreditoDecimoTerceiro,
                        IdContaCreditoProLabore = evento.IdContaCreditoProLabore,
                        IdContaCreditoAdtoSalario = evento.IdContaCreditoAdtoSalario,
                        IdContaCreditoAdtoDecimoTerceiro = evento.IdContaCreditoAdtoDecimoTerceiro,
                        IdContaCreditoFerias = evento.IdContaCreditoFerias,
                        IdContaCreditoRescisao = evento.IdContaCreditoRescisao,
                        IdContaCreditoAutonomos = evento.IdContaCreditoAutonomos,
                        IdContaCreditoTributo = evento.IdContaCreditoTributo,
                        IdContaDebitoSalarioMensal = evento.IdContaDebitoSalarioMensal,
                        IdContaDebitoDecimoTerceiro = evento.IdContaDebitoDecimoTerceiro,
                        IdContaDebitoProLabore = evento.IdContaDebitoProLabore,
                        IdContaDebitoAdtoSalario = evento.IdContaDebitoAdtoSalario,
                        IdContaDebitoAdtoDecimoTerceiro = evento.IdContaDebitoAdtoDecimoTerceiro,
                        IdContaDebitoFerias = evento.IdContaDebitoFerias,
                        IdContaDebitoRescisao = evento.IdContaDebitoRescisao,
                        IdContaDebitoAutonomos = evento.IdContaDebitoAutonomos,
                        IdContaDebitoTributo = evento.IdContaDebitoTributo,
                        TimeStamp = evento.TimeStamp
                    });
            }
        }
        public List<EventoDeFolhaDePagamentoBO> ListaEventos()
        {
            // Runs the query with no filter, so every event comes back, active or not.
            return QueryEventos.ToList();
        }
        public EventoDeFolhaDePagamentoBO ConsultaEvento(int idEvento)
        {
            // Returns null when no event has this id, so callers must check the result.
            return QueryEventos.FirstOrDefault(e => e.Id == idEvento);
        }
        public void SalvaEvento(EventoDeFolhaDePagamentoBO evento)
        {
            var tabela = Db.GetTable<EventoDeFolhaDePagamentoEntity>();

            // An Id of 0 marks a new event; any other value must match an existing row.
            if (evento.Id == 0) //INSERT
            {
                var entity = new EventoDeFolhaDePagamentoEntity();
                // Values are copied before the handler is attached, so the assignments in
                // `InfoBOToEntity` do not notify the business object.
                InfoBOToEntity(entity);
                // After this, property changes on the entity, including ones made during submit,
                // are reported to `evento.EntityChanged`.
                entity.PropertyChanged += evento.EntityChanged;
                tabela.InsertOnSubmit(entity);
            }
            else //UPDATE
            {
                // The row is loaded and tracked by the context, so the assignments that follow
                // become an update on submit.
                var entity = tabela.Cast<EventoDeFolhaDePagamentoEntity>().Where(e => e.Id == evento.Id).FirstOrDefault();

                if (entity == null)
                    throw new Exception("Evento não encontrado!");

                InfoBOToEntity(entity);
                entity.PropertyChanged += evento.EntityChanged;
            }

            // Local function that captures `evento` and copies its fields onto whichever entity is
            // passed in, so insert and update share one mapping.
            void InfoBOToEntity(EventoDeFolhaDePagamentoEntity entidade)
            {
                entidade.Categoria = evento.Categoria;
                entidade.Codigo = evento.Codigo;
                // The two general account columns are cleared on every save. Only the per-category
                // credit and debit accounts below keep values.
                entidade.IdContaContabilACreditar = null;
                entidade.IdContaContabilADebitar = null;
                entidade.IdContaCreditoAdtoDecimoTerceiro = evento.IdContaCreditoAdtoDecimoTerceiro;
                entidade.IdContaCreditoAdtoSalario = evento.IdContaCreditoAdtoSalario;
                entidade.IdContaCreditoAutonomos = evento.IdContaCreditoAutonomos;
                entidade.IdContaCreditoDecimoTerceiro = evento.IdContaCreditoDecimoTerceiro;
                entidade.IdContaCreditoFerias = evento.IdContaCreditoFerias;
                entidade.IdContaCreditoLiquidoAPagar = evento.IdContaCreditoLiquidoAPagar;
                entidade.IdContaCreditoProLabore = evento.IdContaCreditoProLabore;
                entidade.IdContaCreditoRescisao = evento.IdContaCreditoRescisao;
                entidade.IdContaCreditoSalarioMensal = evento.IdContaCreditoSalarioMensal;
                entidade.IdContaCreditoTributo = evento.IdContaCreditoTributo;
                entidade.IdContaDebitoAdtoDecimoTerceiro = evento.IdContaDebitoAdtoDecimoTerceiro;
                entidade.IdContaDebitoAdtoSalario = evento.IdContaDebitoAdtoSalario;
                entidade.IdContaDebitoAutonomos = evento.IdContaDebitoAutonomos;
                entidade.IdContaDebitoDecimoTerceiro = evento.IdContaDebitoDecimoTerceiro;
                entidade.IdContaDebitoFerias = evento.IdContaDebitoFerias;
                entidade.IdContaDebitoProLabore = evento.IdContaDebitoProLabore;
                entidade.IdContaDebitoRescisao = evento.IdContaDebitoRescisao;
                entidade.IdContaDebitoSalarioMensal = evento.IdContaDebitoSalarioMensal;
                entidade.IdContaDebitoTributo = evento.IdContaDebitoTributo;
                entidade.IsAtivo = evento.IsAtivo;
                entidade.Nome = evento.Nome;
                entidade.Tipo = evento.Tipo;
                // The business object's timestamp and the entity's timestamp are handed to
                // `Copia`. Its effect depends on that method.
                Copia(evento.TimeStamp, entidade.TimeStamp);
            }
        }
        public void ExcluiEventos(IEnumerable<int> idsEventos)
        {
            var tabela = Db.GetTable<EventoDeFolhaDePagamentoEntity>();
            // The id list is translated into an IN filter. Ids with no matching row simply produce
            // fewer entities.
            var entities = tabela.Cast<EventoDeFolhaDePagamentoEntity>().Where(e => idsEventos.Contains(e.Id)).ToList();

            // The list of ids is enumerated a second time here. Duplicate ids also trip this
            // check: for ids {3, 3}, one row is found, 1 < 2, and the method throws even though
            // event 3 exists. An empty list gives 0 < 0, so nothing is thrown and nothing is
            // deleted.
            if (entities.Count < idsEventos.Count())
                throw new Exception("Evento(s) não encontrado(s)!");

            // Queues deletion of all found rows together. The check above has already passed, so
            // either every requested event is queued for deletion or none is.
            tabela.DeleteAllOnSubmit(entities);
        }
        #endregion

    }
}
