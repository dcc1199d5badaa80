namespace DataTransfer.DTO
{
    public class UsuarioDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        /// <summary>The stored hash; kept out of the sessions SessionController saves to disk.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Senha { get; set; }
        public bool Ativo { get; set; }
        public int IdPerfil { get; set; }
        public string NomeDoPerfil { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
