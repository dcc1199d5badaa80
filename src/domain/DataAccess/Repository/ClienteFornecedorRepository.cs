/*
 * Reads and writes client/supplier records through LINQ to SQL tables. It maps each entity row to
 * a ClienteFornecedorBO, with its categories and bank accounts attached in the cached copies. Most
 * reads go to an in-memory cache, built once per database name from three queries and held in a
 * CacheContext; the unfiltered list and all writes go to the data context instead. The save and
 * delete methods only stage inserts, updates and deletes on the context; nothing reaches the
 * database until the context's pending changes are submitted elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using Domain;
using Domain.Financeiro;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Repository
{
    /// <summary>
    /// Saving works in two directions. Each staged entity's PropertyChanged is wired to the
    /// business object's EntityChanged handler. For categories and bank accounts, the business
    /// object's PropertyChanged is also wired back to the entity's BOChanged.
    /// </summary>
    public class ClienteFornecedorRepository : RepositoryBase, IClienteFornecedorRepository
    {
        #region queries

        /// <summary>
        /// Each access builds a new deferred query, so nothing runs until it is enumerated. The
        /// projection is translated to a single SELECT. DadosPix is a nested object assembled from
        /// the three Pix columns of the same row.
        /// </summary>
        private IQueryable<ClienteFornecedorBO> QueryClientesFornecedores
        {
            get
            {
                Table<ClienteFornecedorEntity> table = Db.GetTable<ClienteFornecedorEntity>();
                return from clifor in table
                    select new ClienteFornecedorBO()
                    {
                        Ativo = clifor.Ativo,
                        Bairro = clifor.Bairro,
                        Cep = clifor.Cep,
                        Cnpj = clifor.Cnpj,
                        Complemento = clifor.Complemento,
                        Cpf = clifor.Cpf,
                        DiasProtesto = clifor.DiasProtesto,
                        Email = clifor.Email,
                        EmailNFe = clifor.EmailNFe,
                        EmailNotificacaoPagamentos = clifor.EmailNotificacaoPagamentos,
                        Fax = clifor.Fax,
                        FormaDeCobranca = clifor.FormaDeCobranca,
                        FormaDeLancamentoDosRebates = clifor.FormaDeLancamentoDosRebates,
                        Id = clifor.Id,
                        IdContaCliente = clifor.IdContaCliente,
                        IdContaDeReceita = clifor.IdContaDeReceita,
                        IdContaFornecedor = clifor.IdContaFornecedor,
                        IdContaFuncionario = clifor.IdContaFuncionario,
                        IdModeloNFServicos = clifor.IdModeloNFServicos,
                        IdMunicipio = clifor.IdMunicipio,
                        IdUnidadeDeNegocio = clifor.IdUnidadeDeNegocio,
                        InscricaoEstadual = clifor.InscricaoEstadual,
                        InscricaoMunicipal = clifor.InscricaoMunicipal,
                        InscricaoSuframa = clifor.InscricaoSuframa,
                        IsCliente = clifor.IsCliente,
                        IsEnvioAutomaticoNFSe = clifor.IsEnvioAutomaticoNFSe,
                        IsFornecedor = clifor.IsFornecedor,
                        IsFuncionario = clifor.IsFuncionario,
                        IsProtestar = clifor.IsProtestar,
                        Juridica = clifor.Juridica,
                        Logradouro = clifor.Logradouro,
                        Nome = clifor.Nome,
                        NomeFantasia = clifor.NomeFantasia,
                        Numero = clifor.Numero,
                        Pais = clifor.Pais,
                        PercentagemDeRebateMateriais = clifor.PercentagemDeRebateMateriais,
                        PercentagemDeRebateServicos = clifor.PercentagemDeRebateServicos,
                        Rg = clifor.Rg,
                        TaxaDeAdministracao = clifor.TaxaDeAdministracao,
                        Telefone = clifor.Telefone,
                        Telefone1 = clifor.Telefone1,
                        Telefone2 = clifor.Telefone2,
                        TimeStamp = clifor.TimeStamp,
                        DadosPix = new ClienteFornecedorBO.DadosPixBO()
                        {
                            Chave = clifor.ChavesPix,
                            IdBanco = clifor.IdBancoPix,
                            TipoDeChave = clifor.TipoDeChavePix
                        }
                    };
            }
        }

        /// <summary>
        /// Deferred projection of every category link row. criaCache groups these rows by
        /// IdClienteFornecedor.
        /// </summary>
        private IQueryable<ClienteFornecedorBO.Categoria> QueryCategorias
        {
            get
            {
                Table<ClienteFornecedorCategoriaEntity> table = Db.GetTable<ClienteFornecedorCategoriaEntity>();
                return from categoria in table
                    select new ClienteFornecedorBO.Categoria()
                    {
                        Id = categoria.Id,
                        IdCategoria = categoria.IdCategoria,
                        IdClienteFornecedor = categoria.IdClienteFornecedor
                    };
            }
        }

        /// <summary>
        /// Deferred projection of every bank-account row for all clients/suppliers. criaCache
        /// groups these rows by IdClienteFornecedor.
        /// </summary>
        private IQueryable<ClienteFornecedorBO.ContaCorrente> QueryContasCorrentes
        {
            get
            {
                Table<ContaCorrenteDeClienteFornecedorEntity> table =
                    Db.GetTable<ContaCorrenteDeClienteFornecedorEntity>();
                return from contaCorrente in table
                    select new ClienteFornecedorBO.ContaCorrente()
                    {
                        CodigoAgencia = contaCorrente.CodigoAgencia,
                        Id = contaCorrente.Id,
                        IdBanco = contaCorrente.IdBanco,
                        IdClienteFornecedor = contaCorrente.IdClienteFornecedor,
                        NomeDoFavorecido = contaCorrente.NomeDoFavorecido,
                        Numero = contaCorrente.Numero,
                        Operacao = contaCorrente.Operacao,
                        TimeStamp = contaCorrente.TimeStamp,
                        TipoDeConta = contaCorrente.TipoDeConta,
                        Variacao = contaCorrente.Variacao
                    };
            }
        }

        #endregion

        /// <summary>
        /// The cache is keyed by Db.Connection.Database, so every repository on the same database
        /// name shares one instance. It is built lazily on first access, and the ?? assignment
        /// stores it in the context. The save and delete methods here only stage changes and never
        /// touch this cache.
        /// </summary>
        private ClienteFornecedorCache cache
        {
            get
            {
                CacheContext cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
                return cacheContext.ClientesFornecedores ?? (cacheContext.ClientesFornecedores = criaCache());
            }
        }

        /// <summary>
        /// Reads straight from the database rather than the cache. The BOs it returns have no
        /// categories or bank accounts added, because only criaCache attaches them.
        /// </summary>
        public List<ClienteFornecedorBO> ListaClientesFornecedores()
        {
            return QueryClientesFornecedores.ToList();
        }

        /// <summary>
        /// The result follows cache order, not the order of ids. Duplicate ids do not duplicate
        /// results, and an empty ids yields an empty list. ids is enumerated once per cached
        /// record, so passing a list or set avoids re-running a lazy sequence.
        /// </summary>
        public List<ClienteFornecedorBO> ListaClientesFornecedores(IEnumerable<int> ids)
        {
            return cache.ClientesFornecedores.Where(c => ids.Contains(c.Id)).ToList();
        }


        /// <summary>
        /// Exact string comparison with no normalization, so "123.456.789-00" and "12345678900" do
        /// not match. A null cpf matches records whose Cpf is null.
        /// </summary>
        public List<ClienteFornecedorBO> ListaClientesFornecedoresPeloCpf(string cpf)
        {
            return cache.ClientesFornecedores.Where(c => c.Cpf == cpf).ToList();
        }


        /// <summary>
        /// A client passes only if it is a legal entity with a CNPJ that is non-null and not blank
        /// after trimming, so "   " is excluded. The literal of fourteen zeros is excluded as well.
        /// </summary>
        public List<ClienteFornecedorBO> ListaClientesComCnpj()
        {
            IEnumerable<ClienteFornecedorBO> clientes =
                cache.ClientesFornecedores.Where(c => c.IsCliente && c.Juridica && c.Cnpj != null && c.Cnpj.Trim().Length > 0 && c.Cnpj != "00000000000000");
            return clientes.ToList();
        }

        /// <summary>
        /// Same filter as ListaClientesComCnpj, but it selects suppliers (IsFornecedor) instead of
        /// clients.
        /// </summary>
        public List<ClienteFornecedorBO> ListaFornecedoresComCnpj()
        {
            IEnumerable<ClienteFornecedorBO> fornecedores =
                cache.ClientesFornecedores.Where(c => c.IsFornecedor && c.Juridica && c.Cnpj != null && c.Cnpj.Trim().Length > 0 && c.Cnpj != "00000000000000");
            return fornecedores.ToList();
        }

        /// <summary>
        /// Constant-time dictionary lookup in the cache. Returns null instead of throwing when the
        /// id is unknown.
        /// </summary>
        public ClienteFornecedorBO Consulta(int id)
        {
            return cache.ClientesFornecedoresPorId.ContainsKey(id) ? cache.ClientesFornecedoresPorId[id] : null;
        }

        /// <summary>
        /// Exact match, so formatting must agree with the stored value. When several records share
        /// the CNPJ, the first in cache order wins.
        /// </summary>
        public ClienteFornecedorBO ConsultaPeloCnpj(string cnpj)
        {
            return cache.ClientesFornecedores.FirstOrDefault(c => c.Cnpj == cnpj);
        }

        public ClienteFornecedorBO ConsultaPeloCnpjCpfInscricaoEstadual(string cnpj, string cpf, string inscricaoEstadual)
        {
            // A non-blank CNPJ decides alone: cpf and inscricaoEstadual are then ignored, and a
            // CNPJ with no match returns null without falling back to CPF.
            if (!String.IsNullOrWhiteSpace(cnpj))
                return ConsultaPeloCnpj(cnpj);

            // Deferred filter: Any, Count and First below each rescan the cache.
            var clifors =
                cache.ClientesFornecedores.Where(c => c.Cpf == cpf);

            if (!clifors.Any())
                return null;

            // Inscrição estadual values are compared by digits only, so "123.456" and "123456" are
            // equal.
            var ie = inscricaoEstadual.RemoveNonNumericChars();

            // With a single CPF match, a record with no stored inscrição estadual is accepted
            // whatever was passed. A record with a stored value must match by digits, or null is
            // returned. Example: stored "12.345" with input "12345" is returned; with input
            // "99999" the result is null.
            if (clifors.Count() == 1)
            {
                var clifor = clifors.First();

                if (String.IsNullOrWhiteSpace(clifor.InscricaoEstadual))
                    return clifor;

                return clifor.InscricaoEstadual.RemoveNonNumericChars() == ie ? clifor : null;
            }

            // With several CPF matches, a record is returned only if its stored inscrição estadual
            // matches by digits. A blank stored value gets no free pass here.
            return clifors.FirstOrDefault(c => c.InscricaoEstadual.RemoveNonNumericChars() == ie);
        }

        /// <summary>
        /// The parent row is staged first, then categories, then bank accounts. The child steps
        /// look up existing rows by clifor.Id. For a new record (Id 0), they therefore see only
        /// rows whose parent id is 0, and they insert each child whose key is not among them.
        /// </summary>
        public void Salva(ClienteFornecedorBO clifor)
        {
            salvaClienteFornecedor(clifor);
            salvaCategorias(clifor);
            salvaContasCorrentes(clifor);
        }

        /// <summary>
        /// Stages only the client/supplier rows; categories and bank accounts are not saved by this
        /// overload. Existing rows are fetched in one query instead of one per record.
        /// </summary>
        public void Salva(IEnumerable<ClienteFornecedorBO> clifors)
        {
            if (!clifors.Any())
                return;

            Table<ClienteFornecedorEntity> table = Db.GetTable<ClienteFornecedorEntity>();
            // The 2000 cap counts only existing records (Id > 0); new records are not limited. A
            // record with a negative Id is left out of this list, falls into the update branch and
            // throws "not found".
            var ids = clifors.Where(c => c.Id > 0).Select(c => c.Id).ToList();
            if (ids.Count > 2000)
                throw new Exception("O número máximo de alterações suportadas é de 2000!");
            Dictionary<int, ClienteFornecedorEntity> entities =
                table.Cast<ClienteFornecedorEntity>().Where(c => ids.Contains(c.Id)).ToDictionary(c => c.Id);

            foreach (ClienteFornecedorBO clifor in clifors)
            {
                // Id 0 marks a new record. The new entity is staged for insert, and its Id is not
                // copied from the BO.
                if (clifor.Id == 0)
                {
                    ClienteFornecedorEntity entity = new ClienteFornecedorEntity();
                    adapta(clifor, entity);
                    table.InsertOnSubmit(entity);
                    entity.PropertyChanged += clifor.EntityChanged;
                }
                else
                {
                    // When the input holds the same Id twice, both updates go to one entity: the
                    // last values win, and the handler is subscribed twice.
                    ClienteFornecedorEntity entity = entities.ContainsKey(clifor.Id) ? entities[clifor.Id] : null;

                    if (entity == null)
                        throw new Exception("Cliente/fornecedor não encontrado!");

                    adapta(clifor, entity);
                    entity.PropertyChanged += clifor.EntityChanged;
                }
            }
        }

        /// <summary>
        /// Loads the row first so a missing id raises an exception instead of silently doing
        /// nothing. Only the parent row is staged for deletion; category and bank-account rows are
        /// not touched here.
        /// </summary>
        public void ExcluiClienteFornecedor(int id)
        {
            var cte = Db.GetTable<ClienteFornecedorEntity>().Cast<ClienteFornecedorEntity>()
                .Where(e => e.Id == id)
                .FirstOrDefault();

            if (cte == null)
                throw new Exception("Cliente/fornecedor não encontrado!");

            Db.GetTable<ClienteFornecedorEntity>().DeleteOnSubmit(cte);
        }

        public void Exclui(IEnumerable<int> idsClientesFornecedores)
        {
            // idsClientesFornecedores is enumerated several times (Any, Count and the query). A
            // lazy sequence is therefore re-evaluated each time.
            if (!idsClientesFornecedores.Any())
                return;

            var t = Db.GetTable<ClienteFornecedorEntity>();

            if (idsClientesFornecedores.Count() > 2000)
                throw new Exception("O número máximo de exclusões suportadas é de 2000!");

            // Ids with no row simply match nothing, with no exception, unlike
            // ExcluiClienteFornecedor. DeleteAllOnSubmit runs this query to obtain the entities to
            // stage.
            var query = t.Cast<ClienteFornecedorEntity>()
               .Where(c => idsClientesFornecedores.Contains(c.Id));
            t.DeleteAllOnSubmit(query);
        }

        #region métodos de apoio

        /// <summary>
        /// Makes three database round-trips: records, categories and bank accounts. Each child set
        /// is grouped with ToLookup. A lookup returns an empty sequence for a missing key, so every
        /// BO gets AdicionaCategorias and AdicionaContasCorrentes, even one with no children.
        /// </summary>
        private ClienteFornecedorCache criaCache()
        {
            List<ClienteFornecedorBO> cliforsBO = QueryClientesFornecedores.ToList();
            var cateGorias = QueryCategorias.ToLookup(c => c.IdClienteFornecedor);
            foreach (ClienteFornecedorBO c in cliforsBO)
            {
                c.AdicionaCategorias(cateGorias[c.Id]);
            }

            var contasCorrentes = QueryContasCorrentes.ToLookup(c => c.IdClienteFornecedor);
            foreach (ClienteFornecedorBO c in cliforsBO)
            {
                c.AdicionaContasCorrentes(contasCorrentes[c.Id]);
            }

            ClienteFornecedorCache clienteFornecedorCache = new ClienteFornecedorCache(cliforsBO);
            return clienteFornecedorCache;
        }

        /// <summary>
        /// Single-record version of the batch logic. It runs one query per updated record, and it
        /// throws when an Id other than 0 has no row.
        /// </summary>
        private void salvaClienteFornecedor(ClienteFornecedorBO clifor)
        {
            if (clifor.Id == 0)
            {
                ClienteFornecedorEntity entity = new ClienteFornecedorEntity();
                adapta(clifor, entity);
                Db.GetTable<ClienteFornecedorEntity>().InsertOnSubmit(entity);
                entity.PropertyChanged += clifor.EntityChanged;
            }
            else
            {
                ClienteFornecedorEntity entity =
                    Db.GetTable<ClienteFornecedorEntity>().Cast<ClienteFornecedorEntity>()
                        .Where(c => c.Id == clifor.Id)
                        .FirstOrDefault();

                if (entity == null)
                    throw new Exception("Cliente/fornecedor não encontrado!");

                adapta(clifor, entity);
                entity.PropertyChanged += clifor.EntityChanged;
            }
        }

        private void salvaCategorias(ClienteFornecedorBO clifor)
        {
            // Maps this client's current category rows by IdCategoria. ToDictionary throws if the
            // database holds two rows with the same IdCategoria for one client.
            Dictionary<int, ClienteFornecedorCategoriaEntity> entitiesAtuais = Db
                .GetTable<ClienteFornecedorCategoriaEntity>()
                .Where(c => c.IdClienteFornecedor == clifor.Id)
                .ToDictionary(i => i.IdCategoria);

            // Synchronizes rows with the BO's list. Example: the database has categories 3 and 5,
            // and the BO has 5 and 7. Then 5 is updated, 7 is inserted and 3 is deleted.
            foreach (ClienteFornecedorBO.Categoria categoria in clifor.Categorias)
            {
                if (entitiesAtuais.ContainsKey(categoria.IdCategoria))
                {
                    ClienteFornecedorCategoriaEntity entity = entitiesAtuais[categoria.IdCategoria];
                    // Removing the matched key is what keeps this row out of the delete step
                    // below. It also means a repeated IdCategoria in the BO is inserted as a new
                    // row.
                    entitiesAtuais.Remove(categoria.IdCategoria);
                    adapta(categoria, entity);
                    entity.PropertyChanged += categoria.EntityChanged;
                    categoria.PropertyChanged += entity.BOChanged;
                }
                else
                {
                    ClienteFornecedorCategoriaEntity entity = new ClienteFornecedorCategoriaEntity();
                    adapta(categoria, entity);
                    Db.GetTable<ClienteFornecedorCategoriaEntity>().InsertOnSubmit(entity);
                    entity.PropertyChanged += categoria.EntityChanged;
                    categoria.PropertyChanged += entity.BOChanged;
                }
            }

            // Whatever is left was not in the BO's list, so it is staged for deletion.
            if (entitiesAtuais.Any())
                Db.GetTable<ClienteFornecedorCategoriaEntity>().DeleteAllOnSubmit(entitiesAtuais.Values);
        }

        private void salvaContasCorrentes(ClienteFornecedorBO clifor)
        {
            // Keyed by row Id rather than by bank, because accounts are matched by their own
            // identity.
            Dictionary<int, ContaCorrenteDeClienteFornecedorEntity> entitiesAtuais = Db
                .GetTable<ContaCorrenteDeClienteFornecedorEntity>()
                .Where(c => c.IdClienteFornecedor == clifor.Id)
                .ToDictionary(i => i.Id);

            foreach (ClienteFornecedorBO.ContaCorrente contaCorrente in clifor.ContasCorrentes)
            {
                // Id 0 means a new account to insert. Any other Id must belong to this client's
                // current rows, or an exception is thrown. Example: rows 10 and 11 exist, and the
                // BO holds 11 and a new account. Then 11 is updated, the new one is inserted and
                // 10 is deleted.
                if (contaCorrente.Id == 0)
                {
                    ContaCorrenteDeClienteFornecedorEntity entity = new ContaCorrenteDeClienteFornecedorEntity();
                    adapta(contaCorrente, entity);
                    Db.GetTable<ContaCorrenteDeClienteFornecedorEntity>().InsertOnSubmit(entity);
                    entity.PropertyChanged += contaCorrente.EntityChanged;
                    contaCorrente.PropertyChanged += entity.BOChanged;
                }
                else
                {
                    if (!entitiesAtuais.ContainsKey(contaCorrente.Id))
                        throw new Exception("Conta corrente não encontrada!");

                    ContaCorrenteDeClienteFornecedorEntity entity = entitiesAtuais[contaCorrente.Id];
                    entitiesAtuais.Remove(contaCorrente.Id);
                    adapta(contaCorrente, entity);
                    entity.PropertyChanged += contaCorrente.EntityChanged;
                    contaCorrente.PropertyChanged += entity.BOChanged;
                }
            }

            // Accounts missing from the BO's list are staged for deletion.
            if (entitiesAtuais.Any())
                Db.GetTable<ContaCorrenteDeClienteFornecedorEntity>().DeleteAllOnSubmit(entitiesAtuais.Values);
        }

        #region adapt

        /// <summary>
        /// Copies every column except Id, which the database sets on insert. bo.DadosPix is
        /// dereferenced three times, so it must not be null.
        /// </summary>
        private void adapta(ClienteFornecedorBO bo, ClienteFornecedorEntity entity)
        {
            entity.Ativo = bo.Ativo;
            entity.Bairro = bo.Bairro;
            entity.Cep = bo.Cep;
            entity.Cnpj = bo.Cnpj;
            entity.ChavesPix = bo.DadosPix.Chave;
            entity.Complemento = bo.Complemento;
            entity.Cpf = bo.Cpf;
            entity.DiasProtesto = bo.DiasProtesto;
            entity.Email = bo.Email;
            entity.EmailNFe = bo.EmailNFe;
            entity.EmailNotificacaoPagamentos = bo.EmailNotificacaoPagamentos;
            entity.Fax = bo.Fax;
            entity.IdBancoPix = bo.DadosPix.IdBanco;
            entity.IdContaCliente = bo.IdContaCliente;
            entity.IdContaFornecedor = bo.IdContaFornecedor;
            entity.IdContaFuncionario = bo.IdContaFuncionario;
            entity.IdMunicipio = bo.IdMunicipio;
            entity.InscricaoEstadual = bo.InscricaoEstadual;
            entity.InscricaoMunicipal = bo.InscricaoMunicipal;
            entity.InscricaoSuframa = bo.InscricaoSuframa;
            entity.IsCliente = bo.IsCliente;
            entity.IsEnvioAutomaticoNFSe = bo.IsEnvioAutomaticoNFSe;
            entity.IsFornecedor = bo.IsFornecedor;
            entity.IsFuncionario = bo.IsFuncionario;
            entity.IsProtestar = bo.IsProtestar;
            entity.Juridica = bo.Juridica;
            entity.Logradouro = bo.Logradouro;
            entity.Nome = bo.Nome;
            entity.NomeFantasia = bo.NomeFantasia;
            entity.Numero = bo.Numero;
            entity.Pais = bo.Pais;
            entity.Rg = bo.Rg;
            entity.Telefone = bo.Telefone;
            entity.Telefone1 = bo.Telefone1;
            entity.Telefone2 = bo.Telefone2;
            entity.TipoDeChavePix = bo.DadosPix.TipoDeChave;
            entity.FormaDeLancamentoDosRebates = bo.FormaDeLancamentoDosRebates;
            entity.PercentagemDeRebateMateriais = bo.PercentagemDeRebateMateriais;
            entity.PercentagemDeRebateServicos = bo.PercentagemDeRebateServicos;
            entity.IdModeloNFServicos = bo.IdModeloNFServicos;
            entity.TaxaDeAdministracao = bo.TaxaDeAdministracao;
            entity.FormaDeCobranca = bo.FormaDeCobranca;
            entity.IdContaDeReceita = bo.IdContaDeReceita;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;

            // The timestamp is passed to the base class's Copia instead of being assigned like the
            // other columns.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Unlike the client/supplier mapping, this one copies Id and skips TimeStamp.
        /// </summary>
        private void adapta(ClienteFornecedorBO.ContaCorrente bo, ContaCorrenteDeClienteFornecedorEntity entity)
        {
            entity.CodigoAgencia = bo.CodigoAgencia;
            entity.Id = bo.Id;
            entity.IdBanco = bo.IdBanco;
            entity.IdClienteFornecedor = bo.IdClienteFornecedor;
            entity.NomeDoFavorecido = bo.NomeDoFavorecido;
            entity.Numero = bo.Numero;
            entity.Operacao = bo.Operacao;
            entity.TipoDeConta = bo.TipoDeConta;
            entity.Variacao = bo.Variacao;
        }

        /// <summary>
        /// Copies only the two foreign keys; Id is not copied, and existing rows keep theirs.
        /// </summary>
        private void adapta(ClienteFornecedorBO.Categoria bo, ClienteFornecedorCategoriaEntity entity)
        {
            entity.IdClienteFornecedor = bo.IdClienteFornecedor;
            entity.IdCategoria = bo.IdCategoria;
        }

        #endregion

        #endregion
    }
}
