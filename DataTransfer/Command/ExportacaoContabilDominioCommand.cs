namespace DataTransfer.Command
{
    public class ExportacaoContabilDominioCommand
    {
        public int CodigoDaFilial { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdEmpresa { get; set; }
        public string Layout { get; set; }
    }
}
