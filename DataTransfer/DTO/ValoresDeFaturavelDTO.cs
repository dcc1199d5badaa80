namespace DataTransfer.DTO
{
    public class ValoresDeFaturavelDTO
    {
        public int IdFaturavel { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal? ValorMateriais { get; set; }
        public decimal? ValorServicos { get; set; }
        public decimal ValorTotal { get; set; }

        /// <summary>Ligado ao PropertyChanged da entidade que salva este objeto: traz de volta o TimeStamp que o banco dá à entidade no SubmitChanges.</summary>
        public void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TimeStamp") TimeStamp = (byte[])sender.GetType().GetProperty("TimeStamp").GetValue(sender);
        }
    }
}
