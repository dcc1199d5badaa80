/*
 * Contract for CentroDeCustoBO lookups. It fetches one by id or by an origin name plus an origin
 * id, and lists all of them, those with given ids, or those of one origin.
 */
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface ICentroDeCustoRepository
    {
        CentroDeCustoBO Consulta(int idCentro);
        CentroDeCustoBO Consulta(string origem, int idOrigem);
        List<CentroDeCustoBO> Lista();
        List<CentroDeCustoBO> Lista(IEnumerable<int> idsCentrosDeCustos);
        List<CentroDeCustoBO> Lista(string origem);
    }
}
