/*
 * Groups the cost entries of one animal under its code, category, origin and breed, as a list of
 * dated items that each carry a movement type, place, history and amount.
 */
namespace DataTransfer.DTO
{
    public class CustosDeAnimalDTO
    {
        public int IdAnimal { get; set; }
        public string CodigoDoAnimal { get; set; }
        public string CategoriaDoAnimal { get; set; }
        public string ProcedenciaDoAnimal { get; set; }
        public string RacaDoAnimal { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.CustosDeAnimalDTO.Item> Itens { get; set; }

        public class Item
        {
            public System.DateTime Data { get; set; }
            public string Historico { get; set; }
            public int IdTipoDeMovimento { get; set; }
            public string NomeDoLocal { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
