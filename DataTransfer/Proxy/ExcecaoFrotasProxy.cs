/*
 * A fleet exception found in a reading: its number, its description and the object it concerns, by
 * kind and id.
 */
namespace DataTransfer.Proxy
{
    public class ExcecaoFrotasProxy
    {
        public string Descricao { get; set; }
        public int Id { get; set; }
        public int IdLeitura { get; set; }
        public int IdObjeto { get; set; }
        public int Numero { get; set; }
        public string Objeto { get; set; }
    }
}
