/*
 * Stores a user's written justification for a weighing difference, linked to the weighing by
 * IdPesagem, with separate justified entry and exit weights and a date.
 */
namespace Domain.Estoques
{
    public class JustificativaDeDiferencaDePesagemBO : Domain.BasicBO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdPesagem { get; set; }
        public int IdUsuario { get; set; }
        public decimal PesoJustificadoEntrada { get; set; }
        public decimal PesoJustificadoSaida { get; set; }
        public string Texto { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
