/*
 * Reads Fazenda rows straight from Db, either the whole table as a list or a single row by id.
 */
using System.Linq;

namespace DataAccess.Repository
{
    public class FazendaRepository : RepositoryBase, IFazendaRepository
    {
        public System.Collections.Generic.List<Domain.entity.Fazenda> ListaFazendas() => Db.GetTable<Domain.entity.Fazenda>().ToList();
        /// <summary>
        /// Returns null when no row has the given id, since FirstOrDefault then finds no match.
        /// </summary>
        public Domain.entity.Fazenda Consulta(int idFazenda) => Db.GetTable<Domain.entity.Fazenda>().Cast<Domain.entity.Fazenda>().FirstOrDefault(f => f.Id == idFazenda);
    }
}
