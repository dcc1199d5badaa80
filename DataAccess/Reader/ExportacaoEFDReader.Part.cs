/*
 * Lists each EFD export with the company and number of its state registration. The company comes
 * from the registration row, not the export. The inner join drops exports whose registration is
 * missing.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ExportacaoEFDReader
    {
        private IQueryable<ExportacoesEFDDTO.Item> QueryItens =>
            from exportacao in Db.GetTable<ExportacaoEFDEntity>()
            join inscricao in Db.GetTable<InscricaoEstadualEntity>() on exportacao.IdInscricaoEstadual equals inscricao.Id
            select new ExportacoesEFDDTO.Item
            {
                Id = exportacao.Id,
                IdEmpresa = inscricao.IdEmpresa,
                IdInscricaoEstadual = exportacao.IdInscricaoEstadual,
                NumeroDaInscricaoEstadual = inscricao.Numero,
                DataDeRealizacao = exportacao.DataDeRealizacao,
                CodigoFinalidade = exportacao.CodigoFinalidade,
                DataInicial = exportacao.DataInicial,
                DataFinal = exportacao.DataFinal
            };
    }
}
