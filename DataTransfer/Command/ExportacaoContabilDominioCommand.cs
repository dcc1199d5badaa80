/*
 * Carries the inputs of one accounting export: company and branch codes, a company id, the user's
 * name, a date range and a layout name.
 */
namespace DataTransfer.Command
{
    public class ExportacaoContabilDominioCommand
    {
        public int CodigoDaEmpresa { get; set; }
        public int CodigoDaFilial { get; set; }
        public string NomeDoUsuario { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdEmpresa { get; set; }
        public string Layout { get; set; }
    }
}
