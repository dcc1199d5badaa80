namespace Domain.Financeiro
{
    public class MunicipioBO : Domain.BasicBO
    {
        public string CodigoIBGE { get; set; }
        public string CodigoTom { get; set; }
        public int Id { get; set; }
        public int IdEstado { get; set; }
        public string Nome { get; set; }
        public UnidadeDaFederacaoBO Estado { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
