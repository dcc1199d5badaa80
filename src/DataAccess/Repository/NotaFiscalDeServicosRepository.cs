/*
 * Saves and reads service invoices (notas fiscais de serviços) with their items, taxes, revenues
 * and reimbursements through the LINQ to SQL context inherited as Db. Salva copies a
 * NotaFiscalDeServicosBO and each of its child collections onto tracked entities: it inserts rows
 * whose business object has Id 0, updates matching rows, and queues for deletion stored child rows
 * the object no longer lists. It also links entity and business-object PropertyChanged events both
 * ways. The Query properties project entity tables into business objects as composable IQueryable
 * sources. ConsultaNota and ListaNotas build on those projections to load whole notas, and
 * ConsultaUltimoNumeroDeNota returns the highest number used in a series.
 */
namespace DataAccess.Repository
{
    using Domain.interfaces;
    using DataAccess.Entity;
    using Domain.Servicos;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Implements INotaFiscalDeServicosRepository on top of RepositoryBase, which supplies the Db
    /// context and the two-argument Copia used for TimeStamp values.
    /// </summary>
    public class NotaFiscalDeServicosRepository : RepositoryBase, INotaFiscalDeServicosRepository
    {
        /// <summary>
        /// Queues the header first and then each child collection on the Db context; nothing here
        /// calls SubmitChanges, so the inserts, updates and deletions reach the database only when
        /// that context is submitted. Any of the five steps can throw when an Id is not found, and
        /// steps that already ran keep their queued changes on the context.
        /// </summary>
        public void Salva(NotaFiscalDeServicosBO nota)
        {
            this.salvaNota(nota);
            this.salvaItens(nota);
            this.salvaImpostos(nota);
            this.salvaReceitas(nota);
            this.salvaReembolsos(nota);
        }

        /// <summary>
        /// Maps the nota header onto a NotaFiscalDeServicosEntity: Id 0 means a new row to insert,
        /// and any other Id must already exist in the table.
        /// </summary>
        private void salvaNota(NotaFiscalDeServicosBO nota)
        {
            Table<NotaFiscalDeServicosEntity> notasDb = this.Db.GetTable<NotaFiscalDeServicosEntity>();
            // A new entity never gets an Id copied from the business object, since the local Copia
            // leaves Id out; the key is left for the database to assign.
            if (nota.Id == 0)
            {
                NotaFiscalDeServicosEntity entity = new NotaFiscalDeServicosEntity();
                Copia(entity);
                // Subscribing the business object's EntityChanged to the entity lets later
                // property changes raised by the entity, such as values set by the context, reach
                // the business object.
                entity.PropertyChanged += new PropertyChangedEventHandler(nota.EntityChanged);
                notasDb.InsertOnSubmit(entity);
            }
            else
            {
                // Loads the stored row by key so the context tracks it; assigning its properties
                // below is what marks it for update.
                NotaFiscalDeServicosEntity entity = notasDb.Cast<NotaFiscalDeServicosEntity>().Where(n => n.Id == nota.Id).FirstOrDefault();
                if (entity == null)
                {
                    throw new System.Exception("Nota fiscal não encontrada!");
                }
                Copia(entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(nota.EntityChanged);
            }
            // A local function capturing nota; the unqualified Copia(entity) calls above resolve
            // to it, while the this.Copia call inside it reaches the RepositoryBase member with
            // the same name.
            void Copia(NotaFiscalDeServicosEntity entity)
            {
                // Hands the TimeStamp pair to the base-class Copia rather than assigning the
                // property directly.
                this.Copia(nota.TimeStamp, entity.TimeStamp);
                entity.BairroDoCliente = nota.BairroDoCliente;
                entity.BaseDeCalculoPersonalizada = nota.BaseDeCalculoPersonalizada;
                entity.CepDoCliente = nota.CepDoCliente;
                entity.ChaveDeAcesso = nota.ChaveDeAcesso;
                entity.CnpjCpfDoCliente = nota.CnpjCpfDoCliente;
                entity.CodigoCnae = nota.CodigoCnae;
                entity.CodigoDeVerificacao = nota.CodigoDeVerificacao;
                entity.CodigoDoIbgeDoMunicipioDePrestacao = nota.CodigoDoIbgeDoMunicipioDePrestacao;
                entity.CodigoDoIbgeDoMunicipioDoCliente = nota.CodigoDoIbgeDoMunicipioDoCliente;
                entity.ComplementoDoEnderecoDoCliente = nota.ComplementoDoEnderecoDoCliente;
                entity.CondicoesDePagamento = nota.CondicoesDePagamento;
                entity.DataDeEmissao = nota.DataDeEmissao;
                entity.DataDeReferencia = nota.DataDeReferencia;
                entity.DataDeVencimento = nota.DataDeVencimento;
                entity.DataDoCancelamento = nota.DataDoCancelamento;
                entity.DescricaoResumida = nota.DescricaoResumida;
                entity.DiscriminacaoDosServicos = nota.DiscriminacaoDosServicos;
                entity.EmailDoCliente = nota.EmailDoCliente;
                entity.EnderecoDoCliente = nota.EnderecoDoCliente;
                entity.EstadoDoCliente = nota.EstadoDoCliente;
                entity.IdAnoAgricola = nota.IdAnoAgricola;
                entity.IdCfop = nota.IdCfop;
                entity.IdCliente = nota.IdCliente;
                entity.IdEmpresa = nota.IdEmpresa;
                entity.IdLoteDeRPS = nota.IdLoteDeRPS;
                entity.IdRegimeTributacaoMunicipal = nota.IdRegimeTributacaoMunicipal;
                entity.IdServicoISS = nota.IdServicoISS;
                entity.IncentivadorCultural = nota.IncentivadorCultural;
                entity.InscricaoEstadualDoCliente = nota.InscricaoEstadualDoCliente;
                entity.InscricaoMunicipalDoCliente = nota.InscricaoMunicipalDoCliente;
                entity.LinkNFSe = nota.LinkNFSe;
                entity.ModoDeDescricaoDosServicos = nota.ModoDeDescricaoDosServicos;
                entity.MunicipioDoCliente = nota.MunicipioDoCliente;
                entity.NaturezaTributacaoMunicipal = nota.NaturezaTributacaoMunicipal;
                entity.NomeDoCliente = nota.NomeDoCliente;
                entity.NomeDoMunicipioDePrestacao = nota.NomeDoMunicipioDePrestacao;
                entity.NomeFantasiaDoCliente = nota.NomeFantasiaDoCliente;
                entity.NumeroDaNota = nota.NumeroDaNota;
                entity.NumeroDoEnderecoDoCliente = nota.NumeroDoEnderecoDoCliente;
                entity.NumeroDoRPS = nota.NumeroDoRPS;
                entity.OptanteSimplesNacional = nota.OptanteSimplesNacional;
                entity.Serie = nota.Serie;
                entity.ValorDeducoes = nota.ValorDeducoes;
                entity.ValorDescontoCondicionado = nota.ValorDescontoCondicionado;
                entity.ValorDescontoIncondicionado = nota.ValorDescontoIncondicionado;
                entity.ValorDoReembolso = nota.ValorDoReembolso;
                entity.ValorImpostosRetidos = nota.ValorImpostosRetidos;
                // The business object's ValorTotalDosServicos is stored in the ValorTotalBruto
                // column; QueryNotas maps it back the same way.
                entity.ValorTotalBruto = nota.ValorTotalDosServicos;
                entity.ValorTotalDaNota = nota.ValorTotalDaNota;
                entity.ValorTotalLiquido = nota.ValorTotalLiquido;
            }
        }

        /// <summary>
        /// Reconciles stored item rows of this nota with nota.Itens, inserting, updating or
        /// deleting each row.
        /// </summary>
        private void salvaItens(NotaFiscalDeServicosBO nota)
        {
            Table<ItemDeNotaFiscalDeServicosEntity> itensDb = this.Db.GetTable<ItemDeNotaFiscalDeServicosEntity>();
            // Every stored item of the nota keyed by Id; matched items are removed below, so what
            // remains at the end are rows the business object no longer has. Example: stored Ids
            // 5, 6, 7 and a BO list of 5, 7 and a new item with Id 0 give updates to 5 and 7, one
            // insert and a deletion of 6.
            Dictionary<int, ItemDeNotaFiscalDeServicosEntity> exceções = itensDb.Where(i => i.IdNota == nota.Id).ToDictionary(i => i.Id);
            foreach (NotaFiscalDeServicosBO.Item item in nota.Itens)
            {
                if (item.Id == 0)
                {
                    ItemDeNotaFiscalDeServicosEntity entity = new ItemDeNotaFiscalDeServicosEntity();
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(item.EntityChanged);
                    // Each saved item entity also listens to the nota's PropertyChanged through
                    // NotaChanged, so changes raised by the nota reach its child rows.
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaChanged);
                    itensDb.InsertOnSubmit(entity);
                }
                else
                {
                    // An item Id that is not among this nota's stored rows throws. This includes
                    // an Id listed twice in nota.Itens, because the first occurrence removes it
                    // from the dictionary.
                    ItemDeNotaFiscalDeServicosEntity entity = exceções.ContainsKey(item.Id) ? exceções[item.Id] : null;
                    if (entity == null)
                    {
                        throw new System.Exception("Item de nota fiscal não encontrado!");
                    }
                    // Removing the key marks the row as kept, so the deletion step after the loop
                    // skips it.
                    exceções.Remove(item.Id);
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(item.EntityChanged);
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaChanged);
                }
                // Declared inside the loop, so it captures the current item; TimeStamp again goes
                // through the base-class Copia.
                void Copia(ItemDeNotaFiscalDeServicosEntity entity)
                {
                    this.Copia(item.TimeStamp, entity.TimeStamp);
                    entity.Descricao = item.Descricao;
                    entity.IdContrato = item.IdContrato;
                    entity.IdNota = item.IdNota;
                    entity.IdServico = item.IdServico;
                    entity.Quantidade = item.Quantidade;
                    entity.UnidadeDeMedida = item.UnidadeDeMedida;
                    entity.Valor = item.Valor;
                    entity.ValorUnitario = item.ValorUnitario;
                }
            }
            // Rows still in the dictionary matched no item in nota.Itens and are queued for
            // deletion.
            if (exceções.Any())
            {
                itensDb.DeleteAllOnSubmit(exceções.Values);
            }
        }

        /// <summary>
        /// Same insert, update and delete reconciliation as salvaItens, applied to nota.Reembolsos
        /// and its table.
        /// </summary>
        private void salvaReembolsos(NotaFiscalDeServicosBO nota)
        {
            Table<ReembolsoDeNotaFiscalDeServicosEntity> reembolsosDb = this.Db.GetTable<ReembolsoDeNotaFiscalDeServicosEntity>();
            // Stored reimbursement rows of this nota keyed by Id; leftovers after the loop are
            // deleted.
            Dictionary<int, ReembolsoDeNotaFiscalDeServicosEntity> exceções = reembolsosDb.Where(i => i.IdNota == nota.Id).ToDictionary(i => i.Id);
            foreach (NotaFiscalDeServicosBO.Reembolso reembolso in nota.Reembolsos)
            {
                if (reembolso.Id == 0)
                {
                    ReembolsoDeNotaFiscalDeServicosEntity entity = new ReembolsoDeNotaFiscalDeServicosEntity();
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(reembolso.EntityChanged);
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaChanged);
                    reembolsosDb.InsertOnSubmit(entity);
                }
                else
                {
                    // An Id missing from this nota's stored reimbursements, or repeated in the
                    // collection, throws.
                    ReembolsoDeNotaFiscalDeServicosEntity entity = exceções.ContainsKey(reembolso.Id) ? exceções[reembolso.Id] : null;
                    if (entity == null)
                    {
                        throw new System.Exception("Reembolso não encontrado!");
                    }
                    exceções.Remove(reembolso.Id);
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(reembolso.EntityChanged);
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaChanged);
                }
                // Captures the current reembolso; copies its values onto the row.
                void Copia(ReembolsoDeNotaFiscalDeServicosEntity entity)
                {
                    this.Copia(reembolso.TimeStamp, entity.TimeStamp);
                    entity.Descricao = reembolso.Descricao;
                    entity.IdNota = reembolso.IdNota;
                    entity.ValorDoDesconto = reembolso.ValorDoDesconto;
                    entity.ValorDoReembolso = reembolso.ValorDoReembolso;
                    entity.ValorLiquido = reembolso.ValorLiquido;
                }
            }
            if (exceções.Any())
            {
                reembolsosDb.DeleteAllOnSubmit(exceções.Values);
            }
        }

        /// <summary>
        /// Reconciles nota.Impostos with the tax table, which also holds rows for other kinds of
        /// nota told apart by TipoDeNota.
        /// </summary>
        private void salvaImpostos(NotaFiscalDeServicosBO nota)
        {
            Table<ImpostoSobreNotaFiscalEntity> impostosDb = this.Db.GetTable<ImpostoSobreNotaFiscalEntity>();
            // The TipoDeNota filter keeps tax rows of other kinds of nota that share this IdNota
            // out of the dictionary, so they are neither matched nor deleted here.
            Dictionary<int, ImpostoSobreNotaFiscalEntity> exceções = impostosDb.Where(i => i.IdNota == nota.Id && i.TipoDeNota == "Serviços").ToDictionary(i => i.Id);
            foreach (NotaFiscalDeServicosBO.Imposto imposto in nota.Impostos)
            {
                if (imposto.Id == 0)
                {
                    ImpostoSobreNotaFiscalEntity entity = new ImpostoSobreNotaFiscalEntity();
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(imposto.EntityChanged);
                    // Tax entities use a handler named NotaFiscalDeServicosChanged rather than
                    // NotaChanged to listen to the nota.
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaFiscalDeServicosChanged);
                    impostosDb.InsertOnSubmit(entity);
                }
                else
                {
                    // A tax Id that is not a service-type row of this nota, or appears twice in
                    // the collection, throws.
                    ImpostoSobreNotaFiscalEntity entity = exceções.ContainsKey(imposto.Id) ? exceções[imposto.Id] : null;
                    if (entity == null)
                    {
                        throw new System.Exception("Imposto sobre nota fiscal não encontrado!");
                    }
                    exceções.Remove(imposto.Id);
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(imposto.EntityChanged);
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaFiscalDeServicosChanged);
                }
                void Copia(ImpostoSobreNotaFiscalEntity entity)
                {
                    this.Copia(imposto.TimeStamp, entity.TimeStamp);
                    entity.Aliquota = imposto.Aliquota;
                    entity.AliquotaFormacaoDePreco = imposto.AliquotaFormacaoDePreco;
                    entity.BaseDeCalculoDaRetencao = imposto.BaseDeCalculoDaRetencao;
                    entity.BaseDeCalculoDoImposto = imposto.BaseDeCalculoDoImposto;
                    entity.IdImposto = imposto.IdImposto;
                    entity.IdNota = imposto.IdNota;
                    entity.PercentagemRetencao = imposto.PercentagemRetencao;
                    // Forces the discriminator on every saved row, inserted or updated, so
                    // QueryImpostos and the filter above will find it again.
                    entity.TipoDeNota = "Serviços";
                    entity.ValorDevido = imposto.ValorDevido;
                    entity.ValorFormacaoDePreco = imposto.ValorFormacaoDePreco;
                    entity.ValorRetido = imposto.ValorRetido;
                }
            }
            if (exceções.Any())
            {
                impostosDb.DeleteAllOnSubmit(exceções.Values);
            }
        }

        /// <summary>
        /// Same reconciliation as the other children, applied to nota.Receitas and the revenue
        /// table.
        /// </summary>
        private void salvaReceitas(NotaFiscalDeServicosBO nota)
        {
            Table<ReceitaDeNotaFiscalDeServicosEntity> receitasDb = this.Db.GetTable<ReceitaDeNotaFiscalDeServicosEntity>();
            // Stored revenue rows of this nota keyed by Id; any left after the loop are queued for
            // deletion.
            Dictionary<int, ReceitaDeNotaFiscalDeServicosEntity> exceções = receitasDb.Where(r => r.IdNota == nota.Id).ToDictionary(r => r.Id);
            foreach (NotaFiscalDeServicosBO.Receita receita in nota.Receitas)
            {
                if (receita.Id == 0)
                {
                    ReceitaDeNotaFiscalDeServicosEntity entity = new ReceitaDeNotaFiscalDeServicosEntity();
                    Copia(entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(receita.EntityChanged);
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaChanged);
                    receitasDb.InsertOnSubmit(entity);
                }
                else
                {
                    // An Id absent from this nota's stored revenues, or listed twice, throws.
                    ReceitaDeNotaFiscalDeServicosEntity entity = exceções.ContainsKey(receita.Id) ? exceções[receita.Id] : null;
                    if (entity == null)
                    {
                        throw new System.Exception("Receita de nota fiscal não encontrada!");
                    }
                    exceções.Remove(receita.Id);
                    Copia(entity);
                    nota.PropertyChanged += new PropertyChangedEventHandler(entity.NotaChanged);
                    entity.PropertyChanged += new PropertyChangedEventHandler(receita.EntityChanged);
                }
                // Captures the current receita and copies its values; Id is never copied, as in
                // the other mappings.
                void Copia(ReceitaDeNotaFiscalDeServicosEntity entity)
                {
                    this.Copia(receita.TimeStamp, entity.TimeStamp);
                    entity.IdContaContabil = receita.IdContaContabil;
                    entity.IdContrato = receita.IdContrato;
                    entity.IdNota = receita.IdNota;
                    entity.IdUnidadeDeNegocio = receita.IdUnidadeDeNegocio;
                    entity.Valor = receita.Valor;
                }
            }
            if (exceções.Any())
            {
                receitasDb.DeleteAllOnSubmit(exceções.Values);
            }
        }

        /// <summary>
        /// A deferred projection of every nota header into business objects; filters composed on
        /// it, such as Where on Id, are translated to SQL because the projection only copies
        /// columns.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosBO> QueryNotas
        {
            get
            {
                // Child collections are not filled here; ConsultaNota and ListaNotas add them with
                // separate queries.
                IQueryable<NotaFiscalDeServicosBO> query =
                    from nota in this.Db.GetTable<NotaFiscalDeServicosEntity>()
                    select new NotaFiscalDeServicosBO
                    {
                        BairroDoCliente = nota.BairroDoCliente,
                        BaseDeCalculoPersonalizada = nota.BaseDeCalculoPersonalizada,
                        ChaveDeAcesso = nota.ChaveDeAcesso,
                        CepDoCliente = nota.CepDoCliente,
                        CnpjCpfDoCliente = nota.CnpjCpfDoCliente,
                        CodigoCnae = nota.CodigoCnae,
                        CodigoDeVerificacao = nota.CodigoDeVerificacao,
                        CodigoDoIbgeDoMunicipioDePrestacao = nota.CodigoDoIbgeDoMunicipioDePrestacao,
                        CodigoDoIbgeDoMunicipioDoCliente = nota.CodigoDoIbgeDoMunicipioDoCliente,
                        ComplementoDoEnderecoDoCliente = nota.ComplementoDoEnderecoDoCliente,
                        CondicoesDePagamento = nota.CondicoesDePagamento,
                        DataDeEmissao = nota.DataDeEmissao,
                        DataDeReferencia = nota.DataDeReferencia,
                        DataDeVencimento = nota.DataDeVencimento,
                        DataDoCancelamento = nota.DataDoCancelamento,
                        DescricaoResumida = nota.DescricaoResumida,
                        DiscriminacaoDosServicos = nota.DiscriminacaoDosServicos,
                        EmailDoCliente = nota.EmailDoCliente,
                        EnderecoDoCliente = nota.EnderecoDoCliente,
                        EstadoDoCliente = nota.EstadoDoCliente,
                        Id = nota.Id,
                        IdAnoAgricola = nota.IdAnoAgricola,
                        IdCfop = nota.IdCfop,
                        IdCliente = nota.IdCliente,
                        IdEmpresa = nota.IdEmpresa,
                        IdLoteDeRPS = nota.IdLoteDeRPS,
                        IdRegimeTributacaoMunicipal = nota.IdRegimeTributacaoMunicipal,
                        IdServicoISS = nota.IdServicoISS,
                        IncentivadorCultural = nota.IncentivadorCultural,
                        InscricaoEstadualDoCliente = nota.InscricaoEstadualDoCliente,
                        InscricaoMunicipalDoCliente = nota.InscricaoMunicipalDoCliente,
                        LinkNFSe = nota.LinkNFSe,
                        ModoDeDescricaoDosServicos = nota.ModoDeDescricaoDosServicos,
                        MunicipioDoCliente = nota.MunicipioDoCliente,
                        NaturezaTributacaoMunicipal = nota.NaturezaTributacaoMunicipal,
                        NomeDoCliente = nota.NomeDoCliente,
                        NomeDoMunicipioDePrestacao = nota.NomeDoMunicipioDePrestacao,
                        NomeFantasiaDoCliente = nota.NomeFantasiaDoCliente,
                        NumeroDaNota = nota.NumeroDaNota,
                        NumeroDoEnderecoDoCliente = nota.NumeroDoEnderecoDoCliente,
                        NumeroDoRPS = nota.NumeroDoRPS,
                        OptanteSimplesNacional = nota.OptanteSimplesNacional,
                        Serie = nota.Serie,
                        TimeStamp = nota.TimeStamp,
                        ValorDeducoes = nota.ValorDeducoes,
                        ValorDescontoCondicionado = nota.ValorDescontoCondicionado,
                        ValorDescontoIncondicionado = nota.ValorDescontoIncondicionado,
                        ValorDoReembolso = nota.ValorDoReembolso,
                        ValorImpostosRetidos = nota.ValorImpostosRetidos,
                        ValorTotalDosServicos = nota.ValorTotalBruto,
                        ValorTotalDaNota = nota.ValorTotalDaNota,
                        ValorTotalLiquido = nota.ValorTotalLiquido
                    };
                return query;
            }
        }

        /// <summary>
        /// A deferred projection of all item rows of every nota; callers filter by IdNota.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosBO.Item> QueryItens
        {
            get
            {
                IQueryable<NotaFiscalDeServicosBO.Item> query =
                    from item in this.Db.GetTable<ItemDeNotaFiscalDeServicosEntity>()
                    select new NotaFiscalDeServicosBO.Item
                    {
                        Descricao = item.Descricao,
                        Id = item.Id,
                        IdContrato = item.IdContrato,
                        IdNota = item.IdNota,
                        IdServico = item.IdServico,
                        Quantidade = item.Quantidade,
                        TimeStamp = item.TimeStamp,
                        UnidadeDeMedida = item.UnidadeDeMedida,
                        Valor = item.Valor,
                        ValorUnitario = item.ValorUnitario
                    };
                return query;
            }
        }

        /// <summary>
        /// Only tax rows with TipoDeNota "Serviços" are projected, matching what salvaImpostos
        /// writes.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosBO.Imposto> QueryImpostos
        {
            get
            {
                IQueryable<NotaFiscalDeServicosBO.Imposto> query =
                    from imposto in this.Db.GetTable<ImpostoSobreNotaFiscalEntity>().Where(imposto => imposto.TipoDeNota == "Serviços")
                    select new NotaFiscalDeServicosBO.Imposto
                    {
                        Aliquota = imposto.Aliquota,
                        AliquotaFormacaoDePreco = imposto.AliquotaFormacaoDePreco,
                        BaseDeCalculoDaRetencao = imposto.BaseDeCalculoDaRetencao,
                        BaseDeCalculoDoImposto = imposto.BaseDeCalculoDoImposto,
                        Id = imposto.Id,
                        IdImposto = imposto.IdImposto,
                        IdNota = imposto.IdNota,
                        PercentagemRetencao = imposto.PercentagemRetencao,
                        TimeStamp = imposto.TimeStamp,
                        TipoDeNota = imposto.TipoDeNota,
                        ValorDevido = imposto.ValorDevido,
                        ValorFormacaoDePreco = imposto.ValorFormacaoDePreco,
                        ValorRetido = imposto.ValorRetido
                    };
                return query;
            }
        }

        /// <summary>
        /// A deferred projection of all revenue rows; callers filter by IdNota.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosBO.Receita> QueryReceitas
        {
            get
            {
                IQueryable<NotaFiscalDeServicosBO.Receita> query =
                    from receita in this.Db.GetTable<ReceitaDeNotaFiscalDeServicosEntity>()
                    select new NotaFiscalDeServicosBO.Receita
                    {
                        Id = receita.Id,
                        IdContaContabil = receita.IdContaContabil,
                        IdContrato = receita.IdContrato,
                        IdNota = receita.IdNota,
                        IdUnidadeDeNegocio = receita.IdUnidadeDeNegocio,
                        TimeStamp = receita.TimeStamp,
                        Valor = receita.Valor
                    };
                return query;
            }
        }

        /// <summary>
        /// A deferred projection of all reimbursement rows; callers filter by IdNota.
        /// </summary>
        public IQueryable<NotaFiscalDeServicosBO.Reembolso> QueryReembolsos
        {
            get
            {
                IQueryable<NotaFiscalDeServicosBO.Reembolso> query =
                    from reembolso in this.Db.GetTable<ReembolsoDeNotaFiscalDeServicosEntity>()
                    select new NotaFiscalDeServicosBO.Reembolso
                    {
                        Descricao = reembolso.Descricao,
                        Id = reembolso.Id,
                        IdNota = reembolso.IdNota,
                        TimeStamp = reembolso.TimeStamp,
                        ValorDoDesconto = reembolso.ValorDoDesconto,
                        ValorDoReembolso = reembolso.ValorDoReembolso,
                        ValorLiquido = reembolso.ValorLiquido
                    };
                return query;
            }
        }

        /// <summary>
        /// Returns null when no nota has idNota; otherwise fills the four child collections, each
        /// ordered by Id, with one query per collection.
        /// </summary>
        public NotaFiscalDeServicosBO ConsultaNota(int idNota)
        {
            NotaFiscalDeServicosBO nota = this.QueryNotas.Where(n => n.Id == idNota).FirstOrDefault();
            if (nota == null)
            {
                return null;
            }
            else
            {
                // The ordered query is passed without being run here, so it executes when
                // AdicionaItens enumerates it.
                nota.AdicionaItens(this.QueryItens.Where(i => i.IdNota == idNota).OrderBy(i => i.Id));
                nota.AdicionaImpostos(this.QueryImpostos.Where(i => i.IdNota == idNota).OrderBy(i => i.Id));
                nota.AdicionaReceitas(this.QueryReceitas.Where(r => r.IdNota == idNota).OrderBy(r => r.Id));
                nota.AdicionaReembolsos(this.QueryReembolsos.Where(r => r.IdNota == idNota).OrderBy(r => r.Id));
                return nota;
            }
        }

        /// <summary>
        /// Loads several notas with five queries in all, however many ids are given. The Contains
        /// calls become SQL IN lists, so ids with no nota are skipped and repeated ids do not
        /// repeat notas. The returned list is not ordered to match idsNotas.
        /// </summary>
        public List<NotaFiscalDeServicosBO> ListaNotas(IEnumerable<int> idsNotas)
        {
            List<NotaFiscalDeServicosBO> notas = this.QueryNotas.Where(n => idsNotas.Contains(n.Id)).ToList();
            // ToLookup runs the query once and groups the rows by IdNota in memory.
            ILookup<int, NotaFiscalDeServicosBO.Item> itens = this.QueryItens.Where(i => idsNotas.Contains(i.IdNota)).ToLookup(i => i.IdNota);
            ILookup<int, NotaFiscalDeServicosBO.Imposto> impostos = this.QueryImpostos.Where(i => idsNotas.Contains(i.IdNota)).ToLookup(i => i.IdNota);
            ILookup<int, NotaFiscalDeServicosBO.Receita> receitas = this.QueryReceitas.Where(r => idsNotas.Contains(r.IdNota)).ToLookup(r => r.IdNota);
            ILookup<int, NotaFiscalDeServicosBO.Reembolso> reembolsos = this.QueryReembolsos.Where(r => idsNotas.Contains(r.IdNota)).ToLookup(r => r.IdNota);
            foreach (NotaFiscalDeServicosBO nota in notas)
            {
                // A lookup returns an empty sequence for a missing key, so a nota with no items
                // gets an empty collection rather than an error.
                nota.AdicionaItens(itens[nota.Id].OrderBy(i => i.Id));
                nota.AdicionaImpostos(impostos[nota.Id].OrderBy(i => i.Id));
                nota.AdicionaReceitas(receitas[nota.Id].OrderBy(r => r.Id));
                nota.AdicionaReembolsos(reembolsos[nota.Id].OrderBy(r => r.Id));
            }
            return notas;
        }

        /// <summary>
        /// Returns the largest NumeroDaNota above zero for the company and series, or 0 when there
        /// is none. Example: numbers 0, 12 and 15 in that series give 15; a series with no numbered
        /// notas gives 0.
        /// </summary>
        public int ConsultaUltimoNumeroDeNota(int idEmpresa, string serie)
        {
            IQueryable<int> query;
            int? numero;
            try
            {
                query =
                    from nota in this.Db.GetTable<NotaFiscalDeServicosEntity>()
                    where nota.IdEmpresa == idEmpresa && nota.Serie == serie && nota.NumeroDaNota > 0
                    select nota.NumeroDaNota;
                // Max over an empty set cannot yield a value for the non-nullable int query and
                // throws; the catch below turns that, or any other exception from the query, into
                // 0.
                numero = query.Max();
            }
            catch
            {
                numero = 0;
            }
            // numero is assigned on both paths, so Value always has a value to return.
            return numero.Value;
        }
    }
}
