/*
 * Maps operator rows to OperadorBO objects through a projected query. It queues inserts, updates
 * and deletes on the shared data context, but nothing here calls SubmitChanges, so changes are
 * only pending on Db. Saving subscribes the business object's EntityChanged handler to the
 * entity's PropertyChanged event. This lets the object hear about entity changes that occur later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Entity;
using Domain;
using Domain.ControleAgricola;
using Domain.entity;
using Domain.interfaces;
using DataAccess.Entity.Extensions;
using Infra.TypeExtension;
using DataTransfer.DTO;

namespace DataAccess.Repository {
    public class OperadorRepository : RepositoryBase, IOperadorRepository {
        /// <summary>
        /// This is a projection, so filters such as the one in ConsultaOperador become part of the
        /// SQL. The resulting objects are not tracked entities.
        /// </summary>
        public IQueryable<OperadorBO> QueryOperadores {
            get {
                Table<OperadorEntity> table = Db.GetTable<OperadorEntity>();
                return from o in table select new OperadorBO {
                    IsAtivo = o.Ativo,
                    Id = o.Id,
                    IdFazenda = o.IdFazenda,
                    IdFuncionario = o.IdFuncionario,
                    Nome = o.Nome,
                    TimeStamp = o.TimeStamp
                };
            }
        }
        public OperadorBO ConsultaOperador(int idOperador) {
            IQueryable<OperadorBO> query =
                   from operador in QueryOperadores
                   where operador.Id == idOperador
                   select operador;
            return query.FirstOrDefault();
        }
        public void SalvaOperador(OperadorBO operador) {
            Table<OperadorEntity> table = Db.GetTable<OperadorEntity>();
            // An Id of 0 means a new operator, which is queued for insert.
            if (operador.Id == 0) {
                OperadorEntity entity = new OperadorEntity();
                adapta(operador, entity);
                // The handler is attached after adapta, so the assignments adapta just made raise
                // no notification to the object.
                entity.PropertyChanged += new PropertyChangedEventHandler(operador.EntityChanged);
                table.InsertOnSubmit(entity);
            } else {
                OperadorEntity entity = table.Cast<OperadorEntity>().Where(o => o.Id == operador.Id).FirstOrDefault();
                if (entity == null) throw new Exception("OperadorEntity não encontrado!");
                adapta(operador, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(operador.EntityChanged);
            }
        }

        public void ExcluiOperadores(IEnumerable<int> idsOperadores) {
            Table<OperadorEntity> table = Db.GetTable<OperadorEntity>();
            // Contains on the id list becomes a SQL IN filter.
            var operadores = table.Cast<OperadorEntity>().Where(o => idsOperadores.Contains(o.Id)).ToList();
            // Duplicate ids make the counts differ: {3,3} loads one row and throws. An empty list
            // passes and deletes nothing.
            if (operadores.Count != idsOperadores.Count()) throw new Exception("Operador(es) não encontrados!");
            table.DeleteAllOnSubmit(operadores);
        }
        private void adapta(OperadorBO bo, OperadorEntity entity) {
            entity.Ativo            = bo.IsAtivo;
            entity.IdFazenda        = bo.IdFazenda;
            entity.IdFuncionario    = bo.IdFuncionario;
            entity.Nome             = bo.Nome;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
