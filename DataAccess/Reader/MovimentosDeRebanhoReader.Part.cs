/*
 * Builds two internal, deferred queries that give invoices linked to herd movements the same
 * shape. One covers supplier invoices and the other covers sales invoices, each through its link
 * table. All joins are inner joins, so a link whose movement, invoice or counterparty is missing
 * is dropped. Each row carries the movement's place, date and GTA company, so a caller can match
 * it back to the movement.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MovimentosDeRebanhoReader
    {
        /// <summary>Supplier invoices linked to herd movements, with the movement's place, date and GTA company.</summary>
        internal IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> QueryNotasDeFornecedoresVinculadas =>
            from relacao in Db.GetTable<MovimentoDeRebanhoNotaFiscalDeFornecedorEntity>()
            join movimento in Db.GetTable<MovimentoDeRebanhoEntity>() on relacao.IdMovimento equals movimento.Id
            join nota in Db.GetTable<NotaFiscalDeFornecedorEntity>() on relacao.IdNota equals nota.Id
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on nota.IdFornecedor equals fornecedor.Id
            select new MovimentosDeRebanhoDTO.NotaFiscalVinculada
            {
                // The supplier invoice number is converted to a string so it fits the shared
                // field, and its date is the entry date. A null company id becomes 0 instead of
                // being left empty.
                IdMovimento = relacao.IdMovimento,
                IdNota = relacao.IdNota,
                NumeroDaNota = nota.NumeroNotaFiscal.ToString(),
                SerieDaNota = nota.SerieNotaFiscal,
                DataDaNota = nota.DataDeEntrada,
                IdEmpresa = nota.IdEmpresa ?? 0,
                NomeDaContraparte = fornecedor.Nome,
                ValorLiquido = nota.ValorLiquido,
                IdLocal = movimento.IdLocal,
                Data = movimento.Data,
                IdEmpresaGTA = movimento.IdEmpresaGTA
            };

        /// <summary>Sales invoices linked to herd movements, with the movement's place, date and GTA company.</summary>
        internal IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> QueryNotasDeSaidaVinculadas =>
            from relacao in Db.GetTable<MovimentoDeRebanhoNotaFiscalDeSaidaEntity>()
            join movimento in Db.GetTable<MovimentoDeRebanhoEntity>() on relacao.IdMovimento equals movimento.Id
            join nota in Db.GetTable<NotaFiscalDeSaidaEntity>() on relacao.IdNota equals nota.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on nota.IdCliente equals cliente.Id
            select new MovimentosDeRebanhoDTO.NotaFiscalVinculada
            {
                // For sales invoices, the number and company id are used as stored, the date is
                // the issue date, and the counterparty is the client, not a supplier.
                IdMovimento = relacao.IdMovimento,
                IdNota = relacao.IdNota,
                NumeroDaNota = nota.NumeroNotaFiscal,
                SerieDaNota = nota.SerieNotaFiscal,
                DataDaNota = nota.DataDeEmissao,
                IdEmpresa = nota.IdEmpresa,
                NomeDaContraparte = cliente.Nome,
                ValorLiquido = nota.ValorLiquido,
                IdLocal = movimento.IdLocal,
                Data = movimento.Data,
                IdEmpresaGTA = movimento.IdEmpresaGTA
            };
    }
}
