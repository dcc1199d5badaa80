/*
 * Lists service contracts with company and client names, ordered by client name and then contract
 * number. The inner joins drop any contract that lacks either row.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContratosDeServicosReader
    {
        /// <summary>
        /// The ordering is part of the query, so the database sorts before the projection.
        /// </summary>
        IQueryable<ContratosDeServicosDTO.Item> QueryContratos =>
            from c in Db.GetTable<ContratoDeServicosEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on c.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on c.IdCliente equals cliente.Id
            orderby cliente.Nome, c.NumeroContrato
            select new ContratosDeServicosDTO.Item
            {
                Id = c.Id, IdEmpresa = c.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdCliente = c.IdCliente, NomeDoCliente = cliente.Nome,
                NumeroContrato = c.NumeroContrato, NomeDoProjeto = c.NomeDoProjeto, DataContratacao = c.DataContratacao, DataInicio = c.DataInicio,
                DataTermino = c.DataTermino, Ativo = c.Ativo
            };
    }
}
