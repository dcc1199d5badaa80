/*
 * Reads storage locations as DTOs and attaches to each one the ids of the users permitted on it.
 * Every listing builds a location query, optionally filtered by the current user's permissions,
 * the permitted companies or the link to granjas. It then hands that query to carregaLocais
 * together with the full permission query. The permitted-id lists are fetched into memory first
 * and then used in Contains filters on the location query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.interfaces;


namespace DataAccess.Reader
{
    public partial class LocalDeArmazenagemReader : BasicReader
    {
        readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// Projects the location-user permission table into Permissao rows; left unfiltered here,
        /// so every caller narrows it or reads all of it.
        /// </summary>
        public IQueryable<Permissao> QueryPermissoes => from permissao in this.Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>()
                                                        select new Permissao
                                                        {
                                                            IdLocal = permissao.IdLocalDeArmazenagem,
                                                            IdUsuario = permissao.IdUsuario
                                                        };


        public List<LocalDeArmazenagemDTO> ListaLocais()
        {
            return this.carregaLocais(this.QueryLocais, this.QueryPermissoes);
        }

        /// <summary>
        /// A location is kept only when both its company is among the permitted companies and the
        /// current user holds a permission on it.
        /// </summary>
        public List<LocalDeArmazenagemDTO> ListaLocaisPermitidos()
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var idsLocais = this.ListaIdsDosLocaisPermitidos();
            var queryLocais = this.QueryLocais.Where(local => idsEmpresas.Contains(local.IdEmpresa) && idsLocais.Contains(local.Id));

            return this.carregaLocais(queryLocais, this.QueryPermissoes);
        }

        /// <summary>
        /// Filters permissions by the user id carried on Db, so the result depends on the context's
        /// current user.
        /// </summary>
        public List<int> ListaIdsDosLocaisPermitidos()
        {
            return this.QueryPermissoes
                   .Where(p => p.IdUsuario == this.Db.IdUsuario)
                   .Select(p => p.IdLocal)
                   .ToList();
        }

        /// <summary>
        /// Unlike ListaLocaisPermitidos, this one restricts by the user's location permissions and
        /// the granja join only, with no filter on permitted companies.
        /// </summary>
        public List<LocalDeArmazenagemDTO> ListaLocaisRelacionadosAGranjas()
        {
            var idsDosLocaisPermitidos = this.ListaIdsDosLocaisPermitidos();

            // Inner join: locations with no granja pointing at them are dropped, and a location is
            // returned once for each granja that references it.
            var queryLocais = 
                from local in this.QueryLocais 
                join granja in this.Db.GetTable<Domain.entity.Granja>() on local.Id equals granja.IdLocalDeArmazenagem
                   where idsDosLocaisPermitidos.Contains(local.Id)
                   select local;

            return this.carregaLocais(queryLocais, this.QueryPermissoes);
        }

        public LocalDeArmazenagemDTO ConsultaLocal(int idLocal)
        {
            // Returns null when no location matches, and then the permission query is not run.
            var local = this.QueryLocais.FirstOrDefault(l => l.Id == idLocal);
            if (local == null) return null;

            local.IdsUsuariosAutorizados = this.QueryPermissoes
                                                  .Where(p => p.IdLocal == local.Id)
                                                  .Select(p => p.IdUsuario)
                                                  .ToList();
            return local;
        }

        /// <summary>
        /// Runs the location query once and loads the whole permission query into an in-memory
        /// lookup keyed by location id, so each location is filled without a query of its own.
        /// </summary>
        private List<LocalDeArmazenagemDTO> carregaLocais(IQueryable<LocalDeArmazenagemDTO> queryLocais, IQueryable<Permissao> queryPermissoes)
        {
            var locais = queryLocais.ToList();
            var permissoesGrupadas = queryPermissoes.ToLookup(p => p.IdLocal);

            // A missing key in a lookup gives an empty sequence, so locations with no permissions
            // get an empty list rather than null; with permissions (1,10), (1,11) and (2,10),
            // location 1 gets [10, 11] and location 3 gets [].
            foreach (var local in locais)
                local.IdsUsuariosAutorizados = permissoesGrupadas[local.Id].Select(p => p.IdUsuario).ToList();

            return locais;
        }

        #region Classes de apoio
        /// <summary>
        /// Flat row shape for QueryPermissoes, one location id paired with one user id.
        /// </summary>
        public class Permissao
        {
            public int IdLocal { get; set; }
            public int IdUsuario { get; set; }
        }
        #endregion
    }
}
