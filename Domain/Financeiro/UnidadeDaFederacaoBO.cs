/*
 * Holds a federation unit with its name and abbreviation; MunicipioBO loads one by IdEstado.
 */
namespace Domain.Financeiro
{
    public class UnidadeDaFederacaoBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Sigla { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
