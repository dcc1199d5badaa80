/*
 * Reads cultures: one by id through QueryEditaCulturasDTO, returning the default when none
 * matches, or all through QueryCulturasDTO ordered by Nome.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class CulturaReader : BasicReader
    {
        public CulturaDTO ConsultaCultura (int idCultura) 
        {
            return QueryEditaCulturasDTO.FirstOrDefault(c => c.Id == idCultura);
        }

        public List<CulturaDTO> ListaCulturas() 
        {
            return QueryCulturasDTO.OrderBy(c => c.Nome).ToList(); 
        }
    }
}
