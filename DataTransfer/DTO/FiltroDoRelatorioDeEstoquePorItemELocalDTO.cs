/*
 * Stock by item and place on a reference date, over type and storage place lists that start null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoRelatorioDeEstoquePorItemELocalDTO
    {
        public System.Collections.Generic.List<int> IdsTipos { get; set; }
        public System.Collections.Generic.List<int> IdsLocaisDeArmazenagem { get; set; }
        public System.DateTime DataReferencia { get; set; }
    }
}
