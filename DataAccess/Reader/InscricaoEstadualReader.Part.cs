/*
 * Projects the state registrations with their company's name, with no filter or order.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class InscricaoEstadualReader
    {
        /// <summary>
        /// The company is an inner join, so a registration whose IdEmpresa matches no company is
        /// left out of the result.
        /// </summary>
        private IQueryable<InscricaoEstadualDTO> QueryInscricoes =>
            from inscricao in Db.GetTable<InscricaoEstadualEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on inscricao.IdEmpresa equals empresa.Id
            select new InscricaoEstadualDTO
            {
                Id = inscricao.Id,
                IdEmpresa = inscricao.IdEmpresa,
                NomeDaEmpresa = empresa.Nome,
                Numero = inscricao.Numero,
                Nome = inscricao.Nome,
                Ativa = inscricao.Ativa,
                IdEndereco = inscricao.IdEndereco,
                SerieNF = inscricao.SerieNF,
                IsNumeracaoAutomatica = inscricao.IsNumeracaoAutomatica,
                IsEmissaoDeNFeHabilitada = inscricao.IsEmissaoDeNFeHabilitada,
                AmbienteNFe = inscricao.AmbienteNFe,
                ModoNFe = inscricao.ModoNFe
            };
    }
}
