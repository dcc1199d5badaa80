/*
 * A transfer of animals that links an origin movement to a destination movement and, optionally,
 * to a weighing or vaccination. It lists each animal moved with its codes, breed, age, weight,
 * value and origin.
 */
namespace DataTransfer.DTO
{
    public class TransferenciaDeAnimaisDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public int Id { get; set; }
        public int IdMovimentoDeOrigem { get; set; }
        public int IdMovimentoDeDestino { get; set; }
        public int? IdPesagemVacinacao { get; set; }


        public class Item
        {
            public string Categoria { get; set; }
            public string Codigo { get; set; }
            public string Codigo2 { get; set; }
            public string Codigo3 { get; set; }
            public int Idade { get; set; }
            public int IdAnimal { get; set; }
            /// <summary>
            /// Each item names its own movement in IdMovimento, in addition to the two movement ids
            /// on the parent.
            /// </summary>
            public int IdMovimento { get; set; }
            public int IdRaca { get; set; }
            public string NomeDaRaca { get; set; }
            public decimal Peso { get; set; }
            public string Procedencia { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
