/*
 * A folder with an optional parent folder and per-user permissions. IdsPermissoes is recomputed
 * from Permissoes each time it is read.
 */
namespace DataTransfer.DTO
{
    public class PastaDTO
    {
        public int Id { get; set; }
        public int? IdPasta { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// Starts empty. For example, entries (Id 4, authorized), (Id 0, authorized) and (Id 9, not
        /// authorized) give IdsPermissoes [4].
        /// </summary>
        public System.Collections.Generic.List<Permissao> Permissoes { get; set; } = new System.Collections.Generic.List<Permissao>();

        /// <summary>Ids das permissões já gravadas que continuam autorizadas (as demais da pasta são excluídas ao salvar).</summary>
        public System.Collections.Generic.List<int> IdsPermissoes =>
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(Permissoes, p => p.Autorizado && p.Id != 0), p => p.Id));

        public class Permissao : Domain.BasicBO
        {
            public bool Autorizado { get; set; }
            public int Id { get; set; }
            public int IdUsuario { get; set; }
            public string Nome { get; set; }
        }
    }
}
