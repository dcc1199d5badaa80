/*
 * Models one weighing-and-vaccination session at a livestock location. Item entries hold the
 * animals weighed, Insumo entries the supplies used, and each item's SubItem entries give the
 * quantity of each supply. A SubItem ties the levels together by holding the ids of its session,
 * its item and its supply. Both top-level lists start empty, and the Adiciona methods append to
 * them.
 */
namespace Domain.Pecuaria
{
    public class PesagemVacinacaoBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Pecuaria.PesagemVacinacaoBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Pecuaria.PesagemVacinacaoBO.Item>();
        public System.Collections.Generic.List<Domain.Pecuaria.PesagemVacinacaoBO.Insumo> Insumos { get; set; } = new System.Collections.Generic.List<Domain.Pecuaria.PesagemVacinacaoBO.Insumo>();
        public System.DateTime DataRealizacao { get; set; }
        public int Id { get; set; }
        public int? IdLocalDeArmazenagem { get; set; }
        public int IdLocalDePecuaria { get; set; }
        public byte[] TimeStamp { get; set; }

        public class Insumo : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdPesagemVacinacao { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class Item : Domain.BasicBO
        {
            /// <summary>
            /// Neither AdicionaItens nor AdicionaInsumos touches SubItens; callers fill it
            /// directly.
            /// </summary>
            public System.Collections.Generic.List<SubItem> SubItens { get; set; } = new System.Collections.Generic.List<SubItem>();
            public string CodigoAnimal { get; set; }
            public string CodigoAntigo { get; set; }
            public int Id { get; set; }
            public int IdAnimal { get; set; }
            /// <summary>
            /// Nullable, so an item may name no destination location.
            /// </summary>
            public int? IdLocalDeDestino { get; set; }
            public int IdPesagemVacinacao { get; set; }
            public decimal Peso { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        public class SubItem : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdInsumoDePesagemVacinacao { get; set; }
            public int IdItemDePesagemVacinacao { get; set; }
            public int IdPesagemVacinacao { get; set; }
            /// <summary>
            /// Amount of that supply for that animal item, as a decimal with no unit stored here.
            /// </summary>
            public decimal Quantidade { get; set; }
        }
    
        /// <summary>
        /// Both Adiciona methods append without checks and recreate a list that was set to null;
        /// AdicionaInsumos adds to Insumos even though its parameter is named itens.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Pecuaria.PesagemVacinacaoBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Pecuaria.PesagemVacinacaoBO.Item>())).AddRange(itens);
        }
    
        public void AdicionaInsumos(System.Collections.Generic.IEnumerable<Domain.Pecuaria.PesagemVacinacaoBO.Insumo> itens)
        {
            (Insumos ?? (Insumos = new System.Collections.Generic.List<Domain.Pecuaria.PesagemVacinacaoBO.Insumo>())).AddRange(itens);
        }
    }
}
