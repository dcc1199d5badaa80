/*
 * Reads and writes permission rows that tie a profile to an interface element under a numbered
 * version, using the data context Db inherited from RepositoryBase. Every read goes through
 * QueryPermissoes, and ConsultaPermissao narrows it to the newest version that repositorio
 * reports. IncluiPermissoes and ExcluiPermissoes do not write anything themselves; they only queue
 * inserts and deletes on the context, which take effect when it submits its changes.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain;
using Domain.Administracao;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class PermissaoPorFuncionalidadeRepository : RepositoryBase, IPermissaoPorFuncionalidadeRepository
    {
        private readonly Repositorio repositorio = new Repositorio();

        /// <summary>
        /// O q é devolvido nas consultas do Linq
        /// </summary>
        private IQueryable<PermissaoPorFuncionalidadeBO> QueryPermissoes
        {
            get
            {
                var tablePermissoes = Db.GetTable<PermissaoPorFuncionalidadeEntity>();
                var tableElementos = Db.GetTable<ElementoDeInterfaceEntity>();
                // Returned as a query rather than a list, so the Where and FirstOrDefault in
                // ConsultaPermissao are added onto this same query.
                var query =
                    from
                        permissao in tablePermissoes
                    join
                        elemento in tableElementos on
                            new { permissao.IdElementoDeInterface, Disponivel = true }
                            equals new
                            {
                                // Both anonymous keys need matching member names and types for the
                                // join to compile, hence the rename of elemento.Id; the constant
                                // true on the permission side drops every permission whose element
                                // has Disponivel false.
                                IdElementoDeInterface = elemento.Id,
                                elemento.Disponivel
                            }
                    select
                        new PermissaoPorFuncionalidadeBO
                        {
                            Id = permissao.Id,
                            IdElementoDeInterface = permissao.IdElementoDeInterface,
                            IdPerfil = permissao.IdPerfil,
                            IdVersao = permissao.IdVersao,
                            TimeStamp = permissao.TimeStamp
                        };

                return query;
            }
        }

        public int IdUltimaVersao
        {
            get
            {
                return repositorio.VersoesDePermissoesPorFuncionalidade.ConsultaUltimaVersao().Id;
            }
        }

        public PermissaoPorFuncionalidadeBO ConsultaPermissao(int idPerfil, int idElementoDeInterface)
        {
            // Only the latest version counts: a row stored under an older version is not returned
            // even when profile and element match.
            var query =
                QueryPermissoes.Where(p => p.IdVersao == IdUltimaVersao && p.IdPerfil == idPerfil && p.IdElementoDeInterface == idElementoDeInterface);
          
            // First matching row, or the default value when no available permission exists for
            // that profile and element.
            return
                (query.FirstOrDefault());
        }

        public void IncluiPermissoes(IEnumerable<PermissaoPorFuncionalidadeBO> permissoes)
        {
            // Each entry is queued as its own insert; an empty sequence queues nothing.
            foreach (var permissao in permissoes)
            {
                incluiPermissao(permissao);
            }
        }

        public void ExcluiPermissoes(int idVersao)
        {
            var table = Db.GetTable<PermissaoPorFuncionalidadeEntity>();

            // Filters on the version alone, without the availability join, so permissions of
            // unavailable elements are removed too.
            var permissoes = table.Where(p => p.IdVersao == idVersao);

            table.DeleteAllOnSubmit(permissoes);
        }

        /// <summary>
        /// Método pra inserir uma permissão
        /// </summary>
        /// <param name="permissao"></param>
        private void incluiPermissao(PermissaoPorFuncionalidadeBO permissao)
        {
            var entity = new PermissaoPorFuncionalidadeEntity();

            adapta(permissao, entity);

            // Subscribes the BO's EntityChanged handler, so property changes the entity raises
            // from now on reach this BO.
            entity.PropertyChanged += permissao.EntityChanged;

            Db.GetTable<PermissaoPorFuncionalidadeEntity>().InsertOnSubmit(entity);

        }

        /// <summary>
        /// Método para adaptar PermissaoPorFuncionalidadeBO para PermissaoPorFuncionalidadeEntity
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="entity"></param>
        private void adapta(PermissaoPorFuncionalidadeBO bo, PermissaoPorFuncionalidadeEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);

            entity.IdElementoDeInterface = bo.IdElementoDeInterface;
            entity.IdPerfil = bo.IdPerfil;
            entity.IdVersao = bo.IdVersao;
        }
    }
}
