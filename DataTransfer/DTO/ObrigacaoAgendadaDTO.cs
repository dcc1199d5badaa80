namespace DataTransfer.DTO
{
    public class ObrigacaoAgendadaDTO
    {
        public System.DateTime DataAgendada { get; set; }
        public System.DateTime? DataDaUltimaAtualizacao { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int? IdObrigacao { get; set; }
        public int? IdUsuario { get; set; }
        public string Nome { get; set; }
        public string NumeroDocumento { get; set; }
        public string Observacao { get; set; }
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }

        /// <summary>Ligado ao PropertyChanged da entidade que salva este objeto: traz de volta o Id e o TimeStamp que o banco dá à entidade no SubmitChanges.</summary>
        public void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Id") Id = (int)sender.GetType().GetProperty("Id").GetValue(sender);
            if (e.PropertyName == "TimeStamp") TimeStamp = (byte[])sender.GetType().GetProperty("TimeStamp").GetValue(sender);
        }
    }
}
