namespace DataTransfer.DTO
{
    public class ContaCorrenteDTO
    {
        public int Id { get; set; }
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; }
        public string Situacao { get; set; }
        public string TipoDeConta { get; set; }
    }
}
