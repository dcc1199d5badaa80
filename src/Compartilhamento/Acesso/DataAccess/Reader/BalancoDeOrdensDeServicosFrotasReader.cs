/*
 * Produces the fleet service-order balance report from a database view. Client, supplier and
 * entry-date filters run in the database query. Sorting, mapping and the payable and receivable
 * balance filters run in memory. The connection's command timeout is raised for the duration of
 * the work and set back to its previous value just before the result is returned.
 */
using Constants.Constantes.Views;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Helper;
using System.Linq;

namespace DataAccess.Reader
{
    public class BalancoDeOrdensDeServicosFrotasReader : BasicReader
    {
        public BalancoDeOrdensDeServicosFrotasDTO Lista(FiltroDoBalancoDeOrdensDeServicosFrotasDTO filtro)
        {
            // The current timeout is kept so it can be restored at the end, since Db is shared by
            // the reader.
            var commandTimeOutOriginal = Db.CommandTimeout;

            Db.CommandTimeout = 600;

            // Each condition passes every row when its flag is off, and each date bound applies
            // only when its own flag is set. Both bounds are inclusive.
            var queryView = Db.GetTable<BalancoDeOrdemDeServicoFrotasDBView>().Where(item =>
                (!filtro.IsFiltrarClientes || filtro.IdsClientes.Contains(item.IdCliente)) &&
                (!filtro.IsFiltrarFornecedores || filtro.IdsFornecedores.Contains(item.IdFornecedor)) &&
                (!filtro.IsFiltrarDataDeEntrada || !filtro.PeriodoDeEntrada.ConsiderarDataInicial || item.DataDeEntrada >= filtro.PeriodoDeEntrada.DataInicial) &&
                (!filtro.IsFiltrarDataDeEntrada || !filtro.PeriodoDeEntrada.ConsiderarDataFinal || item.DataDeEntrada <= filtro.PeriodoDeEntrada.DataFinal));            

            // ToList runs the query here, so everything after this works on objects in memory.
            var baseQuery = queryView.ToList();

            // Rows are ordered by entry date, client trade name and service-order number. Null
            // amounts become 0. The due date is kept only when the invoiced value is above 0, so
            // an uninvoiced order shows no due date.
            var queryFinal = baseQuery.OrderBy(viewItem => viewItem.DataDeEntrada).ThenBy(viewItem => viewItem.NomeFantasiaDoCliente).ThenBy(viewItem => viewItem.NumeroDaOS).Select(viewItem => new BalancoDeOrdensDeServicosFrotasDTO.Item
            {
                DataDeEmissao = viewItem.DataDeEmissao,
                DataDeEntrada = viewItem.DataDeEntrada,
                DataDeVencimento = viewItem.ValorFaturado.GetValueOrDefault() > 0 ? viewItem.DataDeVencimento : null,
                DataEmissaoContaAPagar = viewItem.DataEmissaoContaAPagar,
                DataPagamento = viewItem.DataPagamento,
                DataRecebimento = viewItem.DataRecebimento,
                IdCliente = viewItem.IdCliente,
                IdFornecedor = viewItem.IdFornecedor,
                Medicao = viewItem.Medicao,
                NumeroDoOrcamento = viewItem.NumeroDoOrcamento,
                NomeDoDepartamento = viewItem.NomeDepartamento,
                NomeDoFornecedor = viewItem.NomeDoFornecedor,
                NomeFantasiaDoCliente = viewItem.NomeFantasiaDoCliente,
                NumeroDaNota = viewItem.NumeroDaNota,
                NumeroDaOS = viewItem.NumeroDaOS,
                ValorAguardandoAutorizacao = viewItem.ValorAguardandoAutorizacao.GetValueOrDefault(),
                ValorAguardandoEncaminhamento = viewItem.ValorAguardandoEncaminhamento.GetValueOrDefault(),
                ValorContasAPagar = viewItem.ValorContasAPagar.GetValueOrDefault(),
                ValorAPagar = viewItem.ValorAPagar,
                ValorAReceber = viewItem.ValorAReceber,
                ValorDasPecas = viewItem.ValorDasPecas,
                ValorDosServicos = viewItem.ValorDosServicos,
                ValorFaturado = viewItem.ValorFaturado.GetValueOrDefault(),
                ValorFaturamentoAutorizado = viewItem.ValorFaturamentoAutorizado.GetValueOrDefault(),
                ValorPago = viewItem.ValorPago.GetValueOrDefault(),
                ValorRecebido = viewItem.ValorRecebido.GetValueOrDefault(),
                ValorRecebidoPorAdiantamento = viewItem.ValorRecebidoPorAdiantamento.GetValueOrDefault(),
                ValorCancelado = viewItem.ValorCancelado.GetValueOrDefault(),
                ValorTotal = viewItem.ValorTotal,
                VencimentoContaAPagar = viewItem.VencimentoContaAPagar,
            });

            var itens = queryFinal.ToList();

            // A row is kept if it matches any enabled option. For example, ValorAPagar 0 survives
            // only when IsIncluirOrdensSemSaldoAPagar is set, and with both options off the list
            // becomes empty.
            if (filtro.IsFiltrarSituacaoDePagamento)
            {
                var filtroTemp = itens.Where(item =>
                    (filtro.IsIncluirOrdensComSaldoAPagar && item.ValorAPagar > 0) ||
                    (filtro.IsIncluirOrdensSemSaldoAPagar && item.ValorAPagar <= 0));

                itens = filtroTemp.ToList();
            }

            // This applies after the payment filter, so with both filters on, a row must pass each
            // of them.
            if (filtro.IsFiltrarSituacaoDeRecebimento)
            {
                var filtroTemp = itens.Where(item =>
                    (filtro.IsIncluirOrdensComSaldoAReceber && item.ValorAReceber > 0) ||
                    (filtro.IsIncluirOrdensSemSaldoAReceber && item.ValorAReceber <= 0));

                itens = filtroTemp.ToList();
            }

            var resultado = new BalancoDeOrdensDeServicosFrotasDTO
            {
                Itens = itens
            };

            resultado.Normaliza();

            // This restores the timeout saved at the start, after all database work is done.
            Db.CommandTimeout = commandTimeOutOriginal;

            return resultado;
        }
    }
}
