/*
 * Contract for EmpresaBO data. It fetches one company by id, lists all companies, or lists
 * distinct companies for a set of ids. It also gives the permitted companies in full or narrowed
 * to given ids, and the ids alone of the permitted companies.
 */
using DataAccess.Cache;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using Domain;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IEmpresaRepository
    {
        EmpresaBO ConsultaEmpresa(int id);
        List<EmpresaBO> ListaEmpresas();
        List<EmpresaBO> ListaEmpresasDistintas(IEnumerable<int> ids);
        List<EmpresaBO> ListaEmpresasPermitidas();
        List<EmpresaBO> ListaEmpresasPermitidas(IEnumerable<int> ids);
        List<int> ListaIdsDasEmpresasPermitidas();
    }
}
