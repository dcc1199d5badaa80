namespace DataTransfer.DTO
{
    public class ExportacaoIRPFDTO
    {
        /// <summary>Attached to the PropertyChanged of the entity that saves the export: the key it gets on insert comes back here.</summary>
        public void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        if (e.PropertyName == "Id") Id = ((Domain.entity.BasicEntity)sender).Id;
        }
        public System.DateTime DataDeRealizacao { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int NumeroDeLancamentos { get; set; }
        public string SistemaDeContabilidade { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
