/*
 * Serves client and supplier categories from a cache kept per database, and writes changes through
 * the data context. The Cache property builds that cache on first use from a full table read
 * (listaCategorias, then montaGrupos) and stores it in the context that CacheProvider returns for
 * the connection's database, so later reads come from memory. SalvaCategoria and ExcluiCategoria
 * submit their change at once and touch the cache only after SubmitChanges returns. Constraint
 * errors are recognised by a substring of the exception message and rethrown with a user-facing
 * message.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Linq.Expressions;

namespace DataAccess.Repository
{
  public class CategoriaDeClienteFornecedorRepository : RepositoryBase
  {
    public CategoriaDeClienteFornecedorCache Cache
    {
      get
      {
        // The cache context is keyed by the connection's database name, so each database keeps its
        // own category cache.
        var cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
        // The null-coalescing assignment loads the table only on the first access; later reads
        // reuse the stored cache.
        return cacheContext.CategoriasDeClientesFornecedores
          ?? (cacheContext.CategoriasDeClientesFornecedores = new CategoriaDeClienteFornecedorCache(listaCategorias()));
      }
    }

    public List<CategoriaDeClienteFornecedorDTO> ListaCategorias()
    {
      // Sorted by Nome on every call, so callers never depend on the cache's own order.
      var ordenados = Cache.Categorias.OrderBy(categoria => categoria.Nome);
      return ordenados.ToList();
    }

    public List<CategoriaDeClienteFornecedorDTO> ListaCategorias(List<int> ids)
    {
      // Ids with no cached category are skipped, and results follow cache order rather than the
      // order of ids.
      var categorias = Cache.Categorias.Where(categoria => ids.Contains(categoria.Id));
      return categorias.ToList();
    }

    public CategoriaDeClienteFornecedorDTO ConsultaCategoria(int idCategoria)
    {
      // An unknown id returns null instead of throwing.
      return Cache.CategoriasPorId.ContainsKey(idCategoria)
        ? Cache.CategoriasPorId[idCategoria] : null;
    }

    public void SalvaCategoria(CategoriaDeClienteFornecedorDTO categoria)
    {
      try
      {
        // Id 0 marks a category that has not been inserted yet.
        if (categoria.Id == 0)
        {
          var entity = new CategoriaDeClienteFornecedorEntity();
          adapta(categoria, entity);
          Db.GetTable<CategoriaDeClienteFornecedorEntity>().InsertOnSubmit(entity);
          Db.SubmitChanges();
          // The generated Id and TimeStamp are copied back to the caller's DTO before caching, so
          // the cached entry matches the row.
          categoria.Id = entity.Id;
          categoria.TimeStamp = entity.TimeStamp;
          Cache.Atualiza(categoria);
        }
        else
        {
          var entity = Db.GetTable<CategoriaDeClienteFornecedorEntity>()
                         .Cast<CategoriaDeClienteFornecedorEntity>() 
                         .Where(c => c.Id == categoria.Id).FirstOrDefault();
          // A missing row raises an error before anything is changed.
          if (entity == null)
            throw new Exception(string.Format("Categoria {0} não encontrada!", categoria.Id));
          adapta(categoria, entity);
          Db.SubmitChanges();
          categoria.TimeStamp = entity.TimeStamp;
          Cache.Atualiza(categoria);
        }
      }
      catch (Exception e)
      {
        // Any message containing "_UK01", in any case, becomes the duplicate-name error; every
        // other exception is rethrown unchanged.
        if (e.Message.ToUpper().Contains("_UK01"))
          throw new Exception("Nome da categoria já existe!");
        throw;
      }
    }


    public void ExcluiCategoria(int idCategoria)
    {
      try
      {
        var entity = Db.GetTable<CategoriaDeClienteFornecedorEntity>()
                       .Cast<CategoriaDeClienteFornecedorEntity>() 
                       .Where(c => c.Id == idCategoria).FirstOrDefault();
        if (entity == null)
          throw new Exception(string.Format("Categoria {0} não encontrada!", idCategoria));
        Db.GetTable<CategoriaDeClienteFornecedorEntity>().DeleteOnSubmit(entity);
        Db.SubmitChanges();
        // The cache entry is removed only after the delete has been submitted.
        Cache.Exclui(idCategoria);
      }
      catch (Exception e)
      {
        if (e.Message.ToUpper().Contains("CLIENTEFORNECEDORCATEGORIA_FK02"))
          throw new Exception("Exclusão não permitida. Categoria referenciada no cadastro de um ou mais clientes/fornecedores!");
        throw;
      }
    }

    private List<CategoriaDeClienteFornecedorDTO> listaCategorias()
    {
      // Reads every row, active or not.
      var queryBase = Db.GetTable<CategoriaDeClienteFornecedorEntity>()
                        .Select(categoria => categoria);
      return montaGrupos(queryBase);
    }

    private List<CategoriaDeClienteFornecedorDTO> montaGrupos(IQueryable<CategoriaDeClienteFornecedorEntity> queryBase)
    {
      var query =
          queryBase.Select(grupo => new CategoriaDeClienteFornecedorDTO
          {
            Id = grupo.Id,
            Ativa = grupo.Ativa,
            Nome = grupo.Nome,
            TimeStamp = grupo.TimeStamp
          });
      return query.ToList();
    }

    private void adapta(CategoriaDeClienteFornecedorDTO dto, CategoriaDeClienteFornecedorEntity entity)
    {
      entity.Ativa = dto.Ativa;
      entity.Id = dto.Id;
      entity.Nome = dto.Nome;
      Copia(dto.TimeStamp, entity.TimeStamp);
    }
  }
}
