/*
 * Builds the cash-flow statement chart of accounts as one DTO. It loads every group ordered by Id,
 * then loads every account and attaches to each group the accounts whose IdGrupo matches that
 * group's Id. Both queries go through the Db table access inherited from BasicReader.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class PlanoDeContasDaDemonstracaoDeFluxoDeCaixaReader : BasicReader
    {
        public PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO Consulta()
        {
            var planoDeContas = new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO();
            
            var grupos = (from g in Db.GetTable<GrupoDaDemonstracaoDeFluxoDeCaixaEntity>()
                          orderby g.Id
                          select new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Grupo
                          {
                              Id = g.Id,
                              Nome = g.Nome
                          });
            // ToList runs the group query once, so the loop below fills in the same Grupo objects
            // that are returned to the caller.
            planoDeContas.Grupos = grupos.ToList();
            
            var contas = (from c in Db.GetTable<ContaDaDemonstracaoDeFluxoDeCaixaEntity>()
                          orderby c.IdGrupo, c.Id
                          select new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Conta
                          {
                              Id = c.Id,
                              IdGrupo = c.IdGrupo,
                              Nome = c.Nome
                          });

            // ToLookup runs the account query once and indexes the results by IdGrupo. A group
            // with no accounts gets an empty list rather than an error, and accounts whose IdGrupo
            // matches no group are left out.
            var contasPorGrupo = contas.ToLookup(c => c.IdGrupo);

            foreach (var grupo in planoDeContas.Grupos)
            {
                grupo.Contas = contasPorGrupo[grupo.Id].OrderBy(c => c.Id).ToList();
            }

            return planoDeContas;
        }
    }
}
