/*
 * Computes the current stock balance for one item, location and lot by summing stock movements in
 * a LINQ to SQL query. ENTRADA movements count as positive and all others as negative. If no
 * movement matches, it returns an empty balance dated today.
 */
using System;
using System.Linq;
using Domain;
using Domain.entity;
using Domain.interfaces;
using System.Data.SqlClient;
using System.Data.Common;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using Domain.Estoques;

namespace DataAccess.Repository
{
 public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
 {
  public SaldoDeEstoqueBO ConsultaSaldoAtual(int idLocal, int idItem, string numeroDoLote)
  {
   // A null lot matches only movements with no lot, through an explicit null test; any other lot
   // matches by equality.
   var isLoteNulo = (numeroDoLote == null);

   var saldos =

     from m
      in this.Db.GetTable<MovimentoDeEstoque>()
     where

      m.IdLocal == idLocal
      && m.IdItem == idItem
      && (
            (isLoteNulo && m.NumeroDoLote == null)
            || (!isLoteNulo && m.NumeroDoLote == numeroDoLote)
         )

     group m by new { IdLocal = m.IdLocal, IdItem = m.IdItem, NumeroDoLote = m.NumeroDoLote } into g
     select new SaldoDeEstoqueBO
     {
      IdLocal = g.Key.IdLocal,
      IdItem = g.Key.IdItem,
      NumeroDoLote = g.Key.NumeroDoLote,
      DataReferencia = g.Max(m => m.DataReferencia.Value),
      Quantidade = g.Sum(m => (m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)),
      Valor = g.Sum(m => (m.Natureza == "ENTRADA" ? m.Valor : -m.Valor))
     };

   // The filter fixes every grouping key, so there is at most one group; FirstOrDefault gives null
   // when no movement matches.
   var saldoDeEstoqueBO = saldos.FirstOrDefault();

   // With no movements, the balance carries the requested keys and today's date.
   if (saldoDeEstoqueBO == null)
   {
    saldoDeEstoqueBO = new SaldoDeEstoqueBO();
    saldoDeEstoqueBO.IdLocal = idLocal;
    saldoDeEstoqueBO.IdItem = idItem;
    saldoDeEstoqueBO.NumeroDoLote = numeroDoLote;
    saldoDeEstoqueBO.DataReferencia = DateTime.Today;
   }

   return saldoDeEstoqueBO;
  }
 }
}
