namespace DataTransfer.DTO
{
    public class CentroDeCustoDTO
    {
        public string NomeDaUnidade { get; set; }
        public string Nome { get; set; }
        public int IdUnidade { get; set; }
        public int Id { get; set; }
    }
}
