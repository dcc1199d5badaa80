/*
 * Loads one import with its items and errors. QueryImportacoes joins imports to users to add the
 * user name and also carries the unit id and transaction date. QueryItens and QueryErros map the
 * child rows to DTOs. All three are deferred queries until ConsultaImportacao runs them. It reads
 * the header by id, returns null if there is none, and then loads the items and errors as two more
 * queries, each sorted by its own Sequencia.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using Constants;
using System.Linq;

namespace DataAccess.Reader
{
    public class ImportacaoDeDadosReader : BasicReader
    {
        public IQueryable<ImportacaoDeDadosDTO> QueryImportacoes
        {
            get
            {
                // Inner join: an import whose IdUsuario matches no user is not returned, so
                // ConsultaImportacao gives null for it.
                return Db.GetTable<ImportacaoDeDadosEntity>().Join(
                    Db.GetTable<UsuarioEntity>(),
                    importacao => importacao.IdUsuario,
                    usuario => usuario.Id,
                    (importacao, usuario) => new ImportacaoDeDadosDTO
                    {
                        DataDaTransacao = importacao.DataDaTransacao,
                        DataEHora = importacao.DataEHora,
                        Id = importacao.Id,
                        IdUsuario = importacao.IdUsuario,
                        IdUnidadeDeNegocio = importacao.IdUnidadeDeNegocio,
                        NomeDoUsuario = usuario.Nome,
                        Sumario = importacao.Sumario,
                        Tipo = importacao.Tipo
                    }
                );
            }
        }

        public IQueryable<ImportacaoDeDadosDTO.Item> QueryItens
        {
            get
            {
                return Db.GetTable<ItemDeImportacaoDeDadosEntity>().Select(
                    item => new ImportacaoDeDadosDTO.Item
                    {
                        Dados = item.Dados,
                        Id = item.Id,
                        IdImportacao = item.IdImportacao,
                        Sequencia = item.Sequencia
                    }
                );
            }
        }

        public IQueryable<ImportacaoDeDadosDTO.Erro> QueryErros
        {
            get
            {
                // Each error keeps SequenciaDoItem next to its own Sequencia, and only Sequencia
                // is used for ordering here.
                return Db.GetTable<ErroDeImportacaoDeDadosEntity>().Select(
                    erro => new ImportacaoDeDadosDTO.Erro
                    {
                        DescricaoDoErro = erro.DescricaoDoErro,
                        Id = erro.Id,
                        IdImportacao = erro.IdImportacao,
                        Sequencia = erro.Sequencia,
                        SequenciaDoItem = erro.SequenciaDoItem
                    }
                );
            }
        }

        public ImportacaoDeDadosDTO ConsultaImportacao(int idImportacao)
        {
            var importacao = QueryImportacoes.FirstOrDefault(i => i.Id == idImportacao);

            if (importacao == null)
                return null;

            // These lines run only for an existing import, and an import with no items or no
            // errors gets empty lists rather than null.
            importacao.Itens = QueryItens.Where(i => i.IdImportacao == idImportacao).OrderBy(i => i.Sequencia).ToList();
            // Errors are sorted by their own Sequencia, not by SequenciaDoItem.
            importacao.Erros = QueryErros.Where(e => e.IdImportacao == idImportacao).OrderBy(i => i.Sequencia).ToList();

            return importacao;
        }
    }
}
