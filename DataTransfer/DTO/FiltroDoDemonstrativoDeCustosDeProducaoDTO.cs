/*
 * Production cost statement for one stock item and currency over chosen cost centres, whose list
 * starts null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeCustosDeProducaoDTO
    {
        public int IdItemDeEstoque { get; set; }
        public int IdMoeda { get; set; }
        public System.Collections.Generic.List<int> IdsCentrosDeCustosSelecionados { get; set; }
        public bool IsIncluirContasSemMovimentacao { get; set; }
        public string Ordem { get; set; }
    }
}
