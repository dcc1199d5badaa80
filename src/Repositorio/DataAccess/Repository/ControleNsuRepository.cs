/*
 * Maps each ControleNsuEntity row to a ControleNsuBO for reading, and writes a ControleNsuBO back
 * either by inserting a new entity or by updating the stored one. Reads go through
 * QueryControlesNsu. Saving only queues an insert or changes a tracked entity; nothing in this
 * class submits the changes.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using Domain.Compras;
using Domain.Estoques;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ControleNsuRepository : RepositoryBase, IControleNsuRepository
    {
        public IQueryable<ControleNsuBO> QueryControlesNsu
        {
            get
            {
                return
                    from controle in Db.GetTable<ControleNsuEntity>()
                    select new ControleNsuBO
                    {
                        CnpjCpfDestinatario = controle.CnpjCpfDestinatario,
                        Id = controle.Id,
                        TimeStamp = controle.TimeStamp,
                        UltimoNsu = controle.UltimoNsu
                    };
            }
        }

        /// <summary>
        /// Returns the first control whose CnpjCpfDestinatario equals the argument, or null when
        /// none matches.
        /// </summary>
        public ControleNsuBO ConsultaControleNsu(string cnpjCpfDestinatario)
        {
            ControleNsuBO controle = QueryControlesNsu.FirstOrDefault(c => c.CnpjCpfDestinatario == cnpjCpfDestinatario);
            return controle;
        }

        public void SalvaControleNsu(ControleNsuBO controle)
        {
            // Both branches use this copy step. Id is not copied, so an existing entity keeps its
            // key.
            Action<ControleNsuBO, ControleNsuEntity> adapta = (bo, entity) =>
            {
                entity.CnpjCpfDestinatario = bo.CnpjCpfDestinatario;
                entity.UltimoNsu = bo.UltimoNsu;
                Copia(bo.TimeStamp, entity.TimeStamp);
            };

            var tabelaControleNsu = Db.GetTable<ControleNsuEntity>();

            // An Id of 0 marks a control that was never saved; any other Id must already exist in
            // the table.
            if (controle.Id == 0)
            {
                ControleNsuEntity entity = new ControleNsuEntity();
                adapta(controle, entity);
                // Forwards the entity's property-change events to the BO's EntityChanged handler,
                // so changes raised on the entity after this point reach the BO.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(controle.EntityChanged);
                tabelaControleNsu.InsertOnSubmit(entity);
            }
            else
            {
                ControleNsuEntity entity =
                    (
                    from c in tabelaControleNsu.Cast<ControleNsuEntity>()
                    where c.Id == controle.Id
                    select c
                    ).FirstOrDefault();

                // A nonzero Id with no matching row throws instead of falling back to an insert.
                if (entity == null)
                    throw new Exception("Controle de NSU do Cnpj/Cpf " + controle.CnpjCpfDestinatario + " não encontrado!");

                adapta(controle, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(controle.EntityChanged);
            }
        }
    }
}
