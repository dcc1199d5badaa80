/*
 * Read-only LINQ to SQL mapping of view_vendaFaturada. Each row carries nota fiscal, pedido and
 * romaneio numbers, company and client data, contract, business unit and unit of measure. It also
 * holds paired Saida and Confirmado quantities, volumes, weights and values, plus discounts,
 * retencoes, frete and ValorRecebido. No column is declared as primary key, so the context can
 * query rows but not change them. Non-nullable columns must never be NULL in the view, or loading
 * fails.
 */
using System;
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_vendaFaturada")]
    public class VendaFaturadaDBView
    {
        /// <summary>
        /// Both dates are non-nullable even though IdFatura is nullable, so the view must give
        /// DataDeVencimento a value even for rows with no IdFatura.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeEmissao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NaturezaDaOperacao { get; set; }
        
        /// <summary>
        /// Document numbers are strings, so leading zeros and non-digit characters come through as
        /// stored. Compare them as text, not as numbers.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaNotaFiscalDeSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoPedido { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaNotaFiscalDeEntrada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoRomaneioDeSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoRomaneioDeEntrada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdFatura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeVencimento { get; set; }
        
        /// <summary>
        /// IdEmpresa and IdCliente are required, so every row must carry both.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCliente { get; set; }
        
        /// <summary>
        /// CNPJ and CPF are separate strings, and code that shows a client's document must handle
        /// either or both being null.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoCliente { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CpfDoCliente { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdContrato { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoContrato { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaUnidadeDeNegocio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Discriminacao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeMedida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string AbreviaturaDaUnidadeDeMedida { get; set; }
        
        /// <summary>
        /// Each measure comes as a nullable Saida/Confirmado pair. A difference such as
        /// QuantidadeSaida minus QuantidadeConfirmada is null whenever either side is null, so 100
        /// and null give null. Apply ?? 0 first when a number is needed.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? QuantidadeSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? QuantidadeConfirmada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDeVolumesSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDeVolumesConfirmados { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? PesoLiquidoSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? PesoLiquidoConfirmado { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorTotalSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorTotalConfirmado { get; set; }
        
        /// <summary>
        /// The adjustment values are nullable too, and adding with + propagates null.
        /// ValorTotalSaida 500 plus ValorDoFrete null yields null, not 500.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDescontoNota { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorAcrescimosSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDescontoFatura { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorRetencoes { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorDoFrete { get; set; }
        
        /// <summary>
        /// Here null and 0 are distinct values, but GetValueOrDefault folds them together.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorRecebido { get; set; }
    }
}
