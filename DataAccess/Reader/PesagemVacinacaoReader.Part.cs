/*
 * Projects weighing/vaccination records, joined to their livestock location, into DTOs that carry
 * the location's name. The query stays deferred.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PesagemVacinacaoReader
    {
        /// <summary>
        /// Inner join: a record whose IdLocalDePecuaria matches no location row is left out.
        /// </summary>
        private IQueryable<PesagemVacinacaoDTO> QueryPesagens =>
            from p in Db.GetTable<PesagemVacinacaoEntity>()
            join local in Db.GetTable<LocalDePecuariaEntity>() on p.IdLocalDePecuaria equals local.Id
            select new PesagemVacinacaoDTO
            {
                Id = p.Id, TimeStamp = p.TimeStamp, DataRealizacao = p.DataRealizacao, IdLocalDePecuaria = p.IdLocalDePecuaria, NomeDoLocalDePecuaria = local.Nome,
                IdLocalDeArmazenagem = p.IdLocalDeArmazenagem
            };
    }
}
