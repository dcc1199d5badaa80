/*
 * Builds a deferred query of IRPF accounts sorted by sequence, then classification, in the same
 * shape as the ledger account query.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContaIRPFReader
    {
        IQueryable<ContaIRPFDTO> QueryContas =>
            from c in Db.GetTable<ContaIRPFEntity>()
            orderby c.SequenciaClassificacao, c.Classificacao
            select new ContaIRPFDTO
            {
                // Every field is copied straight from the row, with no join.
                Id = c.Id, CodigoReduzido = c.CodigoReduzido, Classificacao = c.Classificacao, Nome = c.Nome, Natureza = c.Natureza,
                Grau = c.Grau, IdContaMae = c.IdContaMae, GrupoDoDRE = c.GrupoDoDRE, Ativa = c.Ativa, TimeStamp = c.TimeStamp
            };
    }
}
