/*
 * Looks up supplier invoices in two ways and defines a flat row type for listing them. The first
 * way finds invoices that point at given outgoing invoices, and the second finds a supplier's
 * invoices whose numbers are similar to a given one. Both methods build their final filter on
 * QueryNotas, so they return the same NotaFiscalDeFornecedorProxy shape.
 */
namespace DataAccess.Reader
{
    using DataAccess.Entity;
    using DataAccess.Funcoes;
    using DataTransfer.Funcoes;
    using DataTransfer.Proxy;
    using Domain;
    using Domain.Financeiro;
    using Infra.Service;
    using global::Constants.Enum;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class NotasFiscaisDeFornecedoresReader : BasicReader
    {    
        /// <summary>
        /// Works in two steps. It first collects the ids of supplier invoices whose reference rows
        /// point at one of the given outgoing invoices, then loads those invoices through
        /// QueryNotas. Reference rows with no outgoing invoice are excluded before the cast to int.
        /// An empty input yields an empty list.
        /// </summary>
        public List<NotaFiscalDeFornecedorProxy> ListaNotasDeDevolucoesDeVendas(IEnumerable<int> idsNotasDeSaida)
        {
            var query = from notaReferenciada in Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>()
                    where notaReferenciada.IdNotaDeSaidaReferenciada != null
                        && idsNotasDeSaida.Contains((int)notaReferenciada.IdNotaDeSaidaReferenciada)
                    select notaReferenciada.IdNota;

            // The query runs here, so the second query receives a plain list of distinct ids. An
            // invoice that references three of the given outgoing invoices is listed once.
            var idsNotas = query.Distinct().ToList();

            return QueryNotas.Where(n => idsNotas.Contains(n.Id)).ToList();
        }
        
        public List<NotaFiscalDeFornecedorProxy> ListaNotasSemelhantes(int idFornecedor, int numeroNotaFiscal)
        {
            // GeradorDeNumerosSemelhantes supplies the set of candidate numbers. An invoice
            // matches only if it belongs to this supplier and its number is in that set.
            var numerosSemelhantes = new GeradorDeNumerosSemelhantes().Gera(numeroNotaFiscal);
            var query = QueryNotas;
            query = query.Where(n => n.IdFornecedor == idFornecedor);
            query = query.Where(n => numerosSemelhantes.Contains(n.NumeroNotaFiscal));
            return query.ToList();
        }

        /// <summary>
        /// Flat row for invoice listings, combining invoice, supplier, storage, business unit and
        /// integration data.
        /// </summary>
        public class ItemDeNota
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public DateTime DataDeEntrada { get; set; }
            public DateTime? DataDeVencimento { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorLiquido { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NomeFantasiaDoFornecedor { get; set; }
            /// <summary>
            /// CNPJ and CPF can be set from outside but not read there. Callers read them only
            /// through the formatted CnpjCpfDoFornecedor.
            /// </summary>
            public string CnpjDoFornecedor { private get; set; }
            public string CpfDoFornecedor { private get; set; }
            public string InscricaoEstadualDoFornecedor { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public decimal ValorIntegrado { get; set; }
            public decimal SaldoAIntegrarComFinanceiro { get; set; }
            public string Contabilizada { get; set; }
            public string Tag1 { get; set; }
            public int IdOrdemDeCompra { get; set; }
            public string NumeroDoPedido { get; set; }
            public int IdTipoDeEntrada { get; set; }
            public int? IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroDaInscricaoEstadual { get; set; }
            public string CodigoDocumentoFiscalIcms { get; set; }        
            public int? ModalidadeFrete { get; set; }    
            public decimal? ValorTotalLiquidoFrete { get; set; }
            public int? IdConhecimentoDeTransporte { get; set; }
            public string ChaveDeAcesso { get; set; }
            public int? NumeroDeArquivos { get; set; }

            public string CnpjCpfDoFornecedor
            {
                get
                {
                    // Returns an empty string when neither document is filled in.
                    if (string.IsNullOrEmpty(CnpjDoFornecedor) && string.IsNullOrEmpty(CpfDoFornecedor)) return string.Empty;
                    var formatador = new FormatadorDeCnpjCpf();
                    // CNPJ takes precedence. If both are filled, the CPF is ignored, and the CPF
                    // is formatted only when the CNPJ is null or empty.
                    return string.IsNullOrEmpty(CnpjDoFornecedor) ? formatador.Formata(CpfDoFornecedor) : formatador.Formata(CnpjDoFornecedor);
                }
            }
        }
    }
}
