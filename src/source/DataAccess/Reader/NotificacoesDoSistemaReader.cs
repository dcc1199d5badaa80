/*
 * Builds the list of system notifications shown to one user, gated by the permissions of the given
 * profile. The profile's permissions are loaded once into a dictionary keyed by interface element
 * id, and the presence of each fixed id switches on one kind of notification. Each unviewed
 * version bulletin becomes its own notification. Overdue payables and receivables are each counted
 * by one query that serves both of that side's notification kinds, and each side gives at most two
 * notifications, only for counts above zero. Notifications are appended in that order: bulletins,
 * then payables, then receivables.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Repository;

namespace DataAccess.Reader
{
    public partial class NotificacoesDoSistemaReader : BasicReader
    {

        #region Atributos

        private readonly Domain.interfaces.IRepositorio repositorio = new Context.Repositorio();

        #endregion

        #region Métodos

        public List<NotificacaoDoSistemaDTO> ListaNotificacoes(int idUsuario, int idPerfil)
        {
            var listaNotificacoes = new List<NotificacaoDoSistemaDTO>();

            // ToDictionary throws if the profile's permission list holds the same
            // IdElementoDeInterface twice; only key presence is used below, and the stored
            // permission objects are never read.
            var permissoesDic = new PermissaoPorFuncionalidadeReader().ListaPermissoes(idPerfil).ToDictionary(p => p.IdElementoDeInterface);

            var isPermissaoDeNotificarPrevisoesAPagarVencidas = permissoesDic.ContainsKey(493);
            var isPermissaoDeNotificarTitulosAPagarVencidos = permissoesDic.ContainsKey(494);
            var isPermissaoDeNotificarPrevisoesAReceberVencidas = permissoesDic.ContainsKey(495);
            var isPermissaoDeNotificarTitulosAReceberVencidos = permissoesDic.ContainsKey(496);
            var isPermissaoDeNotificarBoletins = permissoesDic.ContainsKey(505);

            if (isPermissaoDeNotificarBoletins)
            {
                // Each unviewed bulletin gets IdOrigem set to the bulletin id, while the other
                // notification kinds leave IdOrigem unset.
                var boletins = new BoletimDeVersaoRepository().ListaBoletinsNaoVisualizados(idUsuario);

                foreach (var boletim in boletins)
                {
                    var notificacao = new NotificacaoDoSistemaDTO("Instalada nova versão");
                    notificacao.IdOrigem = boletim.Id;
                    notificacao.Descricao = "Instalada a versão " + boletim.Versao;

                    listaNotificacoes.Add(notificacao);
                }
            }

            // The payable counts are fetched once when either permission is held, and the query is
            // skipped entirely when neither is.
            if (isPermissaoDeNotificarPrevisoesAPagarVencidas || isPermissaoDeNotificarTitulosAPagarVencidos)
            {
                var contagens = recuperaContagemDeContasAPagarVencidas();

                // A missing row for a type yields 0 through ?. and ??, so no notification is
                // produced for it; if several rows share a Tipo only the first counts, e.g. rows
                // (Previsao, 3) and (Previsao, 2) give 3.
                var quantidadeDePrevisoesVencidas = contagens.FirstOrDefault(c => c.Tipo == "Previsao")?.Quantidade ?? 0;
                var quantidadeDeTitulosVencidos = contagens.FirstOrDefault(c => c.Tipo == "Titulo")?.Quantidade ?? 0;

                if (isPermissaoDeNotificarPrevisoesAPagarVencidas && quantidadeDePrevisoesVencidas > 0)
                {
                    var notificacao = new NotificacaoDoSistemaDTO("Previsões de contas a pagar vencidas");
                    notificacao.Descricao = string.Format("{0} previsões de contas a pagar vencidas", quantidadeDePrevisoesVencidas);

                    listaNotificacoes.Add(notificacao);
                }

                if (isPermissaoDeNotificarTitulosAPagarVencidos && quantidadeDeTitulosVencidos > 0)
                {
                    var notificacao = new NotificacaoDoSistemaDTO("Títulos a pagar vencidos");
                    notificacao.Descricao = string.Format("{0} títulos a pagar vencidos", quantidadeDeTitulosVencidos);

                    listaNotificacoes.Add(notificacao);
                }
            }

            if (isPermissaoDeNotificarPrevisoesAReceberVencidas || isPermissaoDeNotificarTitulosAReceberVencidos)
            {
                var contagens = recuperaContagemDeContasAReceberVencidas();

                var quantidadeDePrevisoesVencidas = contagens.FirstOrDefault(c => c.Tipo == "Previsao")?.Quantidade ?? 0;
                var quantidadeDeTitulosVencidos = contagens.FirstOrDefault(c => c.Tipo == "Titulo")?.Quantidade ?? 0;

                if (isPermissaoDeNotificarPrevisoesAReceberVencidas && quantidadeDePrevisoesVencidas > 0)
                {
                    var notificacao = new NotificacaoDoSistemaDTO("Previsões de contas a receber vencidas");
                    notificacao.Descricao = string.Format("{0} previsões de contas a receber vencidas", quantidadeDePrevisoesVencidas);

                    listaNotificacoes.Add(notificacao);
                }

                if (isPermissaoDeNotificarTitulosAReceberVencidos && quantidadeDeTitulosVencidos > 0)
                {
                    var notificacao = new NotificacaoDoSistemaDTO("Títulos a receber vencidos");
                    notificacao.Descricao = string.Format("{0} títulos a receber vencidos", quantidadeDeTitulosVencidos);

                    listaNotificacoes.Add(notificacao);
                }
            }

            return listaNotificacoes;
        }

        #endregion

        #region Classes Auxiliares

        /// <summary>
        /// One row of an overdue count: Tipo is matched against "Previsao" or "Titulo", and
        /// Quantidade is the number of overdue items of that type.
        /// </summary>
        public class Contagem
        {
            public string Tipo { get; set; }

            public int Quantidade { get; set; }
        }

        #endregion
    }
}
