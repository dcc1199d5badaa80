/*
 * Reads eSocial revenue entries, each with its debit ledger account when one is linked, sorted by
 * code. The entries are wrapped in a ReceitasESocialDTO, and Normaliza is called on it before it
 * is returned. ListaReceitas returns all entries, and ListaReceitasParametrizadas returns only
 * those with a debit account id set.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using static DataTransfer.DTO.ReceitasESocialDTO;
using System.Linq;

namespace DataAccess.Reader
{
    public class ReceitasESocialReader : BasicReader
    {
        private IQueryable<Receita> QueryReceitas
        {
            get
            {
                var tableReceitas = Db.GetTable<ReceitaESocialEntity>();
                var tableContas = Db.GetTable<ContaContabilEntity>();

                // This is a left join built from a correlated Where plus DefaultIfEmpty. Every
                // revenue row is kept, and conta is null when IdContaDebito is null or points to
                // no account.
                var query =
                    from receita in tableReceitas
                    from conta in tableContas
                        .Where(conta => conta.Id == receita.IdContaDebito)
                        .DefaultIfEmpty()
                    select
                        new Receita
                        {
                            Codigo = receita.Codigo,
                            Descricao = receita.Descricao,
                            Id = receita.Id,
                            IdContaDebito = receita.IdContaDebito,
                            ContaDebito =
                                conta == null ? null : new ContaContabil
                                {
                                    Classificacao = conta.Classificacao,
                                    CodigoReduzido = conta.CodigoReduzido,
                                    Id = conta.Id,
                                    Nome = conta.Nome,
                                    GrupoDeOrcamentoAgricola = conta.GrupoDeOrcamentoAgricola,
                                    GrupoDoDRE = conta.GrupoDoDRE
                                }
                        };

                return query;
            }
        }

        public ReceitasESocialDTO ListaReceitas()
        {
            var receitas = new ReceitasESocialDTO
            {
                Receitas =
                    QueryReceitas
                        .OrderBy(r => r.Codigo)
                        .ToList()
            };

            receitas.Normaliza();

            return receitas;
        }

        /// <summary>
        /// Filters on the id, not on the join, so an entry whose id points to a missing account is
        /// still returned, with ContaDebito null.
        /// </summary>
        public ReceitasESocialDTO ListaReceitasParametrizadas()
        {
            var receitas = new ReceitasESocialDTO
            {
                Receitas =
                    QueryReceitas
                        .Where(r => r.IdContaDebito != null)
                        .OrderBy(r => r.Codigo)
                        .ToList()
            };

            receitas.Normaliza();

            return receitas;
        }
    }
}
