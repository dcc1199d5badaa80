/*
 * Lists every obligation record projected into ObrigacoesDTO items, sorted by name. The projection
 * maps the entity's Ativo, DiaUtil, PrazoPorCliente and Recorrente columns to the Is-prefixed
 * flags.
 */
namespace DataAccess.Reader
{
    using DataTransfer.DTO;
    using System.Linq;
    using Domain.entity;

    public class ObrigacoesReader : BasicReader
    {
        /// <summary>
        /// One DTO per reader instance. Each ListaObrigacoes call replaces its Itens and returns
        /// this same object, so a result kept from an earlier call changes after the next call.
        /// </summary>
        private readonly ObrigacoesDTO obrigacoes = new ObrigacoesDTO();

        private IQueryable<ObrigacoesDTO.Item> QueryObrigacoes
        {
            get
            {
                var query = from obrigacao in Db.GetTable<Obrigacao>()
                    select new ObrigacoesDTO.Item
                    {
                        AnoInicial = obrigacao.AnoInicial,
                        Dia = obrigacao.Dia,
                        DiasPrimeiroAviso = obrigacao.DiasPrimeiroAviso,
                        Id = obrigacao.Id,
                        IsAtiva = obrigacao.Ativo,
                        IsDiaUtil = obrigacao.DiaUtil,
                        IsPrazoPorCliente = obrigacao.PrazoPorCliente,
                        IsRecorrente = obrigacao.Recorrente,
                        MesInicial = obrigacao.MesInicial,
                        Nome = obrigacao.Nome,
                        Periodicidade = obrigacao.Periodicidade,
                        Tipo = obrigacao.Tipo,
                    };
                return query;
            }
        }

        public ObrigacoesDTO ListaObrigacoes()
        {
            // The sort is part of the query, and ToList runs it and loads every obligation.
            obrigacoes.Itens = QueryObrigacoes.OrderBy(o => o.Nome).ToList();
            return obrigacoes;
        }
    }
}
