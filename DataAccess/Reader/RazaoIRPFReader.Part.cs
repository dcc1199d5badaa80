/*
 * For the lançamentos behind a ledger's partidas, finds the partidas posted to other accounts. It
 * returns each lançamento id with the counterpart account's short code, ordered by that code.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RazaoIRPFReader
    {
        /// <summary>As partidas das outras contas nos lançamentos das partidas do razão, com o código reduzido da conta.</summary>
        IQueryable<ContraPartida> recuperaContraPartidas(IQueryable<RazaoIRPFDTO.Partida> queryPartidas)
        {
            // The distinct ids are loaded into memory first and sent back as a list parameter.
            // Partidas whose IdContaIRPF equals filtro.IdContaContabil are left out as the
            // ledger's own side.
            var idsLancamentos = queryPartidas.Select(q => q.IdLancamento).Distinct().ToList();
            return
                from p in Db.GetTable<PartidaIRPFEntity>()
                join c in Db.GetTable<ContaIRPFEntity>() on p.IdContaIRPF equals c.Id
                where idsLancamentos.Contains(p.IdLancamento)
                   && p.IdContaIRPF != filtro.IdContaContabil
                orderby c.CodigoReduzido
                select new ContraPartida { IdLancamento = p.IdLancamento, CodigoReduzido = c.CodigoReduzido };
        }
    }
}
