/*
 * Maps user rows to UsuarioBO objects and finds them by Id, by a set of Ids, by name, by name and
 * password, or by Db.IdUsuario. It also queues saves and deletes. Saves copy every field through
 * adapta and forward the entity's PropertyChanged events to the BO. A new user's password is
 * replaced by a value derived from the lowercased name.
 */
namespace DataAccess.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Domain.Administracao;
    using Domain.interfaces;
    using DataAccess.Entity;
    using DataAccess.Context;

    public class UsuarioRepository : RepositoryBase, IUsuarioRepository
    {
        public IQueryable<UsuarioBO> QueryUsuarios
        {
            get
            {
                // Deferred query: every enumeration hits the table again.
                return from usuario in Db.GetTable<UsuarioEntity>()
                       select new UsuarioBO()
                       {
                           Ativo = usuario.Ativo,
                           Email = usuario.Email,
                           Id = usuario.Id,
                           IdPerfil = usuario.IdPerfil,
                           IdUsuarioGestor = usuario.IdUsuarioGestor,
                           Nome = usuario.Nome,
                           Senha = usuario.Senha,
                           TimeStamp = usuario.TimeStamp,
                           ValorAlcadaCompras = usuario.ValorAlcadaCompras
                       };
            }
        }

        public List<UsuarioBO> ListaUsuarios()
        {
            return QueryUsuarios.ToList();
        }

        public List<UsuarioBO> ListaUsuarios(IEnumerable<int> idsUsuarios)
        {
            // Keeps users whose Id is in idsUsuarios; an empty sequence gives an empty list.
            return QueryUsuarios.Where(u => idsUsuarios.Contains(u.Id)).ToList();
        }

        public UsuarioBO Consulta(int idUsuario)
        {
            return QueryUsuarios.FirstOrDefault(u => u.Id == idUsuario);
        }

        public UsuarioBO Consulta(string nome)
        {
            // Case-insensitive match: "ana" finds a stored "ANA".
            return QueryUsuarios.FirstOrDefault(u => u.Nome.ToUpper() == nome.ToUpper());
        }

        public UsuarioBO ConsultaUsuario(string nome, string senha)
        {
            // Unlike Consulta(string), the name match is case-sensitive, and senha is compared
            // with the stored value exactly as given, so the caller must pass it in the stored
            // form.
            return QueryUsuarios.FirstOrDefault(u => u.Nome == nome && u.Senha == senha);
        }

        public void SalvaUsuario(UsuarioBO usuario)
        {
            if (usuario.Id == 0)
            {
                UsuarioEntity entity = new UsuarioEntity();
                // Subscribed before adapta, so the assignments below, including the password
                // override, reach usuario.EntityChanged whenever the entity raises them.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(usuario.EntityChanged);

                adapta(usuario, entity);
                // Overrides the Senha that adapta copied. A new user "Ana" gets
                // CryptografyProvider.asMD5("ana") whatever password the BO holds.
                entity.Senha = CryptografyProvider.asMD5(usuario.Nome.ToLower());

                Db.GetTable<UsuarioEntity>().InsertOnSubmit(entity);
            }
            else
            {
                UsuarioEntity entity = Db.GetTable<UsuarioEntity>().Cast<UsuarioEntity>().Where(u => u.Id == usuario.Id).FirstOrDefault();
                // An Id that is absent from the table throws here instead of being inserted.
                if (entity == null) throw new Exception("Usuário não encontrado!");

                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(usuario.EntityChanged);
                adapta(usuario, entity);
            }
        }

        private void adapta(UsuarioBO bo, UsuarioEntity entity)
        {
            entity.Ativo = bo.Ativo;
            entity.Email = bo.Email;
            entity.Id = bo.Id;
            entity.IdPerfil = bo.IdPerfil;
            entity.IdUsuarioGestor = bo.IdUsuarioGestor;
            entity.Nome = bo.Nome;
            entity.Senha = bo.Senha;
            entity.ValorAlcadaCompras = bo.ValorAlcadaCompras;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        public void ExcluiUsuario(int idUsuario)
        {
            var usuarios = Db.GetTable<UsuarioEntity>();
            UsuarioEntity entity = usuarios.Cast<UsuarioEntity>().Where(u => u.Id == idUsuario).FirstOrDefault();
            if (entity == null) throw new Exception("Usuário não encontrado!");

            // Only queues the delete until pending changes are submitted.
            usuarios.DeleteOnSubmit(entity);
        }

        public UsuarioBO ConsultaUsuarioDaSessao()
        {
            return QueryUsuarios.FirstOrDefault(u => u.Id == Db.IdUsuario);
        }
    }
}
