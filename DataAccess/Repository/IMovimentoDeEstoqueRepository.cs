/*
 * Contract for MovimentoDeEstoqueBO records: list them by origem with one or many origin ids, or
 * by local, item ids and a date range, and save a batch of them.
 */
using System.Collections.Generic;
using System;
using Domain.Estoques;
namespace DataAccess.Repository
{
    public interface IMovimentoDeEstoqueRepository
    {
            List<MovimentoDeEstoqueBO> ListaMovimentos(string origem, int idOrigem);
        List<MovimentoDeEstoqueBO> ListaMovimentos(string origem, IEnumerable<int> idsOrigens);
        List<MovimentoDeEstoqueBO> ListaMovimentos(int idLocal, List<int> idsItens, DateTime dataInicial, DateTime dataFinal);
        void SalvaMovimentos(IEnumerable<MovimentoDeEstoqueBO> movimentos);
}
}
