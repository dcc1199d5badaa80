/*
 * Lists a supplier's equivalences. Rows of the equivalence table are projected into DTO items and
 * filtered by supplier id.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public class EquivalenciasFornecedorReader : BasicReader
    {
        private IQueryable<EquivalenciasFornecedorDTO.Item> QueryEquivalencias
        {
            get
            {
                return Db
                    .GetTable<EquivalenciaFornecedorEntity>()
                    .Select(equivalencia => new EquivalenciasFornecedorDTO.Item
                    {
                        Classe = equivalencia.Classe,
                        IdEquivalente = equivalencia.IdEquivalente,
                        IdFornecedor = equivalencia.IdFornecedor,
                        Valor = equivalencia.Valor
                    });
            }
        }

        /// <summary>
        /// Always returns a new DTO. IdFornecedor comes from the argument even when nothing
        /// matches, and then Itens is empty.
        /// </summary>
        public EquivalenciasFornecedorDTO ListaEquivalencias(int idFornecedor)
        {
            return new EquivalenciasFornecedorDTO
            {
                IdFornecedor = idFornecedor,
                Itens = QueryEquivalencias.Where(e => e.IdFornecedor == idFornecedor).ToList()
            };
        }
    }
}
