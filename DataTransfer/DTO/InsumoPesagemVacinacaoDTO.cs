/*
 * Names a stock item used as an input, together with the abbreviation of its unit.
 */
namespace DataTransfer.DTO
{
    public class InsumoPesagemVacinacaoDTO
    {
        public int IdItemDeEstoque { get; set; }
        public string Nome { get; set; }
        public string AbreviaturaUnidade { get; set; }
    }
}
