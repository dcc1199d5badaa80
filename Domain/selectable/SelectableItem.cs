namespace Domain.selectable
{
    /// <summary>An option of a filter's list (an empresa, unidade de negócio, conta corrente) that the user can tick.</summary>
    public class SelectableItem
    {
        public SelectableItem(bool selected, int id, string nome, string grupo)
        {
            Selected = selected;
            Id = id;
            Nome = nome;
            Grupo = grupo;
        }

        public bool Selected { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        /// <summary>The key of what the option belongs to (the empresa of a conta corrente).</summary>
        public string Grupo { get; set; }
    }
}
