/*
 * Acts as a container for the nested Item and has no members of its own.
 */
namespace DataTransfer.DTO
{
    public class MovimentosDeAnimalDTO
    {

        /// <summary>Um animal num movimento de rebanho: o que o movimento registrou para ele.</summary>
        public class Item
        {
            public int Id { get; set; }
            public int IdAnimal { get; set; }
            public int IdMovimento { get; set; }
            public System.DateTime Data { get; set; }
            public string NumeroDocumento { get; set; }
            public int IdLocal { get; set; }
            public int IdTipoDeMovimento { get; set; }
            public decimal Peso { get; set; }
            public decimal Valor { get; set; }
            public int Idade { get; set; }
            public string FaixaEtaria { get; set; }
            /// <summary>
            /// Carcass weight and yield, freight and commission are nullable and stand on their
            /// own. None of them is derived here from Peso or Valor, so each one has to be filled
            /// in as recorded.
            /// </summary>
            public decimal? PesoCarcaca { get; set; }
            public decimal? RendimentoCarcaca { get; set; }
            public decimal? ValorFrete { get; set; }
            public decimal? ValorComissao { get; set; }
            public string Observacoes { get; set; }
        }
    }
}
