/*
 * Builds a permission tree for one permission version, in which every profile, sorted by name,
 * gets its own copy of the interface element hierarchy with each node flagged as permitted or not.
 * Consulta resolves the version and then fills the shared arvoreDePermissoes field in two steps.
 * carregaElementos stores a flat element index, and carregaPerfis walks the element tree for each
 * profile, recursing through montaPermissoes. Both query properties read tables through the
 * inherited Db and project the rows into lightweight shapes.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class PermissoesPorPerfilReader : BasicReader
    {
        /// <summary>
        /// Result object that Consulta fills and returns as this same instance; Versao and
        /// Elementos are replaced on each call, while Perfis is only added to.
        /// </summary>
        private readonly PermissoesPorPerfilDTO arvoreDePermissoes = new PermissoesPorPerfilDTO
        {
            Perfis = new List<PermissoesPorPerfilDTO.Perfil>()
        };

        public PermissoesPorPerfilDTO Consulta(int? idVersao)
        {
            // With no id, the highest version Id is taken as the latest; with an id, only an exact
            // match counts, so idVersao 3 with versions 1 and 2 gives null and the exception
            // below.
            arvoreDePermissoes.Versao = idVersao == null ?
                                        QueryVersoes.OrderByDescending(v => v.Id).FirstOrDefault()
                                        : QueryVersoes.FirstOrDefault(v => v.Id == idVersao.Value);

            if (arvoreDePermissoes.Versao == null)
                throw new Exception("Versão não encontrada!");

            var perfis = new PerfilReader().ListaPerfis();
            var elementosDisponiveis = new ElementoDeInterfaceRepository().ListaElementosDisponiveis();

            var arvoreDeElementos = new ArvoreDeElementosDeInterfaceDTO(elementosDisponiveis);

            // Still deferred here; carregaPerfis runs it after this version filter is applied.
            var queryPermissoes = QueryPermissoes.Where(p => p.IdVersao == arvoreDePermissoes.Versao.Id);

            carregaElementos(elementosDisponiveis);

            carregaPerfis(perfis, arvoreDeElementos, queryPermissoes);

            return arvoreDePermissoes;
        }

        private void carregaPerfis(IEnumerable<PerfilDTO> perfis, ArvoreDeElementosDeInterfaceDTO arvoreDeElementos, IQueryable<Permissao> queryPermissoes)
        {
            perfis = perfis.OrderBy(p => p.Nome).ToList();

            // Runs the query once and groups the rows by profile; a profile without rows gets an
            // empty group rather than an error.
            var permissoesPorPerfil = queryPermissoes.ToLookup(p => p.IdPerfil);

            foreach (var perfil in perfis)
            {
                // Keyed by element id; two rows for the same profile and element in one version
                // would make ToDictionary throw.
                var permissoesAtivasDoPerfil = permissoesPorPerfil[perfil.Id].ToDictionary(p => p.IdElementoDeInterface);
                var perfilDTO = new PermissoesPorPerfilDTO.Perfil()
                {
                    Id = perfil.Id,
                    Nome = perfil.Nome,
                    Permissoes = new List<PermissoesPorPerfilDTO.Permissao>()
                };

                foreach (var elemento in arvoreDeElementos.Elementos)
                {
                    var permissao = new PermissoesPorPerfilDTO.Permissao
                    {
                        IdElementoDeInterface = elemento.Id,
                        Permissoes = montaPermissoes(elemento, permissoesAtivasDoPerfil)
                    };

                    // Only leaves can be permitted, so a node with children is false even if its
                    // own id has a row: element 5 with a row and child 7 without one gives 5 false
                    // and 7 false, while a childless element 9 with a row gives true.
                    permissao.IsPermitido =
                             !permissao.Permissoes.Any() && permissoesAtivasDoPerfil.ContainsKey(elemento.Id);

                    perfilDTO.Permissoes.Add(permissao);
                }

                perfilDTO.Atualiza();

                arvoreDePermissoes.Perfis.Add(perfilDTO);
            }
        }

        /// <summary>
        /// Recurses depth-first through ElementosFilhos and applies the same leaf rule as
        /// carregaPerfis at each level; an element without children returns an empty list, which
        /// ends the recursion.
        /// </summary>
        private List<PermissoesPorPerfilDTO.Permissao> montaPermissoes(ArvoreDeElementosDeInterfaceDTO.Elemento elementoPai, Dictionary<int, Permissao> permissoesAtivasDoPerfil)
        {
            var retorno = new List<PermissoesPorPerfilDTO.Permissao>();

            foreach (var elemento in elementoPai.ElementosFilhos)
            {
                var permissao = new PermissoesPorPerfilDTO.Permissao
                {
                    IdElementoDeInterface = elemento.Id,
                    Permissoes = montaPermissoes(elemento, permissoesAtivasDoPerfil)
                };

                permissao.IsPermitido = !permissao.Permissoes.Any() && permissoesAtivasDoPerfil.ContainsKey(elemento.Id);

                retorno.Add(permissao);
            }

            return retorno;
        }

        private void carregaElementos(IEnumerable<ElementoDeInterfaceDTO> elementos)
        {
            var listaDeElementos = elementos.Select(
                                    elemento =>
                                        new PermissoesPorPerfilDTO.Elemento()
                                        {
                                            Id = elemento.Id,
                                            Nome = elemento.Nome
                                        }
                                   );

            // A duplicate id among the available elements would make ToDictionary throw.
            arvoreDePermissoes.Elementos = listaDeElementos.ToDictionary(p => p.Id);
        }

        private IQueryable<Permissao> QueryPermissoes
        {
            get
            {
                return
                        from permissao in Db.GetTable<PermissaoPorFuncionalidadeEntity>()
                        select new Permissao
                        {
                            IdElementoDeInterface = permissao.IdElementoDeInterface,
                            IdPerfil = permissao.IdPerfil,
                            IdVersao = permissao.IdVersao
                        }
                       ;
            }
        }

        private IQueryable<PermissoesPorPerfilDTO.VersaoClass> QueryVersoes
        {
            get
            {
                // A left outer join via DefaultIfEmpty keeps a version in the results even when
                // its IdUsuario matches no user.
                return
                       from versao in Db.GetTable<VersaoDePermissaoPorFuncionalidadeEntity>()
                       join usuario in Db.GetTable<UsuarioEntity>()
                       on versao.IdUsuario equals
                          usuario.Id
                       into grupoVersaoUsuario
                       from usuario in grupoVersaoUsuario.DefaultIfEmpty()
                       select new PermissoesPorPerfilDTO.VersaoClass
                       {
                           DataEHora = versao.DataEHora,
                           Id = versao.Id,
                           NomeDoUsuario = usuario.Nome
                       }
                       ;
            }
        }

        private class Permissao
        {
            public int IdVersao { get; set; }
            public int IdElementoDeInterface { get; set; }
            public int IdPerfil { get; set; }
        }
    }
}
