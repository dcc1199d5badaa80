namespace DataTransfer.DTO
{
    public class NotaFiscalDeSaidaDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.Evento> Eventos { get; set; }
        public System.ComponentModel.BindingList<Item> Itens { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.Volume> Volumes { get; set; }
    
        public class Item
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
        }
    }
}
