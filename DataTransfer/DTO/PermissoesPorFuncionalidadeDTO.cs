namespace DataTransfer.DTO
{
    public class PermissoesPorFuncionalidadeDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorFuncionalidadeDTO.Permissao> Permissoes { get; set; }
        public VersaoClass Versao { get; set; }
        public System.Collections.Generic.Dictionary<int, Perfil> Perfis { get; set; }

        public class Perfil
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>An interface element (its Permissoes: its child elements, or one leaf per profile) or, as a leaf, one profile's access to an element.</summary>
        public class Permissao
        {
            public int IdElemento { get; set; }
            public string NomeDoElemento { get; set; }
            public int? IdPerfil { get; set; }
            public bool IsPermitido { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorFuncionalidadeDTO.Permissao> Permissoes { get; set; }

            /// <summary>Brings the element nodes of the subtree up to date with its leaves: an element is allowed when some leaf under it is (as a menu shows when any of its items may be used).</summary>
            public void Atualiza()
            {
                if (Permissoes == null || Permissoes.Count == 0)
                    return;
                Permissoes.ForEach(p => p.Atualiza());
                IsPermitido = Permissoes.Exists(p => p.IsPermitido);
            }
        }

        public class VersaoClass
        {
            public System.DateTime DataEHora { get; set; }
            public int Id { get; set; }
            public string NomeDoUsuario { get; set; }
        }
    }
}
