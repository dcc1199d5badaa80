/*
 * Lists the open payables and receivables of the given companies for the report, with one method
 * for each and both built the same way. Each title is joined to its supplier or client, and
 * optionally to its currency and foreign-currency document. A subquery subtracts the principal
 * already paid or received, rows with nothing left are dropped, and each method runs its query at
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RelatorioDeContasAPagarEReceberReader
    {
        /// <summary>As contas a pagar das empresas com saldo (principal menos o principal pago), na moeda da conta e, se houver, o valor em moeda estrangeira.</summary>
        private List<RelatorioDeContasAPagareReceberDTO.Item> carregaContasAPagar(List<int> idsEmpresas)
        {
            // Currency and foreign-currency document are left joins, so a payable with neither
            // still appears, with a null currency name. If several documents match one title, the
            // title appears once per document. The paid amount uses a nullable Sum, so a payable
            // with no payments counts 0 paid. Principal 1000 with payments of 300 and 200 leaves
            // 500, while a fully paid 1000 leaves 0 and is excluded. Only the payments'
            // ValorPrincipal is subtracted.
            var contas = from conta in Db.ContasAPagar
                         where idsEmpresas.Contains(conta.IdEmpresa)
                         join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
                         from moeda in Db.GetTable<MoedaDBView>().Where(m => m.Id == conta.IdMoeda).DefaultIfEmpty()
                         from documento in Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().Where(d => d.TipoDeDocumento == "Conta a Pagar" && d.IdDocumento == conta.Id).DefaultIfEmpty()
                         let pago = Db.GetTable<PagamentoDeTitulo>().Where(p => p.IdContaAPagar == conta.Id).Sum(p => (decimal?)p.ValorPrincipal) ?? 0
                         where conta.ValorPrincipal - pago > 0
                         select new RelatorioDeContasAPagareReceberDTO.Item
                         {
                             // ValorPagarEmMoedaEstrangeira is the document's ValorTotal, or 0
                             // when there is no document. It is not reduced by payments.
                             Tipo = "Pagar", DataVencimento = conta.DataVencimento, NomeFornecedor = fornecedor.Nome, NumeroDocumento = conta.NumeroDocumento,
                             NomeDaMoeda = moeda.Nome, ValorPagar = conta.ValorPrincipal - pago, ValorPagarEmMoedaEstrangeira = (decimal?)documento.ValorTotal ?? 0
                         };
            return contas.ToList();
        }

        /// <summary>As contas a receber das empresas ainda não liquidadas, com o principal menos o principal recebido.</summary>
        private List<RelatorioDeContasAPagareReceberDTO.Item> carregaContasAReceber(List<int> idsEmpresas)
        {
            // Besides the balance test, receivables that have a DataLiquidacao are skipped
            // outright. The received principal is subtracted the same way, so a principal of 800
            // with 800 received leaves 0 and is excluded.
            var contas = from conta in Db.ContasAReceber
                         where idsEmpresas.Contains(conta.IdEmpresa) && conta.DataLiquidacao == null
                         join cliente in Db.GetTable<ClienteFornecedorEntity>() on conta.IdCliente equals cliente.Id
                         from moeda in Db.GetTable<MoedaDBView>().Where(m => m.Id == conta.IdMoeda).DefaultIfEmpty()
                         from documento in Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>().Where(d => d.TipoDeDocumento == "Conta a Receber" && d.IdDocumento == conta.Id).DefaultIfEmpty()
                         let recebido = Db.GetTable<RecebimentoDeTitulo>().Where(r => r.IdContaAReceber == conta.Id).Sum(r => (decimal?)r.ValorPrincipal) ?? 0
                         where conta.ValorPrincipal - recebido > 0
                         select new RelatorioDeContasAPagareReceberDTO.Item
                         {
                             // The client's name goes into NomeFornecedor, so both kinds share one
                             // column. The balance goes to ValorReceber, and the payable fields
                             // are not set.
                             Tipo = "Receber", DataVencimento = conta.DataVencimento, NomeFornecedor = cliente.Nome, NumeroDocumento = conta.NumeroDocumento,
                             NomeDaMoeda = moeda.Nome, ValorReceber = conta.ValorPrincipal - recebido, ValorReceberEmMoedaEstrangeira = (decimal?)documento.ValorTotal ?? 0
                         };
            return contas.ToList();
        }
    }
}
