/*
 * A scale as listed: name, prefix, communication setting, ticket layout, status, an optional
 * auxiliary scale, and the lock's time and user.
 */
namespace DataTransfer.Proxy
{
    public class BalancaProxy
    {
        public string Comunicacao { get; set; }
        public System.DateTime? DataEHoraDoBloqueio { get; set; }
        public int Id { get; set; }
        public int? IdBalancaAuxiliar { get; set; }
        public string LayoutTicket { get; set; }
        public string Nome { get; set; }
        public string NomeDoUsuarioBloqueador { get; set; }
        public string Prefixo { get; set; }
        public string Situacao { get; set; }
    }
}
