using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDeRecebimentosDeTitulosDTO
    {
        /// <summary>Receipt dates; each end counts only when its Considerar… flag is set.</summary>
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        /// <summary>Companies (none: every company the user may see).</summary>
        public List<int> IdsEmpresas { get; set; } = new List<int>();
        public List<int> IdsContasCorrentes { get; set; } = new List<int>();
        /// <summary>Parts of the receipt it must hold (any of them): "Juros", "Multa", "Outros acréscimos", "Variação cambial", "Descontos".</summary>
        public List<string> Composicoes { get; set; } = new List<string>();
        /// <summary>Parts of the client's name, CPF or CNPJ (any of them).</summary>
        public List<string> NomesCpfsECnpjs { get; set; } = new List<string>();
    }
}
