namespace DataTransfer.DTO
{
    /// <summary>Who last changed a record, and when.</summary>
    public class LogDTO
    {
        public System.DateTime? DataEHora { get; set; }
        public string NomeDoUsuario { get; set; }
    }
}
