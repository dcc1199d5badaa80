/*
 * Exposes the authorizations to post outside the allowed period as a query, naming both the
 * authorized user and the creator by joining the user table twice.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AutorizacoesDeLancamentoForaDoPrazoReader
    {
        IQueryable<AutorizacoesDeLancamentoForaDoPrazoDTO.Autorizacao> QueryAutorizacoes =>
            from a in Db.GetTable<AutorizacaoDeLancamentoForaDoPrazoEntity>()
            join usuario in Db.GetTable<UsuarioEntity>() on a.IdUsuario equals usuario.Id
            join criador in Db.GetTable<UsuarioEntity>() on a.IdUsuarioCriador equals criador.Id
            select new AutorizacoesDeLancamentoForaDoPrazoDTO.Autorizacao
            {
                // The two inner joins drop an authorization whose user or creator row is missing.
                // The canceller is not joined, so only its id is given. The four flat date columns
                // become two PeriodoDTO values, one for the reference period and one for validity.
                Id = a.Id, IdUsuario = a.IdUsuario, NomeDoUsuario = usuario.Nome, IdUsuarioCriador = a.IdUsuarioCriador, NomeDoUsuarioCriador = criador.Nome,
                IdUsuarioCancelador = a.IdUsuarioCancelador, Motivo = a.Motivo, DataEHoraDaCriacao = a.DataEHoraDaCriacao, DataEHoraDoCancelamento = a.DataEHoraDoCancelamento,
                PeriodoDeReferencia = new PeriodoDTO { DataInicial = a.DataDeReferenciaInicial, DataFinal = a.DataDeReferenciaFinal },
                PeriodoDeVigencia = new PeriodoDTO { DataInicial = a.DataDeVigenciaInicial, DataFinal = a.DataDeVigenciaFinal }
            };
    }
}
