/*
 * Contract with one method, ListaCustosFabris, which takes no filter and returns
 * CustoFabrilRacoesBO objects as a list.
 */
using DataAccess.Entity;
using Domain.Racoes;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface ICustoFabrilRacoesRepository
    {
        List<CustoFabrilRacoesBO> ListaCustosFabris();
    }
}
