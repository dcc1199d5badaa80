/*
 * Holds one service entry for ISS, the municipal service tax, with its codes and description.
 */
namespace DataTransfer.DTO
{
    public class ServicoISSDTO
    {
        public string Codigo { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoMunicipal { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
    }
}
