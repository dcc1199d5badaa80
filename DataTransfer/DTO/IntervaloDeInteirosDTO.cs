/*
 * Holds an integer range by its first and last value, and nothing here enforces that Primeiro is
 * not above Ultimo.
 */
namespace DataTransfer.DTO
{
    public class IntervaloDeInteirosDTO
    {
        public int Primeiro { get; set; }
        public int Ultimo { get; set; }
    }
}
