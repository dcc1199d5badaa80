/*
 * Lists an animal's movement items and deletes one movement row of an animal through the LINQ to
 * SQL context, where the deletion is only queued.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class MovimentoDeAnimalRepository : RepositoryBase, IMovimentoDeAnimalRepository
    {
        public List<MovimentosDeAnimalDTO.Item> Lista(int idAnimal)
        {
            return QueryItemDTO.Where(i => i.IdAnimal == idAnimal).ToList();
        }

        public void Exclui(int idAnimal, int idMovimento)
        {
            var table = Db.GetTable<MovimentoDeAnimalEntity>();
            // Both ids must match, so a movement id that belongs to another animal is treated as
            // absent and raises the exception.
            MovimentoDeAnimalEntity entity = table.FirstOrDefault(m => m.IdMovimento == idMovimento && m.IdAnimal == idAnimal);

            if (entity == null)
                throw new Exception($"O animal {idAnimal} não consta no movimento {idMovimento} ou o movimento {idMovimento} não existe!");

            // Only marks the row; it is removed when the context's changes are submitted.
            table.DeleteOnSubmit(entity);
        }
    }
}
