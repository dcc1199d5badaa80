/*
 * Reads farm (Granja) records and the cost centres linked to them through the inherited Db
 * context. QueryGranjas projects each Granja row into a GranjaBO and is the base for the lookup
 * and list methods, so their filters are added to one query before ToList runs it. The cost-centre
 * list methods first fetch the current user's allowed farm ids with ListaIdsDasGranjasPermitidas,
 * where an empty list means no restriction, and then filter the farm-to-cost-centre links by it.
 * ListaCentrosDeCustos collects the distinct cost-centre ids of one farm and hands them to a new
 * CentroDeCustoRepository to load.
 */
using Domain.entity;
using Domain.interfaces;
using Domain.Racoes;
using Domain.ContabilidadeGerencial;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataTransfer.DTO;
using System;
using Domain;
using System.Linq.Expressions;
using Constants;
using MySql.Data.MySqlClient;
using System.Data;

namespace DataAccess.Repository
{
    public class GranjaRepository : RepositoryBase, IGranjaRepository
    {
        #region CONCULTA

        /// <summary>
        /// The query is deferred and rebuilt on each get, so nothing is read until a caller
        /// enumerates it.
        /// </summary>
        public IQueryable<GranjaBO> QueryGranjas
        {
            get
            {
                IQueryable<GranjaBO> query = from granja in Db.GetTable<Granja>()
                                             select new GranjaBO()
                                             {
                                                 Id = granja.Id,
                                                 IdLocalDeArmazenagem = granja.IdLocalDeArmazenagem,
                                                 IdUnidadeDeNegocio = granja.IdUnidadeDeNegocio,
                                                 Nome = granja.Nome,
                                                 Situacao = granja.Situacao,
                                                 TimeStamp = granja.TimeStamp
                                             };

                return query;
            }
        }

        #endregion

        #region Métodos Público

        public Domain.Racoes.GranjaBO ConsultaGranja(int idGranja)
        {
            // Returns null when no farm has the given id.
            return QueryGranjas.FirstOrDefault(g => g.Id == idGranja);
        }

        public List<Domain.Racoes.GranjaBO> ListaGranjas()
        {
            return QueryGranjas.ToList();
        }

        public List<Domain.Racoes.GranjaBO> ListaGranjas(IEnumerable<int> idsGranjas)
        {
            // An empty idsGranjas collection matches no farm and yields an empty list.
            IQueryable<GranjaBO> query = QueryGranjas.Where(g => idsGranjas.Contains(g.Id));
            return query.ToList();
        }

        /// <summary>
        /// Irá retornar uma lista com os Ids das Granjas que estão liberadas para o Usuário.
        /// A lista vazia, significa que o Usuário está liberado para todas as Granjas.
        /// </summary>
        public List<int> ListaIdsDasGranjasPermitidas()
        {
            // Only link rows belonging to Db.IdUsuario, the user attached to the context, are
            // read.
            IQueryable<int> queryGranjasPermitidas = Db.
                GetTable<UsuarioEmGranja>().
                Where(granja => granja.IdUsuario == Db.IdUsuario).
                Select(granja => granja.IdGranja);

            // Distinct keeps each farm id once even if the user is linked to the same farm by
            // several rows.
            return queryGranjasPermitidas.Distinct().ToList();
        }

        public List<CentroDeCustoDTO> ListaCentrosDeCustosRelacionandosAGranjas()
        {
            var idsDasGranjasPermitidas = this.ListaIdsDasGranjasPermitidas();

            var queryRetorno = from centroDeCustoEmGranja in this.Db.GetTable<CentroDeCustoEmGranja>()
                               join centroDeCusto in this.Db.GetTable<CentroDeCusto>()
                               on centroDeCustoEmGranja.IdCentroDeCusto equals centroDeCusto.Id
                               where (idsDasGranjasPermitidas.Count == 0 || idsDasGranjasPermitidas.Contains(centroDeCustoEmGranja.IdGranja))
                               select new CentroDeCustoDTO
                               {
                                   Id           = centroDeCusto.Id,
                                   IdUnidade    = centroDeCusto.IdUnidade,
                                   Nome         = centroDeCusto.Nome,
                                   NomeDaUnidade = centroDeCusto.NomeDaUnidade
                               };

            // A cost centre linked to several permitted farms comes out once per link, so Distinct
            // collapses them before sorting by name; for example centre 5 linked to farms 3 and 7
            // appears once.
            return queryRetorno.Distinct().OrderBy(c => c.Nome).ToList();
        }



        public List<CentroDeCustoDTO> ListaCentrosDeCustosAtivosRelacionandosAGranjas()
        {
            var idsDasGranjasPermitidas = this.ListaIdsDasGranjasPermitidas();

            var queryRetorno = from centroDeCustoEmGranja in this.Db.GetTable<CentroDeCustoEmGranja>()
                               join centroDeCusto in this.Db.GetTable<CentroDeCusto>()
                                          on new { IdCentroDeCusto = centroDeCustoEmGranja.IdCentroDeCusto, Ativo = true } equals new { IdCentroDeCusto = centroDeCusto.Id, Ativo = centroDeCusto.Ativo }
                               where (idsDasGranjasPermitidas.Count == 0 || idsDasGranjasPermitidas.Contains(centroDeCustoEmGranja.IdGranja))
                               select new CentroDeCustoDTO
                               {
                                   Id = centroDeCusto.Id,
                                   IdUnidade = centroDeCusto.IdUnidade,
                                   Nome = centroDeCusto.Nome,
                                   NomeDaUnidade = centroDeCusto.NomeDaUnidade
                               };

            return queryRetorno.Distinct().OrderBy(c => c.Nome).ToList();
        }

        public List<CentroDeCustoBO> ListaCentrosDeCustos(int idGranja)
        {
            IQueryable<int> query = Db.GetTable<CentroDeCustoEmGranja>()
                                      .Where(c => c.IdGranja == idGranja)
                                      .Select(c => c.IdCentroDeCusto);
            // Distinct keeps the id list passed to Lista free of repeats when a farm has the same
            // cost centre linked more than once.
            List<int> idCentros = query.Distinct().ToList();

            // The cost centres are loaded by a separate repository from the ids gathered above.
            CentroDeCustoRepository repo = new CentroDeCustoRepository();
            return repo.Lista(idCentros);
        }

        #endregion
    }
}
