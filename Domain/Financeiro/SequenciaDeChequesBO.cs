/*
 * Holds a registered range of cheque numbers, from NumeroInicial to NumeroFinal, for one current
 * account, with its registration date.
 */
namespace Domain.Financeiro
{
    public class SequenciaDeChequesBO : Domain.BasicBO
    {
        public System.DateTime DataDeRegistro { get; set; }
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public int NumeroFinal { get; set; }
        public int NumeroInicial { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
