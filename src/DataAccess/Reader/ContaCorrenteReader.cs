/*
 * Lists checking accounts as DTOs from QueryContas. The accounts are narrowed to the companies the
 * repository allows and, in most methods, to accounts where the context's user has a permission
 * row. QueryContasPermitidas applies both filters, and most lists build on it. Each list ends in
 * carregaUsuariosAutorizados, which fills every account's authorized user ids from the permission
 * table. ConsultaConta skips both filters and loads only its own account's permissions.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using DataAccess.Context;
using Old_App_Code.Auxiliar;

namespace DataAccess.Reader
{
    public partial class ContaCorrenteReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
        
        /// <summary>
        /// Each read runs two lookups: the allowed company ids and the distinct account ids this
        /// user holds. An account must appear in both. Because the declared type is IEnumerable,
        /// any Where, Join or OrderBy that callers add to this property runs in memory.
        /// </summary>
        public IEnumerable<ContaCorrenteDTO> QueryContasPermitidas
        {
            get
            {
                var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
                var idsContasPermitidas = Db.GetTable<PermissaoDeContaCorrenteEntity>()
                    .Where(c => c.IdUsuario == Db.IdUsuario)
                    .Select(c => c.IdContaCorrente)
                    .Distinct().ToList();

                return QueryContas
                    .Where(conta => idsEmpresasPermitidas.Contains(conta.IdEmpresa) && idsContasPermitidas.Contains(conta.Id));
            }
        }

        /// <summary>
        /// Unlike ListaContasPermitidas, this overload filters only by company. It returns accounts
        /// of allowed companies even when the user has no permission row for them.
        /// </summary>
        public List<ContaCorrenteDTO> ListaContas()
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var queryable = QueryContas.Where(conta => idsEmpresas.Contains(conta.IdEmpresa));
            var contas = queryable.ToList();
            carregaUsuariosAutorizados(contas);
            return contas;
        }

        public List<ContaCorrenteDTO> ListaContas(IEnumerable<int> idsContas)
        {
            // Ids that are missing or not permitted are skipped without error, and an empty
            // idsContas gives an empty list.
            var queryable = QueryContasPermitidas.Where(conta => idsContas.Contains(conta.Id));
            var contas = queryable.ToList();
            carregaUsuariosAutorizados(contas);
            return contas;
        }

        public List<ContaCorrenteDTO> ListaContasPermitidas()
        {
            var contas = QueryContasPermitidas.ToList();
            carregaUsuariosAutorizados(contas);
            return contas;
        }

        public List<ContaCorrenteDTO> ListaContasBancariasAtivas()
        {
            var queryable = from conta in QueryContasPermitidas
                            where
                                conta.Situacao == "ATIVA" && conta.TipoDeConta == "BANCO CONTA MOVIMENTO"
                            orderby conta.Id
                            select conta;
            var contas = queryable.ToList();
            carregaUsuariosAutorizados(contas);
            return contas;
        }

        public List<ContaCorrenteDTO> ListaContasComContratoDeCobranca(int idEmpresa)
        {
            Domain.Administracao.UsuarioBO usuario = this.repositorio.Usuarios.ConsultaUsuarioDaSessao();
            // The profile counts as permitted when ConsultaPermissao returns any non-null result.
            // In that case the query starts from every account in QueryContas, and the idEmpresa
            // condition is bypassed. Otherwise only permitted accounts of idEmpresa that are
            // active and have PossuiCobranca are kept.
            var isPermitidoQualquerPortador = this.repositorio.PermissoesPorFuncionalidade.ConsultaPermissao(usuario.IdPerfil, OpcoesDoSistema.Financeiro_Booleto_PossibilitaEscolherQualquerContaParaBoleto) != null;
            var queryContas = isPermitidoQualquerPortador ? this.QueryContas : this.QueryContasPermitidas;
            var queryable = from conta in queryContas
                            where
                                conta.IsAtiva &&
                                (isPermitidoQualquerPortador || conta.IdEmpresa == idEmpresa) &&
                                conta.PossuiCobranca
                            orderby conta.Id
                            select conta;
            var contas = queryable.ToList();
            carregaUsuariosAutorizados(contas);
            return contas;
        }

        public List<ContaCorrenteDTO> ListaContasParaDeposito(int idEmpresa)
        {
            // The two anonymous keys match deposit rows whose IdEmpresa equals the parameter and
            // whose IdContaCorrente equals the account's Id. Each matching deposit row yields one
            // result. Accounts must also be active movement bank accounts.
            var queryable = QueryContasPermitidas.Join(Db.GetTable<ContaCorrenteParaDepositoEntity>(),
                 conta => new { IdEmpresa = idEmpresa, IdContaCorrente = conta.Id },
                 contaParaDeposito => new { IdEmpresa = contaParaDeposito.IdEmpresa, IdContaCorrente = contaParaDeposito.IdContaCorrente },
                 (conta, contaParaDeposito) => new { conta, contaParaDeposito })
                .Where(a => a.conta.Situacao == "ATIVA" && a.conta.TipoDeConta == "BANCO CONTA MOVIMENTO")
                .OrderBy(a => a.conta.Id)
                .Select(a => a.conta);
            var contas = queryable.ToList();
            carregaUsuariosAutorizados(contas);
            return contas;
        }

        public ContaCorrenteDTO ConsultaConta(int idConta)
        {
            // No company or permission filter applies here, and null is returned when the id is
            // not found.
            var conta = QueryContas.FirstOrDefault(c => c.Id == idConta);
            if (conta == null) return null;

            // Only this account's permission rows are read, not the whole table that
            // carregaUsuariosAutorizados loads.
            conta.IdsUsuariosAutorizados = QueryPermissoes.Where(p => p.IdConta == idConta).Select(p => p.IdUsuario).ToList();
            return conta;
        }

        public string ConsultaLicencaCobranca(int idContaCorrente)
        {
            // Returns the first licence found for the account, or null when there is none.
            return Db.GetTable<LicencaCobrancaEntity>().Cast<LicencaCobrancaEntity>().Where(l => l.IdContaCorrente == idContaCorrente).Select(l => l.Licenca).FirstOrDefault();
        }

        /// <summary>
        /// A flat pair of account and user, projected from each permission row so that it can be
        /// grouped and filtered by IdConta.
        /// </summary>
        public class Permissao
        {
            public int IdConta { get; set; }
            public int IdUsuario { get; set; }
        }

        public IQueryable<Permissao> QueryPermissoes
        {
            get
            {
                var queryable = from p in Db.GetTable<PermissaoDeContaCorrenteEntity>()
                                select new Permissao() { IdConta = p.IdContaCorrente, IdUsuario = p.IdUsuario };
                return queryable;
            }
        }

        private void carregaUsuariosAutorizados(IEnumerable<ContaCorrenteDTO> contas)
        {
            // The whole permission table is read once into a lookup, however many accounts are
            // passed. For example, with rows (1,10), (1,11) and (2,10), account 1 gets [10,11],
            // and account 3 gets an empty list rather than null.
            var permissoes = QueryPermissoes.ToLookup(p => p.IdConta);
            foreach (var conta in contas)
            {
                conta.IdsUsuariosAutorizados = permissoes[conta.Id].Select(p => p.IdUsuario).ToList();
            }
        }
    }
}
