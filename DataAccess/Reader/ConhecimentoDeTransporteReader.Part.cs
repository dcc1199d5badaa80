/*
 * Projects every freight bill row, field by field, into the transfer object with no join or
 * filter, as a deferred query that runs only when enumerated.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ConhecimentoDeTransporteReader
    {
        /// <summary>The freight bills, as the readers' consultations return them (the classification is filled in afterwards).</summary>
        private IQueryable<ConhecimentoDeTransporteDTO> QueryConhecimentos => from c in Db.GetTable<ConhecimentoDeTransporteEntity>()
            select new ConhecimentoDeTransporteDTO
            {
                // Net weight, the gross and net totals and the discount are copied as stored;
                // nothing here recomputes them from gross weight, tare or price per ton, so they
                // stay as consistent as the saved row.
                Id = c.Id, TimeStamp = c.TimeStamp, IdEmpresa = c.IdEmpresa, IdAnoAgricola = c.IdAnoAgricola, DataDeEmissao = c.DataDeEmissao, DataDeEntrada = c.DataDeEntrada,
                DataDeFechamento = c.DataDeFechamento, Numero = c.Numero, Serie = c.Serie, IdTransportadora = c.IdTransportadora, NomeDoMotorista = c.NomeDoMotorista,
                PlacaDoVeiculo1 = c.PlacaDoVeiculo1, PlacaDoVeiculo2 = c.PlacaDoVeiculo2, PesoBruto = c.PesoBruto, Tara = c.Tara, PesoLiquido = c.PesoLiquido,
                ValorPorTonelada = c.ValorPorTonelada, ValorTotalBruto = c.ValorTotalBruto, PesoBaseDesconto = c.PesoBaseDesconto, PrecoDesconto = c.PrecoDesconto,
                ValorDesconto = c.ValorDesconto, ValorTotalLiquido = c.ValorTotalLiquido, Observacoes = c.Observacoes, IdAutorizacaoDePagamento = c.IdAutorizacaoDePagamento,
                Origem = c.Origem, IdOrigem = c.IdOrigem, TipoDeSincronizacaoDePesos = c.TipoDeSincronizacaoDePesos
            };
    }
}
