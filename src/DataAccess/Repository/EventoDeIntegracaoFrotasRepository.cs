/*
 * Maps fleet integration events between the business object and its LINQ to SQL entity, for saving
 * them and for listing those still waiting to be processed. SalvaEvento checks the object's Id.
 * When it is 0, a new entity is queued with InsertOnSubmit. Otherwise the row with that Id is
 * loaded from the table field and overwritten through adapta, and an exception is thrown if that
 * row is absent. Either way, the object's EntityChanged handler is attached to the entity after
 * the copy.
 */
using DataAccess.Context;using DataAccess.Entity;using Domain.Evento;using Domain.interfaces;using System;using System.Collections.Generic;using System.Data.Linq;using System.Linq;using System.Text;
using Constants;  using Domain.Frotas;
namespace DataAccess.Repository
{    public class EventoDeIntegracaoFrotasRepository : RepositoryBase, IEventoDeIntegracaoFrotasRepository    {        private readonly Table<EventoDeIntegracaoDORNEVOEntity> table = WorkingUnit.GetDb().GetTable<EventoDeIntegracaoDORNEVOEntity>();        void adapta(EventoDeIntegracaoFrotasBO bo, EventoDeIntegracaoDORNEVOEntity entity)        {            entity.Classe     = bo.Classe;            entity.Dados      = bo.Dados;            entity.DataEHoraDoProcessamento = bo.DataEHoraDoProcessamento;
            // Id is copied as well, so an updated row keeps the key it was found by. TimeStamp is
            // passed to Copia instead of being assigned.
            entity.DataEHoraDaCriacao = bo.DataEHoraDaCriacao;            entity.DataEHoraDoProcessamento = bo.DataEHoraDoProcessamento;            entity.Id         = bo.Id;            entity.IdOrigem   = bo.IdOrigem;            entity.IdUsuario  = bo.IdUsuario;            entity.Origem     = bo.Origem;            Copia(bo.TimeStamp, entity.TimeStamp);        }

        IQueryable<EventoDeIntegracaoFrotasBO> QueryEventos
        {
            get
            {
                // The projection is composed into the query, so filters added later, as in
                // ListaEventosNaoProcessados, run in the database rather than in memory.
                return Db.GetTable<EventoDeIntegracaoDORNEVOEntity>().Select<EventoDeIntegracaoDORNEVOEntity, EventoDeIntegracaoFrotasBO>(evento => new EventoDeIntegracaoFrotasBO()
                {
                    Classe = evento.Classe,
                    Dados = evento.Dados,
                    DataEHoraDaCriacao = evento.DataEHoraDaCriacao,
                    DataEHoraDoProcessamento = evento.DataEHoraDoProcessamento,
                    Id = evento.Id,
                    IdOrigem = evento.IdOrigem,
                    IdUsuario = evento.IdUsuario,
                    Origem = evento.Origem,
                    TimeStamp = evento.TimeStamp
                });
            }
        }        public void SalvaEvento(EventoDeIntegracaoFrotasBO evento)        {            if (evento.Id == 0)            {                var entity = new EventoDeIntegracaoDORNEVOEntity();                adapta(evento, entity);                entity.PropertyChanged += evento.EntityChanged;                table.InsertOnSubmit(entity);            }            else            {               EventoDeIntegracaoDORNEVOEntity entity = (from a in table.Cast<EventoDeIntegracaoDORNEVOEntity>() where a.Id == evento.Id select a).FirstOrDefault();                if(entity == null)                {                    throw new Exception(String.Format("Evento {0} não encontrado", evento.Id));                }                adapta(evento, entity);                entity.PropertyChanged += evento.EntityChanged;            }        }
        public List<EventoDeIntegracaoFrotasBO> ListaEventosNaoProcessados()        {
                // An event counts as unprocessed only while its processing date is null. Results
                // come back lowest Id first, e.g. pending Ids 9, 4, 7 are listed as 4, 7, 9.
                return QueryEventos.Where(a => a.DataEHoraDoProcessamento == null).OrderBy(a => a.Id).ToList();
         }    }
}
