/*
 * A user's note on an object, with creation and optional change dates and an optional reason; Id
 * and TimeStamp come from BasicBO.
 */
namespace Domain.Anotacoes
{
    public class AnotacaoBO : BasicBO
    {
        public System.DateTime? DataDeAlteracao { get; set; }
        public System.DateTime DataDeCriacao { get; set; }
        public int? IdMotivo { get; set; }
        public int IdObjeto { get; set; }
        public int IdUsuario { get; set; }
        public int IdVinculo { get; set; }
        public string Texto { get; set; }
    }
}
