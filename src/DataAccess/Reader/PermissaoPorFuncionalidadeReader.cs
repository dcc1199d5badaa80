/*
 * Reads each profile's feature permissions from the permission table joined to the interface
 * element table, limited to the version that the repository reports as the latest. QueryPermissoes
 * and ListaPermissoes keep only elements marked available, using a composite join key that pairs
 * the element id with a constant true. ListaPermissoesMobile joins on the id alone and instead
 * filters on the element's parent id.
 */
using System.Linq;
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.interfaces;
using DataAccess.Entity;
using DataAccess.Context;

namespace DataAccess.Reader
{
    public class PermissaoPorFuncionalidadeReader : BasicReader
    {
        /// <summary>
        /// Source of IdUltimaVersao; each read of that property calls the repository again.
        /// </summary>
        private readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// Anonymous join keys must match in member names and types. Setting Disponivel = true on
        /// the permission side therefore makes the join keep only elements whose Disponivel is
        /// true. This projection also carries IdVersao, which ListaPermissoes does not set.
        /// </summary>
        private IQueryable<PermissaoPorFuncionalidadeDTO> QueryPermissoes
        {
            get
            {
                var permissoes = Db.GetTable<PermissaoPorFuncionalidadeEntity>();
                var elementos = Db.GetTable<ElementoDeInterfaceEntity>();

                var query = permissoes.Join(
                    elementos,
                    permissao => new
                    {
                        permissao.IdElementoDeInterface,
                        Disponivel = true
                    }, elemento => new
                    {
                        IdElementoDeInterface = elemento.Id,
                        elemento.Disponivel
                    },
                    (permissao, elemento) => new PermissaoPorFuncionalidadeDTO
                    {
                        Id = permissao.Id,
                        TimeStamp = permissao.TimeStamp,
                        IdElementoDeInterface = permissao.IdElementoDeInterface,
                        IdPerfil = permissao.IdPerfil,
                        IdVersao = permissao.IdVersao
                    });
                return query;
            }
        }

        public int IdUltimaVersao
        {
            // Takes the Id of whatever ConsultaUltimaVersao returns.
            get { return repositorio.VersoesDePermissoesPorFuncionalidade.ConsultaUltimaVersao().Id; }
        }

        public List<PermissaoPorFuncionalidadeDTO> ListaPermissoes(int idPerfil)
        {
            var permissoes = Db.GetTable<PermissaoPorFuncionalidadeEntity>();
            var elementos = Db.GetTable<ElementoDeInterfaceEntity>();

            // Uses the same availability join as QueryPermissoes. It keeps the permission and
            // element as a pair so the filter can check version and profile before the projection.
            var query = permissoes.Join(
                    elementos,
                    permissao => new
                    {
                        permissao.IdElementoDeInterface,
                        Disponivel = true
                    }, elemento => new
                    {
                        IdElementoDeInterface = elemento.Id,
                        elemento.Disponivel
                    },
                    (permissao, elemento) => new
                    {
                        permissao,
                        elemento
                    }).Where(item => item.permissao.IdVersao == IdUltimaVersao && item.permissao.IdPerfil == idPerfil)
                .Select(item => new PermissaoPorFuncionalidadeDTO
                {
                    Id = item.permissao.Id,
                    TimeStamp = item.permissao.TimeStamp,
                    IdElementoDeInterface = item.permissao.IdElementoDeInterface,
                    IdPerfil = item.permissao.IdPerfil
                });

            return query.ToList();
        }

        public List<int> ListaPermissoesMobile(int idPerfil)
        {
            // Only elements whose IdElementoPai is one of these two ids are returned.
            var elementosPai = new List<int> { 62, 245 };

            var permissoes = Db.GetTable<PermissaoPorFuncionalidadeEntity>();
            var elementos = Db.GetTable<ElementoDeInterfaceEntity>();

            // This is a plain id join, so Disponivel is not checked here. The filter tests
            // IdElementoPai for null before reading .Value.
            var query = permissoes.Join(
                    elementos,
                    permissao => permissao.IdElementoDeInterface, elemento => elemento.Id,
                    (permissao, elemento) => new
                    {
                        permissao,
                        elemento
                    }).Where(item => item.permissao.IdVersao == IdUltimaVersao && item.permissao.IdPerfil == idPerfil && item.elemento.IdElementoPai != null && elementosPai.Contains(item.elemento.IdElementoPai.Value)).Select(item => item.permissao.IdElementoDeInterface);

            return query.ToList();
        }

        /// <summary>
        /// Returns the first match, or null when the profile has no permission for the element in
        /// the latest version or the element is unavailable.
        /// </summary>
        public PermissaoPorFuncionalidadeDTO ConsultaPermissao(int idPerfil, int idElementoDeInterface)
        {
            var permissoes = QueryPermissoes
                .Where(p => p.IdVersao == IdUltimaVersao)
                .Where(p => p.IdPerfil == idPerfil)
                .Where(p => p.IdElementoDeInterface == idElementoDeInterface);

            return permissoes.FirstOrDefault();
        }
    }
}
