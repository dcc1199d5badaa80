/*
 * Builds a deferred query that turns each weighing-difference justification into a DTO carrying
 * the name of the user who wrote it. Nothing reaches the database until a caller filters or
 * enumerates the query.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class JustificativaDeDiferencaDePesagemReader
    {
        /// <summary>
        /// The user join is an outer join, so a justification whose IdUsuario matches no user is
        /// still returned, with no user name. The other fields are copied from the justification
        /// row unchanged.
        /// </summary>
        private IQueryable<JustificativaDeDiferencaDePesagemDTO> QueryJustificativas =>
            from justificativa in Db.GetTable<JustificativaDeDiferencaDePesagemEntity>()
            join usuario in Db.GetTable<UsuarioEntity>() on justificativa.IdUsuario equals usuario.Id into usuarios
            from usuario in usuarios.DefaultIfEmpty()
            select new JustificativaDeDiferencaDePesagemDTO
            {
                Id = justificativa.Id,
                IdPesagem = justificativa.IdPesagem,
                IdUsuario = justificativa.IdUsuario,
                NomeDoUsuario = usuario.Nome,
                Data = justificativa.Data,
                PesoJustificadoEntrada = justificativa.PesoJustificadoEntrada,
                PesoJustificadoSaida = justificativa.PesoJustificadoSaida,
                Texto = justificativa.Texto
            };
    }
}
