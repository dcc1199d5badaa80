/*
 * Reads clients and suppliers through one private query that copies the registration fields into
 * the business object, plus two methods that narrow it. Both methods run the query at once and
 * return loaded objects.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Financeiro;

namespace DataAccess.Reader
{
    /// <summary>Look-up of the clients and suppliers (ClienteFornecedor) by the readers and the system's parameters.</summary>
    public class ClienteFornecedorReader : BasicReader
    {
        /// <summary>
        /// Kept as a deferred query so each method's filter and ordering run in the database.
        /// TimeStamp is carried along with the data.
        /// </summary>
        private IQueryable<ClienteFornecedorBO> QueryClientesFornecedores
        {
            get
            {
                return from c in Db.GetTable<ClienteFornecedorEntity>()
                       select new ClienteFornecedorBO
                       {
                           Id = c.Id,
                           Nome = c.Nome,
                           NomeFantasia = c.NomeFantasia,
                           Juridica = c.Juridica,
                           Cnpj = c.Cnpj,
                           Cpf = c.Cpf,
                           InscricaoEstadual = c.InscricaoEstadual,
                           Logradouro = c.Logradouro,
                           Numero = c.Numero,
                           Complemento = c.Complemento,
                           Bairro = c.Bairro,
                           IdMunicipio = c.IdMunicipio,
                           Cep = c.Cep,
                           Email = c.Email,
                           Telefone = c.Telefone,
                           IsCliente = c.IsCliente,
                           IsFornecedor = c.IsFornecedor,
                           IsFuncionario = c.IsFuncionario,
                           Ativo = c.Ativo,
                           TimeStamp = c.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Returns only rows flagged as supplier, whether active or not, sorted by name, or an
        /// empty list when none match.
        /// </summary>
        public List<ClienteFornecedorBO> ListaFornecedores()
        {
            return QueryClientesFornecedores.Where(c => c.IsFornecedor).OrderBy(c => c.Nome).ToList();
        }

        /// <summary>
        /// Returns null when no row has the given id.
        /// </summary>
        public ClienteFornecedorBO ConsultaClienteFornecedor(int idClienteFornecedor)
        {
            return QueryClientesFornecedores.FirstOrDefault(c => c.Id == idClienteFornecedor);
        }
    }
}
