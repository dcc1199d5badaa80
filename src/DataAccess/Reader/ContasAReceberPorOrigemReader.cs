/*
 * Builds the accounts-receivable-by-origin list by combining current and older receivable records
 * with per-receivable totals of their receipts. recuperaRecebimentos groups RecebimentoDeTitulo
 * rows by IdContaAReceber into one summary view each. That single query is passed to both
 * receivable queries, and their results are then merged, sorted and normalized.
 */
using DataAccess.Adapter;
using DataAccess.Contexto;
using DataAccess.DBView;
using DataAccess.QueryFilter;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.collections;
using System.Linq;
using System.Collections.Generic;

namespace DataAccess.Reader
{
    public partial class ContasAReceberPorOrigemReader : BasicReader
    {
        public ContasAReceberPorOrigemDTO Lista(FiltroDeContasAReceberPorOrigemDTO filtro)
        {
            ContasAReceberPorOrigemDTO dto = new ContasAReceberPorOrigemDTO();
            var recebimentos = recuperaRecebimentos();
            List<ContasAReceberPorOrigemDTO.Item> lista1 = recuperaContasAReceber(recebimentos, filtro).ToList();
            List<ContasAReceberPorOrigemDTO.Item> lista2 = recuperaContasAReceberAntigas(recebimentos, filtro).ToList();

            // Union removes items that compare equal under the item type's default equality. The
            // merged list is ordered by IdContaAReceber, then NumeroDocumento, which gives a
            // stable display order.
            dto.Itens = lista1.Union(lista2).OrderBy(c => c.IdContaAReceber).ThenBy(c => c.NumeroDocumento).ToList();
            dto.Normaliza();
            return dto;
        }

        private IQueryable<RecebimentoDeTituloDBView> recuperaRecebimentos()
        {
            // The grouped query is not executed here; it runs when the callers' queries are
            // enumerated. Each receivable with receipts yields one row, so two receipts of 100 and
            // 50 give ValorRecebido 150 and the later DataRecebimento as DataDoUltimoRecebimento.
            IQueryable<RecebimentoDeTituloDBView> recebimentos = from recebimento in Db.GetTable<Domain.entity.RecebimentoDeTitulo>()
                                                                 group recebimento by recebimento.IdContaAReceber into grupo
                                                                 select new RecebimentoDeTituloDBView
                                                                 {
                                                                     IdContaAReceber = grupo.Key,
                                                                     DataDoUltimoRecebimento = grupo.Max(r => r.DataRecebimento),
                                                                     ValorPrincipal = grupo.Sum(r => r.ValorPrincipal),
                                                                     ValorDosJuros = grupo.Sum(r => r.ValorDosJuros),
                                                                     ValorDaMulta = grupo.Sum(r => r.ValorDaMulta),
                                                                     ValorDeOutrosAcrescimos = grupo.Sum(r => r.ValorDeOutrosAcrescimos),
                                                                     ValorDaVariacaoCambial = grupo.Sum(r => r.ValorDaVariacaoCambial),
                                                                     ValorDosDescontos = grupo.Sum(r => r.ValorDosDescontos),
                                                                     ValorRecebido = grupo.Sum(r => r.ValorRecebido)
                                                                 };

            return recebimentos;
        }
    }
}
