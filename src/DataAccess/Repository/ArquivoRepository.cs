/*
 * Reads, saves and deletes stored file records through the shared data context `Db`. Reads go
 * through `QueryArquivos`, which projects each stored row onto an `ArquivoBO`, so callers get
 * plain objects rather than rows the context tracks. Each `Salva` overload treats Id 0 as a new
 * record and any other Id as an update of an existing row, using one of the `adapta` overloads to
 * copy fields onto the entity. The `ArquivoBO` overloads and `Exclui(int)` only queue their
 * changes for a later submit, while the DTO overloads, `AlteraPasta` and
 * `Exclui(IEnumerable<int>)` submit at once. The submitting methods report a broken `ARQUIVO_FK01`
 * constraint as "Pasta não encontrada!".
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Administracao;
using Domain.interfaces;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class ArquivoRepository : RepositoryBase, IArquivoRepository
    {
        /// <summary>
        /// The query is deferred, so each caller's filters become part of the database query.
        /// </summary>
        private IQueryable<ArquivoBO> QueryArquivos
        {
            get
            {
                return Db.GetTable<ArquivoEntity>().Select(arquivo => new ArquivoBO
                    {
                        ArquivadoEm = arquivo.ArquivadoEm,
                        Comentarios = arquivo.Comentarios,
                        Dados = arquivo.Dados,
                        Extensao = arquivo.Extensao,
                        Id = arquivo.Id,
                        IdOrigem = arquivo.IdOrigem,
                        IdPasta = arquivo.IdPasta,
                        IdTipoDeDocumento = arquivo.IdTipoDeDocumento,
                        IdUsuario = arquivo.IdUsuario,
                        Nome = arquivo.Nome,
                        Origem = arquivo.Origem,
                        Tamanho = arquivo.Tamanho,
                        TimeStamp = arquivo.TimeStamp
                    });
            }
        }

        public IEnumerable<ArquivoBO> Lista(IEnumerable<int> ids)
        {
            // `ids.Contains` is translated into an IN filter on the database side, and `ToList`
            // runs the query before returning. Ids with no matching row are simply absent from the
            // result.
            return QueryArquivos.Where(a => ids.Contains(a.Id)).ToList();
        }

        public void Salva(ArquivoBO arquivo)
        {
            // Nothing is submitted here: an insert stays queued and an update stays a change on a
            // tracked entity until the caller submits the context.
            if (arquivo.Id == 0)
            {
                var entity = new ArquivoEntity();
                adapta(arquivo, entity);

                Db.GetTable<ArquivoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>()
                    .Where(a => a.Id == arquivo.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Documento não encontrado!");

                adapta(arquivo, entity);
            }
        }

        public void Salva(IEnumerable<ArquivoBO> arquivos)
        {
            foreach (var arquivo in arquivos)
            {
                // Each item takes the single-item path, so an update costs one lookup query per
                // file.
                Salva(arquivo);
            }
        }

        public void Salva(ArquivoDTO arquivo)
        {
            try
            {
                if (arquivo.Id == 0)
                {
                    var entity = new ArquivoEntity();
                    adapta(arquivo, entity);

                    Db.GetTable<ArquivoEntity>().InsertOnSubmit(entity);
                    // The submit must come before reading back `entity.Id` and `TimeStamp`,
                    // because the database fills them in on insert.
                    Db.SubmitChanges();

                    arquivo.Id = entity.Id;
                    arquivo.TimeStamp = entity.TimeStamp;
                    return;
                }

                var cArquivo = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>().
                    Where(a => a.Id == arquivo.Id).FirstOrDefault();

                if (cArquivo == null)
                    throw new Exception("Documento não encontrado!");

                adapta(arquivo, cArquivo);
                Db.SubmitChanges();
                arquivo.TimeStamp = cArquivo.TimeStamp;
            }
            catch (Exception e)
            {
                // A broken folder reference is recognized by a case-insensitive match of the
                // constraint name in the message. Every other error, including "Documento não
                // encontrado!", is rethrown unchanged by `throw;`.
                if (e.Message.ToUpper().Contains("ARQUIVO_FK01"))
                    throw new Exception("Pasta não encontrada!");
                throw;
            }
        }

        public void Salva(IEnumerable<ArquivoDTO> arquivos)
        {
            try
            {
                // All existing rows are fetched in one query keyed by Id. For Ids [0, 5, 7], only
                // 5 and 7 are queried, and 0 becomes an insert. An Id below zero is not queried,
                // so it fails the `ContainsKey` check below.
                var idsArquivos = arquivos
                    .Where(a => a.Id > 0)
                    .Select(a => a.Id).ToList();

                var dArquivos = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>()
                    .Where(a => idsArquivos.Contains(a.Id))
                    .ToDictionary(a => a.Id);

                // Each DTO is paired with its entity so that, after the single submit, the
                // generated Ids and timestamps can be copied back to the right DTO.
                var pares = new List<Par>();

                foreach (var arquivo in arquivos)
                {
                    ArquivoEntity entity;
                    if (arquivo.Id == 0)
                    {
                        entity = new ArquivoEntity();
                        adapta(arquivo, entity);

                        Db.GetTable<ArquivoEntity>().InsertOnSubmit(entity);
                    }
                    else
                    {
                        if (!dArquivos.ContainsKey(arquivo.Id))
                            throw new Exception("Documento não encontrado!");
                        entity = dArquivos[arquivo.Id];

                        adapta(arquivo, entity);
                    }
                    pares.Add(new Par(arquivo, entity));
                }

                // One submit covers every queued insert and update in the batch.
                Db.SubmitChanges();

                foreach (var par in pares)
                {
                    var dto = par.Objeto1 as ArquivoDTO;
                    var entity = par.Objeto2 as ArquivoEntity;

                    dto.Id = entity.Id;
                    dto.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception e)
            {
                if (e.Message.ToUpper().Contains("ARQUIVO_FK01"))
                    throw new Exception("Pasta não encontrada!");
                throw;
            }
        }

        public void Salva(PropriedadesDeDocumentoCompartilhadoDTO propriedades)
        {
            try
            {
                var cArquivo = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>().
                   Where(a => a.Id == propriedades.Id).FirstOrDefault();

                if (cArquivo == null)
                    throw new Exception("Documento não encontrado!");

                // Only folder, name, extension, document type and comments are overwritten. Size,
                // content, origin, user and archive date keep their stored values.
                adapta(propriedades, cArquivo);
                Db.SubmitChanges();
                propriedades.TimeStamp = cArquivo.TimeStamp;
            }
            catch (Exception e)
            {
                if (e.Message.ToUpper().Contains("ARQUIVO_FK01"))
                    throw new Exception("Pasta não encontrada!");
                throw;
            }
        }

        public void AlteraPasta(IEnumerable<int> idsArquivos, int idPasta)
        {
            try
            {
                var entities = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>()
                    .Where(a => idsArquivos.Contains(a.Id)).ToList();

                foreach (var entity in entities)
                {
                    entity.IdPasta = idPasta;
                }

                Db.SubmitChanges();
            }
            catch (Exception e)
            {
                if (e.Message.ToUpper().Contains("ARQUIVO_FK01"))
                    throw new Exception("Pasta não encontrada!");
                throw;
            }
        } 

        public void Exclui(int idArquivo)
        {
            var entity = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>().
                Where(arquivo => arquivo.Id == idArquivo).FirstOrDefault();

            if (entity == null)
                throw new Exception("Arquivo não encontrado!");

            // The delete is only queued and takes effect when the caller submits the context. A
            // missing Id throws instead of being ignored.
            Db.GetTable<ArquivoEntity>().DeleteOnSubmit(entity);
        }

        public void Exclui(IEnumerable<int> idsArquivos)
        {
            var entities = Db.GetTable<ArquivoEntity>().Cast<ArquivoEntity>().Where(a => idsArquivos.Contains(a.Id)).ToList();

            // If no Id matches, the method returns without submitting, so nothing else pending in
            // the context is committed by this call.
            if (!entities.Any()) return;

            Db.GetTable<ArquivoEntity>().DeleteAllOnSubmit(entities);
            Db.SubmitChanges();
        }
        
        private void adapta(ArquivoBO bo, ArquivoEntity entity)
        {
            // The timestamp is passed to `Copia` before the other fields are assigned.
            Copia(bo.TimeStamp, entity.TimeStamp);
            
            // For a new record this copies Id 0 onto the entity, and the database replaces it when
            // the insert is submitted.
            entity.Id = bo.Id;
            entity.IdPasta = bo.IdPasta;
            entity.Nome = bo.Nome;
            entity.Tamanho = bo.Tamanho;
            entity.Extensao = bo.Extensao;
            entity.IdTipoDeDocumento = bo.IdTipoDeDocumento;
            entity.IdUsuario = bo.IdUsuario;
            entity.ArquivadoEm = bo.ArquivadoEm;
            entity.Comentarios = bo.Comentarios;
            entity.Dados = bo.Dados;
            entity.Origem = bo.Origem;
            entity.IdOrigem = bo.IdOrigem;
        }

        private void adapta(ArquivoDTO dto, ArquivoEntity entity)
        {
            Copia(dto.TimeStamp, entity.TimeStamp);

            entity.Id = dto.Id;
            entity.IdPasta = dto.IdPasta;
            entity.Nome = dto.Nome;
            entity.Tamanho = dto.Tamanho;
            entity.Extensao = dto.Extensao;
            entity.IdTipoDeDocumento = dto.IdTipoDeDocumento;
            entity.IdUsuario = dto.IdUsuario;
            entity.ArquivadoEm = dto.ArquivadoEm;
            entity.Comentarios = dto.Comentarios;
            entity.Dados = dto.Dados;
            entity.Origem = dto.Origem;
            entity.IdOrigem = dto.IdOrigem;
        }

        private void adapta(PropriedadesDeDocumentoCompartilhadoDTO dto, ArquivoEntity entity)
        {
            Copia(dto.TimeStamp, entity.TimeStamp);

            entity.Id = dto.Id;
            entity.IdPasta = dto.IdPasta;
            entity.Nome = dto.Nome;
            entity.Extensao = dto.Extensao;
            entity.IdTipoDeDocumento = dto.IdTipoDeDocumento;
            entity.Comentarios = dto.Comentarios;
        }
    }
}
