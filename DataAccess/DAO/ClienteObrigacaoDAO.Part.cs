/*
 * Loads customer obligations through an inner join to the customer register, ordered by customer
 * name, and copies that name onto each obligation.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class ClienteObrigacaoDAO
    {
        /// <summary>Loads the customers' obligations, by customer name, with that name.</summary>
        private List<ClienteObrigacao> join(IQueryable<ClienteObrigacao> clientesObrigacoes)
        {
            // The inner join drops any obligation whose IdCliente has no matching customer row.
            var rows = (from clienteObrigacao in clientesObrigacoes
                        join cliente in db.GetTable<ClienteFornecedorEntity>() on clienteObrigacao.IdCliente equals cliente.Id
                        orderby cliente.Nome
                        select new { clienteObrigacao, cliente.Nome }).ToList();
            rows.ForEach(row => row.clienteObrigacao.NomeDoCliente = row.Nome);
            return rows.Select(row => row.clienteObrigacao).ToList();
        }
    }
}
