/*
 * Maps CondutorEntity rows to CondutorBO objects and back, through a table taken from the
 * inherited Db. Reads share one projection. Saves and deletes only queue inserts, updates or
 * deletions on that table, so they take effect when the changes are submitted elsewhere.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Vendas;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class CondutorRepository : RepositoryBase, ICondutorRepository
    {
        /// <summary>
        /// Projection shared by the list and lookup methods. Because it stays an IQueryable,
        /// filters that callers add run in the database query rather than in memory.
        /// </summary>
        IQueryable<CondutorBO> QueryCondutores
            => from condutor in Db.GetTable<CondutorEntity>()
               select new CondutorBO
               {
                   Cpf = condutor.Cpf,
                   Id = condutor.Id,
                   IdFornecedor = condutor.IdFornecedor,
                   IsAtivo = condutor.IsAtivo,
                   Nome = condutor.Nome,
                   TimeStamp = condutor.TimeStamp
               };

        public List<CondutorBO> ListaCondutores() => QueryCondutores.ToList();

        /// <summary>
        /// Returns null when no row has the given id, instead of throwing as the save and delete
        /// methods do.
        /// </summary>
        public CondutorBO ConsultaCondutor(int idCondutor) =>
            QueryCondutores.FirstOrDefault(p => p.Id == idCondutor);

        public void SalvaCondutor(CondutorBO condutor)
        {
            // Copies every mapped field from the BO except Id, which is left as it is on the
            // entity.
            void fromBO(CondutorEntity entity)
            {
                Copia(condutor.TimeStamp, entity.TimeStamp);
                entity.Cpf = condutor.Cpf;
                entity.IdFornecedor = condutor.IdFornecedor;
                entity.IsAtivo = condutor.IsAtivo;
                entity.Nome = condutor.Nome;
            }

            // Id 0 marks a condutor not yet stored and queues an insert. Any other value must
            // match an existing row, or the method throws.
            if (condutor.Id == 0)
            {
                var entity = new CondutorEntity();
                fromBO(entity);
                // Subscribes the BO's EntityChanged handler to the entity's PropertyChanged, so
                // later changes to the entity are reported back to the BO.
                entity.PropertyChanged += condutor.EntityChanged;
                Db
                .GetTable<CondutorEntity>()
                .InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db
                            .GetTable<CondutorEntity>()
                            .Cast<CondutorEntity>()
                            .Where(p => p.Id == condutor.Id)
                            .FirstOrDefault();
                if (entity == null)
                    throw new System.Exception($"Condutor {condutor.Id} não encontrado!");

                fromBO(entity);
                entity.PropertyChanged += condutor.EntityChanged;
            }
        }

        public void ExcluiCondutor(int idCondutor)
        {
            var table = Db.GetTable<CondutorEntity>();

            var entity = table
                        .Cast<CondutorEntity>()
                        .Where(p => p.Id == idCondutor)
                        .FirstOrDefault();
            if (entity == null)
                throw new System.Exception($"Condutor {idCondutor} não encontrado!");

            table.DeleteOnSubmit(entity);
        }

        public void ExcluiCondutores(IEnumerable<int> idsCondutores)
        {
            var table = Db.GetTable<CondutorEntity>();

            var condutors = table
                       .Cast<CondutorEntity>()
                       .Where(c => idsCondutores.Contains(c.Id))
                       .ToList();
            // Compares counts rather than ids, so a duplicated id also throws: the ids {3, 3}
            // match one row, and 1 is not 2.
            if (condutors.Count != idsCondutores.Count())
                throw new System.Exception($"Condutores não encontrados!");

            // Deletions are queued only after the check passes, so a missing id leaves nothing
            // queued.
            table.DeleteAllOnSubmit(condutors);
        }
    }
}
