/*
 * Loads one purchase order as an OrdemDeCompraDTO, either by its id (ConsultaOrdem) or as the
 * highest id for a company (ConsultaUltimaOrdem). Both methods follow the same sequence. They read
 * the header from QueryOrdens, attach the newest approval, and fetch the foreign-currency document
 * only when the currency is not Real. They then load items and installments in a fixed order and
 * spread the item origins over the loaded items. Origins must be attached last, because
 * carregaOrigens walks ordem.Itens.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using static DataTransfer.DTO.DocumentoEmMoedaEstrangeiraDTO;
using Domain.entity;
using Domain.enums;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using static DataTransfer.DTO.OrdemDeCompraDTO;

namespace DataAccess.Reader
{
    public partial class OrdemDeCompraReader : BasicReader
    {
        public OrdemDeCompraDTO ConsultaOrdem(int idOrdem)
        {
            // FirstOrDefault yields null for an unknown id, and the method returns null before
            // running any of the detail queries.
            var ordem = QueryOrdens.FirstOrDefault(o => o.IdOrdem == idOrdem);
            if (ordem == null)
                return null;
            // QueryAprovacoes is sorted newest first, so this picks the latest approval; it stays
            // null when the order was never approved.
            ordem.Aprovacao = QueryAprovacoes.FirstOrDefault(a => a.IdOrdem == idOrdem);
            // Orders in Real get no document; any other currency reads it under the "Ordem de
            // Compra" key and the order id.
            ordem.DocumentoEmMoedaEstrangeira = ordem.IdMoeda == (int)Moeda.Real ? null : new DocumentoEmMoedaEstrangeiraReader().ConsultaDocumento("Ordem de Compra", idOrdem);
            ordem.Itens = QueryItens.Where(i => i.IdOrdem == idOrdem).OrderBy(i => i.Id).ToList();
            ordem.Parcelas = QueryParcelas.Where(p => p.IdOrdemDeCompra == idOrdem).OrderBy(p => p.NumeroParcela).ToList();

            var origens = QueryOrigens.Where(o => o.IdOrdem == idOrdem).ToList();
            // Must run after Itens is assigned, since origins are attached to those item objects.
            carregaOrigens(ordem, origens);
            return ordem;
        }

        /// <summary>
        /// Maps installment rows to Parcela as a deferred query; callers add the order filter and
        /// sort before it runs.
        /// </summary>
        private IQueryable<Parcela> QueryParcelas
        {
            get
            {
                var query = from parcela in Db.GetTable<ParcelaDeOrdemDeCompraEntity>()
                            select new Parcela
                            {
                                IdParcela = parcela.Id,
                                IdOrdemDeCompra = parcela.IdOrdemDeCompra,
                                NumeroParcela = parcela.NumeroParcela,
                                DataVencimento = parcela.DataVencimento,
                                Valor = parcela.Valor
                            };
                return query;
            }
        }

        /// <summary>
        /// Same loading steps as ConsultaOrdem, applied to the company's highest order id; returns
        /// null if that id is 0 or no header is found.
        /// </summary>
        public OrdemDeCompraDTO ConsultaUltimaOrdem(int idEmpresa)
        {
            OrdemDeCompraDTO ordem;
            var idDaUltimaOrdem = recuperaIdDaUltimaOrdem(idEmpresa);
            // 0 covers both a company with no orders and a failed query in
            // recuperaIdDaUltimaOrdem.
            if (idDaUltimaOrdem == 0)
                return null;
            ordem = QueryOrdens.FirstOrDefault(o => o.IdOrdem == idDaUltimaOrdem);
            if (ordem == null)
                return null;
            ordem.Aprovacao = QueryAprovacoes.FirstOrDefault(a => a.IdOrdem == idDaUltimaOrdem);
            ordem.DocumentoEmMoedaEstrangeira = ordem.IdMoeda == (int)Moeda.Real ? null : new DocumentoEmMoedaEstrangeiraReader().ConsultaDocumento("Ordem de Compra", idDaUltimaOrdem);
            ordem.Itens = QueryItens.Where(i => i.IdOrdem == idDaUltimaOrdem).OrderBy(i => i.Id).ToList();
            ordem.Parcelas = QueryParcelas.Where(p => p.IdOrdemDeCompra == idDaUltimaOrdem).OrderBy(p => p.NumeroParcela).ToList();

            var origens = QueryOrigens.Where(o => o.IdOrdem == ordem.IdOrdem).ToList();
            carregaOrigens(ordem, origens);
            return ordem;
        }

        /// <summary>
        /// Takes the largest order Id for the company; any exception, for example Max having no
        /// rows to aggregate, is turned into 0.
        /// </summary>
        private int recuperaIdDaUltimaOrdem(int idEmpresa)
        {
            int idDaUltimaOrdem;
            try
            {
                idDaUltimaOrdem = Db.GetTable<OrdemDeCompraEntity>()
                   .Where(o => o.IdEmpresa == idEmpresa)
                   .Max(o => o.Id);
            }
            catch
            {
                idDaUltimaOrdem = 0;
            }
            return idDaUltimaOrdem;
        }

        /// <summary>
        /// Groups origins by IdItemDeOrdem, and every item gets a list, empty rather than null.
        /// Example: origins for items 5, 5, 7 and items 5, 6, 7 give item 5 two origins, item 6
        /// none and item 7 one.
        /// </summary>
        private void carregaOrigens(OrdemDeCompraDTO ordem, IEnumerable<OrigemDeItem> origens)
        {
            var origensDosItens = origens.ToLookup(item => item.IdItemDeOrdem);
            foreach (var item in ordem.Itens)
            {
                item.Origens = origensDosItens.Contains(item.Id) ? origensDosItens[item.Id].ToList() : new List<OrigemDeItem>();
            }
        }

        /// <summary>
        /// Approvals are logged transactions from the "ORDENS DE COMPRAS" screen of type
        /// "APROVAÇÃO" with a non-null IdOrigem, which is the order id. They are ordered newest
        /// first, and the date is cut to the day.
        /// </summary>
        private IQueryable<OrdemDeCompraDTO.AprovacaoDTO> QueryAprovacoes => from transacao in Db.GetTable<TransacaoRealizada>().Where(transacao => transacao.Tela == "ORDENS DE COMPRAS" && transacao.Transacao == "APROVAÇÃO" && transacao.IdOrigem != null).OrderByDescending(transacao => transacao.DataEHora)
                                                                             select new OrdemDeCompraDTO.AprovacaoDTO
                                                                             {
                                                                                 Data = transacao.DataEHora.Date,
                                                                                 IdOrdem = transacao.IdOrigem.Value,
                                                                                 NomeDoAprovador = transacao.NomeDoUsuario
                                                                             };
    }
}
