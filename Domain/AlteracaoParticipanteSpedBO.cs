/*
 * Records a change to one numbered field of a client or supplier for SPED: previous content and
 * date.
 */
namespace Domain
{
    public class AlteracaoParticipanteSpedBO
    {
        public string ConteudoAnterior { get; set; }
        public System.DateTime DataAlteracao { get; set; }
        public int Id { get; set; }
        public int IdClienteFornecedor { get; set; }
        public string NumeroDoCampo { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
