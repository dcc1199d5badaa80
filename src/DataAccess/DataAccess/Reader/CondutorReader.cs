/*
 * Reads CondutorEntity rows as CondutorDTO objects through one private projection,
 * QueryCondutores. Each public method filters that projection and then runs it. The list methods
 * return all rows or only active ones. The Consulta methods return the first match, or null when
 * nothing matches.
 */
using System.Collections.Generic;
using System.Linq;

using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class CondutorReader : RepositoryBase
    {
        /// <summary>
        /// A new, unexecuted query is built on each access. It runs only when a method calls ToList
        /// or FirstOrDefault, so the Where filters are part of the query that is run.
        /// </summary>
        IQueryable<CondutorDTO> 
            QueryCondutores
        {
            get
            {
                var queryCondutores = from condutor in Db.GetTable<CondutorEntity>()
                                      select new CondutorDTO
                                      {
                                          Cpf         = condutor.Cpf,
                                          Id          = condutor.Id,
                                          IdFornecedor = condutor.IdFornecedor,
                                          IsAtivo     = condutor.IsAtivo,
                                          Nome        = condutor.Nome,
                                          TimeStamp   = condutor.TimeStamp
                                      };

                return queryCondutores;
            }
        }

        //----------------------------------------------------------------------
        public List<CondutorDTO>
            ListaCondutores()
        //----------------------------------------------------------------------
        {
            var condutores = QueryCondutores.ToList();

            return condutores;
        }
        
        //----------------------------------------------------------------------
        public List<CondutorDTO>
            ListaCondutoresAtivos()
        //----------------------------------------------------------------------
        {
            // Keeps only rows whose projected IsAtivo flag is true.
            var condutores = QueryCondutores.Where(c => c.IsAtivo).ToList();

            return condutores;
        }

        //----------------------------------------------------------------------
        public CondutorDTO
            ConsultaCondutor(int idCondutor)
        //----------------------------------------------------------------------
        {
            // Returns null when no row has this Id.
            var condutor = QueryCondutores.FirstOrDefault(c => c.Id == idCondutor);

            return condutor;
        }

        //----------------------------------------------------------------------
        public CondutorDTO
            ConsultaCondutorPeloNome(string nome)
        //----------------------------------------------------------------------
        {
            // Both sides are upper-cased, so the match ignores letter case: a stored "abc" matches
            // an input "ABC". If several rows share the name, only the first is returned, and no
            // ordering is set to decide which one that is.
            var condutor = QueryCondutores.FirstOrDefault(c => c.Nome.ToUpper() == nome.ToUpper());

            return condutor;
        }

        //----------------------------------------------------------------------
        public CondutorDTO ConsultaCondutorPeloCpf(string cpf)
        //----------------------------------------------------------------------
        {
            // An exact comparison with no trimming or masking here, so the value must be passed in
            // the same form as the stored Cpf.
            var condutor = QueryCondutores.FirstOrDefault(c => c.Cpf == cpf);

            return condutor;
        }
    }
}
