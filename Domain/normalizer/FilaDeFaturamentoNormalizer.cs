using System.Linq;
using DataTransfer.DTO;

namespace Domain.normalizer
{
    /// <summary>Settles the billing queue against each client's billing requirements: a document the client does not require
    /// (PDF or XML of the supplier invoice, external service request, service authorisation) counts as present.</summary>
    public static class FilaDeFaturamentoNormalizer
    {
        public static void Normalize(FilaDeFaturamentoDTO fila)
        {
            var requisitos = (fila.RequisitosParaFaturamento ?? Enumerable.Empty<RequisitosParaFaturamentoDTO>()).GroupBy(r => r.IdCliente).ToDictionary(g => g.Key, g => g.First());
            foreach (var item in fila.Itens)
            {
                requisitos.TryGetValue(item.IdCliente, out var exige);
                item.PossuiNFPdf = item.PossuiNFPdf || exige == null || !exige.NotaFiscalEmPdf;
                item.PossuiNFXml = item.PossuiNFXml || exige == null || !exige.NotaFiscalEmXml;
                item.PossuiRSE = item.PossuiRSE || exige == null || !exige.RequisicaoDeServicoExterno;
                item.PossuiAutorizacao = item.PossuiAutorizacao || exige == null || !exige.AutorizacaoDeServico;
                item.PossuiObservacoes = item.PossuiObservacoes || item.Observacoes != null;
            }
        }
    }
}
