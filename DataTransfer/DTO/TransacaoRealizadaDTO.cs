/*
 * One logged transaction: when it ran, how long it took, from which IP and computer, by which
 * user, on which screen and for which optional source record.
 */
namespace DataTransfer.DTO
{
    public class TransacaoRealizadaDTO
    {
        public int Id { get; set; }
        public System.DateTime DataEHora { get; set; }
        public string Transacao { get; set; }
        public string Descricao { get; set; }
        public int Duracao { get; set; }
        public string Ip { get; set; }
        public string NomeDoComputador { get; set; }
        public string NomeDoUsuario { get; set; }

        public int? IdOrigem { get; set; }
        public string Tela { get; set; }
    }
}
