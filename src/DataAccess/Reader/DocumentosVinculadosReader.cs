/*
 * Lists the documents linked to one origin record, joining each file row with its user and
 * document type names and ordering by archive time.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public class DocumentosVinculadosReader : BasicReader
    {
        public DocumentosVinculadosDTO ListaDocumentosVinculados(string origem, int idOrigem)
        {
            // Ties on ArquivadoEm are broken by Id, so the order is the same between calls.
            var documentos = QueryDocumentosVinculados.Where(d => d.Origem == origem && d.IdOrigem == idOrigem).
                                                       OrderBy(d => d.ArquivadoEm).ThenBy(d => d.Id);

            // The query runs here, when ToList enumerates it.
            return new DocumentosVinculadosDTO() { Itens = documentos.ToList() };
        }

        /// <summary>
        /// Inner joins: a file whose IdUsuario or IdTipo matches no user or document type is left
        /// out of the list.
        /// </summary>
        private IQueryable<DocumentosVinculadosDTO.Item> QueryDocumentosVinculados =>
            from arquivo in Db.GetTable<ArquivoVinculadoDBView>()
                join usuario in Db.GetTable<UsuarioEntity>() on arquivo.IdUsuario equals usuario.Id
                join tipoDeDocumento in Db.GetTable<TipoDeDocumento>() on arquivo.IdTipo equals tipoDeDocumento.Id
                select new DocumentosVinculadosDTO.Item()
                {
                    Id = arquivo.Id,
                    Nome = arquivo.Nome,
                    Extensao = arquivo.Extensao,
                    IdTipo = arquivo.IdTipo,
                    NomeDoTipo = tipoDeDocumento.Tipo,
                    Tamanho = arquivo.Tamanho,
                    IdUsuario = arquivo.IdUsuario,
                    NomeDoUsuario = usuario.Nome,
                    ArquivadoEm = arquivo.ArquivadoEm,
                    Origem = arquivo.Origem,
                    IdOrigem = arquivo.IdOrigem
                };
    }
}
