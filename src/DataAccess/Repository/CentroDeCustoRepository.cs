/*
 * Maps cost-centre rows to CentroDeCustoBO objects and back. QueryCentrosDeCustos is a composable
 * projection that the list and lookup methods run directly or, once CriaPool has been called,
 * replace with an in-memory dictionary keyed by Id. The pool is a snapshot: no method here
 * refreshes or clears it after Salva or Exclui. Unlike the category repository, Salva and Exclui
 * only queue changes on the data context and never call SubmitChanges, so the caller must submit.
 * Salva also wires each entity's PropertyChanged event to the BO's EntityChanged handler.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using Domain.interfaces;
using Domain.ContabilidadeGerencial;
using System;

namespace DataAccess.Repository
{
  public class CentroDeCustoRepository : RepositoryBase, ICentroDeCustoRepository
  {
    /// <summary>
    /// Null until CriaPool runs; while null, every lookup queries the database.
    /// </summary>
    private Dictionary<int, CentroDeCustoBO> pool;
    public IQueryable<CentroDeCustoBO> QueryCentrosDeCustos
    {
      get 
      {
        // The query is deferred, so each enumeration issues a new database query.
        return Db.GetTable<CentroDeCusto>()
                 .Select(centro => new CentroDeCustoBO()
                 {
                   Ativo = centro.Ativo,
                   Capacidade = centro.Capacidade,
                   Id = centro.Id,
                   IdItemDeEstoque = centro.IdItemDeEstoque,
                   IdOrigem = centro.IdOrigem,
                   IdUnidade = centro.IdUnidade,
                   IdUnidadeDeMedida = centro.IdUnidadeDeMedida,
                   Nome = centro.Nome,
                   Origem = centro.Origem,
                   Periodo = centro.Periodo,
                   QuantidadeProduzida = centro.QuantidadeProduzida,
                   TimeStamp = centro.TimeStamp,
                   Tipo = centro.Tipo
                 });
      }
    }

    public void CriaPool()
    {
      // Replaces any earlier pool with every cost centre.
      pool = QueryCentrosDeCustos.ToDictionary(c => c.Id);
    }

    public void CriaPool(IEnumerable<int> idsCentros)
    {
      // Loads only the given ids; Lista(ids) then returns just pooled centres, while Consulta
      // falls back to the database for others.
      pool = QueryCentrosDeCustos.Where(c => idsCentros.Contains(c.Id)).ToDictionary(c => c.Id);
    }

    public List<CentroDeCustoBO> Lista()
    {
      return QueryCentrosDeCustos.ToList();
    }

    public List<CentroDeCustoBO> Lista(IEnumerable<int> idsCentrosDeCustos)
    {
      return pool != null ? 
        pool.Values.Where(c => idsCentrosDeCustos.Contains(c.Id)).ToList()
                  : QueryCentrosDeCustos.Where(c => idsCentrosDeCustos.Contains(c.Id)).ToList();
    }

    public List<CentroDeCustoBO> Lista(string origem)
    {
      var query = QueryCentrosDeCustos.Where(c => c.Origem == origem);
      return query.ToList();
    }

    public CentroDeCustoBO Consulta(int idCentro)
    {
      // With a pool, a hit returns the pooled object and a miss queries the database; without a
      // pool, it always queries.
      return pool != null ? pool.ContainsKey(idCentro) ? pool[idCentro]
                                                       : QueryCentrosDeCustos.FirstOrDefault(l => l.Id == idCentro)
                          : QueryCentrosDeCustos.FirstOrDefault(l => l.Id == idCentro);
    }

    public CentroDeCustoBO Consulta(string origem, int idOrigem)
    {
      // If several rows match origem and idOrigem, the first returned by the database is used;
      // none gives null.
      return  QueryCentrosDeCustos.FirstOrDefault(c => c.Origem == origem && c.IdOrigem == idOrigem);
    }

    public void Salva(CentroDeCustoBO centro)
    {
        // Id 0 means a new cost centre, which is only queued for insertion here.
        if (centro.Id == 0)
        {
            var entity = new CentroDeCusto();
            adapta(centro, entity);
            // Subscribing lets later property changes on the entity reach the BO through
            // EntityChanged.
            entity.PropertyChanged += centro.EntityChanged;
            Db.GetTable<CentroDeCusto>().InsertOnSubmit(entity);
        }
        else
        {
          var entity = Db.GetTable<CentroDeCusto>()
                         .Cast<CentroDeCusto>() 
                         .Where(t => t.Id == centro.Id).FirstOrDefault();
          // A missing row raises an error before the entity is touched.
          if (entity == null)
            throw new Exception(string.Format("Centro de custo {0} não cadastrado!", centro.Id));
          adapta(centro, entity);
          entity.PropertyChanged += centro.EntityChanged;
        }
    }

    public void Exclui(string origem, int idOrigem)
    {
      try
      {
        var entity = Db.GetTable<CentroDeCusto>()
                       .Cast<CentroDeCusto>() 
                       .Where(c => c.Origem == origem && c.IdOrigem == idOrigem).FirstOrDefault();
        if (entity == null)
          throw new Exception("Centro de custos não cadastrado!");
        // Only marks the row for deletion; the delete happens when the context is submitted.
        Db.GetTable<CentroDeCusto>().DeleteOnSubmit(entity);
      }
      catch (Exception e)
      {
        // Any message containing "_FK", in any case, becomes the has-entries error; others are
        // rethrown unchanged.
        if (e.Message.ToUpper().Contains("_FK"))
          throw new Exception("O centro de custos possui lançamentos!");
        throw;
      }
    }

    private void adapta(CentroDeCustoBO bo, CentroDeCusto entity)
    {
        entity.Ativo = bo.Ativo;
        entity.Capacidade = bo.Capacidade;
        entity.Id = bo.Id;
        entity.IdItemDeEstoque = bo.IdItemDeEstoque;
        entity.IdOrigem = bo.IdOrigem;
        entity.IdUnidade = bo.IdUnidade;
        entity.IdUnidadeDeMedida = bo.IdUnidadeDeMedida;
        entity.Nome = bo.Nome;
        entity.Origem = bo.Origem;
        entity.Periodo = bo.Periodo;
        entity.QuantidadeProduzida = bo.QuantidadeProduzida;
        entity.Tipo = bo.Tipo;
        // Both timestamps are passed to Copia from the base class.
        Copia(bo.TimeStamp, entity.TimeStamp);
    }


  }
}
