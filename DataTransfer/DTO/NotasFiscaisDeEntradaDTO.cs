/*
 * Bundles incoming invoices as two views: Notas, one summary row per invoice with a dictionary of
 * storage places, and Itens, each pairing a supplier invoice with its withholdings and payments.
 * Normaliza only touches the Notas side. It sorts the notes, replaces their null id lists with
 * empty ones and cuts LocaisDeArmazenagem down to the places the notes cite. Callers should run it
 * before reading Notas or its lists if they expect no nulls. The nested classes hold data only.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeEntradaDTO
    {
        public string Mensagem { get; set; }
        /// <summary>
        /// May be null until Normaliza runs, which always leaves a list.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Nota> Notas { get; set; }
        /// <summary>
        /// Keyed by the storage place's Id; Normaliza rebuilds it so it holds only the places the
        /// notes cite.
        /// </summary>
        public Dictionary<int, LocalDeArmazenagem> LocaisDeArmazenagem { get; set; }
        /// <summary>The supplier invoices bought for a client's service orders, as the fleet system reads them.</summary>
        public List<Item> Itens { get; set; } = new List<Item>();

        /// <summary>Notas por data de entrada e número, listas vazias no lugar de nulas; só os locais de armazenagem que as notas citam.</summary>
        public void Normaliza()
        {
            // Sorts by entry date, then number, then Id, so the order does not depend on the order
            // the notes came in; for example, two notes entered on the same day with numbers 12
            // and 7 come out 7 first. A null Notas becomes an empty list.
            Notas = (Notas ?? new List<Nota>()).OrderBy(n => n.DataDeEntrada).ThenBy(n => n.NumeroNotaFiscal).ThenBy(n => n.Id).ToList();
            foreach (var n in Notas)
            {
                // Only null lists are replaced; lists that already exist are kept with their
                // contents.
                n.IdsLocaisDeArmazenagem = n.IdsLocaisDeArmazenagem ?? new List<int>();
                n.NumerosDasOrdensDeCompra = n.NumerosDasOrdensDeCompra ?? new List<int>();
                n.NumerosDosPedidos = n.NumerosDosPedidos ?? new List<string>();
            }
            // Has to run after the loop above, because SelectMany would throw on a note whose list
            // is still null; the set also merges ids cited by several notes.
            var citados = new HashSet<int>(Notas.SelectMany(n => n.IdsLocaisDeArmazenagem));
            // Keeps only the cited entries and builds a new dictionary: with keys 1, 2 and 3 and
            // notes citing 2 and 5, the result holds only 2. A cited id with no entry, such as 5,
            // is not added.
            LocaisDeArmazenagem = (LocaisDeArmazenagem ?? new Dictionary<int, LocalDeArmazenagem>()).Where(l => citados.Contains(l.Key)).ToDictionary(l => l.Key, l => l.Value);
        }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Fornecedor
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string NomeFantasia { get; set; }
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
            public string NumeraDaInscricaoEstadual { get; set; }
            public string InscricaoEstadual { get; set; }
            public string InscricaoMunicipal { get; set; }
            public string Municipio { get; set; }
        }

        public class InscricaoEstadual
        {
            public int Id { get; set; }
            public string Numero { get; set; }
        }

        /// <summary>
        /// Retencoes and Pagamentos start out non-null, while NF and Fornecedor stay null until
        /// set.
        /// </summary>
        public class Item
        {
            public NotaFiscal NF { get; set; }
            public Fornecedor Fornecedor { get; set; }
            public Retencoes Retencoes { get; set; } = new Retencoes();
            public List<Pagamento> Pagamentos { get; set; } = new List<Pagamento>();
        }

        public class NotaFiscal
        {
            public int Id { get; set; }
            public int Numero { get; set; }
            public string Serie { get; set; }
            public string ChaveDeAcesso { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeEntrada { get; set; }
            /// <summary>
            /// Has no initial value, so it is null unless filled.
            /// </summary>
            public List<string> NumerosDasOS { get; set; }
            public decimal ValorPecas { get; set; }
            public decimal ValorServicos { get; set; }
            public decimal ValorTotal { get; set; }
        }

        /// <summary>
        /// Holds one amount per withheld tax; an amount never set reads as zero.
        /// </summary>
        public class Retencoes
        {
            public decimal Inss { get; set; }
            public decimal Iss { get; set; }
            public decimal Irrf { get; set; }
            public decimal Csll { get; set; }
            public decimal Pis { get; set; }
            public decimal Cofins { get; set; }
        }

        /// <summary>A payable the invoice was carried into: its due date, value and what of it was paid (and when, last).</summary>
        public class Pagamento
        {
            public int IdContaAPagar { get; set; }
            public System.DateTime? DataDeVencimento { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorPago { get; set; }
            public System.DateTime? DataDoPagamento { get; set; }
        }

        public class LocalDeArmazenagem
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Municipio
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string CodigoIbge { get; set; }
            public int IdEstado { get; set; }
            public string SiglaDoEstado { get; set; }
        }

        /// <summary>
        /// One incoming invoice as it is listed: ids next to optional loaded objects such as
        /// Cliente, Empresa and Fornecedor, and id lists that Normaliza makes non-null.
        /// </summary>
        public class Nota
        {
            public string ChaveDeAcesso { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Cliente Cliente { get; set; }
            public string CodigoDocumentoFiscalIcms { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeEntrada { get; set; }
            public System.DateTime? DataDeVencimento { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Empresa Empresa { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Fornecedor Fornecedor { get; set; }
            public int Id { get; set; }
            public int? IdCliente { get; set; }
            public int? IdConhecimentoDeTransporte { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public int? IdInscricaoEstadual { get; set; }
            public int IdMunicipioDoFornecedor { get; set; }
            public System.Collections.Generic.List<int> IdsLocaisDeArmazenagem { get; set; }
            public int IdTipoDeEntrada { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.InscricaoEstadual InscricaoEstadual { get; set; }
            public int? ModalidadeFrete { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Municipio MunicipioDoFornecedor { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public System.Collections.Generic.List<int> NumerosDasOrdensDeCompra { get; set; }
            public System.Collections.Generic.List<string> NumerosDosPedidos { get; set; }
            public string SerieNotaFiscal { get; set; }
            public string Tag1 { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.UnidadeDeNegocio UnidadeDeNegocio { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorContasAPagar { get; set; }
            public decimal ValorLiquido { get; set; }
            /// <summary>
            /// Nullable, so an invoice with no freight value keeps null rather than zero.
            /// </summary>
            public decimal? ValorTotalLiquidoFrete { get; set; }
        }

        public class UnidadeDeNegocio
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
