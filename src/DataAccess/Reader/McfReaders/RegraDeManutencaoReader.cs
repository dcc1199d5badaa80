/*
 * Looks up one maintenance rule by id from QueryManutencoes, returning null when none matches.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;


namespace DataAccess.Reader
{
    public partial class RegraDeManutencaoReader : BasicReader
    {
        public RegraDeManutencaoDTO Consulta(int idManutencao)
        {
            return QueryManutencoes.FirstOrDefault(n => n.Id == idManutencao);
        }
    }
}
