/*
 * Serves interface-element records from a cache kept per database, filling it with the whole table
 * the first time it is needed. The cache property finds the context for the current connection's
 * database and, if that context has no element cache yet, builds one from lista() and
 * montaElementos(). All three public reads work from that shared cache instead of querying again.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class ElementoDeInterfaceRepository : RepositoryBase
    {
        private ElementoDeInterfaceCache cache
        {
            get
            {
                CacheContext contexto = CacheProvider.RecuperaCache(Db.Connection.Database);
                // The table is read only when this context has no element cache yet; every later
                // access reuses the stored instance.
                if (contexto.ElementosDeInterface == null) contexto.ElementosDeInterface = new ElementoDeInterfaceCache(lista());
                
                return contexto.ElementosDeInterface;
            }
        }

        public List<ElementoDeInterfaceDTO> ListaElementos()
        {
            return cache.Elementos;
        }

        public List<ElementoDeInterfaceDTO> ListaElementosDisponiveis()
        {
            // ToList builds a new list, but its DTOs are the same objects the cache holds.
            return cache.Elementos.Where(e => e.Disponivel).ToList();
        }

        public ElementoDeInterfaceDTO ConsultaElemento(int idElemento)
        {
            // An unknown id gives null rather than throwing.
            return cache.ElementosPorId.ContainsKey(idElemento) ? cache.ElementosPorId[idElemento] : null;
        }

        private List<ElementoDeInterfaceDTO> lista()
        {
            IQueryable<ElementoDeInterfaceEntity> consulta = from elemento in Db.GetTable<ElementoDeInterfaceEntity>()
                                                    select elemento;

            return montaElementos(consulta);
        }

        private List<ElementoDeInterfaceDTO> montaElementos(IQueryable<ElementoDeInterfaceEntity> queryBase)
        {
            IQueryable<ElementoDeInterfaceDTO> elementos = from elemento in queryBase
                                                   select new ElementoDeInterfaceDTO()
                                                   {
                                                       Disponivel = elemento.Disponivel,
                                                       Id = elemento.Id,
                                                       IdElementoPai = elemento.IdElementoPai,
                                                       Nome = elemento.Nome,
                                                       TimeStamp = elemento.TimeStamp
                                                   };
            // ToList runs the deferred query and turns every row into a DTO at once.
            return elementos.ToList();
        }

       
    }
}
