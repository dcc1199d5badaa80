/*
 * Wraps a list of rain gauge rows (Pluviometro) so they travel as one object.
 */
namespace DataTransfer.DTO
{
    public class PluviometrosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.Pluviometro> Pluviometros { get; set; }
    }
}
