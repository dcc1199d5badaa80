/*
 * Reads company addresses as EnderecoDeEmpresaBO objects projected from the
 * EnderecoDeEmpresaEntity table. ConsultaEndereco builds its lookup on top of the QueryEnderecos
 * projection, and the class offers no write operations.
 */
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System.Linq;

namespace DataAccess.Repository
{
    public class EnderecoDeEmpresaRepository : RepositoryBase, IEnderecoDeEmpresaRepository
    {
        /// <summary>
        /// This is a deferred projection that copies each column by name, including the IsSede,
        /// IsEntrega, IsFaturamento, IsCobranca and IsCorrespondencia flags. Filters added by
        /// callers compose into the query before it runs.
        /// </summary>
        public IQueryable<EnderecoDeEmpresaBO> QueryEnderecos
        {
            get
            {
                return (
                    from endereco in Db.GetTable<EnderecoDeEmpresaEntity>().Cast<EnderecoDeEmpresaEntity>()
                    select new EnderecoDeEmpresaBO
                    {
                        Bairro = endereco.Bairro,
                        Cep = endereco.Cep,
                        Complemento = endereco.Complemento,
                        Id = endereco.Id,
                        IdEmpresa = endereco.IdEmpresa,
                        IdMunicipio = endereco.IdMunicipio,
                        Logradouro = endereco.Logradouro,
                        Numero = endereco.Numero,
                        TimeStamp = endereco.TimeStamp,
                        InscricaoEstadual = endereco.InscricaoEstadual,
                        IsCobranca = endereco.IsCobranca,
                        IsCorrespondencia = endereco.IsCorrespondencia,
                        IsEntrega = endereco.IsEntrega,
                        IsFaturamento = endereco.IsFaturamento,
                        IsSede = endereco.IsSede,
                        Roteiro = endereco.Roteiro,
                    }
                );
            }
        }

        public EnderecoDeEmpresaBO ConsultaEndereco(int idEndereco)
        {
            // FirstOrDefault returns null when no address has this id, so callers must check the
            // result.
            EnderecoDeEmpresaBO endereco =
                (
                    from e in this.QueryEnderecos
                    where e.Id == idEndereco
                    select e
                ).FirstOrDefault<EnderecoDeEmpresaBO>();

            return endereco;
        }
    }
}
