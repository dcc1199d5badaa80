namespace DataTransfer.DTO
{
    public class ContaAPagarComOrigensDTO
    {
        public int Id { get; set; }

        public class Origem
        {
            public int IdCliente { get; set; }
        }
    }
}
