/*
 * Lists cost centres with their business unit's name, ordered by name. The inner join leaves out
 * any centre whose unit row does not exist.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class CentrosDeCustosReader
    {
        IQueryable<CentroDeCustoDTO> QueryCentrosDeCustos =>
            from c in Db.GetTable<CentroDeCusto>()
            join unidade in Db.GetTable<UnidadeDeNegocioEntity>() on c.IdUnidade equals unidade.Id
            orderby c.Nome
            select new CentroDeCustoDTO
            {
                Id = c.Id, Nome = c.Nome, IdUnidade = c.IdUnidade, NomeDaUnidade = unidade.Nome, Ativo = c.Ativo, Tipo = c.Tipo,
                Origem = c.Origem, IdOrigem = c.IdOrigem, TimeStamp = c.TimeStamp
            };
    }
}
