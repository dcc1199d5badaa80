/*
 * Manages folders (PastaEntity) and per-user folder permissions (PermissaoPastaEntity) through
 * LINQ to SQL. Listing joins folders with the permission rows of one user, optionally restricted
 * to the children of one parent. Salva saves the folder first, so a new folder has its generated
 * Id before its permissions are inserted or deleted. Database constraint errors are turned into
 * user messages by looking for the constraint name in the exception message.
 */
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using System.Data.Linq;
using DataTransfer.Proxy;

namespace DataAccess.Repository
{
    public partial class PastaRepository : RepositoryBase
    {
        /// <summary>
        /// Returns every folder, at any level, for which the user has a permission row, ordered by
        /// name.
        /// </summary>
        public List<PastaProxy> ListaPastas(int idUsuario)
        {
            return queryPastasProxy(idUsuario).ToList();
        }

        public List<PastaProxy> ListaPastas(int idUsuario, int? idPasta)
        {
            IQueryable<PastaProxy> queryable = queryPastasProxy(idUsuario);
            // A null idPasta selects root folders (no parent); otherwise only the direct children
            // of that folder are returned.
            queryable = !idPasta.HasValue ? queryable.Where(p => p.IdPasta == null) : queryable.Where(p => p.IdPasta == idPasta);
            return queryable.ToList();
        }

        /// <summary>
        /// Template permission list for a folder: one unauthorized entry with Id 0 for each active
        /// user, ordered by name.
        /// </summary>
        public List<PastaDTO.Permissao> ListaPermissoesPadrao()
        {
            return queryPermissoesPadrao().ToList();
        }

        /// <summary>
        /// Returns null when the folder does not exist; otherwise the folder comes back with its
        /// permissions attached.
        /// </summary>
        public PastaDTO ConsultaPasta(Int32 id)
        {
            PastaDTO pasta = queryPastasDTO().FirstOrDefault(p => p.Id == id);

            if (pasta == null) return null;

            pasta.Permissoes = queryPermissoes(id).ToList();

            return pasta;
        }

        /// <summary>
        /// The order matters: salvaPermissoes uses pasta.Id, which salvaPasta sets for a new
        /// folder.
        /// </summary>
        public void Salva(PastaDTO pasta)
        {
            salvaPasta(pasta);
            salvaPermissoes(pasta);
        }

        public void Exclui(Int32 id)
        {
            try
            {
                var queryable = from c in Db.GetTable<PastaEntity>().Cast<PastaEntity>() where c.Id == id select c;

                var objCampo = queryable.FirstOrDefault();

                if (objCampo == null)
                    throw new Exception("Pasta não encontrada!");

                Db.GetTable<PastaEntity>().DeleteOnSubmit(objCampo);

                Db.SubmitChanges();
            }
            catch (Exception e)
            {
                // On delete, ESTRUTURAARQUIVO_FK01 means other folders still reference this one as
                // their parent.
                if (e.Message.ToUpper().Contains("ESTRUTURAARQUIVO_FK01"))
                    throw new Exception("A pasta possui pastas subordinadas. Exclusão não permitida!");

                throw;
            }
        }

        private IQueryable<PastaDTO> queryPastasDTO()
        {
            // The entity's IdPastaMae (parent folder) is exposed as IdPasta on the DTO.
            var query = from pasta in Db.GetTable<PastaEntity>().OrderBy(pasta => pasta.Nome)
                        select new PastaDTO()
                        {
                            Id = pasta.Id,
                            IdPasta = pasta.IdPastaMae,
                            Nome = pasta.Nome,
                            TimeStamp = pasta.TimeStamp
                        };

            return query;
        }

        private IQueryable<PastaProxy> queryPastasProxy(Int32 idUsuario)
        {
            Table<PastaEntity> pastas = Db.GetTable<PastaEntity>();
            Table<PermissaoPastaEntity> permissoes = Db.GetTable<PermissaoPastaEntity>();

            var query = from pasta in pastas
                        join permissao in permissoes on pasta.Id equals permissao.IdPasta
                        where permissao.IdUsuario == idUsuario
                        orderby pasta.Nome
                        select new PastaProxy()
                        {
                            Id = pasta.Id,
                            IdPasta = pasta.IdPastaMae,
                            Nome = pasta.Nome,
                            TimeStamp = pasta.TimeStamp
                        };

            return query;
        }

        private IQueryable<PastaDTO.Permissao> queryPermissoesPadrao()
        {
            var query = from usuario in Db.GetTable<UsuarioEntity>().Where(usuario => usuario.Ativo).OrderBy(usuario => usuario.Nome)
                        select new PastaDTO.Permissao()
                        {
                            Autorizado = false,
                            Id = 0,
                            IdUsuario = usuario.Id,
                            Nome = usuario.Nome
                        };

            return query;
        }

        private void salvaPasta(PastaDTO pasta)
        {
            try
            {
                // Id 0 marks a new folder. It is submitted at once, so the generated Id and
                // TimeStamp can be written back to the DTO.
                if (pasta.Id == 0)
                {
                    PastaEntity entity = new PastaEntity();
                    adapta(pasta, entity);
                    Db.GetTable<PastaEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    pasta.Id = entity.Id;
                    pasta.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    var queryable = from c in Db.GetTable<PastaEntity>().Cast<PastaEntity>() where c.Id == pasta.Id select c;

                    var entityUpdate = queryable.FirstOrDefault();

                    if (entityUpdate == null)
                        throw new Exception("Pasta não encontrada!");

                    adapta(pasta, entityUpdate);

                    Db.SubmitChanges();

                    // The refreshed TimeStamp is returned to the caller for the next save.
                    pasta.TimeStamp = entityUpdate.TimeStamp;
                }
            }
            catch (Exception e)
            {
                if (e.Message.ToUpper().Contains("ESTRUTURAARQUIVO_FK01"))
                    throw new Exception("Pasta não encontrada!");

                // ESTRUTURAARQUIVO_UQ01 is the uniqueness constraint, reported as a duplicate
                // folder.
                if (e.Message.ToUpper().Contains("ESTRUTURAARQUIVO_UQ01"))
                    throw new Exception("Pasta já existe!");

                throw;
            }
        }

        private void salvaPermissoes(PastaDTO pasta)
        {
            try
            {
                var permissoes = Db.GetTable<PermissaoPastaEntity>();

                // Only entries that are new (Id 0) and authorized are inserted; new entries that
                // are not authorized are ignored.
                var permissoesACriar = pasta.Permissoes.Where(u => u.Id == 0 && u.Autorizado).ToList();

                foreach (var p in permissoesACriar)
                {
                    PermissaoPastaEntity entity = new PermissaoPastaEntity();
                    entity.IdPasta = pasta.Id;
                    entity.IdUsuario = p.IdUsuario;
                    // Connects the new entity's PropertyChanged to the DTO's EntityChanged
                    // handler.
                    entity.PropertyChanged += p.EntityChanged;
                    permissoes.InsertOnSubmit(entity);
                }

                // Deletes stored rows of this folder whose Id is not in pasta.IdsPermissoes.
                // Example: with stored Ids 10 and 11 and IdsPermissoes {10}, row 11 is deleted.
                var permissoesAExcluir = permissoes.Where(p => p.IdPasta == pasta.Id && !pasta.IdsPermissoes.Contains(p.Id)).ToList();

                permissoes.DeleteAllOnSubmit(permissoesAExcluir);

                Db.SubmitChanges();
            }
            catch (Exception e)
            {
                // FK01 refers to the folder and FK02 to the user of the permission row.
                if (e.Message.ToUpper().Contains("PERMISSAOESTRUTURAARQUIVO_FK01"))
                    throw new Exception("Pasta não encontrada!");

                if (e.Message.ToUpper().Contains("PERMISSAOESTRUTURAARQUIVO_FK02"))
                    throw new Exception("Usuário não encontrado!");

                throw;
            }
        }

        private void adapta(PastaDTO dto, PastaEntity entity)
        {
            entity.Id = dto.Id;
            entity.IdPastaMae = dto.IdPasta;
            entity.Nome = dto.Nome;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}
