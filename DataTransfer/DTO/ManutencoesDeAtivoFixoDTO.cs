/*
 * Wraps a list of maintenance records; the list is null until assigned.
 */
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ManutencoesDeAtivoFixoDTO
    {
        public List<ManutencaoDeAtivoFixoDTO> Manutencoes { get; set; }
    }
}
