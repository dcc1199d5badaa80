using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Linq;
using System.Collections.Generic;
using Domain.entity;

namespace DataAccess.Repository
{
    public partial class SaldoDeEstoqueRepository:RepositoryBase, ISaldoDeEstoqueRepository
    {
        /// <summary>
        /// Returns one balance per lot of each requested item at the location. An empty idsItens
        /// yields an empty list.
        /// </summary>
        public List<SaldoDeEstoqueDTO> ListaSaldosAtuaisDoLocal(int idLocal, IEnumerable<int> idsItens)
        {
            /* Buscar todos os movimentos até hoje inclusive, agrupar por local,
             * item e número do lote e retornar a soma das quantidades e valores,
             * onde o negativo é calculado quando a natureza não for "ENTRADA" */
            var dataReferencia = DateTime.Today;

            var saldos = from m in Db.GetTable<MovimentoDeEstoque>()
                         where m.IdLocal == idLocal && 
                               idsItens.Contains(m.IdItem) && 
                               m.DataReferencia <= dataReferencia
                         group m by new {m.IdLocal, m.IdItem, m.NumeroDoLote} into g
                         select new SaldoDeEstoqueDTO()
                         {
                             IdLocal = g.Key.IdLocal,
                             IdItem = g.Key.IdItem,
                             NumeroDoLote=g.Key.NumeroDoLote,
                             DataReferencia=g.Max(m=>m.DataReferencia.Value),
                             Quantidade=g.Sum(m=>m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
                             Valor=g.Sum(m=>m.Natureza == "ENTRADA" ? m.Valor : - m.Valor)
                         };
            return saldos.ToList();
        }
    }
}
