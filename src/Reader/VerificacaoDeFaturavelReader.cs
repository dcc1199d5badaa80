/*
 * Builds the billing check for one billable service order: the customer's document requirements,
 * the order's parts and services values, and the invoice items linked to the order. Stock item ids
 * for parts and services come from system parameters and decide which value column each invoice
 * row fills. Invoice items whose kind has a zero value on the order are left out.
 * recuperaItensDeNotasVinculadosAFaturavel supplies the rows in the private ItemDeNota shape,
 * which are then copied into NotaFiscal entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class VerificacaoDeFaturavelReader : BasicReader
    {
        public VerificacaoDeFaturavelDTO VerificaFaturavel(int idFaturavel)
        {
            var verificacao = new VerificacaoDeFaturavelDTO();
            verificacao.NotasFiscais = new List<VerificacaoDeFaturavelDTO.NotaFiscal>();
            var faturavel = new FaturavelReader().ConsultaFaturavel(idFaturavel);
            // A missing order stops the check with an exception instead of returning an empty
            // result.
            if (faturavel == null)
                throw new Exception("Ordem de serviços não encontrada!");
            // Requirements are looked up by the order's customer id, so orders of the same
            // customer get the same requirements.
            var requisitos = new RequisitosParaFaturamentoRepository().ConsultaRequisitos(faturavel.IdCliente);
            verificacao.ExigeNotaFiscalEmPdf = requisitos.NotaFiscalEmPdf;
            verificacao.ExigeNotaFiscalEmXml = requisitos.NotaFiscalEmXml;
            verificacao.ExigeRequisicaoDeServicoExterno = requisitos.RequisicaoDeServicoExterno;
            verificacao.ExigeAutorizacaoDeServico = requisitos.AutorizacaoDeServico;
            // Both ids are read from parameters on every call; an item matching neither keeps both
            // of its values at zero.
            var idPecas = new ParametroDeSistemaRepository().ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS");
            var idServicos = new ParametroDeSistemaRepository().ValorDeParametroAsInt("DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS");
            var itens = recuperaItensDeNotasVinculadosAFaturavel(idFaturavel).ToList();
            verificacao.ValorPecas = faturavel.ValorMateriais;
            verificacao.ValorServicos = faturavel.ValorServicos;
            foreach (var item in itens)
            {
                // Example: if the order's ValorMateriais is 0, every item with the parts id is
                // skipped, while a services item stays if ValorServicos is nonzero.
                if (item.IdItemDeEstoque == idPecas && faturavel.ValorMateriais == 0)
                    continue;
                if (item.IdItemDeEstoque == idServicos && faturavel.ValorServicos == 0)
                    continue;
                var nota = new VerificacaoDeFaturavelDTO.NotaFiscal();
                nota.IdArquivoPdf = item.IdArquivoPdf;
                nota.IdArquivoRSE = item.IdArquivoRse;
                nota.IdArquivoXml = item.IdArquivoXml;
                nota.IdNota = item.IdNota;
                nota.NumeroDaNota = item.NumeroDaNota;
                // The item's single Valor goes into the parts or services column according to its
                // stock item id; the other column gets zero.
                nota.ValorPecas = item.IdItemDeEstoque == idPecas ? item.Valor : 0;
                nota.ValorServicos = item.IdItemDeEstoque == idServicos ? item.Valor : 0;
                nota.DataDeEntrada = item.DataDeEntrada;
                nota.NomeDoFornecedor = item.NomeDoFornecedor;
                nota.CnpjDoFornecedor = item.CnpjDoFornecedor;
                nota.JustificativasPdf = item.JustificativasPdf;
                nota.JustificativasXml = item.JustificativasXml;
                nota.JustificativasRse = item.JustificativasRse;
                verificacao.NotasFiscais.Add(nota);
            }
            return verificacao;
        }

        /// <summary>
        /// Flat row for one invoice line linked to the order, copied field by field into a
        /// NotaFiscal by VerificaFaturavel.
        /// </summary>
        private class ItemDeNota
        {
            public int IdNota { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int NumeroDaNota { get; set; }
            public DateTime DataDeEntrada { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            public decimal Valor { get; set; }
            public int? IdArquivoPdf { get; set; }
            public int? IdArquivoXml { get; set; }
            public int? IdArquivoRse { get; set; }
            public int JustificativasPdf { get; set; }
            public int JustificativasXml { get; set; }
            public int JustificativasRse { get; set; }
        }
    }
}
