/*
 * One covering of an animal on a date, naming the bull, with an optional PesagemVacinacao key.
 */
namespace Domain.Pecuaria
{
    public class CoberturaBO : BasicBO
    {
        public System.DateTime DataDaCobertura { get; set; }
        public int IdAnimal { get; set; }
        public int? IdPesagemVacinacao { get; set; }
        public string NomeDoTouro { get; set; }
    }
}
