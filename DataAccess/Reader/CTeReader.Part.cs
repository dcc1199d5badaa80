/*
 * Provides the CT-e header query and the query of its instalments. The header maps flat columns
 * into three nested DTOs for the service values, the cargo and the invoice, and its lists are
 * filled afterwards. The instalments come from receivables whose origin is CT-e, keyed back to the
 * CT-e by IdOrigem. Receivables with a null IdOrigem are excluded so that IdOrigem.Value can be
 * read, and the instalments are ordered by due date.
 */
using DataAccess.Entity;
using DataTransfer.DTO.CTeDTO;
using Domain.entity;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class CTeReader
    {
        /// <summary>Os CT-es, com os valores da prestação, da carga e da fatura (as listas são carregadas depois).</summary>
        public IQueryable<CTeDTO> QueryCTes => from c in Db.GetTable<CTeEntity>()
            select new CTeDTO
            {
                // Only scalars and nested objects are built here, so the projection stays a single
                // select with no joins. Parties, municipalities and the MDF-e stay as ids.
                Id = c.Id, TimeStamp = c.TimeStamp, IdEmpresa = c.IdEmpresa, IdInscricaoEstadual = c.IdInscricaoEstadual, IdCfop = c.IdCfop,
                IdNaturezaOperacao = c.IdNaturezaOperacao, ModeloDoDocumento = c.ModeloDoDocumento, SerieDoCTe = c.SerieDoCTe, NumeroDoCTe = c.NumeroDoCTe,
                DataDeEmissao = c.DataDeEmissao, TipoDeCTe = c.TipoDeCTe, TipoDeServico = c.TipoDeServico, Modal = c.Modal, ChaveDeAcesso = c.ChaveDeAcesso,
                SituacaoCTe = c.SituacaoCTe, NumeroProtocoloAutorizacao = c.NumeroProtocoloAutorizacao, TipoDeTomador = c.TipoDeTomador, IdTomador = c.IdTomador,
                IdRemetente = c.IdRemetente, IdExpedidor = c.IdExpedidor, IdDestinatario = c.IdDestinatario, IdRecebedor = c.IdRecebedor,
                IdMunicipioInicio = c.IdMunicipioInicio, IdMunicipioFim = c.IdMunicipioFim, CstIcms = c.CstIcms, ValorBcIcms = c.ValorBcIcms,
                AliquotaIcms = c.AliquotaIcms, ValorIcms = c.ValorIcms, ValorTotalTributos = c.ValorTotalTributos, IdMDFe = c.IdMDFe,
                ValoresDaPrestacaoDeServico = new CTeDTO.ValoresDaPrestacaoDTO { ValorTotal = c.ValorTotalPrestacaoServico, ValorAReceber = c.ValorAReceber },
                Carga = new CTeDTO.CargaDTO { ProdutoPredominante = c.ProdutoPredominante, OutrasCaracteristicas = c.OutrasCaracteristicasDaCarga, ValorTotal = c.ValorTotalDaCarga, ValorTotalAverbacao = c.ValorTotalDaCargaAverbacao },
                Cobranca = new CTeDTO.CobrancaDTO { ValorOriginal = c.ValorOriginalDaFatura, ValorDoDesconto = c.ValorDoDescontoDaFatura, ValorLiquido = c.ValorLiquidoDaFatura }
            };

        /// <summary>As duplicatas dos CT-es: as contas a receber de origem "CTe".</summary>
        public IQueryable<DuplicataDTO> QueryDuplicatas => from conta in Db.GetTable<ContaAReceber>()
            where conta.Origem == "CTe" && conta.IdOrigem != null
            orderby conta.DataVencimento
            select new DuplicataDTO { IdCTe = conta.IdOrigem.Value, IdContaAReceber = conta.Id, NumeroDaParcela = conta.NumeroParcela, DataDeVencimento = conta.DataVencimento, Valor = conta.ValorPrincipal };
    }
}
