/*
 * Carries what is needed to issue a bank slip for one receivable. That covers the issuer's bank,
 * agency, account, assignor code and collection portfolio, plus the slip's numbers, the payer's
 * identity and address, the dates and the amounts. All values are stored as given. ValorFinal is
 * not derived here from Valor and the abatement, discount, interest, fine and other charges.
 */
using System;

namespace DataTransfer.DTO
{
    public class BoletoBancarioDTO
    {
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdEmpresa { get; set; }
        public int IdContaAReceber { get; set; }
        public string CodigoDoBanco { get; set; }
        public string CodigoDaAgencia { get; set; }
        public string NumeroDaContaCorrente { get; set; }
        public string CodigoDoCedente { get; set; }
        public string CodigoDaCarteiraDeCobranca { get; set; }
        public string NossoNumero { get; set; }
        /// <summary>
        /// NossoNumero and NossoNumeroCompleto are both stored, and nothing here builds one from
        /// the other.
        /// </summary>
        public string NossoNumeroCompleto { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoDeDocumento { get; set; }
        public string Aceite { get; set; }
        public string Demonstrativo { get; set; }
        public string InstrucoesCaixa { get; set; }
        public string NomeDoSacado { get; set; }
        /// <summary>
        /// There is a CNPJ field for a company payer and a separate CPF field for a person payer.
        /// </summary>
        public string CNPJDoSacado { get; set; }
        public string CPFDoSacado { get; set; }
        public string LogradouroDoSacado { get; set; }
        public string NumeroDoEnderecoDoSacado { get; set; }
        public string ComplementoDoEnderecoDoSacado { get; set; }
        public string BairroDoSacado { get; set; }
        public string NomeDoMunicipioDoSacado { get; set; }
        public string SiglaDoEstadoDoSacado { get; set; }
        public string CepDoSacado { get; set; }
        public string EmailDoSacado { get; set; }
        public DateTime DataDoDocumento { get; set; }
        public DateTime DataDeVencimento { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorJuros { get; set; }
        public decimal ValorMulta { get; set; }
        public decimal ValorOutrosAcrescimos { get; set; }
        public decimal ValorFinal { get; set; }
        public bool IsProtestar { get; set; }
        public int DiasProtesto { get; set; }
        public int? IdBeneficiarioFinal { get; set; }
    }
}
