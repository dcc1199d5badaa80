/*
 * Reads, bulk-inserts and bulk-deletes the discount rows belonging to one romaneio, each method
 * taking its context from WorkingUnit.GetDb.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public class DescontoEmRomaneioDAO : BasicDAO<DescontoEmRomaneio>
    {
        public List<DescontoEmRomaneio> Lista(int idRomaneio)
        {
            var db = WorkingUnit.GetDb();

            // Inner join with VariavelDeClassificacaoDeGraosEntity rows, so a discount whose
            // IdVariavel matches no variable is not returned.
            var query = from desconto in db.GetTable<DescontoEmRomaneio>()
                join variavel in db.GetTable<VariavelDeClassificacaoDeGraosEntity>() on desconto.IdVariavel equals variavel.Id
                where desconto.IdRomaneio == idRomaneio
                select new { desconto, variavel };

            var result = from item in query
                select new { item.desconto, NomeDoParametro = item.variavel.Nome };

            var descontos = new List<DescontoEmRomaneio>();
            // The query runs once here. Each discount entity gets its variable's Nome copied into
            // NomeDoParametro before being collected.
            foreach (var item in result.ToList())
            {
                var temp = item.desconto;
                temp.NomeDoParametro = item.NomeDoParametro;
                descontos.Add(temp);
            }

            return descontos;
        }

        public void SalvaDescontos(IEnumerable<DescontoEmRomaneio> descontos)
        {
            var db = WorkingUnit.GetDb();
            // Every item is queued as an insert, and one SubmitChanges commits them all together.
            db.GetTable<DescontoEmRomaneio>().InsertAllOnSubmit(descontos);
            db.SubmitChanges();
        }

        public void ExcluiDescontosDoRomaneio(int idRomaneio)
        {
            var db = WorkingUnit.GetDb();
            var descontos = from desconto in db.GetTable<DescontoEmRomaneio>()
                where desconto.IdRomaneio == idRomaneio
                select desconto;
            // Marks every row of the romaneio for deletion and removes them in one submit; a
            // romaneio with no discounts deletes nothing.
            db.GetTable<DescontoEmRomaneio>().DeleteAllOnSubmit(descontos);
            db.SubmitChanges();
        }
    }
}
