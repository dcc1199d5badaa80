/*
 * Declares only Clona, which returns a shallow member-wise copy.
 */
namespace DataTransfer.DTO
{
    public class ParcelaDTO
    {
        public ParcelaDTO Clona()
        {
            return (ParcelaDTO)MemberwiseClone();
        }
    }
}
