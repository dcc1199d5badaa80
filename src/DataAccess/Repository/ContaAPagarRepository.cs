/*
 * Reads, writes and deletes accounts-payable records through the Db context used by every method.
 * Reads go through QueryContasAPagar, a deferred projection of the ContaAPagar table into
 * ContaAPagarBO; each query method filters, orders or joins it and then materialises it. An
 * optional in-memory pool filled by CarregaPool lets Consulta by id skip the database. Writes copy
 * a BO onto a tracked ContaAPagar entity with adapta, or change entities directly; some methods
 * submit at once, while others only queue the change and leave SubmitChanges to the caller.
 * AtualizaProvisoesDeImpostosRetidos keeps one payable per withheld tax of a supplier invoice in
 * step with that invoice's withholdings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using Domain.entity;
using Domain.Financeiro;
using Domain.ContabilidadeGerencial;
using DataTransfer.DTO;
using Constants;
using Infra.TypeExtension;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataAccess.DAO;
using Constants.VO;

namespace DataAccess.Repository
{
    public class ContaAPagarRepository : RepositoryBase,IContaAPagarRepository
    {
        /// <summary>
        /// Builds a new deferred query on each access, so nothing runs until a caller materialises
        /// it, and the Where, Join and OrderBy clauses added below become part of the same SQL
        /// statement. Rows come back as new ContaAPagarBO objects rather than tracked ContaAPagar
        /// entities, so editing a BO changes nothing in the database until it passes through Salva.
        /// </summary>
        private IQueryable<ContaAPagarBO> QueryContasAPagar
        {
            get
            {
                IQueryable<ContaAPagarBO> query =
                from contaAPagar in Db.GetTable<ContaAPagar>()
                select new ContaAPagarBO
                {
                    CodigoDeBarras = contaAPagar.CodigoDeBarras,
                    CodigoDoTipoDeDocumento = contaAPagar.CodigoDoTipoDeDocumento,
                    DataEmissao = contaAPagar.DataEmissao,
                    DataFluxoDeCaixa = contaAPagar.DataFluxoDeCaixa,
                    DataVencimento = contaAPagar.DataVencimento,
                    FormaDeCobranca = contaAPagar.FormaDeCobranca,
                    FormaPagamento = contaAPagar.FormaPagamento,
                    HistoricoLCDPR = contaAPagar.HistoricoLCDPR,
                    Id = contaAPagar.Id,
                    IdAnoAgricola = contaAPagar.IdAnoAgricola,
                    IdContratoDeFinanciamento = contaAPagar.IdContratoDeFinanciamento,
                    IdEmpresa = contaAPagar.IdEmpresa,
                    IdFornecedor = contaAPagar.IdFornecedor,
                    IdMoeda = contaAPagar.IdMoeda,
                    IdOrigem = contaAPagar.IdOrigem,
                    IdUnidadeDeNegocio = contaAPagar.IdUnidadeDeNegocio,
                    NumeroCheque = contaAPagar.NumeroCheque,
                    NumeroComprovante = contaAPagar.NumeroComprovante,
                    NumeroDocumento = contaAPagar.NumeroDocumento,
                    NumeroDoPedido = contaAPagar.NumeroDoPedido,
                    NumeroParcela = contaAPagar.NumeroParcela,
                    Observacoes = contaAPagar.Observacoes,
                    Origem = contaAPagar.Origem,
                    Tag1 = contaAPagar.Tag1,
                    Tag2 = contaAPagar.Tag2,
                    TimeStamp = contaAPagar.TimeStamp,
                    Tipo = contaAPagar.Tipo,
                    Valor = contaAPagar.Valor,
                    ValorDaMulta = contaAPagar.ValorDaMulta,
                    ValorDaVariacaoCambial = contaAPagar.ValorDaVariacaoCambial,
                    ValorDeOutrosAcrescimos = contaAPagar.ValorDeOutrosAcrescimos,
                    ValorDosDescontos = contaAPagar.ValorDosDescontos,
                    ValorDosJurosPagos = contaAPagar.ValorDosJurosPagos,
                    ValorDosJurosProvisionados = contaAPagar.ValorDosJurosProvisionados,
                    ValorPrincipal = contaAPagar.ValorPrincipal
                };

                return query;
            }
        }

        //Os campos do objeto ProvisaoContabilDeContaAPagarDTO que não são os próprios da ENTITY são buscados na consulta abaixo:
        private IQueryable<ProvisaoContabilDeContaAPagarDTO> QueryProvisoesContabeis
        {
            get
            {
                // Copies the view's columns one to one into the DTO and stays deferred, so the
                // filter added by ListaProvisoesContabeis runs in SQL.
                IQueryable<ProvisaoContabilDeContaAPagarDTO> query = 
                    Db.GetTable<ProvisaoContabilDeContaAPagarDBView>().Select(provisao => new ProvisaoContabilDeContaAPagarDTO()
                        {
                            IdCentroDeCusto = provisao.IdCentroDeCusto,
                            IdClienteFornecedor = provisao.IdClienteFornecedor,
                            IdContaAPagar = provisao.IdContaAPagar,
                            IdContaContabil = provisao.IdContaContabil,
                            IdLancamento = provisao.IdLancamento,
                            IdPartida = provisao.IdPartida,
                            IdUnidadeDeNegocio = provisao.IdUnidadeDeNegocio,
                            Historico = provisao.Historico,
                            Valor = provisao.Valor
                        });

                return query;
            }
        }
        
        /// <summary>
        /// Cache of BOs keyed by Id that stays null until a CarregaPool overload runs. Each call
        /// replaces the whole dictionary rather than adding to it, and Consulta(int) reads from it
        /// first.
        /// </summary>
        private Dictionary<int, ContaAPagarBO> pool;
        public void CarregaPool(IEnumerable<int> idsContasAPagar)
        {
            // The id list becomes a SQL IN filter, and ToDictionary keys each BO on its Id.
            pool = QueryContasAPagar.Where(c => idsContasAPagar.Contains(c.Id)).ToDictionary(c => c.Id);
        }
        
        public void CarregaPool(int idUnidadeDeNegocio, BasicPeriodoDTO periodoDePagamento)
        {
            // Cross-joins payables with payments and keeps pairs where the payment belongs to the
            // payable, the payable is in the unit and the payment date lies within the inclusive
            // period, so a payable paid twice in the period comes back twice. ToLookup runs after
            // the SQL and groups those rows by Id, and First keeps one row per group. For example,
            // payable 7 with two payments in the period yields two rows, one lookup group and one
            // pool entry.
            pool = (from contaAPagar in QueryContasAPagar
                    from pagamento in Db.GetTable<PagamentoDeTitulo>()
                    where
                      contaAPagar.IdUnidadeDeNegocio != null &&
                      contaAPagar.IdUnidadeDeNegocio.Value == idUnidadeDeNegocio &&
                      pagamento.IdContaAPagar == contaAPagar.Id &&
                      pagamento.DataPagamento >= periodoDePagamento.DataInicial &&
                      pagamento.DataPagamento <= periodoDePagamento.DataFinal
                    select contaAPagar)
                   .ToLookup(c => c.Id)
                   .Select(c => c.First())
                   .ToDictionary(c => c.Id);
        }

        /// <summary>
        /// Returns the ContaAPagar entities read through Db.ContasAPagar rather than BOs; ids with
        /// no row are absent from the list.
        /// </summary>
        public List<ContaAPagar> ListaContasAPagarEntity(IEnumerable<int> idsContasAPagar)
        {
            IQueryable<ContaAPagar> lista =
                from contaAPagar in Db.ContasAPagar
                where
                  idsContasAPagar.Contains(contaAPagar.Id)
                select contaAPagar;

            return lista.ToList();
        }

        public List<ContaAPagar> ListaContasAPagarPorOrigem(List<string> origens, int idOrigem)
        {
            // Delegates to a new ContaAPagarDAO; the withholding-tax methods below use the same
            // DAO read.
            return new ContaAPagarDAO().Lista(origens, idOrigem);
        }

        public ContaAPagarBO Consulta(int idContaAPagar)
        {
            // A pooled BO is returned as loaded by the last CarregaPool, without re-reading the
            // row. Ids outside the pool, or any id when no pool is loaded, go to the database and
            // yield null when no row matches.
            if (pool!=null && pool.ContainsKey(idContaAPagar))
                return pool[idContaAPagar];

            return QueryContasAPagar.FirstOrDefault(c => c.Id == idContaAPagar);
        }

        public ContaAPagarBO Consulta(string origem, int idOrigem)
        {
            // When several rows share the origin pair, FirstOrDefault returns one of them with no
            // ordering applied; when none match it returns null.
            var consulta = from c in QueryContasAPagar
                           where
                              c.Origem == origem && c.IdOrigem == idOrigem
                           select c;
                
            return consulta.FirstOrDefault();
        }

        public List<ContaAPagarBO> Lista(IEnumerable<int> idsContasAPagar)
        {
            // Ids with no row are simply absent from the result, and no order is imposed.
            return QueryContasAPagar.Where(c => idsContasAPagar.Contains(c.Id)).ToList();
        }

        public List<ContaAPagarBO> ListaContasAPagarDeFolhaDePagamento(int idFolha)
        {
            // Several payroll commitments can point at the same payable, and the join returns that
            // payable once per commitment; grouping by Id and taking First leaves one BO per
            // payable. Commitments with a null IdContaAPagar are excluded by the where clause.
            IQueryable<ContaAPagarBO> lista = (from compromisso in Db.GetTable<CompromissoDeFolhaDePagamentoEntity>()
                                               join contaAPagar in QueryContasAPagar
                                                 on compromisso.IdContaAPagar.Value equals contaAPagar.Id
                                               where
                                                  compromisso.IdFolha == idFolha &&
                                                  compromisso.IdContaAPagar != null
                                               group contaAPagar
                                                  by contaAPagar.Id into grupo
                                               select grupo.First());
            return lista.ToList();
        }

        public List<ContaAPagarBO> ListaContasAPagarDaFolhaDePagamento(int idEmpresa, IEnumerable<int> idsFornecedores, DateTime dataVencimentoInicial, int? idUnidadeMae)
        {
            // Keeps payroll payables, whose Origem is the literal "Folha Pgto", for one company
            // and the given suppliers that fall due on or after dataVencimentoInicial. A null
            // idUnidadeMae makes the last condition true for every row, so the unit filter applies
            // only when a unit is passed.
            IQueryable<ContaAPagarBO> lista =
                from contaAPagar in QueryContasAPagar
                where
                  contaAPagar.IdEmpresa == idEmpresa &&
                  idsFornecedores.Contains(contaAPagar.IdFornecedor) &&
                  contaAPagar.Origem == "Folha Pgto" &&
                  contaAPagar.DataVencimento >= dataVencimentoInicial &&
                  (idUnidadeMae == null || contaAPagar.IdUnidadeDeNegocio == idUnidadeMae)
                select contaAPagar;

            return lista.ToList();
        }

        public List<ContaAPagarBO> ListaContasAPagarDeContratoDeFinanciamento(int idContrato)
        {
            // Ordering by due date, then instalment number, then Id gives a repeatable sequence
            // even when two instalments share a date and number. NumeroParcela holds text such as
            // "1/1", so that key compares as text.
            IOrderedQueryable<ContaAPagarBO> lista =
                (from contaAPagar in QueryContasAPagar
                 where
                 contaAPagar.IdContratoDeFinanciamento == idContrato
                 orderby contaAPagar.DataVencimento, contaAPagar.NumeroParcela, contaAPagar.Id
                 select contaAPagar);

            return lista.ToList();
        }

        public List<ContaAPagarBO> ListaContasAPagarComCambioEmAberto(int idMoeda)
        {
            // Joins on an anonymous pair, so only foreign-currency documents whose TipoDeDocumento
            // is "Conta a Pagar" can match a payable's Id; the same IdDocumento under another
            // document type is ignored. Only documents in the SituacaoDeCambioVO.EmAberto
            // situation count, and a payable with several such documents appears once per match.
            IQueryable<ContaAPagarBO> lista =
                (from contaAPagar in QueryContasAPagar
                 join documento in Db.GetTable<DocumentoEmMoedaEstrangeiraEntity>()
                   on new
                   {
                       TipoDeDocumento = "Conta a Pagar",
                       IdDocumento = contaAPagar.Id
                   }
                   equals
                   new
                   {
                       TipoDeDocumento = documento.TipoDeDocumento,
                       IdDocumento = documento.IdDocumento
                   }
                 where
                 contaAPagar.IdMoeda == idMoeda &&
                 documento.IdSituacaoDoCambio == SituacaoDeCambioVO.EmAberto.Id
                 select contaAPagar);

            return lista.ToList();
        }

        public List<ContaAPagarBO> ListaContasAPagarPorOrigem(int idUnidadeDeNegocio, string origem, int menorIdOrigem, int maiorIdOrigem)
        {
            // Both bounds are inclusive: menorIdOrigem 10 and maiorIdOrigem 12 return payables of
            // that origin and unit with IdOrigem 10, 11 or 12. Rows with no unit or no origin id
            // never match.
            IQueryable<ContaAPagarBO> lista =
                    from contaAPagar in QueryContasAPagar
                    where
                      contaAPagar.IdUnidadeDeNegocio != null &&
                      contaAPagar.IdUnidadeDeNegocio == idUnidadeDeNegocio &&
                      contaAPagar.Origem == origem &&
                      contaAPagar.IdOrigem != null &&
                      contaAPagar.IdOrigem >= menorIdOrigem &&
                      contaAPagar.IdOrigem <= maiorIdOrigem
                    select contaAPagar;

            return lista.ToList();
        }

        public void SalvaNovaContaAPagar(ContaAPagar contaAPagar, bool submitChanges)
        {
            // Only queues the insert; with submitChanges false, the row is written at the next
            // SubmitChanges on Db.
            Db.GetTable<ContaAPagar>().InsertOnSubmit(contaAPagar);

            if (submitChanges)
                Db.SubmitChanges();
        }

        public void Inclui(List<ContaAPagar> contasAPagar)
        {
            // Queues every entity and submits at once, so they are written together with any other
            // change pending on Db.
            Db.GetTable<ContaAPagar>().InsertAllOnSubmit(contasAPagar);
            Db.SubmitChanges();
        }

        /// <summary>
        /// Id 0 marks a new payable, so a fresh entity is filled and queued for insert. Any other
        /// Id must already exist, or an exception is thrown, and the loaded entity is overwritten
        /// field by field. Neither branch submits, so the caller must call SubmitChanges.
        /// </summary>
        public void Salva(ContaAPagarBO contaAPagar)
        {
            if (contaAPagar.Id == 0)
            {
                ContaAPagar entity = new ContaAPagar();
                adapta(contaAPagar, entity);
                // From here on, every PropertyChanged raised by the entity calls the BO's
                // EntityChanged, including changes made after this method returns.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(contaAPagar.EntityChanged);
                Db.GetTable<ContaAPagar>().InsertOnSubmit(entity);
            }
            else
            {
                // FirstOrDefault gives null when no row has this Id, and the next check turns that
                // into an exception.
                ContaAPagar entity = Db.GetTable<ContaAPagar>().Cast<ContaAPagar>().Where(c => c.Id == contaAPagar.Id).FirstOrDefault();

                if (entity == null)
                    throw new Exception("Conta a pagar não encontrada!");

                adapta(contaAPagar, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(contaAPagar.EntityChanged);
            }
        }

        public void Salva(IEnumerable<ContaAPagarBO> contasAPagar)
        {
            if (contasAPagar == null || !contasAPagar.Any())
                return;

            // Loads every existing entity named by the batch in one query instead of one query per
            // BO. Distinct drops repeated ids; the Id 0 of new BOs is included, but only the
            // update branch reads the dictionary.
            List<int> ids = contasAPagar.Select(c => c.Id).Distinct().ToList();
            Dictionary<int, ContaAPagar> dic = Db.GetTable<ContaAPagar>().Cast<ContaAPagar>().Where(c => ids.Contains(c.Id)).ToDictionary(c => c.Id);

            foreach (ContaAPagarBO contaAPagar in contasAPagar)
            {
                if (contaAPagar.Id == 0)
                {
                    ContaAPagar entity = new ContaAPagar();
                    adapta(contaAPagar, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(contaAPagar.EntityChanged);
                    Db.GetTable<ContaAPagar>().InsertOnSubmit(entity);
                }
                else
                {
                    // An id missing from the table stops the loop with an exception, but BOs
                    // handled earlier in the loop are already adapted and queued on Db.
                    if (!dic.ContainsKey(contaAPagar.Id))
                        throw new Exception(string.Format("Conta a pagar {0} não encontrada!", contaAPagar.Id));

                    // A BO repeated in the batch maps to the same entity, so the values of its
                    // last copy win.
                    ContaAPagar entity = dic[contaAPagar.Id];
                    adapta(contaAPagar, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(contaAPagar.EntityChanged);
                }
            }
        }

        public void Salva(HistoricoLCDPRDTO historicoLCDPR)
        {
            // Only the HistoricoLCDPR column changes. The DTO's IdOrigem is used as the payable
            // Id, and the change is written at the caller's next SubmitChanges.
            System.Data.Linq.Table<ContaAPagar> contasAPagar = Db.GetTable<ContaAPagar>();
            ContaAPagar contaAPagar =
                contasAPagar.Cast<ContaAPagar>()
                            .Where(c => c.Id == historicoLCDPR.IdOrigem)
                            .FirstOrDefault();

            if (contaAPagar == null)
                throw new Exception(string.Format("Conta a pagar {0} não encontrada!", historicoLCDPR.IdOrigem));

            contaAPagar.HistoricoLCDPR = historicoLCDPR.HistoricoLCDPR;
        }

        /// <summary>
        /// Brings the payables that provision taxes withheld on a supplier invoice in line with the
        /// invoice's current withholdings. A zero withholding deletes its provision, a positive one
        /// creates or updates it, and all changes are submitted once at the end. Provisions are
        /// found by the invoice Id as IdOrigem and by one of six Origem texts, one per tax.
        /// </summary>
        public void AtualizaProvisoesDeImpostosRetidos(NotaFiscalDeFornecedorDTO nota)
        {
            try
            {
                Repositorio repositorio = new Repositorio();
                List<string> origens = new List<string> 
                {
                    "Retenção IR",
                    "Retenção PIS",
                    "Retenção COFINS",
                    "Retenção CSLL",
                    "Retenção ISS",
                    "Retenção INSS"
                };

                // The dictionary holds one existing provision per Origem. If two rows share an
                // Origem, ToDictionary throws ArgumentException, and the catch below rethrows it
                // unchanged because its message names no constraint.
                Dictionary<string, ContaAPagar> provisoes = new ContaAPagarDAO().Lista(origens, nota.Id).ToDictionary(c => c.Origem);
                ParametrosDasRetencoesDeImpostosDTO parametros = repositorio.ParametrosDeSistema.ConsultaParametrosDasRetencoesDeImpostos();

                AnoAgricolaBO anoAgricola = null;
                // A positive IdAnoAgricola on the invoice's accounting entry decides the year. A
                // missing entry or an id of 0 falls back to the year found or created for the
                // invoice's issue date.
                if ((nota.LancamentoContabil?.IdAnoAgricola ?? 0) > 0)
                    anoAgricola = repositorio.AnosAgricolas.ConsultaAno(nota.LancamentoContabil.IdAnoAgricola);
                else
                {
                    anoAgricola = repositorio.AnosAgricolas.ConsultaOuCriaAno(nota.DataDeEmissao);

                    // An Id of 0 means ConsultaOuCriaAno returned a year not yet stored. It is
                    // saved and submitted through repositorio right away, so it exists before new
                    // provisions refer to anoAgricola.Id, and the year cache is cleared.
                    if (anoAgricola.Id == 0)
                    {
                        repositorio.AnosAgricolas.SalvaAno(anoAgricola);
                        repositorio.SubmitChanges();
                        repositorio.AnosAgricolas.LimpaCache();
                    }
                }

                foreach (NotaFiscalDeFornecedorDTO.Retencao retencao in nota.Retencoes)
                {
                    // Maps the tax name to its settings and to the Origem text that identifies its
                    // provision; a tax with no existing provision gets null here.
                    ParametrosDasRetencoesDeImpostosDTO.Parametro parametro = parametros.ParametroDoImposto(retencao.NomeDoImposto);
                    string origem = new Constants.Constants.OrigemDeContaAPagar().OrigemPorNomeDeImpostoRetido(retencao.NomeDoImposto);
                    ContaAPagar provisao = provisoes.ContainsKey(origem) ? provisoes[origem] : null;

                    // A zero withholding removes the provision instead of leaving a zero payable.
                    // A provision with any amount paid aborts the whole update with an exception
                    // before this method's SubmitChanges.
                    if (retencao.Valor == 0m)
                    {
                        if (provisao != null)
                        {
                            if (provisao.ValorPago > 0m)
                                throw new Exception("Conta a pagar ref. " + provisao.Origem + " já está paga!");

                            Db.GetTable<ContaAPagar>().DeleteOnSubmit(provisao);
                        }
                        continue;
                    }

                    // The supplier comes from the tax settings, not from the invoice, and its
                    // FormaDeCobranca is copied onto new provisions.
                    ClienteFornecedorBO fornecedor = repositorio.ClientesFornecedores.Consulta(parametro.IdFornecedor);
                    if (fornecedor == null)
                        throw new Exception("Fornecedor não cadastrado!");

                    // Sets the supplier's Repositorio only when it has none, keeping any it
                    // already carries.
                    fornecedor.Repositorio = fornecedor.Repositorio ?? repositorio;

                    // New provisions get every field from EntityFromRetencao. Existing ones only
                    // have their issue date, amounts, company, supplier, unit and note refreshed,
                    // so their due date, year and FormaDeCobranca stay as first set.
                    if (provisao == null)
                    {
                        provisao = EntityFromRetencao(retencao, parametro, origem, anoAgricola.Id, fornecedor.FormaDeCobranca);
                        Db.GetTable<ContaAPagar>().InsertOnSubmit(provisao);
                    }
                    else
                    {
                        provisao.DataEmissao = nota.DataDeEmissao;
                        provisao.Valor = retencao.Valor;
                        provisao.ValorPrincipal = retencao.Valor;
                        // IdEmpresa.Value throws InvalidOperationException when the invoice has no
                        // company.
                        provisao.IdEmpresa = nota.IdEmpresa.Value;
                        provisao.IdFornecedor = parametro.IdFornecedor;
                        provisao.IdUnidadeDeNegocio = nota.IdUnidadeDeNegocio;
                        provisao.Observacoes = retencao.NomeDoImposto + " RETIDO NA FONTE " + nota.NomeDoFornecedor + " - CNPJ " + nota.CnpjCpfFormatadoDoFornecedor;
                    }
                }

                // A single submit writes every insert, update and delete queued by the loop
                // together.
                Db.SubmitChanges();
            }
            catch (Exception erro)
            {
                // Errors whose message names a ContaAPagar foreign key become messages about a
                // missing company, supplier, year or unit; upper-casing the message makes the
                // match case-insensitive. Any other error is rethrown with throw, which keeps its
                // stack trace.
                if (erro.Message.ToUpper().Contains("CONTAAPAGAR_FK01"))
                    throw new Exception("Empresa não cadastrada!");

                if (erro.Message.ToUpper().Contains("CONTAAPAGAR_FK02"))
                    throw new Exception("Fornecedor não cadastrado!");

                if (erro.Message.ToUpper().Contains("CONTAAPAGAR_FK05"))
                    throw new Exception("Ano exercício não cadastrado!");

                if (erro.Message.ToUpper().Contains("CONTAAPAGAR_FK06"))
                    throw new Exception("Unidade de negócio não cadastrada!");

                throw;
            }

            // Local function that builds a new provision and reads nota from the enclosing method.
            // Settings with a zero account, due day or supplier are rejected before anything is
            // built.
            ContaAPagar EntityFromRetencao(NotaFiscalDeFornecedorDTO.Retencao retencao, ParametrosDasRetencoesDeImpostosDTO.Parametro parametro, string origem, int idAnoAgricola, string formaDeCobranca)
            {
                if (parametro.IdConta == 0)
                    throw new Exception("Conta contábil para provisionamento do tributo " + retencao.NomeDoImposto + " não informada!");

                if (parametro.DiaDeVencimento == 0)
                    throw new Exception("Dia de vencimento do tributo " + retencao.NomeDoImposto + " não informado!");

                if (parametro.IdFornecedor == 0)
                    throw new Exception("Fornecedor para provisionamento do tributo " + retencao.NomeDoImposto + " não informado!");

                // The due date falls on the tax's configured day in the month after the invoice's
                // due date, or after its issue date when it has no due date. A base date in
                // December rolls over: month 12 gives mesVencimento 1 and anoVencimento equal to
                // the base year plus 1.
                DateTime dataBase = nota.DataDeVencimento ?? nota.DataDeEmissao;
                int diaVencimento = parametro.DiaDeVencimento;
                int mesVencimento = dataBase.Month < 12 ? dataBase.Month + 1 : 1;
                int anoVencimento = dataBase.Month < 12 ? dataBase.Year : dataBase.Year + 1;

                DateTime dataDeVencimento = MyDate.GetNewDate(diaVencimento, mesVencimento, anoVencimento);
                var diaUtil = new MyDate();

                // Steps back one day at a time until IsDiaUtil accepts the date, so a due day that
                // fails the check moves to an earlier day, never a later one.
                while (!diaUtil.IsDiaUtil(dataDeVencimento))
                    dataDeVencimento = dataDeVencimento.AddDays(-1);

                ContaAPagar contaAPagar = new ContaAPagar();
                contaAPagar.DataEmissao = nota.DataDeEmissao;
                // The cash-flow date starts out equal to the adjusted due date.
                contaAPagar.DataFluxoDeCaixa = dataDeVencimento;
                contaAPagar.DataVencimento = dataDeVencimento;
                contaAPagar.IdAnoAgricola = idAnoAgricola;
                contaAPagar.IdEmpresa = nota.IdEmpresa.Value;
                contaAPagar.IdFornecedor = parametro.IdFornecedor;
                contaAPagar.IdMoeda = 1;
                contaAPagar.IdOrigem = nota.Id;
                contaAPagar.IdUnidadeDeNegocio = nota.IdUnidadeDeNegocio;
                // The document number is the invoice number formatted with the current culture's
                // group separator, so 12345 becomes "NF 12,345" under an English culture; each
                // provision is a single instalment, "1/1".
                contaAPagar.NumeroDocumento = string.Format("NF {0:#,###}", nota.NumeroNotaFiscal);
                contaAPagar.NumeroParcela = "1/1";
                contaAPagar.Observacoes = retencao.NomeDoImposto + " RETIDO NA FONTE " + nota.NomeDoFornecedor + " - CNPJ " + nota.CnpjCpfFormatadoDoFornecedor;
                contaAPagar.Origem = origem;
                contaAPagar.Tipo = "Titulo";
                contaAPagar.Valor = retencao.Valor;
                contaAPagar.ValorPrincipal = retencao.Valor;
                contaAPagar.FormaDeCobranca = formaDeCobranca;
                
                return contaAPagar;
            }
        }

        /// <summary>
        /// Deletes every withholding-tax provision tied to a supplier invoice and submits. A
        /// provision with ValorPago above zero throws before SubmitChanges, leaving the provisions
        /// handled earlier in the loop queued for deletion on Db but not yet written.
        /// </summary>
        public void ExcluiProvisoesDeImpostosRetidos(NotaFiscalDeFornecedorDTO nota)
        {
            List<string> origens = new List<string>
                {
                    "Retenção IR",
                    "Retenção PIS",
                    "Retenção COFINS",
                    "Retenção CSLL",
                    "Retenção ISS",
                    "Retenção INSS"
                };

            List<ContaAPagar> provisoes = new ContaAPagarDAO().Lista(origens, nota.Id);

            foreach (ContaAPagar provisao in provisoes)
            {
                if (provisao.ValorPago > 0m)
                    throw new Exception("Conta a pagar ref. " + provisao.Origem + " já está paga!");

                Db.GetTable<ContaAPagar>().DeleteOnSubmit(provisao);
            }

            Db.SubmitChanges();
        }

        /// <summary>
        /// Same steps as the overload for NotaFiscalDeFornecedorDTO, using the purchase invoice's
        /// Id as IdOrigem.
        /// </summary>
        public void ExcluiProvisoesDeImpostosRetidos(NotaFiscalDeCompraDTO nota)
        {
            List<string> origens = new List<string>
                {
                    "Retenção IR",
                    "Retenção PIS",
                    "Retenção COFINS",
                    "Retenção CSLL",
                    "Retenção ISS",
                    "Retenção INSS"
                };

            List<ContaAPagar> provisoes = new ContaAPagarDAO().Lista(origens, nota.Id);

            foreach (ContaAPagar provisao in provisoes)
            {
                if (provisao.ValorPago > 0m)
                    throw new Exception("Conta a pagar ref. " + provisao.Origem + " já está paga!");

                Db.GetTable<ContaAPagar>().DeleteOnSubmit(provisao);
            }

            Db.SubmitChanges();
        }

        /// <summary>
        /// Deletes and submits at once. An error whose message contains
        /// ITEMDEAUTORIZACAODEPAGAMENTO or PAGAMENTODETITULO is replaced by a message about
        /// authorised or paid titles, and other errors are rethrown unchanged.
        /// </summary>
        public void ExcluiContasAPagar(IEnumerable<ContaAPagar> contasAPagar)
        {
            try
            {
                Db.GetTable<ContaAPagar>().DeleteAllOnSubmit(contasAPagar);
                Db.SubmitChanges();
            }
            catch (Exception erro)
            {
                if (erro.Message.ToUpper().Contains("ITEMDEAUTORIZACAODEPAGAMENTO"))
                    throw new Exception("Há título(s) com pagamento autorizado!");

                if (erro.Message.ToUpper().Contains("PAGAMENTODETITULO"))
                    throw new Exception("Há título(s) já pagos!");

                throw;
            }
        }

        public void ExcluiContasAPagar(string origem, int idOrigem)
        {
            List<ContaAPagar> contasAPagar = new ContaAPagarDAO().Lista(origem, idOrigem);

            // A single payable of the origin with a DataDoUltimoPagamento blocks the whole
            // deletion. Otherwise the rows are only queued for the caller to submit, and an origin
            // with no payables queues nothing.
            if (contasAPagar.Any(c => c.DataDoUltimoPagamento.HasValue))
                throw new Exception("Exclusão não permitida porque constam pagamentos!");

            Db.GetTable<ContaAPagar>().DeleteAllOnSubmit(contasAPagar);
        }

        public void ExcluiContasAPagar(IEnumerable<int> idsContasAPagar)
        {
            // A null or empty id list returns before the table is touched. Otherwise the matching
            // rows are loaded and queued for deletion, ids with no row are ignored, and nothing is
            // submitted here.
            if (idsContasAPagar == null || !idsContasAPagar.Any())
                return;

            System.Data.Linq.Table<ContaAPagar> contasAPagar = Db.GetTable<ContaAPagar>();
            List<ContaAPagar> contasAPagarSelecionadas = contasAPagar.Cast<ContaAPagar>().Where(c => idsContasAPagar.Contains(c.Id)).ToList();

            contasAPagar.DeleteAllOnSubmit(contasAPagarSelecionadas);
        }

        public void ExcluiContaAPagar(ContaAPagar contaAPagar, bool submitChanges)
        {
            // With submitChanges false, the deletion is written at the next SubmitChanges on Db.
            Db.GetTable<ContaAPagar>().DeleteOnSubmit(contaAPagar);

            if (submitChanges)
                Db.SubmitChanges();
        }

        /// <summary>
        /// Unlike the list overload, a missing id throws; the delete is only queued.
        /// </summary>
        public void ExcluiContaAPagar(int idContaAPagar)
        {
            System.Data.Linq.Table<ContaAPagar> contasAPagar = Db.GetTable<ContaAPagar>();

            ContaAPagar entity = contasAPagar.Cast<ContaAPagar>().Where(c => c.Id == idContaAPagar).FirstOrDefault();

            if (entity == null)
                throw new Exception("Conta a pagar não encontrada!");

            contasAPagar.DeleteOnSubmit(entity);
        }

        public void ExcluiIntegracoesDeContasAPagarComNotasFiscaisDeFornecedores(IEnumerable<int> idsContasAPagar)
        {
            // Removes the records that link these payables to supplier invoices, matched by
            // TipoDeIntegracao "CONTA A PAGAR" and IdObjeto; when there are none it returns
            // without submitting.
            IQueryable<IntegracaoDeNotaFiscalDeFornecedor> consulta = Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                                                                        .Where(integracao =>
                                                                                 integracao.TipoDeIntegracao == "CONTA A PAGAR" &&
                                                                                 idsContasAPagar.Contains(integracao.IdObjeto));

            List<IntegracaoDeNotaFiscalDeFornecedor> lista = consulta.ToList();

            if (!lista.Any())
                return;

            Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().DeleteAllOnSubmit(lista);
            Db.SubmitChanges();
        }

        public void SalvaTags(Dictionary<int, string> tags1, Dictionary<int, string> tags2)
        {
            // The ids come from tags1 when it has entries and from tags2 otherwise. The payables
            // are then loaded in one query, and each dictionary sets its tag only for the ids it
            // contains.
            Dictionary<int, string>.KeyCollection ids = tags1.Any() ? tags1.Keys : tags2.Keys;
            
            List<ContaAPagar> contasAPagar =
                (from conta in Db.ContasAPagar
                 where ids.Contains(conta.Id)
                 select conta).ToList();

            foreach (ContaAPagar contaAPagar in contasAPagar)
            {
                if (tags1.ContainsKey(contaAPagar.Id))
                    contaAPagar.Tag1 = tags1[contaAPagar.Id];

                if (tags2.ContainsKey(contaAPagar.Id))
                    contaAPagar.Tag2 = tags2[contaAPagar.Id];
            }

            Db.SubmitChanges();
        }

        public void VinculaContratoDeFinanciamento(IEnumerable<int> idsContasAPagar, int idContratoDeFinanciamento)
        {
            // Count runs as a SQL count of the matching rows and is compared with the number of
            // ids passed, so an id with no row throws before anything changes. The contract id is
            // set on the loaded entities and written at the caller's next SubmitChanges.
            IQueryable<ContaAPagar> contasAPagar = Db.GetTable<ContaAPagar>().Where(c => idsContasAPagar.Contains(c.Id));

            if(contasAPagar.Count() != idsContasAPagar.Count())
                throw new Exception("Uma ou mais contas a pagar não foram localizadas!");

            foreach (ContaAPagar contaAPagar in contasAPagar)
            {
                contaAPagar.IdContratoDeFinanciamento = idContratoDeFinanciamento;
            }
        }

        public void DesvinculaContratoDeFinanciamento(IEnumerable<int> idsContasAPagar)
        {
            // Ids with no row are skipped silently, and the cleared links are written at the
            // caller's next SubmitChanges.
            IQueryable<ContaAPagar> contasAPagar = Db.GetTable<ContaAPagar>().Where(c => idsContasAPagar.Contains(c.Id));
            
            foreach (ContaAPagar contaAPagar in contasAPagar)
            {
                contaAPagar.IdContratoDeFinanciamento = null;
            }
        }

        public List<ProvisaoContabilDeContaAPagarDTO> ListaProvisoesContabeis(IEnumerable<int> idsContasAPagar)
        {
            // Returns the accounting provision rows of these payables from the view, in no set
            // order.
            return QueryProvisoesContabeis.Where(p => idsContasAPagar.Contains(p.IdContaAPagar)).ToList();
        }

        /// <summary>
        /// Copies every BO field, Id included, onto the entity; for a new entity the BO's Id is 0.
        /// The timestamps of both objects are passed to Copia.
        /// </summary>
        private void adapta(ContaAPagarBO bo, ContaAPagar entity)
        {
            entity.CodigoDoTipoDeDocumento = bo.CodigoDoTipoDeDocumento;
            entity.CodigoDeBarras = bo.CodigoDeBarras;
            entity.DataEmissao = bo.DataEmissao;
            entity.DataFluxoDeCaixa = bo.DataFluxoDeCaixa;
            entity.DataVencimento = bo.DataVencimento;
            entity.FormaDeCobranca = bo.FormaDeCobranca;
            entity.FormaPagamento = bo.FormaPagamento;
            entity.HistoricoLCDPR = bo.HistoricoLCDPR;
            entity.Id = bo.Id;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdContratoDeFinanciamento = bo.IdContratoDeFinanciamento;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdOrigem = bo.IdOrigem;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdMoeda = bo.IdMoeda;
            entity.IdOrigem = bo.IdOrigem;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.NumeroCheque = bo.NumeroCheque;
            entity.NumeroComprovante = bo.NumeroComprovante;
            entity.NumeroDoPedido = bo.NumeroDoPedido;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.NumeroParcela = bo.NumeroParcela;
            entity.Observacoes = bo.Observacoes;
            entity.Origem = bo.Origem;
            entity.Tag1 = bo.Tag1;
            entity.Tag2 = bo.Tag2;
            entity.Tipo = bo.Tipo;
            entity.Valor = bo.Valor;
            entity.ValorDaMulta = bo.ValorDaMulta;
            entity.ValorDaVariacaoCambial = bo.ValorDaVariacaoCambial;
            entity.ValorDeOutrosAcrescimos = bo.ValorDeOutrosAcrescimos;
            entity.ValorDosDescontos = bo.ValorDosDescontos;
            entity.ValorDosJurosPagos = bo.ValorDosJurosPagos;
            entity.ValorDosJurosProvisionados = bo.ValorDosJurosProvisionados;
            entity.ValorPrincipal = bo.ValorPrincipal;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
