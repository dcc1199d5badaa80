/*
 * Journal book between two dates for chosen companies, optionally with opening and closing terms;
 * the list starts empty.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoLivroDiarioDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
    }
}
