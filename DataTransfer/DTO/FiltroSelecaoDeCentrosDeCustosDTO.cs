/*
 * Cost centre picking by state; a new instance includes active, productive and non-productive
 * centres but not inactive ones.
 */
namespace DataTransfer.DTO
{
    public class FiltroSelecaoDeCentrosDeCustosDTO
    {
        public bool IsIncluirAtivos { get; set; } = true;
        public bool IsIncluirInativos { get; set; }
        public bool IsIncluirProdutivos { get; set; } = true;
        public bool IsIncluirNaoProdutivos { get; set; } = true;
    }
}
