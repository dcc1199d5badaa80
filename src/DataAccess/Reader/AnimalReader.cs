/*
 * Looks up one animal by its code and returns it with the name of its breed, taken from a joined
 * breed table. The query is built as an IQueryable and runs only when Consulta asks for the first
 * match, which is null if no animal has that code.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public class AnimalReader : BasicReader
    {
        /// <summary>
        /// This is an inner join, so an animal whose IdRaca matches no breed row is left out and
        /// Consulta returns null for it.
        /// </summary>
        private IQueryable<AnimalDTO> QueryAnimais
        {
            get
            {
                var query =
                    from animal in Db.GetTable<AnimalEntity>()
                    join raca in Db.GetTable<RacaAnimalEntity>() on animal.IdRaca equals raca.Id
                    select
                        new AnimalDTO
                        {
                            Categoria = animal.Categoria,
                            Codigo = animal.Codigo,
                            Codigo2 = animal.Codigo2,
                            Codigo3 = animal.Codigo3,
                            CodigoAntigo = animal.CodigoAntigo,
                            Id = animal.Id,
                            IdRaca = animal.IdRaca,
                            NomeDaRaca = raca.Nome,
                            Procedencia = animal.Procedencia,
                            TimeStamp = animal.TimeStamp
                        };

                return query;
            }
        }

        public AnimalDTO Consulta(string codigo)
        {
            return QueryAnimais.FirstOrDefault(a => a.Codigo == codigo);
        }
    }
}
