/*
 * Projects every crop into a list item carrying only its id, name and active flag.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class CulturasDTOReader
    {
        IQueryable<CulturasDTO.Item> QueryItens =>
            Db.GetTable<CulturaEntity>().Select(c => new CulturasDTO.Item { Id = c.Id, Nome = c.Nome, Ativo = c.Ativo });
    }
}
