/*
 * Two text settings, Grau and Ordem, kept as preferences for cash generation.
 */
namespace DataTransfer.DTO
{
    public class PreferenciasDaGeracaoDeCaixaDTO
    {
        public string Grau { get; set; }
        public string Ordem { get; set; }
    }
}
