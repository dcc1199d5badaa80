/*
 * Wraps one LavouraDTO as the data of a crop-field edit.
 */
namespace DataTransfer.DTO
{
    public class EditaLavouraDTO
    {
        public LavouraDTO Lavoura { get; set; }
    }
}
