namespace DataTransfer.Proxy
{
    public class ExportacaoDeNotasFiscaisDeServicos : Domain.entity.BasicEntity
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
    }
}
