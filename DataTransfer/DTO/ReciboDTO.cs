namespace DataTransfer.DTO
{
    public class ReciboDTO
    {
        public System.DateTime DataDeEmissao { get; set; }
        public int Id { get; set; }
        public int IdOrigem { get; set; }
        public string Origem { get; set; }
        public string Texto { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }

        /// <summary>Ligado ao PropertyChanged da entidade que salva este objeto: traz de volta o Id e o TimeStamp que o banco dá à entidade no SubmitChanges.</summary>
        public void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id") Id = (int)sender.GetType().GetProperty("Id").GetValue(sender);
            if (e.PropertyName == "TimeStamp") TimeStamp = (byte[])sender.GetType().GetProperty("TimeStamp").GetValue(sender);
        }
    }
}
