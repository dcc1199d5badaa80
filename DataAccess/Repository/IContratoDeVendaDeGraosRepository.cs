/*
 * Contract for loading one ContratoDeVendaDeGraosBO by contract id. FaturaRepository queries the
 * matching entity table directly for contract dates.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.Vendas;
using Domain.interfaces;
using Domain;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IContratoDeVendaDeGraosRepository
    {
        ContratoDeVendaDeGraosBO Consulta(int idContrato);
    }
}
