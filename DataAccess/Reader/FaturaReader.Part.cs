/*
 * Reads invoices and their instalments, taken from receivables that point to an invoice. It then
 * fills each loaded invoice's charging forms from the service contracts its items bill. The two
 * queries are deferred. anexaFormasDeCobranca works on an already materialised list and changes
 * its entries in place.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FaturaReader
    {
        /// <summary>
        /// A flat one-to-one projection with no joins, so every invoice row appears exactly once.
        /// </summary>
        private IQueryable<FaturaDTO> QueryFaturas => Db.GetTable<FaturaEntity>().Select(f => new FaturaDTO
        {
            Id = f.Id, DataDeEmissao = f.DataDeEmissao, IdAnoAgricola = f.IdAnoAgricola, IdCliente = f.IdCliente, IdEmpresa = f.IdEmpresa,
            IdFaturaPadrao = f.IdFaturaPadrao, IdImovelRural = f.IdImovelRural, IdUnidadeDeNegocio = f.IdUnidadeDeNegocio, Observacoes = f.Observacoes,
            TipoDeFatura = f.TipoDeFatura, TimeStamp = f.TimeStamp, BaseDeCalculoDosDescontos = f.BaseDeCalculoDosDescontos,
            ValorDescontoCalculado = f.ValorDescontoCalculado, ValorDescontoComercial = f.ValorDescontoComercial, ValorDoFrete = f.ValorDoFrete,
            ValorLiquidoDosItens = f.ValorLiquidoDosItens, ValorTotalBruto = f.ValorTotalBruto, ValorTotalLiquido = f.ValorTotalLiquido
        });

        /// <summary>The invoices' installments: the receivables written with the invoice's key.</summary>
        private IQueryable<FaturaDTO.Duplicata> QueryDuplicatas => Db.GetTable<Domain.entity.ContaAReceber>()
            .Where(c => c.IdFatura != null)
            .OrderBy(c => c.DataVencimento)
            .Select(c => new FaturaDTO.Duplicata
            {
                IdFatura = c.IdFatura.Value, DataVencimento = c.DataVencimento, IdUnidadeDeNegocio = c.IdUnidadeDeNegocio, NFEntrada = c.NfEntrada,
                NumeroDocumento = c.NumeroDocumento, NumeroParcela = c.NumeroParcela, Valor = c.ValorPrincipal
            });

        /// <summary>Gives each invoice the charging forms of the service contracts its items bill.</summary>
        private void anexaFormasDeCobranca(List<FaturaDTO> faturas)
        {
            // The ids go into a Contains that becomes an IN list. An empty list matches nothing,
            // and each invoice then gets an empty list.
            var ids = faturas.Select(f => f.Id).ToList();
            // Only items linked to a contract with a non-null charging form count. ToLookup groups
            // the forms by invoice id.
            var formas = (from i in Db.GetTable<ItemDeFaturaEntity>()
                          join c in Db.GetTable<ContratoDeServicosEntity>() on i.IdContrato equals c.Id
                          where ids.Contains(i.IdFatura) && c.FormaDeCobranca != null
                          select new { i.IdFatura, c.FormaDeCobranca }).ToLookup(f => f.IdFatura, f => f.FormaDeCobranca);
            // A lookup returns an empty sequence for a missing key, so each invoice gets a list,
            // never null. Distinct collapses the same form repeated across items: two items on
            // contracts with the same form give one entry.
            foreach (var fatura in faturas)
                fatura.FormasDeCobranca = formas[fatura.Id].Distinct().ToList();
        }
    }
}
