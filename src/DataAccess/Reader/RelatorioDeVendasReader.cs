/*
 * Reads invoiced sales from a database view for a range of emission dates, ordered by emission
 * date then outgoing invoice number, and copies each row into a report item. The items are wrapped
 * in a report DTO, which is normalized before being returned.
 */
using DataAccess.DBView;
using DataAccess.Reader;
using DataTransfer.DTO;
using System;
using System.Linq;

namespace DataAccess.Reader
{
  public class RelatorioDeVendasReader : BasicReader
  {
    /// <summary>
    /// The query yields no items when dataInicial falls after dataFinal.
    /// </summary>
    public RelatorioDeVendasDTO Consulta(DateTime dataInicial, DateTime dataFinal)
    {
      var result = (from venda in
                      Db.GetTable<VendaFaturadaDBView>()
                      orderby venda.DataDeEmissao, venda.NumeroDaNotaFiscalDeSaida
                      where
                      venda.DataDeEmissao >= dataInicial.Date && venda.DataDeEmissao <= dataFinal.Date
                    select new RelatorioDeVendasDTO.Item
                    {
                      // Each column is copied unchanged with no computation, so a new view column
                      // reaches the report only if it gets a matching property on the item and an
                      // assignment here.
                      DataDeEmissao = venda.DataDeEmissao,
                      DataDeVencimento = venda.DataDeVencimento,
                      Discriminacao = venda.Discriminacao,
                      IdFatura = venda.IdFatura,
                      NomeDaEmpresa = venda.NomeDaEmpresa,
                      AbreviaturaDaUnidadeDeMedida = venda.AbreviaturaDaUnidadeDeMedida,
                      NomeDaUnidadeDeNegocio = venda.NomeDaUnidadeDeNegocio,
                      NomeDoCliente = venda.NomeDoCliente,
                      NumeroDaNotaFiscalDeEntrada = venda.NumeroDaNotaFiscalDeEntrada,
                      NumeroDaNotaFiscalDeSaida = venda.NumeroDaNotaFiscalDeSaida,
                      NumeroDeVolumesConfirmados = venda.NumeroDeVolumesConfirmados,
                      NumeroDeVolumesSaida = venda.NumeroDeVolumesSaida,
                      NumeroDoContrato = venda.NumeroDoContrato,
                      NumeroDoPedido = venda.NumeroDoPedido,
                      NumeroDoRomaneioDeEntrada = venda.NumeroDoRomaneioDeEntrada,
                      NumeroDoRomaneioDeSaida = venda.NumeroDoRomaneioDeSaida,
                      NaturezaDaOperacao = venda.NaturezaDaOperacao,
                      PesoLiquidoConfirmado = venda.PesoLiquidoConfirmado,
                      PesoLiquidoSaida = venda.PesoLiquidoSaida,
                      QuantidadeConfirmada = venda.QuantidadeConfirmada,
                      QuantidadeSaida = venda.QuantidadeSaida,
                      ValorAcrescimosSaida = venda.ValorAcrescimosSaida,
                      ValorDescontoFatura = venda.ValorDescontoFatura,
                      ValorDescontoNota = venda.ValorDescontoNota,
                      ValorRecebido = venda.ValorRecebido,
                      ValorRetencoes = venda.ValorRetencoes,
                      ValorTotalConfirmado = venda.ValorTotalConfirmado,
                      ValorTotalSaida = venda.ValorTotalSaida,
                      ValorDoFrete = venda.ValorDoFrete,
                      IdCliente = venda.IdCliente,
                      IdContrato = venda.IdContrato,
                      IdEmpresa = venda.IdEmpresa,
                      IdUnidadeDeMedida = venda.IdUnidadeDeMedida,
                      IdUnidadeDeNegocio = venda.IdUnidadeDeNegocio,
                      CnpjDoCliente = venda.CnpjDoCliente,
                      CpfDoCliente = venda.CpfDoCliente
                    });

      // The query is executed here, once, when ToList materializes it; nothing before this line
      // runs it.
      var dto = new RelatorioDeVendasDTO { Itens = result.ToList() };

      // Normaliza is called only after Itens holds the complete list, so it works over every
      // selected sale.
      dto.Normaliza();

      return dto;
    }
  }
}
