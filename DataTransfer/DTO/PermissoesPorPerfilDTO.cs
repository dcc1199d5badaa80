namespace DataTransfer.DTO
{
    public class PermissoesPorPerfilDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorPerfilDTO.Perfil> Perfis { get; set; }

        public class Elemento
        {
        }

        public class Perfil
        {
            public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorPerfilDTO.Permissao> Permissoes { get; set; }
        }

        public class Permissao
        {
            public bool IsPermitido { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorPerfilDTO.Permissao> Permissoes { get; set; }
        }

        public class VersaoClass
        {
            public System.DateTime DataEHora { get; set; }
            public int Id { get; set; }
            public string NomeDoUsuario { get; set; }
        }
    }
}
