/*
 * Wraps a binding list of HistoricoDTO log entries so they travel as one object.
 */
namespace DataTransfer.DTO
{
    public class HistoricoDeTransacoesDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.HistoricoDTO> Historicos { get; set; }
    }
}
