/*
 * Maps each client or supplier to a lightweight proxy. CnpjCpf holds the CNPJ for legal entities
 * and the CPF otherwise, and the choice is made inside the query.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class ClienteFornecedorProxyReader
    {
        IQueryable<ClienteFornecedorProxy> QueryClientesFornecedores =>
            from c in Db.GetTable<ClienteFornecedorEntity>()
            select new ClienteFornecedorProxy
            {
                Id = c.Id, Nome = c.Nome, NomeFantasia = c.NomeFantasia, CnpjCpf = c.Juridica ? c.Cnpj : c.Cpf,
                IsCliente = c.IsCliente, IsFornecedor = c.IsFornecedor, IsFuncionario = c.IsFuncionario, IsAtivo = c.Ativo
            };
    }
}
