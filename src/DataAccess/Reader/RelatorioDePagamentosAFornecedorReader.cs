/*
 * Builds a supplier payment report. It queries payments in a date range, with an optional company
 * filter, and groups them by supplier. Each group starts with a summary row that holds the group
 * total. Each payment row then gets its invoice numbers from a lookup of linked supplier invoices.
 * The deferred query `resultado` is enumerated twice: once for grouping and once for the invoice
 * join.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public class RelatorioDePagamentosAFornecedorReader : BasicReader
    {
        public List<PagamentoAFornecedorDTO> MontaRelatorio(string nomeEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            // The company name "Todas" turns off the company filter. Sorting by supplier name,
            // then id, keeps each supplier's rows together, which the grouping loop below relies
            // on.
            var resultado = from pagamento in Db.GetTable<DataAccess.DBView.PagamentoAFornecedorDBView>()
                            join contaAPagar in Db.ContasAPagar on pagamento.IdContaAPagar equals contaAPagar.Id
                            where (pagamento.Data >= dataInicial && pagamento.Data <= dataFinal) && (nomeEmpresa == "Todas" || pagamento.NomeDaEmpresa == nomeEmpresa) && pagamento.IdContaAPagar != null
                            orderby pagamento.NomeDoFornecedor, pagamento.IdFornecedor, pagamento.Data
                            select new PagamentoAFornecedorDTO
                            {
                                Caption = pagamento.NomeDoFornecedor,
                                Data = pagamento.Data,
                                DataVencimento = pagamento.DataVencimento,
                                IdContaAPagar = pagamento.IdContaAPagar,
                                IdFornecedor = pagamento.IdFornecedor,
                                IsCollapsed = false,
                                IsGroupSummary = false,
                                IsSummary = false,
                                NomeDaContaCorrente = pagamento.NomeDaContaCorrente,
                                NomeDaEmpresa = pagamento.NomeDaEmpresa,
                                NomeDoFornecedor = pagamento.NomeDoFornecedor + " (" + pagamento.IdFornecedor + ")",
                                NumeroDoDocumento = pagamento.NumeroDoDocumento,
                                Origem = pagamento.Origem,
                                Situacao = pagamento.Situacao,
                                Valor = pagamento.Valor
                            };
            var resultadoComTotais = resultado.ToList();
            var resultado2 = new List<PagamentoAFornecedorDTO>();
            // This blank starting row is never added to the output. It only lets the first item's
            // IdFornecedor be compared.
            var summarizedRow = new PagamentoAFornecedorDTO();
            foreach (var item in resultadoComTotais)
            {
                // A change in supplier id opens a new group and adds its summary row ahead of that
                // supplier's payments. For example, payments of 100 and 50 for supplier 7 produce
                // a summary row with Valor 150, followed by both payment rows.
                if (item.IdFornecedor != summarizedRow.IdFornecedor)
                {
                    summarizedRow = new PagamentoAFornecedorDTO();
                    summarizedRow.IsGroupSummary = true;
                    summarizedRow.IsCollapsed = true;
                    summarizedRow.IdFornecedor = item.IdFornecedor;
                    summarizedRow.NomeDoFornecedor = item.NomeDoFornecedor;
                    summarizedRow.Caption = item.NomeDoFornecedor;
                    resultado2.Add(summarizedRow);
                }
                summarizedRow.Valor += item.Valor;
                resultado2.Add(item);
            }

            // Runs the payment query again and joins it to integrations of type "CONTA A PAGAR",
            // matched by account-payable id, to reach the invoice numbers.
            var resultadoComNumerosDeNotasFiscais = from pagamento in resultado
                                                    join integracao in Db.GetTable<Domain.entity.IntegracaoDeNotaFiscalDeFornecedor>() on new { TipoDeIntegracao = "CONTA A PAGAR", IdObjeto = pagamento.IdContaAPagar.Value } equals new { TipoDeIntegracao = integracao.TipoDeIntegracao, IdObjeto = integracao.IdObjeto }
                                                    join notaFiscal in Db.NotasFiscaisDeFornecedores on integracao.IdNotaFiscal equals notaFiscal.Id
                                                    select new { IdObjeto = integracao.IdObjeto, NumeroNotaFiscal = notaFiscal.NumeroNotaFiscal };

            // Lookup keyed by account-payable id. An id with no invoices gets an empty sequence,
            // not an error.
            var numerosDasNotasFiscaisParaContaAPagarLookUp = resultadoComNumerosDeNotasFiscais.ToLookup(i => i.IdObjeto);

            foreach (PagamentoAFornecedorDTO pagamento in resultado2)
            {
                // Summary rows never set IdContaAPagar, so they are skipped here.
                if (!pagamento.IdContaAPagar.HasValue)
                    continue;

                var numerosDasNfs = numerosDasNotasFiscaisParaContaAPagarLookUp[pagamento.IdContaAPagar.Value];
                var nfs = numerosDasNfs.Select(i => i.NumeroNotaFiscal.ToString()).ToArray();
                // Several invoices for one account payable are joined with commas.
                pagamento.NumeroNotaFiscal = MyString.FromArray(nfs, ",");
            }

            return resultado2;
        }
    }
}
