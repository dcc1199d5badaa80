/*
 * Holds each profile's permission tree. Elementos maps element Ids to names, and Versao records
 * who saved the version and when. Perfil.Atualiza walks each root Permissao, and
 * Permissao.Atualiza recomputes inner nodes from their leaves. Leaves are the source, so any inner
 * values set by hand are overwritten.
 */
namespace DataTransfer.DTO
{
    public class PermissoesPorPerfilDTO
    {
        public VersaoClass Versao { get; set; }
        public System.Collections.Generic.Dictionary<int, Elemento> Elementos { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorPerfilDTO.Perfil> Perfis { get; set; }

        public class Elemento
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Perfil
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorPerfilDTO.Permissao> Permissoes { get; set; }

            /// <summary>Carries the grants up the tree: an element that holds others is permitted when any of the elements under it is.</summary>
            public void Atualiza() => Permissoes.ForEach(p => p.Atualiza());
        }

        public class Permissao
        {
            public int IdElementoDeInterface { get; set; }
            public bool IsPermitido { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.PermissoesPorPerfilDTO.Permissao> Permissoes { get; set; }

            internal bool Atualiza()
            {
                // A leaf keeps its own value and reports it to its parent.
                if (Permissoes == null || Permissoes.Count == 0) return IsPermitido;
                var algumPermitido = false;
                // |= does not short-circuit, so every child is still visited and updated after one
                // returns true. For example, children false and true make the node true.
                foreach (var filha in Permissoes) algumPermitido |= filha.Atualiza();
                // Assigns and returns in one step. A node whose children are all false becomes
                // false, even if it was true before.
                return IsPermitido = algumPermitido;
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
