/*
 * Reads supplier equivalence records as DTOs and returns those of one supplier and class whose
 * Valor is in a given set.
 */
using System.Linq;
using System.Collections.Generic;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader {

    public class EquivalenciaFornecedorReader : BasicReader {
        /// <summary>
        /// The projection stays an IQueryable, so filters added later are applied by the query
        /// provider before any rows are read.
        /// </summary>
        IQueryable<EquivalenciaFornecedorDTO> QueryEquivalencias {
            get {
                var query = from equivalencia in Db.GetTable<EquivalenciaFornecedorEntity>()
                    select new EquivalenciaFornecedorDTO {
                        Classe = equivalencia.Classe,
                        Id = equivalencia.Id,
                        IdEquivalente = equivalencia.IdEquivalente,
                        IdFornecedor = equivalencia.IdFornecedor,
                        TimeStamp = equivalencia.TimeStamp,
                        Valor = equivalencia.Valor
                    };

                return query;
            }
        }

        public List<EquivalenciaFornecedorDTO> ListaEquivalencias(int idFornecedor, string classe, IEnumerable<string> valores) {
            // The value set is enumerated only when the query runs in ToList; an empty set yields
            // an empty list.
            var query = QueryEquivalencias.Where(equivalencia => equivalencia.IdFornecedor == idFornecedor && equivalencia.Classe == classe &&
                                                                 valores.Contains(equivalencia.Valor));

            return query.ToList();
        }
    }
}
