/*
 * Reuses ManutencaoDeAtivoFixoReader's query unchanged, creating a new reader on each read.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ManutencoesDeAtivoFixoReader
    {
        private IQueryable<ManutencaoDeAtivoFixoDTO> QueryManutencoes => new ManutencaoDeAtivoFixoReader().QueryManutencoes;
    }
}
