/*
 * Holds the rows of the payables-by-supplier report in a BindingList for data binding.
 */
namespace DataTransfer.DTO
{
    public class ContasAPagarPorFornecedorDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.ContasAPagarPorFornecedorDetailDTO> Details { get; set; }
    }
}
