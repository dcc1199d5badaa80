/*
 * Exposes a LINQ to SQL data context whose entity sets can be narrowed to the companies the
 * current user may access. Database settings are read once into a static cache shared by every
 * instance, and CriaDataContext uses them to check the requested database name and build the
 * connection string. Each filtered set reads ControlarAcessoPorEmpresa and IdUsuario on every
 * access. When both allow it, the set is inner-joined with the company permission table on the
 * pair (company id, user id). A new context starts with IdUsuario 0, so callers must set IdUsuario
 * before reading any set, or every set comes back unfiltered.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using System.Data.Linq.Mapping;
using DataAccess.Repository;
using Domain.Exceptions;

namespace DataAccess.Context
{
    public class AppDataContext : System.Data.Linq.DataContext 
    {
        /// <summary>
        /// Filled on first access and then reused by every context in the process, including
        /// CheckSchemas and CriaDataContext.
        /// </summary>
        private static ContextParameters parameters;
        public static ContextParameters Parameters {
            get {
                // The first read asks ContextParametersService and stores the result. Every later
                // read returns that stored object without asking the service again.
                return parameters ?? (parameters = new ContextParametersService().Read());
            }
        }
        
        /// <summary>
        /// Despite the nullable type, this only ever yields true or false. With IdUsuario 0 it
        /// short-circuits to false without building a repository. Otherwise a new repository is
        /// asked for the flag on every read, so each filtered set access asks again.
        /// </summary>
        public bool? ControlarAcessoPorEmpresa{
            get{
                return IdUsuario != 0 && new ParametroDeSistemaRepository().ValorDeParametroAsBool("CONTROLAR_ACESSO_POR_EMPRESA");
            }
        }
        
        public DateTime InicioDaConexao { get;set; }
        
        /// <summary>
        /// A value of 0 turns off all company filtering. A negative value also leaves every set
        /// unfiltered, because each branch also checks IdUsuario &gt; 0.
        /// </summary>
        public int IdUsuario { get; set; }
        
        public IQueryable<EmpresaEntity> Empresas{
            get{
                // The comparison is written as == true because the flag's type is bool?.
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // The anonymous key members must have the same names and types on both sides.
                    // That is why empresa.Id is renamed IdEmpresa. Because this is an inner join,
                    // a company with no permission row for the user is dropped. Two permission
                    // rows for the same pair would return the company twice.
                    return from empresa in this.GetTable<EmpresaEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {IdEmpresa = empresa.Id, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select empresa;
                }

                // The plain table is returned, so callers can still use Table-specific operations
                // on it when no filter applies.
                return this.GetTable<EmpresaEntity>();
            }
        }
        
        public IQueryable<Domain.entity.Fazenda> Fazendas{
            get{
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Farms are filtered by the company they belong to, not by their own id.
                    return from fazenda in this.GetTable<Domain.entity.Fazenda>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {fazenda.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select fazenda;
                }

                return from fazenda in this.GetTable<Domain.entity.Fazenda>() select fazenda;
            }
        }

        public IQueryable<LocalDeArmazenagemEntity> LocaisDeArmazenagem
        {
            get
            {
                // Storage locations have three cases, where the other sets have two. With company
                // control on, a location needs both a location permission and a permission for its
                // company. With control off but a user set, only the location permission counts.
                // With no user, every location is returned.
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Example: user 5 holds a permission for location 3, which belongs to company
                    // 2, but has no permission for company 2. With company control on, location 3
                    // is excluded. With it off, location 3 is included.
                    var locais = from local in this.GetTable<LocalDeArmazenagemEntity>()
                                 join permissaoALocal in this.GetTable<PermissaoDeLocalDeArmazenagemEntity>()
                                    on new { IdLocal = local.Id, IdDoUsuario = IdUsuario }
                                    equals new { IdLocal = permissaoALocal.IdLocalDeArmazenagem, IdDoUsuario = permissaoALocal.IdUsuario }
                                 join permissaoAEmpresa in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                                     on new { local.IdEmpresa, IdUsuario }
                                     equals new { permissaoAEmpresa.IdEmpresa, permissaoAEmpresa.IdUsuario }
                                 select local;
                    return locais;
                }
                else if (IdUsuario > 0)
                {
                    // This branch runs when company control is off or the setting is false. It
                    // still restricts the user to the locations they were granted individually.
                    return from local in this.GetTable<LocalDeArmazenagemEntity>()
                           join permissaoALocal in this.GetTable<PermissaoDeLocalDeArmazenagemEntity>()
                              on new { IdLocal = local.Id, IdDoUsuario = IdUsuario }
                              equals new { IdLocal = permissaoALocal.IdLocalDeArmazenagem, IdDoUsuario = permissaoALocal.IdUsuario }
                           select local;
                }

                return from local in this.GetTable<LocalDeArmazenagemEntity>() select local;
            }
        }

        public IQueryable<ItemDeImobilizadoEntity> ItensDeImobilizado
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Same company join as Empresas, keyed on the item's IdEmpresa.
                    return from item in this.GetTable<ItemDeImobilizadoEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {item.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select item;
                }

                return from item in this.GetTable<ItemDeImobilizadoEntity>() select item;
            }
        }

        public IQueryable<ContaCorrenteEntity> ContasCorrentes
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Current accounts are filtered by company in the same way as the other sets.
                    return from conta in this.GetTable<ContaCorrenteEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {conta.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select conta;
                }

                return from conta in this.GetTable<ContaCorrenteEntity>() select conta;
            }
        }

        public IQueryable<ContaDeAdiantamentoEntity> ContasDeAdiantamento
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    return from conta in this.GetTable<ContaDeAdiantamentoEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {conta.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select conta;
                }

                return from conta in this.GetTable<ContaDeAdiantamentoEntity>() select conta;
            }
        }

        public IQueryable<Domain.entity.ContaAPagar> ContasAPagar
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Payables and receivables follow the same pattern. If company control is
                    // turned off, a logged-in user sees every row.
                    return from conta in this.GetTable<Domain.entity.ContaAPagar>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {conta.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select conta;
                }

                return from conta in this.GetTable<Domain.entity.ContaAPagar>() select conta;
            }
        }

        public IQueryable<Domain.entity.ContaAReceber> ContasAReceber
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    return from conta in this.GetTable<Domain.entity.ContaAReceber>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {conta.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select conta;
                }

                return from conta in this.GetTable<Domain.entity.ContaAReceber>() select conta;
            }
        }

        public IQueryable<NotaFiscalDeFornecedorEntity> NotasFiscaisDeFornecedores
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Here IdEmpresa is nullable, so the join key uses .Value to match the
                    // permission column's underlying type. The where clause keeps invoices with no
                    // company out of the filtered result. The unfiltered branch still returns
                    // them.
                    return from nota in GetTable<NotaFiscalDeFornecedorEntity>()
                        join permissao in GetTable<PermissaoDeAcessoAEmpresaEntity>() 
                            on new { IdEmpresa = nota.IdEmpresa.Value, IdUsuario}
                            equals new{ permissao.IdEmpresa, permissao.IdUsuario }
                        where nota.IdEmpresa != null
                        select nota;
                }

                return from nota in this.GetTable<NotaFiscalDeFornecedorEntity>() select nota;
            }
        }

        public IQueryable<OrdemDeCompraEntity> OrdensDeCompra
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    return from ordem in this.GetTable<OrdemDeCompraEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {ordem.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select ordem;
                }

                // Like Empresas, the raw table is returned when no filter applies.
                return this.GetTable<OrdemDeCompraEntity>();
            }
        }

        public IQueryable<NotaFiscalDeServicosEntity> NotasFiscaisDeServicos
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    return from nota in this.GetTable<NotaFiscalDeServicosEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {nota.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select nota;
                }

                return from nota in this.GetTable<NotaFiscalDeServicosEntity>() select nota;
            }
        }

        public IQueryable<LancamentoContabilEntity> LancamentosContabeis
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Accounting entries are filtered by their company, so entries of unpermitted
                    // companies disappear entirely from queries built on this set.
                    return from lancamento in this.GetTable<LancamentoContabilEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {lancamento.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select lancamento;
                }

                return from lancamento in this.GetTable<LancamentoContabilEntity>() select lancamento;
            }
        }

        public IQueryable<ContratoDeServicosEntity> ContratosDeServicos
        {
            get
            {
                if( ControlarAcessoPorEmpresa == true && IdUsuario > 0)
                {
                    // Service contracts follow the same company join.
                    return from contrato in this.GetTable<ContratoDeServicosEntity>()
                        join permissao in this.GetTable<PermissaoDeAcessoAEmpresaEntity>()
                            on new {contrato.IdEmpresa, IdUsuario}
                         equals new {permissao.IdEmpresa, permissao.IdUsuario}
                        select contrato;
                }

                return from contrato in this.GetTable<ContratoDeServicosEntity>() select contrato;
            }
        }

        /// <summary>
        /// These cache properties are only plain storage. This class never fills, reads or filters
        /// them by permission.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Domain.entity.MovimentoDeEstoque> MovimentosDeEstoqueCache{ get; set; }
        public System.Collections.Generic.IEnumerable<BateladaDeRacaoEntity> BateladasDeRacaoCache{ get; set; }

        public System.Collections.Generic.IEnumerable<Domain.entity.EnderecoDeEstoque> EnderecosDeEstoqueCache{ get; set; }

        /// <summary>
        /// Runs SchemaUpdater once for each configured database name, in the order the parameters
        /// list them. The call loads the parameters if nothing has read them yet.
        /// </summary>
        public static void CheckSchemas()
        {
            foreach (var dataBase in Parameters.DatabaseNames)
            {
                new SchemaUpdater().Execute(dataBase);
            }
        }

        /// <summary>
        /// Only names listed in the parameters are accepted. Any other name throws before a
        /// connection string is built.
        /// </summary>
        public static AppDataContext CriaDataContext(string nomeDoBancoDeDados){
            if( !Parameters.DatabaseNames.Contains(nomeDoBancoDeDados) )
                throw new Exception("Banco de dados '" + nomeDoBancoDeDados + "' não existe!");

            // Example: Host "srv", Instance "SQLEXPRESS", database "X", empty UserId and Password.
            // This yields "Data Source=srv\SQLEXPRESS;Database=X;" followed by "Integrated
            // Security=" and the text of TrustedConnection.
            var connectionString = "";
            connectionString += "Data Source=" + Parameters.Host + "\\" + Parameters.Instance + ";";
            connectionString += "Database=" + nomeDoBancoDeDados + ";";
            // User ID and Password are each added only when non-empty. This lets integrated
            // security run without credentials.
            connectionString += Parameters.UserId.Length > 0 ? "User ID=" + Parameters.UserId + ";" : "";
            connectionString += Parameters.Password.Length > 0 ? "Password=" + Parameters.Password + ";" : "";
            connectionString += "Integrated Security=" + Parameters.TrustedConnection;
            // The returned context has IdUsuario 0 and no cached collections. Callers must set the
            // user before reading any set if they want it filtered.
            return new AppDataContext(connectionString);
        }

        /// <summary>
        /// Private, so every context is created through CriaDataContext and its database-name
        /// check.
        /// </summary>
        private AppDataContext (string connection) : base(connection) { }
    }
}
