namespace DataTransfer.DTO
{
    /// <summary>What a client sends to log in: the database, the user's name and password, and where it logs in from.</summary>
    public class CredenciaisDeUsuario
    {
        public string Banco { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        public string NomeDoComputadorCliente { get; set; }
        public string EnderecoIpDoComputadorCliente { get; set; }
        public string NomeDoUsuarioNoWindows { get; set; }
    }
}
