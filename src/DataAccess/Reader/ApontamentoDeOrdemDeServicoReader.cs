/*
 * Looks up one service-order apontamento by its id in the class's apontamento query, returning
 * null when none matches.
 */
using DataAccess.entity;
using DataTransfer.DTO;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public partial class ApontamentoDeOrdemDeServicoReader : BasicReader
    {
        public ApontamentoDeOrdemDeServicoDTO Consulta(int idApontamento)
        {
            return QueryApontamentos.FirstOrDefault(a => a.Id == idApontamento);
        }
    }
}
