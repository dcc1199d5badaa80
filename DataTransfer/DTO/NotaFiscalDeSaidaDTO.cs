namespace DataTransfer.DTO
{
    public class NotaFiscalDeSaidaDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.Evento> Eventos { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.Item> Itens { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.Volume> Volumes { get; set; }
    }
}
