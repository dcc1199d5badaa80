namespace DataTransfer.DTO
{
    public class FretesDeVendasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FretesDeVendasDTO.Item> Itens { get; set; }

        public class Item
        {
            public string NomeDaContaContabil { get; set; }
            public string NomeDoCentroDeCustos { get; set; }
            public string NomesDosLocaisDeArmazenagem { get; set; }
        }
    }
}
