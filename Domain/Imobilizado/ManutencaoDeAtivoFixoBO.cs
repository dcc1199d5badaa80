/*
 * Holds one maintenance record of a fixed-asset item for an agricultural year. It has an optional
 * supplier and an optional hour-meter or odometer reading, plus a list of items, each with a
 * description, quantity, unit and value. Items point back to the record through IdManutencao.
 */
namespace Domain.Imobilizado
{
    public class ManutencaoDeAtivoFixoBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Imobilizado.ManutencaoDeAtivoFixoBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Imobilizado.ManutencaoDeAtivoFixoBO.Item>();
        public System.DateTime DataReferencia { get; set; }
        public int? HorimetroOdometro { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdFornecedor { get; set; }
        public int IdItemDeImobilizado { get; set; }
        public string Notas { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Tipo { get; set; }

        /// <summary>
        /// Each item carries its own Valor. No total across items is computed in this class.
        /// </summary>
        public class Item : Domain.BasicBO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdManutencao { get; set; }
            public decimal Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
            public string Unidade { get; set; }
            public decimal Valor { get; set; }
        }
    
        /// <summary>
        /// Recreates the list if it was set to null, then appends. The items' IdManutencao is left
        /// as given.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Imobilizado.ManutencaoDeAtivoFixoBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Imobilizado.ManutencaoDeAtivoFixoBO.Item>())).AddRange(itens);
        }
    }
}
