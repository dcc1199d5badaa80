/*
 * Loads service sheets through an inner join to the company, which drops any sheet without a
 * matching company. It then fetches the items of every sheet in one call and gives each sheet the
 * items whose IdFolhaDeServicos matches its Id.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.DAO
{
    public partial class FolhaDeServicosDAO
    {
        /// <summary>Loads the service sheets with their company's name and their items.</summary>
        private List<FolhaDeServicos> join(IQueryable<FolhaDeServicos> folhas)
        {
            var rows = (from folha in folhas
                        join empresa in db.Empresas on folha.IdEmpresa equals empresa.Id
                        select new { folha, empresa.Nome }).ToList();
            // When no sheet is found, the items call is skipped and an empty list is used instead.
            var itens = rows.Any() ? new ItemDeFolhaDeServicosDAO().Lista(rows.Select(row => row.folha.Id).ToList()) : new List<Domain.entity.ItemDeFolhaDeServicos>();
            foreach (var row in rows)
            {
                row.folha.NomeDaEmpresa = row.Nome;
                row.folha.Itens = itens.Where(item => item.IdFolhaDeServicos == row.folha.Id).ToList();
            }
            return rows.Select(row => row.folha).ToList();
        }
    }
}
