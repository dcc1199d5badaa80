/*
 * Returns every OpcoesDeVendaAExercerDBView row whose IdEmpresa matches an Empresas entry, sorted
 * by NomeDaCultura, then NomeDaUnidadeDeNegocio, then NomeDaEmpresa.
 */
using DataAccess.Context;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public class OpcoesDeVendaAExercerReader
    {
        public List<OpcoesDeVendaAExercerDBView> Lista()
        {
            var db = WorkingUnit.GetDb();

            // The join only filters; rows without a matching company are dropped.
            return (from opcao in db.GetTable<OpcoesDeVendaAExercerDBView>()
                join empresa in db.Empresas on opcao.IdEmpresa equals empresa.Id
                orderby opcao.NomeDaCultura, opcao.NomeDaUnidadeDeNegocio, opcao.NomeDaEmpresa
                select opcao).ToList();
        }
    }
}
