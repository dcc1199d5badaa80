/*
 * Contract for CulturaBO data: one item by its integer id, or the whole list at once.
 */
using DataAccess.Entity;
using Domain.ControleAgricola;
using Domain.interfaces;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface ICulturaRepository
    {
        CulturaBO Consulta(int idCultura);
        List<CulturaBO> Lista();
    }
}
