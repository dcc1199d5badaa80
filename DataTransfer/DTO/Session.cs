namespace DataTransfer.DTO
{
    /// <summary>A logged-in user's session (SessionController keeps them and saves them to sessions.xml).</summary>
    public class Session
    {
        public string SessionId { get; set; }
        public System.DateTime DataEHoraDoUltimoAcesso { get; set; }
        public string NomeDoBancoDeDados { get; set; }
        public string NomeDoComputadorCliente { get; set; }
        public string EnderecoIpDoComputadorCliente { get; set; }
        public string NomeDoUsuarioNoWindows { get; set; }
        public DataTransfer.DTO.UsuarioDTO Usuario { get; set; }
    }
}
