/*
 * Contract for reading, saving and deleting LancamentoContabilBO entries, addressed either by
 * their own ids or by an origem string paired with one or several origin ids. Lists can also be
 * taken for a set of origens from a start date, or for one empresa over a date range.
 */
using System.Collections.Generic;
using System;
using Domain.ContabilidadeGerencial;
namespace DataAccess.Repository
{
    public interface ILancamentoContabilRepository
    {
            List<LancamentoContabilBO> Lista(IEnumerable<int> idsLancamentos);
        List<LancamentoContabilBO> Lista(string origem, IEnumerable<int> idsOrigens);
        List<LancamentoContabilBO> Lista(string origem, int idOrigem);
        LancamentoContabilBO Consulta(string origem, int idOrigem);
        List<LancamentoContabilBO> Lista(List<string> origens, DateTime dataInicial);
        List<LancamentoContabilBO> Lista(int idEmpresa, DateTime dataInicial, DateTime dataFinal);
        void Salva(LancamentoContabilBO lancamento);
        void Salva(IEnumerable<LancamentoContabilBO> lancamentos);
        void Exclui(string origem, int idOrigem);
        void Exclui(string origem, IEnumerable<int> idsOrigens);
}
}
