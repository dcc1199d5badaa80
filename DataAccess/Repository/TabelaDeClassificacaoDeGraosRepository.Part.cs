/*
 * Queues deletion of the DeducaoDeBaseDeClassificaoDeGraosEntity rows linked to any
 * VariavelDeClassificacaoDeGraosEntity of one tabela.
 */
using System.Linq;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public partial class TabelaDeClassificacaoDeGraosRepository : RepositoryBase
    {
        /// <summary>Exclui as deduções das variáveis da tabela (antes da própria tabela).</summary>
        private void excluiDeducoes(int idTabela)
        {
            // The variable ids are read first, then used to filter and load the deductions; the
            // deletes only take effect on submit, and a tabela with no variables deletes nothing.
            var idsVariaveis = Db.GetTable<VariavelDeClassificacaoDeGraosEntity>().Where(v => v.IdTabela == idTabela).Select(v => v.Id).ToList();
            var deducoes = Db.GetTable<DeducaoDeBaseDeClassificaoDeGraosEntity>();
            deducoes.DeleteAllOnSubmit(deducoes.Where(d => idsVariaveis.Contains(d.IdVariavel)).ToList());
        }
    }
}
