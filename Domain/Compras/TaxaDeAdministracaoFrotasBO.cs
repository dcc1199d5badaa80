/*
 * Holds one fleet administration fee record. It carries client and commitment identifiers, the
 * reference month, the counts of active vehicles and of vehicles in maintenance, and the total
 * value. It has no behaviour of its own beyond the base class.
 */
namespace Domain.Compras
{
    public class TaxaDeAdministracaoFrotasBO : Domain.BasicBO
    {
        public string CnpjDoCliente { get; set; }
        public string CnpjDoOrgaoDoEmpenho { get; set; }
        public System.DateTime DataDeFaturamento { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public string MesDeReferencia { get; set; }
        public string NomeDoCentroDeCustos { get; set; }
        public string NumeroDaDotacao { get; set; }
        public string NumeroDaNotaDeEmpenho { get; set; }
        public int NumeroDeVeiculosAtivos { get; set; }
        public int NumeroDeVeiculosEmManutencao { get; set; }
        public int Sequencia { get; set; }
        public int SequenciaRegistro { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
