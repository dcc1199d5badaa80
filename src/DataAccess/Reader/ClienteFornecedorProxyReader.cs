/*
 * Lists active clients from the shared client/supplier query, ordered by name.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Repository;
using DataTransfer.Proxy;
using DataAccess.Query;

namespace DataAccess.Reader
{
    public partial class ClienteFornecedorProxyReader: RepositoryBase
    {
        public List<ClienteFornecedorProxy> ListaClientesAtivos()
        {
            var query = QueryClientesFornecedores;
            // The Where calls combine as AND, and the whole query runs once at ToList.
            query = query.Where(c => c.IsCliente);
            query = query.Where(c => c.IsAtivo);
            query = query.OrderBy(c => c.Nome);

            return query.ToList();
        }
    }
}
