namespace DataTransfer.DTO
{
    public class FretesDeComprasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FretesDeComprasDTO.Item> Itens { get; set; }

        public class Item
        {
            public string NomeDaContaContabil { get; set; }
            public string NomeDoCentroDeCustos { get; set; }
            public string NomesDosLocaisDeArmazenagem { get; set; }
        }
    }
}
