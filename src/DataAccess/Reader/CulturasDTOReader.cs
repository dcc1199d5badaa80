/*
 * Lists cultures ordered by Nome into one CulturasDTO instance, whose Itens is replaced and
 * returned on each call.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class CulturasDTOReader : BasicReader
    {
        private readonly CulturasDTO culturas = new CulturasDTO();

        public CulturasDTO ListaCulturas()
        {
            culturas.Itens = QueryItens.OrderBy(i => i.Nome).ToList();

            return culturas;
        }
    }
}
