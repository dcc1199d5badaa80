/*
 * Lists feed formulas with their product and user names filled in, and finds the formulas in force
 * on a given date. A formula's state comes from its two dates: activated and not inactivated
 * counts as active, while inactivated or never activated counts as inactive. Lista loads the
 * joined rows, copies the names into each formula through atribuiPropriedadesTransientes, and then
 * sorts the result in memory.
 */
using DataAccess.Entity;
using Domain.entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.DAO {
    public partial class FormulaDeRacaoDAO : DAO<FormulaDeRacao> {
        public List<FormulaDeRacao> Lista(bool ativas, bool inativas) {
            List<FormulaDeRacao> formulasDeRacoes = new List<FormulaDeRacao>();

            // These are inner joins, so a formula with no matching user or stock item appears in
            // neither list.
            var query = from formula in db.GetTable<FormulaDeRacao>()
                        join usuario in db.GetTable<UsuarioEntity>() on formula.IdUsuario equals usuario.Id
                        join produto in db.GetTable<ItemDeEstoqueEntity>() on formula.IdProduto equals produto.Id
                        select new {
                            formula,
                            usuario,
                            produto
                        };

            if (ativas) {
                var ativosQuery =
                    from row in query
                    where
                        row.formula.DataDaAtivacao != null &&
                        row.formula.DataDaInativacao == null
                    select row;

                foreach (var row in ativosQuery) {
                    atribuiPropriedadesTransientes(row.formula, row.produto, row.usuario);
                    formulasDeRacoes.Add(row.formula);
                }
            }

            // This filter is the exact complement of the active one. With both flags set, every
            // joined formula is added exactly once; with neither flag set, the list stays empty.
            if (inativas) {
                var inativoQuery =
                    from row in query
                    where
                        row.formula.DataDaInativacao != null ||
                        (row.formula.DataDaInativacao == null &&
                         row.formula.DataDaAtivacao == null)
                    select row;

                foreach (var row in inativoQuery) {
                    atribuiPropriedadesTransientes(row.formula, row.produto, row.usuario);
                    formulasDeRacoes.Add(row.formula);
                }
            }

            // NomeDoProduto is filled in by the loops above, so this sort must run on the loaded
            // list. Formulas of the same product are then ordered by version.
            formulasDeRacoes = formulasDeRacoes.OrderBy(formula => formula.NomeDoProduto).ThenBy(formula => formula.Versao).ToList();

            return formulasDeRacoes;
        }


        /// <summary>
        /// A formula is in force when it was activated on or before the reference date and was not
        /// inactivated by then. One inactivated exactly on that date is excluded, while one
        /// activated exactly on it is included.
        /// </summary>
        public List<FormulaDeRacao> ListaFormulasVigentes(DateTime dataDeReferencia) {
            var query = from formula in db.GetTable<FormulaDeRacao>()
                        where formula.DataDaAtivacao != null &&
                              formula.DataDaAtivacao <= dataDeReferencia &&
                              (formula.DataDaInativacao == null || formula.DataDaInativacao > dataDeReferencia)
                        orderby formula.Id
                        select formula;
            return query.ToList();
        }

        private void atribuiPropriedadesTransientes(FormulaDeRacao formula, ItemDeEstoqueEntity produto, UsuarioEntity usuario) {
            formula.NomeDoProduto = produto.Nome;
            formula.NomeDoUsuario = usuario.Nome;
        }

    }
}
