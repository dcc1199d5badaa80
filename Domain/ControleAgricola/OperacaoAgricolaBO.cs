/*
 * Holds an agricultural operation as plain data; since it is not a BasicBO, it announces no
 * changes.
 */
namespace Domain.ControleAgricola
{
    public class OperacaoAgricolaBO
    {
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int IdUnidadeDeMedida { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
