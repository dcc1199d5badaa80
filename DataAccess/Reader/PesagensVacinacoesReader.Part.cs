/*
 * Lists weighing/vaccination records for a report in two steps. It first reduces the storage
 * locations to those of the allowed companies. It then queries the period's records, joins each to
 * its livestock location, and counts and weighs the items of each record.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PesagensVacinacoesReader
    {
        /// <summary>As pesagens/vacinações do período (e do local, se filtrado) cujo local de armazenagem é de empresa permitida ou que não têm local: animais e peso somados dos itens.</summary>
        private IQueryable<PesagensVacinacoesDTO.Item> recuperaItens(FiltroDePesagensVacinacoesDTO filtro, List<int> idsEmpresas, List<int> idsLocaisDeArmazenagem)
        {
            // Runs at once and keeps only ids found in both lists, so a location passed in whose
            // company is not in idsEmpresas is dropped. The resulting list goes into the main
            // query as a parameter.
            var idsLocaisPermitidos = Db.GetTable<LocalDeArmazenagemEntity>().Where(l => idsEmpresas.Contains(l.IdEmpresa) && idsLocaisDeArmazenagem.Contains(l.Id)).Select(l => l.Id).ToList();
            // The date range is half-open on whole days: with DataInicial on day 3 at 10:00 and
            // DataFinal on day 5 at 08:00, it covers day 3 from midnight up to, but not including,
            // midnight of day 6. A null IdLocalDePecuaria in the filter means any location.
            return from p in Db.GetTable<PesagemVacinacaoEntity>()
                   join local in Db.GetTable<LocalDePecuariaEntity>() on p.IdLocalDePecuaria equals local.Id
                   where p.DataRealizacao >= filtro.DataInicial.Date && p.DataRealizacao < filtro.DataFinal.Date.AddDays(1)
                         && (filtro.IdLocalDePecuaria == null || p.IdLocalDePecuaria == filtro.IdLocalDePecuaria)
                         && (p.IdLocalDeArmazenagem == null || idsLocaisPermitidos.Contains(p.IdLocalDeArmazenagem.Value))
                   let itens = Db.GetTable<ItemDePesagemVacinacaoEntity>().Where(i => i.IdPesagemVacinacao == p.Id)
                   select new PesagensVacinacoesDTO.Item
                   {
                       // NumeroDeAnimais counts item rows. PesoTotal uses a nullable Sum, so a
                       // record with no items gets 0 rather than null.
                       Id = p.Id, DataRealizacao = p.DataRealizacao, IdLocalDePecuaria = p.IdLocalDePecuaria, NomeDoLocalDePecuaria = local.Nome,
                       IdLocalDeArmazenagem = p.IdLocalDeArmazenagem, NumeroDeAnimais = itens.Count(), PesoTotal = itens.Sum(i => (decimal?)i.Peso) ?? 0
                   };
        }
    }
}
