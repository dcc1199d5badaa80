/*
 * Materializes the entries, sorts them in memory by IdLancamento and then Id, and looks up
 * customer/supplier names in one query limited to the distinct ids present.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class PartidaContabilDAO
    {
        /// <summary>Loads the entries (ordered by entry and id) with the name of their customer/supplier.</summary>
        private List<PartidaContabil> join(IQueryable<PartidaContabil> partidas)
        {
            var lista = partidas.ToList().OrderBy(partida => partida.IdLancamento).ThenBy(partida => partida.Id).ToList();
            var ids = lista.Select(partida => partida.IdClienteFornecedor).Distinct().ToList();
            // An empty list skips the query. Otherwise LINQ to SQL turns the Contains over the id
            // list into an IN list in the SQL.
            var nomes = ids.Any()
                ? WorkingUnit.GetDb().GetTable<ClienteFornecedorEntity>().Where(c => ids.Contains(c.Id)).Select(c => new { c.Id, c.Nome }).ToDictionary(c => c.Id, c => c.Nome)
                : new Dictionary<int, string>();
            foreach (var partida in lista)
                partida.NomeDoClienteFornecedor = nomes.TryGetValue(partida.IdClienteFornecedor, out var nome) ? nome : null;
            return lista;
        }
    }
}
