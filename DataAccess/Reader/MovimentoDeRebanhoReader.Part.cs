/*
 * Builds herd-movement queries: one query of the movements themselves, plus two queries of linked
 * invoices. The invoice queries borrow MovimentosDeRebanhoReader's queries and map them onto this
 * reader's DTO type. Each piece stays an IQueryable, so callers can still filter before anything
 * runs.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MovimentoDeRebanhoReader
    {
        /// <summary>Each herd movement with its place and kind (the kind's nature tells entries from exits).</summary>
        private IQueryable<MovimentoDeRebanhoDTO> QueryMovimentos =>
            from movimento in Db.GetTable<MovimentoDeRebanhoEntity>()
            join local in Db.GetTable<LocalDePecuariaEntity>() on movimento.IdLocal equals local.Id
            join tipo in Db.GetTable<TipoDeMovimentoDeRebanhoEntity>() on movimento.IdTipoDeMovimento equals tipo.Id
            select new MovimentoDeRebanhoDTO
            {
                // Place and movement kind are inner joins, so a movement missing either one is
                // dropped. Natureza is taken from the kind, not from the movement.
                Id = movimento.Id,
                Data = movimento.Data,
                IdLocal = movimento.IdLocal,
                NomeDoLocal = local.Nome,
                IdTipoDeMovimento = movimento.IdTipoDeMovimento,
                NomeDoTipoDeMovimento = tipo.Nome,
                Natureza = tipo.Natureza,
                NumeroDocumento = movimento.NumeroDocumento,
                PrecoUnitario = movimento.PrecoUnitario,
                UnidadeDoPreco = movimento.UnidadeDoPreco,
                NumeroDaGTA = movimento.NumeroDaGTA,
                IdEmpresaGTA = movimento.IdEmpresaGTA,
                IdPesagemVacinacao = movimento.IdPesagemVacinacao
            };

        /// <summary>
        /// A new MovimentosDeRebanhoReader is created on each read of this property.
        /// </summary>
        private IQueryable<MovimentoDeRebanhoDTO.NotaFiscalVinculada> QueryNotasDeSaidaVinculadas =>
            converte(new MovimentosDeRebanhoReader().QueryNotasDeSaidaVinculadas);

        /// <summary>
        /// Same as above, but for supplier invoices.
        /// </summary>
        private IQueryable<MovimentoDeRebanhoDTO.NotaFiscalVinculada> QueryNotasDeFornecedoresVinculadas =>
            converte(new MovimentosDeRebanhoReader().QueryNotasDeFornecedoresVinculadas);

        /// <summary>
        /// The two NotaFiscalVinculada types are distinct classes, so each field is copied by name.
        /// A field added to one type must be added here too or it stays at its default value.
        /// Because this is a Select on an IQueryable, the copy becomes part of the same database
        /// query.
        /// </summary>
        private static IQueryable<MovimentoDeRebanhoDTO.NotaFiscalVinculada> converte(IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> notas) =>
            notas.Select(n => new MovimentoDeRebanhoDTO.NotaFiscalVinculada
            {
                IdMovimento = n.IdMovimento,
                IdNota = n.IdNota,
                NumeroDaNota = n.NumeroDaNota,
                SerieDaNota = n.SerieDaNota,
                DataDaNota = n.DataDaNota,
                IdEmpresa = n.IdEmpresa,
                NomeDaContraparte = n.NomeDaContraparte,
                ValorLiquido = n.ValorLiquido,
                IdLocal = n.IdLocal,
                Data = n.Data,
                IdEmpresaGTA = n.IdEmpresaGTA
            });
    }
}
