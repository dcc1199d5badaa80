/*
 * Looks up a single scheduled maintenance DTO by id through QueryManutencoesAgendadas, returning
 * null if none matches.
 */
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ManutencaoAgendadaReader : BasicReader
    {
        public ManutencaoAgendadaDTO ConsultaManutencaoAgendada(int idManutencao)
        {
            return QueryManutencoesAgendadas.FirstOrDefault(m => m.Id == idManutencao);
        }
    }
}
