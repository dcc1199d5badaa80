/*
 * Maps general events between business object and entity the same way, with single save, batch
 * save and a list of unprocessed events. SalvaEventos reads all the rows it must update in one
 * query. It then walks the batch, inserting Id 0 objects and updating the rest from that preloaded
 * set, so many updates cost one read instead of one per event. Nothing here submits: inserts are
 * only queued with InsertOnSubmit, and updates change loaded entities.
 */
using DataAccess.Context;using DataAccess.Entity;using Domain.Evento;using Domain.interfaces;using System;using System.Collections.Generic;using System.Data.Linq;using System.Linq;using System.Text;
using Constants;
namespace DataAccess.Repository
{    public class EventoRepository : RepositoryBase, IEventoRepository    {        private readonly Table<EventoEntity> table = WorkingUnit.GetDb().GetTable<EventoEntity>();
        /// <summary>
        /// Shared by every save path, so new and existing rows are filled with identical columns.
        /// </summary>
        void adapta(EventoBO bo, EventoEntity entity)        {            entity.Classe     = bo.Classe;            entity.Dados      = bo.Dados;            entity.DataEHoraDoProcessamento = bo.DataEHoraDoProcessamento;
            entity.DataEHoraDaCriacao = bo.DataEHoraDaCriacao;            entity.DataEHoraDoProcessamento = bo.DataEHoraDoProcessamento;            entity.Id         = bo.Id;            entity.IdOrigem   = bo.IdOrigem;            entity.IdUsuario  = bo.IdUsuario;            entity.Origem     = bo.Origem;            Copia(bo.TimeStamp, entity.TimeStamp);        }

        IQueryable<EventoBO> QueryEventos
        {
            get
            {
                return Db.GetTable<EventoEntity>().Select<EventoEntity, EventoBO>(evento => new EventoBO()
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
        }

        /// <summary>
        /// An Id of 0 means new. Any other Id must already exist, or an exception naming that Id is
        /// thrown before the entity is touched.
        /// </summary>
        public void SalvaEvento(EventoBO evento)        {            if (evento.Id == 0)            {                var entity = new EventoEntity();                adapta(evento, entity);                entity.PropertyChanged += evento.EntityChanged;                table.InsertOnSubmit(entity);            }            else            {
                EventoEntity entity = (from a in table.Cast<EventoEntity>() where a.Id == evento.Id select a).FirstOrDefault();                if(entity == null)                {                    throw new Exception(String.Format("Evento {0} não encontrado", evento.Id));                }                adapta(evento, entity);                entity.PropertyChanged += evento.EntityChanged;            }        }
        /// <summary>
        /// Salva um lote de eventos, inserindo ou atualizando cada um, agilizando a consulta por IDs e substituindo dezenas de salvamentos numa mesma transação
        /// </summary>
        public void SalvaEventos(IEnumerable<EventoBO> eventos)
        {
            // Deferred query over the input that keeps only positive Ids. An object with a
            // negative Id is therefore never looked up and fails below as not found.
            IEnumerable<int> ids = (from e in eventos where e.Id>0 select e.Id);
            // Contains on the Id list becomes a single database query. For example, a batch with
            // Ids 0, 5, 7 fetches rows 5 and 7 together, keyed by Id for the lookups below.
            Dictionary<int,EventoEntity> daBase = (from e in Db.GetTable<EventoEntity>().Cast<EventoEntity>() where ids.Contains(e.Id) 
                                                   select e).ToDictionary(e => e.Id);
            foreach (var evento in eventos)
            {
                if (evento.Id == 0)
                {
                    var entity = new EventoEntity();
                    adapta(evento, entity);
                    entity.PropertyChanged += evento.EntityChanged;
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // Checking ContainsKey first turns a missing row into the descriptive
                    // exception below instead of a KeyNotFoundException.
                    EventoEntity entity = daBase.ContainsKey(evento.Id) ? daBase[evento.Id] : null;
                    if (entity == null)
                    {
                        // Throwing mid-batch leaves earlier events already queued or modified.
                        // With Ids 0, 5, 9 and no row 9, the insert for 0 and the changes to 5
                        // remain pending.
                        throw new Exception(String.Format("Evento {0} não encontrado", evento.Id));
                    }
                    adapta(evento, entity);
                    // Subscribing after adapta means the copy's own assignments are not reported
                    // to the handler.
                    entity.PropertyChanged += evento.EntityChanged;
                }
            }
        }
        public List<EventoBO> ListaEventosNaoProcessados()        {
            // Unprocessed means a null processing date. Ordering by Id gives callers the same
            // sequence on every call.
            return QueryEventos.Where(a => a.DataEHoraDoProcessamento == null).OrderBy(a => a.Id).ToList();
        }    }
}
