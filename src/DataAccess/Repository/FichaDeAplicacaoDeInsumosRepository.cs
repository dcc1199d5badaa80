/*
 * Reads and writes input-application sheets (fichas) and the applications they contain, mapping Db
 * table entities to and from business objects. Reads build deferred queries, and each application
 * gets its ValorTotal from the stock movement whose Origem is "AplicacaoDeInsumos" and whose
 * IdOrigem is the application's Id. Saves only stage inserts, updates and deletes on Db without
 * submitting them. Exclui removes in a fixed order: stock movements first (submitted at once),
 * then accounting entries, then the sheets. Contabiliza builds and saves accounting entries for
 * each sheet DTO.
 */
using Domain.ControleAgricola;
using Domain.ControleAgricola.Entity;
using Domain.interfaces;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using Domain.ContabilidadeGerencial;
using System;

namespace DataAccess.Repository
{
  public class FichaDeAplicacaoDeInsumosRepository : RepositoryBase, IFichaDeAplicacaoDeInsumosRepository
  {
    /// <summary>
    /// Deferred projection of every sheet with no applications loaded; the ConsultaFicha methods
    /// fill them in through AdicionaAplicacoes.
    /// </summary>
    public IQueryable<FichaDeAplicacaoDeInsumosBO> QueryFichas
    {
      get
      {
        return from ficha in Db.GetTable<FichaDeAplicacaoDeInsumosEntity>()
               select new FichaDeAplicacaoDeInsumosBO
               {
                 DataAtualizacao = ficha.DataAtualizacao,
                 DataDaAplicacao = ficha.DataDaAplicacao,
                 Id = ficha.Id,
                 IdAnoAgricola = ficha.IdAnoAgricola,
                 IdFazenda = ficha.IdFazenda,
                 IdLocalDeArmazenagem = ficha.IdLocalDeArmazenagem,
                 NomeDoAutor = ficha.NomeDoAutor,
                 TimeStamp = ficha.TimeStamp
               };
      }
    }

    public IQueryable<FichaDeAplicacaoDeInsumosBO.Aplicacao> QueryAplicacoes
    {
      get
      {
        // Inner join: an application with no matching stock movement is left out, and one matching
        // two movements appears twice, once per movement value.
        return from aplicacao in Db.GetTable<AplicacaoDeInsumoEntity>()
               join movimento in Db.GetTable<MovimentoDeEstoque>()
                   on new { Origem = "AplicacaoDeInsumos", IdOrigem = aplicacao.Id }
                   equals new { Origem = movimento.Origem, IdOrigem = movimento.IdOrigem}
               select new FichaDeAplicacaoDeInsumosBO.Aplicacao
               {
                 Area = aplicacao.Area,
                 Dose = aplicacao.Dose,
                 Id = aplicacao.Id,
                 IdFicha = aplicacao.IdFicha,
                 IdItemDeEstoque = aplicacao.IdItemDeEstoque,
                 IdLavoura = aplicacao.IdLavoura,
                 QuantidadeTotal = aplicacao.QuantidadeTotal,
                 TimeStamp = aplicacao.TimeStamp,
                 Uid = aplicacao.Uid,
                 ValorTotal = movimento.Valor
               };
      }
    }

    /// <summary>
    /// Stock movements are deleted and submitted through Db before the accounting entries and
    /// sheets are removed, so those deletions stay committed even if a later step fails.
    /// </summary>
    public void Exclui(List<FichaDeAplicacaoDeInsumosDTO> fichas)
    {
      var repositorio = new Repositorio();
      var idsFichas = fichas.Select(f => f.Id).ToList();
      excluiBaixasDeEstoque(fichas);
      repositorio.LancamentosContabeis.Exclui("FichaDeAplicacaoDeInsumos", idsFichas);
      var fichasParaExcluir = Db.GetTable<FichaDeAplicacaoDeInsumosEntity>().Where(f => idsFichas.Contains(f.Id)).ToList();
      Db.GetTable<FichaDeAplicacaoDeInsumosEntity>().DeleteAllOnSubmit(fichasParaExcluir);
      repositorio.SubmitChanges();
    }

    /// <summary>
    /// Each DTO gets its own entries from the factory, and all of them are submitted together in
    /// one SubmitChanges call after the loop.
    /// </summary>
    public void Contabiliza(List<FichaDeAplicacaoDeInsumosDTO> fichas)
    {
      var repositorio = new Repositorio();
      foreach (var _ficha in fichas)
      {
        var lancamentosContabeis = new LancamentoContabilDeFichaDeAplicacaoDeInsumosFactory()
            .Cria(_ficha);
        repositorio.LancamentosContabeis.Salva(lancamentosContabeis);
      }
      repositorio.SubmitChanges();
    }

    public FichaDeAplicacaoDeInsumosBO ConsultaFicha(int idFicha)
    {
      var ficha = QueryFichas.FirstOrDefault(f => f.Id == idFicha);
      if (ficha == null)
        return null;
      // Applications are attached in ascending Id order, the order in which they were inserted.
      ficha.AdicionaAplicacoes(QueryAplicacoes.Where(a => a.IdFicha == idFicha).OrderBy(a => a.Id));
      return ficha;
    }

    public FichaDeAplicacaoDeInsumosBO ConsultaFicha(int idAnoAgricola, int idFazenda, int idLocalDeArmazenagem, DateTime dataDaAplicacao)
    {
      // Finds a sheet by year, farm, storage location and exact date; if several match,
      // FirstOrDefault takes one without any ordering.
      var queryFichas = QueryFichas.Where(f => f.IdAnoAgricola == idAnoAgricola && f.IdFazenda == idFazenda && f.IdLocalDeArmazenagem == idLocalDeArmazenagem && f.DataDaAplicacao == dataDaAplicacao);
      var ficha = queryFichas.FirstOrDefault();
      if (ficha == null)
        return null;
      ficha.AdicionaAplicacoes(QueryAplicacoes.Where(a => a.IdFicha == ficha.Id).OrderBy(a => a.Id));
      return ficha;
    }

    /// <summary>
    /// Two lookups: returns null when the application does not exist or when its IdFicha points to
    /// no sheet.
    /// </summary>
    public FichaDeAplicacaoDeInsumosBO ConsultaFichaQueContemAAplicacao(int idAplicacao)
    {
      var entity = Db.GetTable<AplicacaoDeInsumoEntity>().Cast<AplicacaoDeInsumoEntity>().Where(a => a.Id == idAplicacao).FirstOrDefault();
      if (entity == null)
        return null;
      var ficha = QueryFichas.FirstOrDefault(f => f.Id == entity.IdFicha);
      if (ficha == null)
        return null;
      ficha.AdicionaAplicacoes(QueryAplicacoes.Where(a => a.IdFicha == ficha.Id).OrderBy(a => a.Id));
      return ficha;
    }

    public FichaDeAplicacaoDeInsumosBO.Aplicacao ConsultaAplicacao(Guid uidAplicacao)
    {
      var uidAplicacaoAsString = uidAplicacao.ToString();
      // Matches on the Guid's string form; returns the first match or null.
      var query = QueryAplicacoes.Where(a => a.Uid.ToString() == uidAplicacaoAsString);
      return query.FirstOrDefault();
    }

    /// <summary>
    /// The sheet is staged before its applications; nothing is submitted here, so the caller must
    /// submit afterwards.
    /// </summary>
    public void SalvaFicha(FichaDeAplicacaoDeInsumosBO ficha)
    {
      salvaFicha(ficha);
      salvaAplicacoes(ficha);
    }

    public void SalvaFichas(IEnumerable<FichaDeAplicacaoDeInsumosBO> fichas)
    {
      foreach (var ficha in fichas)
      {
        salvaFicha(ficha);
        salvaAplicacoes(ficha);
      }
    }

    /// <summary>
    /// Id 0 means a new sheet, which is queued for insert; any other Id must already exist or an
    /// exception is thrown. In both cases the entity's PropertyChanged is wired to the BO's
    /// EntityChanged handler.
    /// </summary>
    private void salvaFicha(FichaDeAplicacaoDeInsumosBO ficha)
    {
      if (ficha.Id == 0)
      {
        var entity = new FichaDeAplicacaoDeInsumosEntity();
        adapta(ficha, entity);
        entity.PropertyChanged += ficha.EntityChanged;
        Db.GetTable<FichaDeAplicacaoDeInsumosEntity>().InsertOnSubmit(entity);
      }
      else
      {
        var entity = Db.GetTable<FichaDeAplicacaoDeInsumosEntity>().Cast<FichaDeAplicacaoDeInsumosEntity>().Where(f => f.Id == ficha.Id).FirstOrDefault();
        if (entity == null)
          throw new Exception("Ficha não encontrada!");
        adapta(ficha, entity);
        entity.PropertyChanged += ficha.EntityChanged;
      }
    }

    /// <summary>
    /// Syncs stored rows with the BO list: each stored row that is matched is removed from the
    /// dictionary, and the rows left over are deleted. Example: stored Ids 5, 6 and 7, with a BO
    /// holding 5, 7 and a new item → 5 and 7 are updated, the new item is inserted, and 6 is
    /// deleted.
    /// </summary>
    private void salvaAplicacoes(FichaDeAplicacaoDeInsumosBO ficha)
    {
      var aplicacoes = Db.GetTable<AplicacaoDeInsumoEntity>()
          .Where(a => a.IdFicha == ficha.Id)
          .ToDictionary(a => a.Id);

      foreach (var aplicacao in ficha.Aplicacoes)
      {
        if (aplicacao.Id == 0)
        {
          var entity = new AplicacaoDeInsumoEntity();
          adapta(aplicacao, entity);
          entity.PropertyChanged += aplicacao.EntityChanged;
          // Handlers run in both directions, so changes on either side are passed to the other.
          aplicacao.PropertyChanged += entity.BOChanged;
          Db.GetTable<AplicacaoDeInsumoEntity>().InsertOnSubmit(entity);
        }
        else
        {
          // An Id missing from this sheet's stored rows, including one that belongs to another
          // sheet, throws.
          if (!aplicacoes.ContainsKey(aplicacao.Id))
            throw new Exception("Aplicação não encontrada!");
          var entity = aplicacoes[aplicacao.Id];
          aplicacoes.Remove(aplicacao.Id);
          adapta(aplicacao, entity);
          entity.PropertyChanged += aplicacao.EntityChanged;
          aplicacao.PropertyChanged += entity.BOChanged;
        }
      }

      if (aplicacoes.Values.Any())
        Db.GetTable<AplicacaoDeInsumoEntity>().DeleteAllOnSubmit(aplicacoes.Values);
    }

    private void excluiBaixasDeEstoque(IEnumerable<FichaDeAplicacaoDeInsumosDTO> fichas)
    {
      // Sheets with Id 0 or below have no stored rows, so they are skipped.
      var idsFichas = fichas
          .Where(f => f.Id > 0)
          .Select(f => f.Id)
          .ToList();

      // Joins movements to applications through the same origin key that QueryAplicacoes uses,
      // keeping only the movements of the given sheets.
      var baixas = Db.GetTable<MovimentoDeEstoque>()
          .Join(
              Db.GetTable<AplicacaoDeInsumoEntity>(),
              movimento => new { Origem = movimento.Origem, idOrigem = movimento.IdOrigem },
              aplicacao => new { Origem = "AplicacaoDeInsumos", idOrigem = aplicacao.Id },
              (movimento, aplicacao) => new { movimento, aplicacao }
          )
          .Where(r => idsFichas.Contains(r.aplicacao.IdFicha))
          .Select(r => r.movimento);

      // Submits at once through Db, separate from the later repositorio.SubmitChanges in Exclui.
      Db.GetTable<MovimentoDeEstoque>().DeleteAllOnSubmit(baixas.AsEnumerable());
      Db.SubmitChanges();
    }

    private void adapta(FichaDeAplicacaoDeInsumosBO ficha, FichaDeAplicacaoDeInsumosEntity entity)
    {
      entity.DataDaAplicacao = ficha.DataDaAplicacao;
      entity.IdAnoAgricola = ficha.IdAnoAgricola;
      entity.IdFazenda = ficha.IdFazenda;
      entity.IdLocalDeArmazenagem = ficha.IdLocalDeArmazenagem;
      entity.NomeDoAutor = ficha.NomeDoAutor;
      // DataAtualizacao is always set to local now, whatever the BO holds.
      entity.DataAtualizacao = DateTime.Now;
      // Passes the BO's TimeStamp to Copia along with the entity's.
      Copia(ficha.TimeStamp, entity.TimeStamp);
    }

    private void adapta(FichaDeAplicacaoDeInsumosBO.Aplicacao aplicacao, AplicacaoDeInsumoEntity entity)
    {
      entity.IdFicha = aplicacao.IdFicha;
      entity.IdItemDeEstoque = aplicacao.IdItemDeEstoque;
      entity.IdLavoura = aplicacao.IdLavoura;
      entity.Dose = aplicacao.Dose;
      entity.Area = aplicacao.Area;
      entity.QuantidadeTotal = aplicacao.QuantidadeTotal;
      entity.Uid = aplicacao.Uid;
      Copia(aplicacao.TimeStamp, entity.TimeStamp);
    }
  }
}
