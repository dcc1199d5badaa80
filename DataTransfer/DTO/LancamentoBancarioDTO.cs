/*
 * Carries only a date, in Data, for a bank entry.
 */
namespace DataTransfer.DTO
{
    public class LancamentoBancarioDTO
    {
        public System.DateTime Data { get; set; }
    }
}
