/*
 * Payroll tax entry for a company and a competence month and year. It holds Item lines by
 * IdReceitaESocial, each split across cost centers by Rateio lines. When a PropertyChanged event
 * named Id or IdTributoSobreFolha is raised on an Item, the current value is copied onto every
 * Rateio then in its Rateios list.
 */
namespace Domain
{
    public class TributoSobreFolhaBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.TributoSobreFolhaBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.TributoSobreFolhaBO.Item>();
        public int AnoDeCompetencia { get; set; }
        public System.DateTime DataDeLancamento { get; set; }
        public System.DateTime DataDeVencimento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int MesDeCompetencia { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// Stored on its own and not summed from the items' values.
        /// </summary>
        public decimal Valor { get; set; }

        public class Item : Domain.BasicBO
        {
            public System.Collections.Generic.List<Domain.TributoSobreFolhaBO.Rateio> Rateios { get; set; } = new System.Collections.Generic.List<Domain.TributoSobreFolhaBO.Rateio>();
            public Item()
            {
                // the keys that the item takes on insert go to its apportionments, whose entities take them through BOChanged
                PropertyChanged += (s, e) =>
                {
                    // Only the rateios already in the list when the event fires get the key. Ones
                    // added later keep whatever keys they were given, since AdicionaRateios copies
                    // none.
                    if (e.PropertyName == nameof(Id)) Rateios.ForEach(r => r.IdItemDeTributoSobreFolha = Id);
                    if (e.PropertyName == nameof(IdTributoSobreFolha)) Rateios.ForEach(r => r.IdTributoSobreFolha = IdTributoSobreFolha);
                };
            }
            public int Id { get; set; }
            public int IdReceitaESocial { get; set; }
            public int IdTributoSobreFolha { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        
            public void AdicionaRateios(System.Collections.Generic.IEnumerable<Domain.TributoSobreFolhaBO.Rateio> itens)
            {
                (Rateios ?? (Rateios = new System.Collections.Generic.List<Domain.TributoSobreFolhaBO.Rateio>())).AddRange(itens);
            }
        }

        public class Rateio : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdCentroDeCustos { get; set; }
            private int idItemDeTributoSobreFolha, idTributoSobreFolha;
            /// <summary>
            /// Returns early when the value is unchanged, so copying an equal key calls no
            /// Notifica; a new value is stored first, and then Notifica runs with the property
            /// name.
            /// </summary>
            public int IdItemDeTributoSobreFolha { get => idItemDeTributoSobreFolha; set { if (idItemDeTributoSobreFolha == value) return; idItemDeTributoSobreFolha = value; Notifica(nameof(IdItemDeTributoSobreFolha)); } }
            public int IdTributoSobreFolha { get => idTributoSobreFolha; set { if (idTributoSobreFolha == value) return; idTributoSobreFolha = value; Notifica(nameof(IdTributoSobreFolha)); } }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    
        /// <summary>
        /// Appends items as given; their Rateios keep their own keys until the item raises one of
        /// the watched events.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.TributoSobreFolhaBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.TributoSobreFolhaBO.Item>())).AddRange(itens);
        }
    }
}
