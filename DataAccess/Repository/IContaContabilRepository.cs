/*
 * Contract for ContaContabilBO data. It fetches one account by id or by a parameter name and
 * returns the highest grau as an int. It also lists all accounts, those with given ids, or all
 * accounts read without the cache.
 */
using Constants;
using DataAccess.Cache;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IContaContabilRepository
    {
        ContaContabilBO ConsultaConta(int idConta);
        ContaContabilBO ConsultaContaParametrizada(string nomeDoParametro);
        int ConsultaMaiorGrau();
        List<ContaContabilBO> ListaContas();
        List<ContaContabilBO> ListaContas(IEnumerable<int> ids);
        List<ContaContabilBO> ListaContasSemUsarCache();
    }
}
