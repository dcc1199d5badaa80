/*
 * Lists receivable titles together with what was received of them, in two sets that share one
 * routine. One set is the ordinary titles; the other is the titles whose Origem is "Importação",
 * and for those the notes stand in as the origin. The title query runs first. Receipts are then
 * read from the caller's view for just those ids and copied onto the items in memory. The
 * open-only filter comes after that, because it depends on the received values.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContasAReceberPorOrigemReader
    {
        /// <summary>The titles of the filter with what was received of them; imported titles ("Importação") are left to recuperaContasAReceberAntigas.</summary>
        IEnumerable<ContasAReceberPorOrigemDTO.Item> recuperaContasAReceber(IQueryable<RecebimentoDeTituloDBView> recebimentos, FiltroDeContasAReceberPorOrigemDTO filtro) =>
            consulta(recebimentos, filtro, false);

        /// <summary>The titles imported from the old system: their origin is told by their notes.</summary>
        IEnumerable<ContasAReceberPorOrigemDTO.Item> recuperaContasAReceberAntigas(IQueryable<RecebimentoDeTituloDBView> recebimentos, FiltroDeContasAReceberPorOrigemDTO filtro) =>
            consulta(recebimentos, filtro, true);

        /// <summary>
        /// importadas picks the set: true keeps only "Importação" titles, false keeps all the
        /// others.
        /// </summary>
        IEnumerable<ContasAReceberPorOrigemDTO.Item> consulta(IQueryable<RecebimentoDeTituloDBView> recebimentos, FiltroDeContasAReceberPorOrigemDTO filtro, bool importadas)
        {
            var idsEmpresas = filtro.IdsEmpresas ?? new List<int>();
            var periodo = filtro.PeriodoDeVencimento ?? new PeriodoDTO();
            // Null origins are named explicitly so that they fall in the non-imported set.
            var contas = importadas ? Db.GetTable<ContaAReceber>().Where(c => c.Origem == "Importação") : Db.GetTable<ContaAReceber>().Where(c => c.Origem != "Importação" || c.Origem == null);
            var query =
                from conta in contas
                join cliente in Db.GetTable<ClienteFornecedorEntity>() on conta.IdCliente equals cliente.Id
                where idsEmpresas.Contains(conta.IdEmpresa)
                select new ContasAReceberPorOrigemDTO.Item
                {
                    // The client join is inner, so a title without a client row is not listed.
                    IdContaAReceber = conta.Id, IdEmpresa = conta.IdEmpresa, IdCliente = conta.IdCliente, NomeDoCliente = cliente.Nome,
                    NumeroDocumento = conta.NumeroDocumento, DataEmissao = conta.DataEmissao, DataVencimento = conta.DataVencimento,
                    Origem = conta.Origem, IdOrigem = conta.IdOrigem, Observacoes = conta.Observacoes, ValorPrincipal = conta.ValorPrincipal
                };
            // Both due-date bounds are inclusive and apply only when their switch is on.
            if (periodo.ConsiderarDataInicial) query = query.Where(c => c.DataVencimento >= periodo.DataInicial);
            if (periodo.ConsiderarDataFinal) query = query.Where(c => c.DataVencimento <= periodo.DataFinal);
            // The query runs here; everything after this works in memory.
            var itens = query.ToList();
            var ids = itens.Select(i => i.IdContaAReceber).ToList();
            // ToDictionary throws on a repeated key, so the view must give at most one row per
            // title.
            var recebidos = recebimentos.Where(r => ids.Contains(r.IdContaAReceber)).ToDictionary(r => r.IdContaAReceber);
            // Titles with no row in the view keep the ValorRecebido and DataDoUltimoRecebimento
            // the item starts with.
            foreach (var item in itens.Where(i => recebidos.ContainsKey(i.IdContaAReceber)))
            {
                item.ValorRecebido = recebidos[item.IdContaAReceber].ValorPrincipal;
                item.DataDoUltimoRecebimento = recebidos[item.IdContaAReceber].DataDoUltimoRecebimento;
            }
            // For example, a title of 500 with 200 received stays, and one with 500 received is
            // dropped.
            if (filtro.IsSomenteEmAberto) itens = itens.Where(c => c.ValorPrincipal > c.ValorRecebido).ToList();
            // This runs after the open filter: the notes replace Origem and the origin id is
            // cleared.
            if (importadas)
                foreach (var item in itens) { item.Origem = item.Observacoes; item.IdOrigem = null; }
            return itens;
        }
    }
}
