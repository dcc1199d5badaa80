/*
 * One named preference of a user, with its value stored as text and a TimeStamp carried along.
 */
namespace DataTransfer.DTO
{
    public class PreferenciaDeUsuarioDTO
    {
        public int IdUsuario { get; set; }
        public string NomeDaVariavel { get; set; }
        public string ValorDaVariavel { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
