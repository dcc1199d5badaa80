/*
 * Fills the report's detail lines from the filter and repository fields, which must be set before
 * the call. It builds one query of open payables, runs it once and appends each row to
 * relatorio.Details in query order.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContasAPagarPorVencimentoReader : BasicReader
    {
        /// <summary>Uma linha por conta a pagar em aberto (principal menos o principal já pago) das empresas marcadas (nenhuma: todas as permitidas)
        /// e unidades marcadas, com vencimento no período pedido e, se pedido, também as previsões; por vencimento.</summary>
        void montaDetalhes()
        {
            // These are the company ids ticked in the filter.
            var idsEmpresas = filtro.Empresas.SelectedIds();
            // With none ticked, every company the user is permitted to see counts instead.
            if (idsEmpresas.Count == 0) idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // The unit ids are used only when AnyUnidadeDeNegocio is false. In that case a payable
            // with no business unit is left out.
            var idsUnidades = filtro.UnidadesDeNegocio.SelectedIds();
            // Each due date bound applies only when its Has flag is set, and is inclusive on the
            // date part. Payables of type "Previsao" are kept only when WithPrevisoes is set. pago
            // sums the principal of the payable's payments, 0 when there are none, and only a
            // positive remainder is kept, so overpaid payables are left out as well.
            var detalhes = from conta in Db.ContasAPagar
                           join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
                           where idsEmpresas.Contains(conta.IdEmpresa)
                              && (filtro.AnyUnidadeDeNegocio || conta.IdUnidadeDeNegocio != null && idsUnidades.Contains(conta.IdUnidadeDeNegocio.Value))
                              && (!filtro.HasDataInicial || conta.DataVencimento >= filtro.DataInicial.Date)
                              && (!filtro.HasDataFinal || conta.DataVencimento <= filtro.DataFinal.Date)
                              && (filtro.WithPrevisoes || conta.Tipo != "Previsao")
                           let pago = Db.GetTable<PagamentoDeTitulo>().Where(p => p.IdContaAPagar == conta.Id).Sum(p => (decimal?)p.ValorPrincipal) ?? 0
                           where conta.ValorPrincipal - pago > 0
                           orderby conta.DataVencimento, fornecedor.Nome, conta.Id
                           select new ContasAPagarPorVencimentoDTO.Item
                           {
                               // Caption joins supplier name and document number. Valor is the
                               // remaining principal: 1000 with 250 paid gives 750.
                               Caption = fornecedor.Nome + " - " + conta.NumeroDocumento, DataVencimento = conta.DataVencimento, Valor = conta.ValorPrincipal - pago
                           };
            // ToList runs the query once, here.
            foreach (var detalhe in detalhes.ToList())
                relatorio.Details.Add(detalhe);
        }
    }
}
