/*
 * Holds payroll sheets as a tree of years and months, with category names as plain strings under
 * each month.
 */
namespace DataTransfer.DTO
{
    public class ArvoreDeFolhasDePagamentoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeFolhasDePagamentoDTO.AnoDTO> Anos { get; set; }

        public class AnoDTO
        {
            public int Ano { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ArvoreDeFolhasDePagamentoDTO.MesDTO> Meses { get; set; }
        }

        public class MesDTO
        {
            public System.Collections.Generic.List<string> Categorias { get; set; }
            public int Mes { get; set; }
        }
    }
}
