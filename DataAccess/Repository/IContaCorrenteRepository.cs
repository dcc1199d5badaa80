/*
 * Contract for ContaCorrenteBO lists: all accounts, those with given account ids, or those of
 * given company ids. ListaIdsDasContasCorrentesPermitidas returns only ids.
 */
using DataAccess.Cache;
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.entity;
using Domain.interfaces;
using Domain;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public interface IContaCorrenteRepository
    {
        List<ContaCorrenteBO> ListaContas();
        List<ContaCorrenteBO> ListaContas(IEnumerable<int> idsContasCorrentes);
        List<ContaCorrenteBO> ListaContasDasEmpresas(IEnumerable<int> idsEmpresas);
        List<int> ListaIdsDasContasCorrentesPermitidas();
    }
}
