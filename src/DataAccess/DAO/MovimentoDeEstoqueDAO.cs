/*
 * Reads, saves and deletes stock movements through the data context from WorkingUnit.GetDb().
 * Every read method sends its filtered query through the private join, which pairs each movement
 * with its stock item row and copies the item's name onto the movement. Lista filters an in-memory
 * cache on the context when one is set, and otherwise queries the table. List saves and deletes go
 * one record at a time through the inherited Save and Delete helpers, while the single-record
 * Exclui submits its own change at once.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public class MovimentoDeEstoqueDAO : BasicDAO<MovimentoDeEstoque>
    {
        public void Salva(List<MovimentoDeEstoque> movimentos)
        {
            var db = WorkingUnit.GetDb();

            foreach (var movimento in movimentos)
                Save(db, movimento);
        }

        public void Exclui(List<MovimentoDeEstoque> movimentos)
        {
            var db = WorkingUnit.GetDb();

            foreach (var movimento in movimentos)
                Delete(db, movimento);
        }

        public void Exclui(MovimentoDeEstoque movimento)
        {
            var db = WorkingUnit.GetDb();

            // DeleteOnSubmit only marks the movement for deletion, so SubmitChanges is what
            // actually removes it in the database.
            db.GetTable<MovimentoDeEstoque>().DeleteOnSubmit(movimento);
            db.SubmitChanges();
        }

        public List<MovimentoDeEstoque> Lista(string origem, int idOrigem)
        {
            var db = WorkingUnit.GetDb();

            // When the context carries a cache of movements, the filter and ordering run in memory
            // over it, and AsQueryable adapts that result to the parameter type join expects.
            if (db.MovimentosDeEstoqueCache != null)
            {
                var movimentos = db.MovimentosDeEstoqueCache.Where(movimento => movimento.Origem == origem && movimento.IdOrigem == idOrigem).OrderBy(movimento => movimento.Id);

                return join(movimentos.AsQueryable());
            }
            else
            {
                // Both branches order by Id, so callers get the same order whichever source was
                // used.
                var movimentos = db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.Origem == origem && movimento.IdOrigem == idOrigem).OrderBy(movimento => movimento.Id);

                return join(movimentos);
            }
        }

        public List<MovimentoDeEstoque> ListaImplantacoesDeSaldo(int idItem, int idLocal)
        {
            var db = WorkingUnit.GetDb();

            // Only movements whose origin is the literal "ImplantacaoDeSaldo" match, and no
            // ordering is applied.
            var movimentos = db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.IdItem == idItem && movimento.IdLocal == idLocal && movimento.Origem == "ImplantacaoDeSaldo");

            return join(movimentos);
        }

        public MovimentoDeEstoque Consulta(string origem, int idOrigem)
        {
            var db = WorkingUnit.GetDb();

            var movimentos = db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.Origem == origem && movimento.IdOrigem == idOrigem);

            // No ordering is applied here, so if several movements share origin and id, which one
            // is returned is left to the database; null comes back when none match.
            return join(movimentos).FirstOrDefault();
        }

        public MovimentoDeEstoque ConsultaPrimeiro(int idLocal, int idItem)
        {
            var db = WorkingUnit.GetDb();

            // Ordering by DataReferencia makes FirstOrDefault return the earliest movement for
            // that place and item, or null when there is none.
            var movimentos = db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.IdLocal == idLocal && movimento.IdItem == idItem).OrderBy(movimento => movimento.DataReferencia);

            return join(movimentos).FirstOrDefault();
        }

        public MovimentoDeEstoque ConsultaPrimeiro(string origem, int idLocal, int idItem)
        {
            var db = WorkingUnit.GetDb();

            var movimentos = db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.Origem == origem && movimento.IdLocal == idLocal && movimento.IdItem == idItem).OrderBy(movimento => movimento.DataReferencia);

            return join(movimentos).FirstOrDefault();
        }

        private List<MovimentoDeEstoque> join(IQueryable<MovimentoDeEstoque> movimentos)
        {
            var db = WorkingUnit.GetDb();

            // This is an inner join on IdItem, so a movement whose item row is absent is left out
            // of the result; ToList runs the query once before names are copied.
            var movimentosComItens = (from movimento in movimentos
                                      join item in db.GetTable<ItemDeEstoqueEntity>() on movimento.IdItem equals item.Id
                                      select new { movimento, item }).ToList();

            var lista = new List<MovimentoDeEstoque>();

            foreach (var m in movimentosComItens)
            {
                // NomeDoItem is set on the same movement objects the query returned, not on copies
                // built here.
                m.movimento.NomeDoItem = m.item.Nome;

                lista.Add(m.movimento);
            }

            return lista;
        }
    }
}
