using System;

namespace DataTransfer.DTO.CTeDTO
{
    /// <summary>Uma parcela da cobrança do CT-e: a conta a receber que o CT-e gerou.</summary>
    public class DuplicataDTO
    {
        public int IdCTe { get; set; }
        public int IdContaAReceber { get; set; }
        public string NumeroDaParcela { get; set; }
        public DateTime DataDeVencimento { get; set; }
        public decimal Valor { get; set; }
    }
}
