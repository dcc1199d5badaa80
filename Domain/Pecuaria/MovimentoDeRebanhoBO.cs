/*
 * Describes one herd movement: its date, location and movement type, its document and GTA numbers,
 * and a unit price. The Item list holds entries that each name an animal through IdAnimal and the
 * header through IdMovimento. AdicionaItens appends to that list.
 */
namespace Domain.Pecuaria
{
    public class MovimentoDeRebanhoBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Pecuaria.MovimentoDeRebanhoBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Pecuaria.MovimentoDeRebanhoBO.Item>();
        public System.DateTime Data { get; set; }
        public int? IdEmpresaGTA { get; set; }
        public int IdLocal { get; set; }
        public int? IdPesagemVacinacao { get; set; }
        public int IdTipoDeMovimento { get; set; }
        public string NumeroDaGTA { get; set; }
        public string NumeroDocumento { get; set; }
        /// <summary>
        /// The price is kept with a unit string; this class neither converts units nor derives item
        /// values from the price.
        /// </summary>
        public decimal PrecoUnitario { get; set; }
        public string UnidadeDoPreco { get; set; }

        public class Item : Domain.BasicBO
        {
            public string FaixaEtaria { get; set; }
            public int Id { get; set; }
            public int Idade { get; set; }
            public int IdAnimal { get; set; }
            public int IdMovimento { get; set; }
            public string Observacoes { get; set; }
            public decimal Peso { get; set; }
            public decimal? PesoCarcaca { get; set; }
            public decimal? RendimentoCarcaca { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
            public decimal? ValorComissao { get; set; }
            public decimal? ValorFrete { get; set; }
        }
    
        /// <summary>
        /// Appends in the given order without checking for duplicates, and creates a new list first
        /// if Itens was set to null. A null argument makes List.AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Pecuaria.MovimentoDeRebanhoBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Pecuaria.MovimentoDeRebanhoBO.Item>())).AddRange(itens);
        }
    }
}
