/*
 * Builds the budget composition of one accounting account: its id and name, the budget version for
 * the given agricultural year and harvest, the stock groups not yet tied to any budget account,
 * the groups tied to this account, and the items of every group. ConsultaConta stores its
 * arguments in fields that the private helpers read, so those assignments must come before any
 * helper runs. carregaItens fills the groups already placed in composicao, so it can only run
 * after the DTO is built.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using DataAccess.Entity;
using DataAccess.Context;
using Domain.ContabilidadeGerencial;
using Domain.PlanejamentoAgricola;
using DataTransfer.DTO;

namespace DataAccess.Reader {

    public partial class ComposicaoDeContaDeOrcamentoReader : BasicReader {
        private int idContaContabil;
        private int idAnoAgricola;
        private string safra;
        private readonly IRepositorio repositorio = new Repositorio();
        private ComposicaoDeContaDeOrcamentoDTO composicao;

        /// <summary>
        /// The account is read first; its Id and Name are copied straight into the DTO, so a lookup
        /// that returns null ends in an exception when those properties are read.
        /// </summary>
        public ComposicaoDeContaDeOrcamentoDTO ConsultaComposicao(int idContaContabil, int idAnoAgricola, string safra) {
            this.idContaContabil = idContaContabil;
            this.idAnoAgricola = idAnoAgricola;
            this.safra = safra;
            ContaContabilBO conta = repositorio.ContasContabeis.ConsultaConta(idContaContabil);

            // The initializer runs in written order, so obtemVersao may insert and submit a new
            // version before either group query runs.
            composicao = new ComposicaoDeContaDeOrcamentoDTO {
                IdContaContabil = conta.Id,
                NomeDaContaContabil = conta.Nome,
                IdVersaoDeOrcamento = obtemVersao().Id,
                GruposDisponiveis = recuperaGruposDisponiveis(),
                GruposAlocados = recuperaGruposAlocados()
            };

            var itens = recuperaItens();

            carregaItens(itens);

            return composicao;
        }

        /// <summary>
        /// Get-or-create: an existing version for the year and harvest is returned as is; otherwise
        /// a new one is saved and submitted at once, so the caller reads the Id of a persisted row.
        /// </summary>
        private VersaoDeOrcamentoAgricolaBO obtemVersao() {
            VersaoDeOrcamentoAgricolaBO versao = repositorio.VersoesDeOrcamentosAgricolas.ConsultaVersao(idAnoAgricola, safra);

            if (versao != null) {
                return versao;
            }

            versao = new VersaoDeOrcamentoAgricolaBO {
                 IdAnoAgricola = idAnoAgricola,
                 Safra = safra
            };

            repositorio.VersoesDeOrcamentosAgricolas.SalvaVersao(versao);
            repositorio.SubmitChanges();

            return versao;
        }

        BindingList<ComposicaoDeContaDeOrcamentoDTO.GrupoDTO> recuperaGruposDisponiveis() {
            // A group whose IdContaOrcamento is null belongs to no budget account and is offered
            // as available; results are sorted by name.
            var query = (from grupo in Db.GetTable<GrupoDeEstoqueEntity>().Where(grupo => grupo.IdContaOrcamento == null).OrderBy(grupo => grupo.Nome)
                         select new ComposicaoDeContaDeOrcamentoDTO.GrupoDTO {
                              IdGrupo = grupo.Id,
                              Nome = grupo.Nome
                         });

            return new BindingList<ComposicaoDeContaDeOrcamentoDTO.GrupoDTO>(query.ToList());
        }

        BindingList<ComposicaoDeContaDeOrcamentoDTO.GrupoDTO> recuperaGruposAlocados() {
            // Only groups whose IdContaOrcamento equals the account stored by ConsultaComposicao
            // count as allocated to it.
            var query = (from grupo in Db.GetTable<GrupoDeEstoqueEntity>().Where(grupo => grupo.IdContaOrcamento == idContaContabil).OrderBy(grupo => grupo.Nome)
                         select new ComposicaoDeContaDeOrcamentoDTO.GrupoDTO {
                             IdGrupo = grupo.Id,
                             Nome = grupo.Nome
                         });

            return new BindingList<ComposicaoDeContaDeOrcamentoDTO.GrupoDTO>(query.ToList());
        }

        void carregaItens(IEnumerable<ComposicaoDeContaDeOrcamentoDTO.ItemDTO> itens) {
            // A lookup returns an empty sequence for a missing key, so a group with no items gets
            // an empty list rather than null. For example, items with IdGrupo 3, 3 and 7 give
            // group 3 two items, group 7 one, and any other group none.
            var lookup = itens.ToLookup(i => i.IdGrupo);

            foreach (var grupo in composicao.GruposDisponiveis) {
                // Each group receives its own BindingList copy, so editing one group's list leaves
                // the lookup and the other groups unchanged.
                grupo.Itens = new BindingList<ComposicaoDeContaDeOrcamentoDTO.ItemDTO>(lookup[grupo.IdGrupo].ToList());
            }

            foreach (var grupo in composicao.GruposAlocados) {
                grupo.Itens = new BindingList<ComposicaoDeContaDeOrcamentoDTO.ItemDTO>(lookup[grupo.IdGrupo].ToList());
            }
        }
    }
}
