/*
 * Contract for AnoAgricolaBO data. It fetches one year by id or by date, or fetches or creates one
 * for a date. It also lists all years or those with given ids, saves one, and declares a
 * parameterless LimpaCache method.
 */
using DataAccess.Cache;
using DataAccess.Entity;
using Domain.BugManager;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.interfaces;
using System.Collections.Generic;
using System.Collections;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Linq;
using System.Text;
using System;

namespace DataAccess.Repository
{
    public interface IAnoAgricolaRepository
    {
        AnoAgricolaBO ConsultaAno(int idAnoAgricola);
        AnoAgricolaBO ConsultaAno(DateTime data);
        AnoAgricolaBO ConsultaOuCriaAno(DateTime data);
        void LimpaCache();
        List<AnoAgricolaBO> ListaAnos();
        List<AnoAgricolaBO> ListaAnos(IEnumerable<int> idsAnosAgricolas);
        void SalvaAno(AnoAgricolaBO ano);
    }
}
