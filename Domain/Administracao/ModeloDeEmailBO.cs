/*
 * Email template of a company: subject, text, a type string and an IdConta, with an id and
 * TimeStamp.
 */
namespace Domain.Administracao
{
    public class ModeloDeEmailBO : Domain.BasicBO
    {
        public string Assunto { get; set; }
        public int Id { get; set; }
        public int IdConta { get; set; }
        public int IdEmpresa { get; set; }
        public string Texto { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Tipo { get; set; }
    }
}
