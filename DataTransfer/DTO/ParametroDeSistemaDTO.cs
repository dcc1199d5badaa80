/*
 * A named system parameter with a description and a text value. Protegido is only a stored flag
 * here.
 */
namespace DataTransfer.DTO
{
    public class ParametroDeSistemaDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string Valor { get; set; }
        public bool Protegido { get; set; }

    }
}
