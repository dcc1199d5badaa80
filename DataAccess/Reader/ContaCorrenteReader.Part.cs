/*
 * Builds a deferred query of bank accounts sorted by name, each with its company's name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContaCorrenteReader
    {
        IQueryable<ContaCorrenteDTO> QueryContas =>
            from c in Db.GetTable<ContaCorrenteEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on c.IdEmpresa equals empresa.Id
            orderby c.Nome
            select new ContaCorrenteDTO
            {
                // The inner join drops accounts whose company id matches no company. IsAtiva is
                // true only when Situacao is exactly "ATIVA"; any other text counts as inactive.
                Id = c.Id, IdEmpresa = c.IdEmpresa, NomeDaEmpresa = empresa.Nome, Nome = c.Nome, IdBanco = c.IdBanco, CodigoAgencia = c.CodigoAgencia,
                Numero = c.Numero, TipoDeConta = c.TipoDeConta, Situacao = c.Situacao, IsAtiva = c.Situacao == "ATIVA", IdContaContabil = c.IdContaContabil,
                IdUnidadeDeNegocio = c.IdUnidadeDeNegocio, PossuiCobranca = c.PossuiCobranca, TimeStamp = c.TimeStamp
            };
    }
}
