/*
 * Exposes the receipt tickets from a database view as a public composable query of DTOs. It
 * returns one DTO per view row, with no filter or ordering of its own.
 */
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RomaneioDeEntradaReader
    {
        /// <summary>The receipt tickets (view_romaneio): origin document, weights, producer, place, plot and crop.</summary>
        public IQueryable<RomaneioDeEntradaDTO> QueryRomaneios =>
            from r in Db.GetTable<RomaneioDBView>()
            select new RomaneioDeEntradaDTO
            {
                // PesoLiquido takes the origin's net weight and PesoLiquidoFinal the destination's
                // final net weight, so the two DTO weights come from different sides of the
                // ticket. Every other field is a direct copy of a view column.
                Id = r.Id, IdAnoAgricola = r.IdAnoAgricola, Safra = r.Safra, IdItemDeEstoque = r.IdItemDeEstoque, IdProdutor = r.IdProdutor, NomeDoProdutor = r.NomeDoProdutor,
                IdLocalOrigem = r.IdLocalOrigem, NomeDoLocalDeOrigem = r.NomeDoLocalDeOrigem, IdLocalDestino = r.IdLocalDestino, NomeDoLocalDeDestino = r.NomeDoLocalDeDestino,
                IdTalhao = r.IdTalhao, CodigoDoTalhao = r.CodigoDoTalhao, IdCultura = r.IdCultura, NomeDaCultura = r.NomeDaCultura, IdVariedade = r.IdVariedade,
                NomeDaVariedade = r.NomeDaVariedade, IdContrato = r.IdContrato, NumeroDoContrato = r.NumeroDoContrato, DataDaEntrada = r.DataDaEntrada, Finalidade = r.Finalidade,
                TipoDeOrigem = r.TipoDeOrigem, NumeroRomaneioOrigem = r.NumeroRomaneioOrigem, NumeroNotaFiscalOrigem = r.NumeroNotaFiscalOrigem, NumeroDoTicket = r.NumeroDoTicket,
                PlacaDoVeiculo1 = r.PlacaDoVeiculo1, PesoLiquido = r.PesoLiquidoOrigem, PesoLiquidoFinal = r.PesoLiquidoFinalDestino,
                IdAutorizacaoDePagamentoDoFrete = r.IdAutorizacaoDePagamentoDoFrete
            };
    }
}
