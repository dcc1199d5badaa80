/*
 * Lists, stages and deletes technical-loss records, each one an item, storage location, batch,
 * date, percentage and quantity. Listing filters by an optional date range and projects rows
 * straight into DTOs. Saving copies a business object onto an entity and subscribes the object's
 * `EntityChanged` to the entity's `PropertyChanged`. It does not call `SubmitChanges`, so the
 * change stays pending in `Db` until a submit elsewhere. Deleting submits at once.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Collections.Generic;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using Domain.Estoques;

namespace DataAccess.Repository
{
    public class QuebraTecnicaRepository : RepositoryBase, IQuebraTecnicaRepository
    {
        public List<QuebraTecnicaDTO> ListaQuebrasTecnicas(DateTime? dataInicial, DateTime? dataFinal)
        {
            // A null bound leaves that side open, and both bounds are inclusive. With only
            // `dataFinal` set, every record up to and including that date is returned.
            IQueryable<QuebraTecnicaEntity> queryQuebras = Db.GetTable<QuebraTecnicaEntity>().Where(b => (dataInicial == null || b.Data >= dataInicial) && (dataFinal == null || b.Data <= dataFinal));
            return montaQuebrasTecnicas(queryQuebras);
        }

        public void SalvaQuebraTecnica(QuebraTecnicaBO quebraTecnica)
        {
            Table<QuebraTecnicaEntity> tabela = Db.GetTable<QuebraTecnicaEntity>();
            // Id 0 means a new record; otherwise the stored row with that id is loaded and
            // overwritten.
            if (quebraTecnica.Id == 0)
            {
                QuebraTecnicaEntity entity = new QuebraTecnicaEntity();
                montaEntity(quebraTecnica, entity);
                // Subscribing before the insert lets the business object receive later property
                // changes on this entity, such as values set during a submit.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(quebraTecnica.EntityChanged);
                tabela.InsertOnSubmit(entity);
            }
            else
            {
                IQueryable<QuebraTecnicaEntity> queryView = tabela as IQueryable<QuebraTecnicaEntity>;
                QuebraTecnicaEntity entity = queryView.Where(q => q.Id == quebraTecnica.Id).FirstOrDefault();
                montaEntity(quebraTecnica, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(quebraTecnica.EntityChanged);
            }
        }

        public void ExcluiQuebrasTecnicas(IEnumerable<int> idsQuebrasTecnicas)
        {
            IQueryable<QuebraTecnicaEntity> queryQuebras = Db.GetTable<QuebraTecnicaEntity>() as IQueryable<QuebraTecnicaEntity>;
            // `Contains` over the id list becomes a single set query. Ids with no matching row are
            // ignored as long as at least one matches.
            queryQuebras = queryQuebras.Where(q => idsQuebrasTecnicas.Contains(q.Id));
            // Throws when no id matches, including when the list is empty.
            if (!queryQuebras.Any()) throw new Exception("Quebra(s) técnica(s) não encontradas!");
            Db.GetTable<QuebraTecnicaEntity>().DeleteAllOnSubmit(queryQuebras);
            Db.SubmitChanges();
        }

        private List<QuebraTecnicaDTO> montaQuebrasTecnicas(IQueryable<QuebraTecnicaEntity> queryBase)
        {
            IQueryable<QuebraTecnicaDTO> query1 = queryBase.Select(quebraTecnica => new QuebraTecnicaDTO
            {
                Data = quebraTecnica.Data,
                Id = quebraTecnica.Id,
                IdItemDeEstoque = quebraTecnica.IdItemDeEstoque,
                IdLocalDeArmazenagem = quebraTecnica.IdLocalDeArmazenagem,
                NumeroDoLote = quebraTecnica.NumeroDoLote,
                Percentagem = quebraTecnica.Percentagem,
                Quantidade = quebraTecnica.Quantidade,
                TimeStamp = quebraTecnica.TimeStamp
            });
            return query1.ToList();
        }
    
        /// <summary>
        /// `Id` is not copied; new entities get theirs from the database, and updated ones keep the
        /// loaded id.
        /// </summary>
        private void montaEntity(QuebraTecnicaBO quebraTecnica, QuebraTecnicaEntity entity)
        {
            Copia(quebraTecnica.TimeStamp, entity.TimeStamp);
            entity.Data = quebraTecnica.Data;
            entity.IdItemDeEstoque = quebraTecnica.IdItemDeEstoque;
            entity.IdLocalDeArmazenagem = quebraTecnica.IdLocalDeArmazenagem;
            entity.NumeroDoLote = quebraTecnica.NumeroDoLote;
            entity.Percentagem = quebraTecnica.Percentagem;
            entity.Quantidade = quebraTecnica.Quantidade;
        }

    }
}
