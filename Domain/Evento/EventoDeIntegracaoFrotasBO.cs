/*
 * Holds one integration event: a class name, a data string, the source record given by Origem and
 * IdOrigem, the creating user, the creation time and a nullable processing time.
 */
namespace Domain.Evento
{
    public class EventoDeIntegracaoFrotasBO : BasicBO
    {
        public string Classe { get; set; }
        public string Dados { get; set; }
        public System.DateTime DataEHoraDaCriacao { get; set; }
        public System.DateTime? DataEHoraDoProcessamento { get; set; }
        public int IdOrigem { get; set; }
        public int IdUsuario { get; set; }
        public string Origem { get; set; }
    }
}
