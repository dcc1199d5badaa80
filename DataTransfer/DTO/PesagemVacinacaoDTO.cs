/*
 * One weighing and vaccination event at a livestock location. It holds the inputs used (Insumos),
 * one Item per animal with its weight, and SubItens giving the quantity of each input for that
 * animal. The links are by Id only: each nested record repeats the event's Id.
 */
namespace DataTransfer.DTO
{
    public class PesagemVacinacaoDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.DateTime DataRealizacao { get; set; }
        public int IdLocalDePecuaria { get; set; }
        public string NomeDoLocalDePecuaria { get; set; }
        public int? IdLocalDeArmazenagem { get; set; }
        public System.Collections.Generic.List<Insumo> Insumos { get; set; }
        public System.Collections.Generic.List<Item> Itens { get; set; }


        public class Insumo
        {
            public string AbreviaturaUnidade { get; set; }
            public int Id { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdPesagemVacinacao { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            public string NomeDoTouro { get; set; }
            /// <summary>
            /// Each SubItem sits inside its Item and also holds IdItemDePesagemVacinacao. Nothing
            /// here keeps the two in agreement.
            /// </summary>
            public System.Collections.Generic.List<SubItem> SubItens { get; set; }

            public string CodigoAnimal { get; set; }
            public string CodigoAntigo { get; set; }
            public int Id { get; set; }
            public int IdAnimal { get; set; }
            /// <summary>
            /// Nullable, so an animal may have no destination set.
            /// </summary>
            public int? IdLocalDeDestino { get; set; }
            public int IdPesagemVacinacao { get; set; }
            public decimal Peso { get; set; }
        }

        public class SubItem
        {
            public int Id { get; set; }
            /// <summary>
            /// Refers to an Insumo of the same event by its Id.
            /// </summary>
            public int IdInsumoDePesagemVacinacao { get; set; }
            public int IdItemDePesagemVacinacao { get; set; }
            public int IdPesagemVacinacao { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
