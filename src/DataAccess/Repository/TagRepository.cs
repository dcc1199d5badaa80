/*
 * Keeps tags, each with its list of values and its list of screen associations, in three LINQ to
 * SQL tables, and answers reads from a cache kept per database. The cache is built once from all
 * three tables on first use and then kept in step by each save or delete after its database submit
 * succeeds. A save writes the tag row first, so a new tag has its generated Id, then calls
 * PropagaId, then rewrites the value rows and the association rows to match the DTO. Database
 * errors whose message names a known constraint are rethrown as short user messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace DataAccess.Repository
{
    public class TagRepository : RepositoryBase
    {
        /// <summary>
        /// Looked up on every access, keyed by the connection's database name; the first access
        /// builds the tag cache with criaCache and stores it on that context, and later accesses
        /// reuse it.
        /// </summary>
        private TagCache cache
        {
            get
            {
                var cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
                return cacheContext.Tags ?? (cacheContext.Tags = criaCache());
            }
        }

        /// <summary>
        /// Sorts by Nome and keeps only Id and Nome, so callers get no values or associations.
        /// </summary>
        public List<TagProxy> ListaTagsProxy()
        {
            var lista =
                from tag in cache.Tags.OrderBy(tag => tag.Nome)
                select new TagProxy
                {
                    Id = tag.Id,
                    Nome = tag.Nome
                };

            return lista.ToList();
        }

        public List<TagDTO> ListaTags()
        {
            return cache.Tags;
        }

        /// <summary>
        /// Returns null, not an exception, when no tag in the cache has this id.
        /// </summary>
        public TagDTO ConsultaTag(int idTag)
        {
            return cache.TagsPorId.ContainsKey(idTag) ? cache.TagsPorId[idTag] : null;
        }

        /// <summary>
        /// The order matters: the tag row must be submitted before its children so a new tag has
        /// its generated Id, and the cache is updated last, so a failure in any step leaves it
        /// unchanged.
        /// </summary>
        public void SalvaTag(TagDTO tag)
        {
            salvaTag(tag);
            tag.PropagaId();
            salvaValores(tag);
            salvaAssociacoes(tag);
            cache.Atualiza(tag);
        }

        /// <summary>
        /// Throws if the tag row is not found. The cache entry is removed only after SubmitChanges
        /// returns, so a failed submit leaves the tag in the cache.
        /// </summary>
        public void ExcluiTag(int idTag)
        {
            var entity = Db.GetTable<TagEntity>().Cast<TagEntity>().Where(t => t.Id == idTag).FirstOrDefault();

            if (entity == null)
                throw new Exception(string.Format("Tag {0} não encontrada!", idTag));

            Db.GetTable<TagEntity>().DeleteOnSubmit(entity);
            Db.SubmitChanges();

            cache.Exclui(idTag);
        }

        /// <summary>
        /// Runs three queries: all tags, all values sorted by IdTag then Valor, and all
        /// associations sorted by IdTag then Tela. Both child queries are grouped by IdTag and
        /// attached to their tags.
        /// </summary>
        private TagCache criaCache()
        {
            var lista =
                (from t in Db.GetTable<TagEntity>().Cast<TagEntity>()
                 select new TagDTO
                 {
                     Id = t.Id,
                     Nome = t.Nome,
                     TimeStamp = t.TimeStamp,
                     Valores = new List<TagDTO.ValorDeTag>(),
                     Associacoes = new List<TagDTO.Associacao>()
                 }).ToList();

            var listaValores =
                from v in Db.GetTable<ValorDeTagEntity>().OrderBy(v => v.IdTag).ThenBy(v => v.Valor)
                select new TagDTO.ValorDeTag
                {
                    Id = v.Id,
                    IdTag = v.IdTag,
                    Valor = v.Valor
                };
            // A lookup returns an empty sequence for a missing key, so a tag with no value rows
            // gets an empty list rather than null.
            var dicionarioDeValores = listaValores.ToLookup(v => v.IdTag);

            var listaAssociacoes =
                from v in Db.GetTable<AssociacaoDeTagEntity>().OrderBy(v => v.IdTag).ThenBy(v => v.Tela)
                select new TagDTO.Associacao
                {
                    Id = v.Id,
                    IdTag = v.IdTag,
                    Obrigatorio = v.Obrigatorio,
                    Rotulo = v.Rotulo,
                    Tela = v.Tela
                };
            var dicionarioDeAssociacoes = listaAssociacoes.ToLookup(v => v.IdTag);

            foreach (var item in lista)
            {
                item.Valores = dicionarioDeValores[item.Id].ToList();
                item.Associacoes = dicionarioDeAssociacoes[item.Id].ToList();
            }

            return new TagCache(lista);
        }

        /// <summary>
        /// Id 0 marks a new tag, which is inserted; any other Id must match an existing row or an
        /// exception is thrown. In both branches the DTO takes its TimeStamp back from the entity
        /// after the submit.
        /// </summary>
        private void salvaTag(TagDTO tag)
        {
            try
            {
                if (tag.Id == 0)
                {
                    var entity = new TagEntity();
                    adapta(tag, entity);
                    Db.GetTable<TagEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();

                    tag.Id = entity.Id;
                    tag.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    var entity = Db.GetTable<TagEntity>().Cast<TagEntity>().Where(t => t.Id == tag.Id).FirstOrDefault();

                    if (entity == null)
                        throw new Exception(string.Format("Tag {0} não encontrada!", tag.Id));

                    adapta(tag, entity);
                    Db.SubmitChanges();

                    tag.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception ex)
            {
                // The match ignores case; an error whose message does not contain _UK01, including
                // the not-found exception above, is rethrown as it was.
                if (ex.Message.ToUpper().Contains("_UK01"))
                    throw new Exception("Tag já existe!");

                throw;
            }
        }

        /// <summary>
        /// Makes the tag's value rows match tag.Valores in one submit. Example: rows 5 and 6 exist
        /// and the DTO holds values with Id 5 and Id 0; row 5 is updated, a new row is inserted,
        /// row 6 is deleted, and after the submit the second value gets the generated Id.
        /// </summary>
        private void salvaValores(TagDTO tag)
        {
            try
            {
                var valoresExistentes =
                    Db.GetTable<ValorDeTagEntity>().
                    Where(v => v.IdTag == tag.Id).
                    ToDictionary(i => i.Id);

                var novosValores = new List<ValorDeTagEntity>();
                foreach (var valor in tag.Valores)
                {
                    ValorDeTagEntity entity;
                    if (valoresExistentes.ContainsKey(valor.Id))
                    {
                        entity = valoresExistentes[valor.Id];
                        // Removing matched rows leaves in the dictionary only rows the DTO no
                        // longer holds; those are the ones deleted below.
                        valoresExistentes.Remove(valor.Id);
                    }
                    else
                    {
                        entity = new ValorDeTagEntity();
                        Db.GetTable<ValorDeTagEntity>().InsertOnSubmit(entity);
                    }

                    adapta(valor, entity);
                    novosValores.Add(entity);
                }

                if (valoresExistentes.Any())
                    Db.GetTable<ValorDeTagEntity>().DeleteAllOnSubmit(valoresExistentes.Values);

                Db.SubmitChanges();

                // novosValores was filled in the same order as tag.Valores, so position i in one
                // matches position i in the other, and generated Ids are copied back by position.
                for (int i = 0; i < tag.Valores.Count; i++)
                {
                    tag.Valores[i].Id = novosValores[i].Id;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.ToUpper().Contains("VALORDETAG_UK01"))
                    throw new Exception("Valores repetidos!");

                if (ex.Message.ToUpper().Contains("VALORDETAG_FK01"))
                    throw new Exception("Tag inexistente!");

                throw;
            }
        }

        /// <summary>
        /// Same pattern as salvaValores, applied to associations: update rows matched by Id, insert
        /// the rest, delete the rows left over, and copy Ids back by position.
        /// </summary>
        private void salvaAssociacoes(TagDTO tag)
        {
            try
            {
                var associacoesExistentes =
                    Db.GetTable<AssociacaoDeTagEntity>().
                    Where(v => v.IdTag == tag.Id).
                    ToDictionary(i => i.Id);

                var novasAssociacoes = new List<AssociacaoDeTagEntity>();
                foreach (var associacao in tag.Associacoes)
                {
                    AssociacaoDeTagEntity entity;
                    if (associacoesExistentes.ContainsKey(associacao.Id))
                    {
                        entity = associacoesExistentes[associacao.Id];
                        associacoesExistentes.Remove(associacao.Id);
                    }
                    else
                    {
                        entity = new AssociacaoDeTagEntity();
                        Db.GetTable<AssociacaoDeTagEntity>().InsertOnSubmit(entity);
                    }

                    adapta(associacao, entity);
                    novasAssociacoes.Add(entity);
                }

                if (associacoesExistentes.Any())
                    Db.GetTable<AssociacaoDeTagEntity>().DeleteAllOnSubmit(associacoesExistentes.Values);

                Db.SubmitChanges();

                for (int i = 0; i < tag.Associacoes.Count; i++)
                {
                    tag.Associacoes[i].Id = novasAssociacoes[i].Id;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.ToUpper().Contains("ASSOCIACAODETAG_UK01"))
                    throw new Exception("Duas associações à mesma tela!");

                if (ex.Message.ToUpper().Contains("ASSOCIACAODETAG_FK01"))
                    throw new Exception("Tag inexistente!");

                throw;
            }
        }

        /// <summary>
        /// Used on both the insert path and the update path of salvaTag.
        /// </summary>
        private void adapta(TagDTO dto, TagEntity entity)
        {
            entity.Id = dto.Id;
            entity.Nome = dto.Nome;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// IdTag is taken from the value itself, not from the tag being saved.
        /// </summary>
        private void adapta(TagDTO.ValorDeTag bo, ValorDeTagEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdTag = bo.IdTag;
            entity.Valor = bo.Valor;
        }

        private void adapta(TagDTO.Associacao bo, AssociacaoDeTagEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdTag = bo.IdTag;
            entity.Obrigatorio = bo.Obrigatorio;
            entity.Rotulo = bo.Rotulo;
            entity.Tela = bo.Tela;
        }
    }
}
