namespace DataTransfer.DTO
{
    public class FiltroDoLCDPRDTO
    {
        public bool IsGrupo { get; set; }
    }
}
