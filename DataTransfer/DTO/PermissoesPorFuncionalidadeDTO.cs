namespace DataTransfer.DTO
{
    public class PermissoesPorFuncionalidadeDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorFuncionalidadeDTO.Permissao> Permissoes { get; set; }

        public class Perfil
        {
            public int Id { get; set; }
        }

        public class Permissao
        {
            public bool IsPermitido { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorFuncionalidadeDTO.Permissao> Permissoes { get; set; }
        }

        public class VersaoClass
        {
            public System.DateTime DataEHora { get; set; }
            public int Id { get; set; }
            public string NomeDoUsuario { get; set; }
        }
    }
}
