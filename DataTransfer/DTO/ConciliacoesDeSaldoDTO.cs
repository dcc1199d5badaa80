namespace DataTransfer.DTO
{
    public class ConciliacoesDeSaldoDTO
    {

        public class Item
        {
            public int IdEmpresa { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string TipoDeConta { get; set; }
        }
    }
}
