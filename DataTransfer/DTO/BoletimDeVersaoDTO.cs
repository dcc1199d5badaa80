/*
 * Holds a version bulletin with its date, id and version text.
 */
namespace DataTransfer.DTO
{
    public class BoletimDeVersaoDTO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public string Versao { get; set; }
    }
}
