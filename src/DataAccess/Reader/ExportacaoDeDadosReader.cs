/*
 * Loads one export with its items. QueryExportacoes joins exports to users to add the user name,
 * and QueryItens maps item rows to DTOs. Both are deferred queries that ConsultaExportacao
 * combines: it fetches the header by id, returns null if there is none, and otherwise attaches the
 * export's items sorted by Sequencia.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Constants;
using System.Linq;

namespace DataAccess.Reader
{
    public class ExportacaoDeDadosReader : BasicReader
    {
        public IQueryable<ExportacaoDeDadosDTO> QueryExportacoes
        {
            get
            {
                // Inner join: an export whose IdUsuario matches no user is not returned, so
                // ConsultaExportacao gives null for it.
                return Db.GetTable<ExportacaoDeDadosEntity>().Join(
                    Db.GetTable<UsuarioEntity>(),
                    exportacao => exportacao.IdUsuario,
                    usuario => usuario.Id,
                    (exportacao, usuario) => new ExportacaoDeDadosDTO
                    {
                        DataEHora = exportacao.DataEHora,
                        Id = exportacao.Id,
                        IdUsuario = exportacao.IdUsuario,
                        NomeDoUsuario = usuario.Nome,
                        Sumario = exportacao.Sumario,
                        Tipo = exportacao.Tipo
                    }
                );
            }
        }

        public IQueryable<ExportacaoDeDadosDTO.Item> QueryItens
        {
            get
            {
                return Db.GetTable<ItemDeExportacaoDeDadosEntity>().Select(
                    item => new ExportacaoDeDadosDTO.Item
                    {
                        Dados = item.Dados,
                        Id = item.Id,
                        IdExportacao = item.IdExportacao,
                        Sequencia = item.Sequencia
                    }
                );
            }
        }

        public ExportacaoDeDadosDTO ConsultaExportacao(int idExportacao)
        {
            var exportacao = QueryExportacoes.FirstOrDefault(i => i.Id == idExportacao);

            if (exportacao == null)
                return null;

            // The items query runs only after the header has been found, and ToList loads the
            // items at once.
            exportacao.Itens = QueryItens.Where(i => i.IdExportacao == idExportacao).OrderBy(i => i.Sequencia).ToList();

            return exportacao;
        }
    }
}
