namespace DataTransfer.Proxy
{
    /// <summary>A sales contract of grain as the pickers list it.</summary>
    public class ContratoDeVendaDeGraosProxy
    {
        public int IdContrato { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public int IdAnoAgricola { get; set; }
        public string AnoFormatado { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string Numero { get; set; }
        public string NumeroDoContratoDoCliente { get; set; }
        public string Situacao { get; set; }
        public int VolumeNegociado { get; set; }
        public decimal PrecoDeVenda { get; set; }
        /// <summary>The contract as a picker or an invoice item names it: its number, crop year and client.</summary>
        public string Descricao => string.Join(" - ", System.Linq.Enumerable.Where(new[] { Numero, AnoFormatado, NomeDoCliente }, p => !string.IsNullOrWhiteSpace(p)));
    }
}
