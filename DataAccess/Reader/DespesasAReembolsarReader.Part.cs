/*
 * Lists each company and client pair found in the reimbursable-expenses view, with both names,
 * ordered by company and then client.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class DespesasAReembolsarReader
    {
        /// <summary>The companies and, under each, the clients that have expenses to be reimbursed, by company and client name.</summary>
        private IQueryable<EmpresaECliente> QueryEmpresasEClientes =>
            from par in Db.GetTable<DespesaAReembolsarDBView>().Select(d => new { d.IdEmpresa, d.IdCliente }).Distinct()
            join empresa in Db.GetTable<EmpresaEntity>() on par.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on par.IdCliente equals cliente.Id
            orderby empresa.Nome, empresa.Id, cliente.Nome, cliente.Id
            select new EmpresaECliente
            {
                // Pairs are made distinct before the joins, so a client with many expenses appears
                // once. A pair whose company or client row is missing is dropped, and ids break
                // ties between equal names.
                IdEmpresa = par.IdEmpresa,
                IdCliente = par.IdCliente,
                NomeDaEmpresa = empresa.Nome,
                NomeDoCliente = cliente.Nome
            };
    }
}
