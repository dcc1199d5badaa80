/*
 * Reads and writes payroll sheets (FolhaDePagamentoBO) and their five child collections through
 * the LINQ to SQL tables of the inherited Db context. The child collections are proventos,
 * descontos, tributos, itens and compromissos. The Query properties project table rows into
 * business objects, and the Lista and Consulta methods filter those projections, with
 * ConsultaFolha attaching every child list to one header. Saving adapts the header first, then
 * reconciles each child set against its stored rows by Id, while deletion first adjusts linked
 * payable accounts and then removes headers. Inserts and deletes are only queued on the tables,
 * and no method here submits them.
 */
using DataAccess.DAO;
using DataAccess.Entity;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DataAccess.Repository
{
    /// <summary>
    /// An Id of 0 on any business object means it has not been stored yet. A nonzero Id must match
    /// an existing row, or the save and update methods throw.
    /// </summary>
    public class FolhaDePagamentoRepository : RepositoryBase, IFolhaDePagamentoRepository
    {
        /// <summary>
        /// This is a deferred projection of every header row into a business object. Nothing runs
        /// until it is enumerated, so where clauses that callers add become part of the same query.
        /// The row's IdImovelRural maps to the object's IdImovel.
        /// </summary>
        public IQueryable<FolhaDePagamentoBO> QueryFolhas
        {
            get
            {
                return from folha in Db.GetTable<FolhaDePagamentoEntity>()
                       select new FolhaDePagamentoBO
                       {
                           Categoria = folha.Categoria,
                           ContemProventos = folha.ContemProventos,
                           DataDeLancamento = folha.DataDeLancamento,
                           DataDeReferencia = folha.DataDeReferencia,
                           Historico = folha.Historico,
                           Id = folha.Id,
                           IdAnoAgricola = folha.IdAnoAgricola,
                           IdCentroDeCusto = folha.IdCentroDeCusto,
                           IdEmpresa = folha.IdEmpresa,
                           IdFuncionario = folha.IdFuncionario,
                           IdImovel = folha.IdImovelRural,
                           IsConferida = folha.IsConferida,
                           MatriculaCEI = folha.MatriculaCEI,
                           TimeStamp = folha.TimeStamp,
                           ValorTotalLiquido = folha.ValorTotalLiquido
                       };
            }
        }

        /// <summary>
        /// This is the same deferred projection for earnings rows, and ConsultaFolha filters it by
        /// IdFolha. The deductions, taxes, items and compromissos properties below follow the same
        /// pattern.
        /// </summary>
        public IQueryable<FolhaDePagamentoBO.Provento> QueryProventos
        {
            get
            {
                return from provento in Db.GetTable<ProventoEmFolhaDePagamentoEntity>()
                       select new FolhaDePagamentoBO.Provento
                       {
                           Id = provento.Id,
                           IdEvento = provento.IdEvento,
                           IdFolha = provento.IdFolha,
                           TimeStamp = provento.TimeStamp,
                           Valor = provento.Valor
                       };
            }
        }

        public IQueryable<FolhaDePagamentoBO.Desconto> QueryDescontos
        {
            get
            {
                return from desconto in Db.GetTable<DescontoEmFolhaDePagamentoEntity>()
                       select new FolhaDePagamentoBO.Desconto
                       {
                           Id = desconto.Id,
                           IdEvento = desconto.IdEvento,
                           IdFolha = desconto.IdFolha,
                           TimeStamp = desconto.TimeStamp,
                           Valor = desconto.Valor
                       };
            }
        }

        public IQueryable<FolhaDePagamentoBO.Tributo> QueryTributos
        {
            get
            {
                return from tributo in Db.GetTable<TributoEmFolhaDePagamentoEntity>()
                       select new FolhaDePagamentoBO.Tributo
                       {
                           Id = tributo.Id,
                           IdEvento = tributo.IdEvento,
                           IdFolha = tributo.IdFolha,
                           TimeStamp = tributo.TimeStamp,
                           Valor = tributo.Valor
                       };
            }
        }

        /// <summary>
        /// Items are the only child rows that carry Natureza alongside a ledger account.
        /// </summary>
        public IQueryable<FolhaDePagamentoBO.Item> QueryItens
        {
            get
            {
                return from item in Db.GetTable<ItemDeFolhaDePagamentoEntity>()
                       select new FolhaDePagamentoBO.Item
                       {
                           Id = item.Id,
                           IdContaContabil = item.IdContaContabil,
                           IdFolha = item.IdFolha,
                           Natureza = item.Natureza,
                           TimeStamp = item.TimeStamp,
                           Valor = item.Valor
                       };
            }
        }

        /// <summary>
        /// Compromissos are the only child rows that link to a payable account, a supplier and a
        /// due date. IdContaAPagar can be null, as the null check in excluiContasAPagar shows.
        /// </summary>
        public IQueryable<FolhaDePagamentoBO.Compromisso> QueryCompromissos
        {
            get
            {
                return from compromisso in Db.GetTable<CompromissoDeFolhaDePagamentoEntity>()
                       select new FolhaDePagamentoBO.Compromisso
                       {
                           Id = compromisso.Id,
                           IdContaAPagar = compromisso.IdContaAPagar,
                           IdContaContabil = compromisso.IdContaContabil,
                           IdFolha = compromisso.IdFolha,
                           IdFornecedor = compromisso.IdFornecedor,
                           TimeStamp = compromisso.TimeStamp,
                           Valor = compromisso.Valor,
                           Vencimento = compromisso.Vencimento
                       };
            }
        }

        /// <summary>
        /// This returns raw table entities rather than business objects, filtered to those whose
        /// IdContaAPagar equals the account's Id, so a compromisso with no account never matches.
        /// The account must be non-null because its Id is read.
        /// </summary>
        public List<CompromissoDeFolhaDePagamentoEntity> ListaCompromissos(ContaAPagar contaAPagar)
        {
            var tb = Db.GetTable<CompromissoDeFolhaDePagamentoEntity>();

            var query = from compromisso in tb
                        where compromisso.IdContaAPagar == contaAPagar.Id
                        select compromisso;

            return query.ToList();
        }

        public List<FolhaDePagamentoBO> ListaFolhas(int idEmpresa, int ano, int mes)
        {
            // Year and month of DataDeReferencia are compared separately, so mes 12 returns the
            // company's sheets referenced on any day of December of that ano. The day and time are
            // ignored.
            var query = from folha in QueryFolhas
                        where folha.IdEmpresa == idEmpresa
                        && folha.DataDeReferencia.Year == ano
                        && folha.DataDeReferencia.Month == mes
                        select folha;

            return query.ToList();
        }

        public List<FolhaDePagamentoBO> ListaFolhas(IEnumerable<int> idsFolhas)
        {
            // Contains on the id list becomes a membership filter in the query. Ids with no row
            // are simply absent from the result, and an empty list yields an empty result.
            var query = from folha in QueryFolhas
                        where idsFolhas.Contains(folha.Id)
                        select folha;

            return query.ToList();
        }

        public FolhaDePagamentoBO ConsultaFolha(int idFolha)
        {
            // A missing header returns null before any child query runs.
            var folha = (from f in QueryFolhas
                         where f.Id == idFolha
                         select f).FirstOrDefault();

            if (folha == null)
                return null;

            // Each child set is read by its own query and ordered by Id, so repeated calls list
            // the children in the same order.
            var proventos = from p in QueryProventos
                            where p.IdFolha == idFolha
                            orderby p.Id
                            select p;

            var descontos = from p in QueryDescontos
                            where p.IdFolha == idFolha
                            orderby p.Id
                            select p;

            var tributos = from p in QueryTributos
                           where p.IdFolha == idFolha
                           orderby p.Id
                           select p;

            var itens = from p in QueryItens
                        where p.IdFolha == idFolha
                        orderby p.Id
                        select p;

            var compromissos = from p in QueryCompromissos
                               where p.IdFolha == idFolha
                               orderby p.Id
                               select p;

            // Each of the five child queries runs here, at its ToList, so each Adiciona method
            // receives a fully loaded list.
            folha.AdicionaProventos(proventos.ToList());
            folha.AdicionaDescontos(descontos.ToList());
            folha.AdicionaTributos(tributos.ToList());
            folha.AdicionaItens(itens.ToList());
            folha.AdicionaCompromissos(compromissos.ToList());

            return folha;
        }

        /// <summary>
        /// The header is adapted before the five child sets are reconciled. Nothing is submitted
        /// here, so an exception part-way leaves the earlier work queued in the context.
        /// </summary>
        public void SalvaFolha(FolhaDePagamentoBO folha)
        {
            salvaFolha(folha);
            salvaProventos(folha);
            salvaDescontos(folha);
            salvaTributos(folha);
            salvaItens(folha);
            salvaCompromissos(folha);
        }

        /// <summary>
        /// Each sheet goes through the same sequence as SalvaFolha. A failure on one sheet stops
        /// the loop, and the sheets before it stay queued.
        /// </summary>
        public void SalvaFolhas(IEnumerable<FolhaDePagamentoBO> folhas)
        {
            foreach (var folha in folhas)
            {
                salvaFolha(folha);
                salvaProventos(folha);
                salvaDescontos(folha);
                salvaTributos(folha);
                salvaItens(folha);
                salvaCompromissos(folha);
            }
        }

        /// <summary>
        /// Only header fields of sheets that are already stored are updated, and child collections
        /// are not touched. All headers are loaded in one query and indexed by Id, so folhas is
        /// enumerated twice and should be a repeatable sequence.
        /// </summary>
        public void UpdateRootObjects(IEnumerable<FolhaDePagamentoBO> folhas)
        {
            var tb = Db.GetTable<FolhaDePagamentoEntity>();

            var ids = folhas.Select(f => f.Id).ToList();

            var folhasDic = tb.Where(f => ids.Contains(f.Id)).ToDictionary(f => f.Id);

            foreach (var folha in folhas)
            {
                // A sheet missing from the table throws, after every sheet before it in the
                // sequence has already been adapted. A duplicated Id is adapted twice, and the
                // later object's values win.
                if (!folhasDic.ContainsKey(folha.Id))
                    throw new System.Exception(string.Format("Folha {0} não encontrada!", folha.Id));

                var entity = folhasDic[folha.Id];
                adapta(folha, entity);
            }
        }

        /// <summary>
        /// Payable accounts are adjusted first, while the sheets' compromisso rows can still be
        /// read by IdFolha. Only then are the headers queued for deletion.
        /// </summary>
        public void ExcluiFolhas(IEnumerable<int> idsFolhas)
        {
            excluiContasAPagar(idsFolhas);
            excluiFolhas(idsFolhas);
        }

        private void salvaFolha(FolhaDePagamentoBO folha)
        {
            // An Id of 0 creates and queues a new row; otherwise the stored row must exist or the
            // method throws. In both cases the row's PropertyChanged is routed to the business
            // object's EntityChanged handler.
            if (folha.Id == 0)
            {
                var folhaEntity = new FolhaDePagamentoEntity();
                adapta(folha, folhaEntity);
                folhaEntity.PropertyChanged += folha.EntityChanged;
                Db.GetTable<FolhaDePagamentoEntity>().InsertOnSubmit(folhaEntity);
            }
            else
            {
                var folhaEntity = (from f in Db.GetTable<FolhaDePagamentoEntity>().Cast<FolhaDePagamentoEntity>() where f.Id == folha.Id select f).FirstOrDefault();

                if (folhaEntity == null)
                    throw new System.Exception("Folha não encontrada!");

                adapta(folha, folhaEntity);
                folhaEntity.PropertyChanged += folha.EntityChanged;
            }
        }

        /// <summary>
        /// Stored earnings rows of the sheet are reconciled with folha.Proventos by Id. For
        /// example, stored rows 4, 5 and 6 against a business list holding 5 and a new entry with
        /// Id 0 give an update of 5, an insert of the new entry, and deletes of 4 and 6.
        /// </summary>
        private void salvaProventos(FolhaDePagamentoBO folha)
        {
            var tb = Db.GetTable<ProventoEmFolhaDePagamentoEntity>();

            // A new sheet has no stored rows, so the dictionary starts empty and any child with a
            // nonzero Id throws below.
            var proventosEntity = folha.Id == 0
                ? new Dictionary<int, ProventoEmFolhaDePagamentoEntity>()
                : (from p in tb
                   where p.IdFolha == folha.Id
                   select p).ToDictionary(p => p.Id);

            foreach (var provento in folha.Proventos)
            {
                if (provento.Id == 0)
                {
                    var proventoEntity = new ProventoEmFolhaDePagamentoEntity();
                    adapta(provento, proventoEntity);
                    // New children are wired in both directions: entity changes reach the business
                    // object, and business-object changes reach the entity's BOChanged.
                    proventoEntity.PropertyChanged += provento.EntityChanged;
                    provento.PropertyChanged += proventoEntity.BOChanged;

                    tb.InsertOnSubmit(proventoEntity);
                }
                else
                {
                    if(!proventosEntity.ContainsKey(provento.Id))
                        throw new System.Exception("Provento não encontrado!");

                    var proventoEntity = proventosEntity[provento.Id];
                    // Removing each matched row leaves in the dictionary only the rows the
                    // business object no longer lists, and those become the deletes below. A child
                    // Id repeated in the list throws on its second occurrence, because its row has
                    // already been removed.
                    proventosEntity.Remove(provento.Id);

                    adapta(provento, proventoEntity);
                    proventoEntity.PropertyChanged += provento.EntityChanged;
                }
            }

            // Leftover rows are queued for deletion, so an empty Proventos list deletes every
            // stored earnings row of the sheet.
            if (proventosEntity.Values.Any())
                tb.DeleteAllOnSubmit(proventosEntity.Values);
        }

        /// <summary>
        /// This applies the same reconciliation as salvaProventos to folha.Descontos and the
        /// deductions table. A nonzero Id with no stored row throws, and stored rows left unmatched
        /// are deleted.
        /// </summary>
        private void salvaDescontos(FolhaDePagamentoBO folha)
        {
            var tb = Db.GetTable<DescontoEmFolhaDePagamentoEntity>();

            var descontosEntity = folha.Id == 0
                ? new Dictionary<int, DescontoEmFolhaDePagamentoEntity>()
                : (from p in tb
                   where p.IdFolha == folha.Id
                   select p).ToDictionary(p => p.Id);

            foreach (var desconto in folha.Descontos)
            {
                if (desconto.Id == 0)
                {
                    var descontoEntity = new DescontoEmFolhaDePagamentoEntity();
                    adapta(desconto, descontoEntity);
                    descontoEntity.PropertyChanged += desconto.EntityChanged;
                    desconto.PropertyChanged += descontoEntity.BOChanged;
                    tb.InsertOnSubmit(descontoEntity);
                }
                else
                {
                    if (!descontosEntity.ContainsKey(desconto.Id))
                        throw new System.Exception("Desconto não encontrado!");

                    var descontoEntity = descontosEntity[desconto.Id];
                    descontosEntity.Remove(desconto.Id);

                    adapta(desconto, descontoEntity);
                    descontoEntity.PropertyChanged += desconto.EntityChanged;
                }
            }

            if (descontosEntity.Values.Any())
                tb.DeleteAllOnSubmit(descontosEntity.Values);
        }

        /// <summary>
        /// This applies the same reconciliation to folha.Tributos and the taxes table, including
        /// the throw on unknown Ids and the deletion of leftovers.
        /// </summary>
        private void salvaTributos(FolhaDePagamentoBO folha)
        {
            var tb = Db.GetTable<TributoEmFolhaDePagamentoEntity>();

            var tributosEntity = folha.Id == 0
                ? new Dictionary<int, TributoEmFolhaDePagamentoEntity>()
                : (from p in tb
                   where p.IdFolha == folha.Id
                   select p).ToDictionary(p => p.Id);

            foreach (var tributo in folha.Tributos)
            {
                if (tributo.Id == 0)
                {
                    var tributoEntity = new TributoEmFolhaDePagamentoEntity();
                    adapta(tributo, tributoEntity);
                    tributoEntity.PropertyChanged += tributo.EntityChanged;
                    tributo.PropertyChanged += tributoEntity.BOChanged;
                    tb.InsertOnSubmit(tributoEntity);
                }
                else
                {
                    if (!tributosEntity.ContainsKey(tributo.Id))
                        throw new System.Exception("Tributo não encontrado!");

                    var tributoEntity = tributosEntity[tributo.Id];
                    tributosEntity.Remove(tributo.Id);

                    adapta(tributo, tributoEntity);
                    tributoEntity.PropertyChanged += tributo.EntityChanged;
                }
            }

            if (tributosEntity.Values.Any())
                tb.DeleteAllOnSubmit(tributosEntity.Values);
        }

        /// <summary>
        /// This applies the same reconciliation to folha.Itens and the items table. Natureza and
        /// IdContaContabil are copied along with the value.
        /// </summary>
        private void salvaItens(FolhaDePagamentoBO folha)
        {
            var tb = Db.GetTable<ItemDeFolhaDePagamentoEntity>();

            var itensEntity = folha.Id == 0
                ? new Dictionary<int, ItemDeFolhaDePagamentoEntity>()
                : (from p in tb
                   where p.IdFolha == folha.Id
                   select p).ToDictionary(p => p.Id);

            foreach (var item in folha.Itens)
            {
                if (item.Id == 0)
                {
                    var itemEntity = new ItemDeFolhaDePagamentoEntity();
                    adapta(item, itemEntity);
                    itemEntity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += itemEntity.BOChanged;
                    tb.InsertOnSubmit(itemEntity);
                }
                else
                {
                    if (!itensEntity.ContainsKey(item.Id))
                        throw new System.Exception("Item de folha não encontrado!");

                    var itemEntity = itensEntity[item.Id];
                    itensEntity.Remove(item.Id);

                    adapta(item, itemEntity);
                    itemEntity.PropertyChanged += item.EntityChanged;
                }
            }

            if (itensEntity.Values.Any())
                tb.DeleteAllOnSubmit(itensEntity.Values);
        }

        /// <summary>
        /// Compromisso rows are reconciled the same way. Deleting a leftover row here only queues
        /// that row and changes nothing on the payable account it points to.
        /// </summary>
        private void salvaCompromissos(FolhaDePagamentoBO folha)
        {
            var tb = Db.GetTable<CompromissoDeFolhaDePagamentoEntity>();

            var compromissosEntity = folha.Id == 0
                ? new Dictionary<int, CompromissoDeFolhaDePagamentoEntity>()
                : (from p in tb
                   where p.IdFolha == folha.Id
                   select p).ToDictionary(p => p.Id);

            foreach (var compromisso in folha.Compromissos)
            {
                if (compromisso.Id == 0)
                {
                    var compromissoEntity = new CompromissoDeFolhaDePagamentoEntity();
                    adapta(compromisso, compromissoEntity);
                    compromissoEntity.PropertyChanged += compromisso.EntityChanged;
                    compromisso.PropertyChanged += compromissoEntity.BOChanged;
                    tb.InsertOnSubmit(compromissoEntity);
                }
                else
                {
                    if (!compromissosEntity.ContainsKey(compromisso.Id))
                        throw new System.Exception("Compromisso não encontrado!");

                    var compromissoEntity = compromissosEntity[compromisso.Id];
                    compromissosEntity.Remove(compromisso.Id);

                    adapta(compromisso, compromissoEntity);
                    compromissoEntity.PropertyChanged += compromisso.EntityChanged;
                }
            }

            if (compromissosEntity.Values.Any())
                tb.DeleteAllOnSubmit(compromissosEntity.Values);
        }

        /// <summary>
        /// This throws only when none of the ids exist; otherwise the rows that were found are
        /// queued and the missing ids are ignored. Child rows are not deleted by this method.
        /// </summary>
        private void excluiFolhas(IEnumerable<int> idsFolhas)
        {
            var tb = Db.GetTable<FolhaDePagamentoEntity>();

            var query = from f in Db.GetTable<FolhaDePagamentoEntity>() where idsFolhas.Contains(f.Id) select f;

            var folhas = query.ToList();

            if (!folhas.Any())
                throw new System.Exception("Folha(s) não encontrada(s)!");

            tb.DeleteAllOnSubmit(folhas);
        }

        private void excluiContasAPagar(IEnumerable<int> idsFolhas)
        {
            var tbCompromissos = Db.GetTable<CompromissoDeFolhaDePagamentoEntity>();

            // Only compromissos that point to a payable account matter here, and the null check
            // makes the .Value calls below safe.
            var query = from c in tbCompromissos where idsFolhas.Contains(c.IdFolha) && c.IdContaAPagar != null select c;

            var compromissos = query.ToList();

            // Distinct keeps each account once, even when several compromissos share it.
            var idsContasAPagar = compromissos.Select(c => c.IdContaAPagar.Value).Distinct().ToList();

            ContaAPagarDAO dao = new ContaAPagarDAO();
            // The accounts are keyed by Id, so Lista must not return the same Id twice, or
            // ToDictionary throws.
            var dic = dao.Lista(idsContasAPagar).ToDictionary(c => c.Id);

            foreach (var compromisso in compromissos)
            {
                // Compromissos whose account the DAO did not return are skipped.
                if (!dic.ContainsKey(compromisso.IdContaAPagar.Value))
                    continue;

                var contaAPagar = dic[compromisso.IdContaAPagar.Value];

                // Each linked compromisso's Valor is taken off both the principal and the total.
                // For example, an account with ValorPrincipal 500 and Valor 520, reached by
                // compromissos of 300 and 200, ends with ValorPrincipal 0 and Valor 20.
                contaAPagar.ValorPrincipal -= compromisso.Valor;
                contaAPagar.Valor -= compromisso.Valor;
            }

            // An account is deleted only when its principal is fully consumed (zero or below) and
            // ValorPago is zero. In the example above it is deleted, but with ValorPago 50 it is
            // kept, with the reduced amounts set on the object.
            var contasParaExcluir = dic.Values.Where(c => c.ValorPrincipal <= 0 && c.ValorPago == 0).ToList();

            if (!contasParaExcluir.Any())
                return;

            // The deletion is queued on the ContaAPagar table of the same Db context that holds
            // the payroll tables.
            Db.GetTable<ContaAPagar>().DeleteAllOnSubmit(contasParaExcluir);
        }

        /// <summary>
        /// Every header field except Id is copied onto the row, so a new row keeps its default Id
        /// and a stored row keeps its own. TimeStamp goes through the inherited Copia rather than a
        /// plain assignment.
        /// </summary>
        private void adapta(FolhaDePagamentoBO folha, FolhaDePagamentoEntity entity)
        {
            entity.Categoria = folha.Categoria;
            entity.ContemProventos = folha.ContemProventos;
            entity.DataDeReferencia = folha.DataDeReferencia;
            entity.DataDeLancamento = folha.DataDeLancamento;
            entity.Historico = folha.Historico;
            entity.IdCentroDeCusto = folha.IdCentroDeCusto;
            entity.IdEmpresa = folha.IdEmpresa;
            entity.IdAnoAgricola = folha.IdAnoAgricola;
            entity.IdFuncionario = folha.IdFuncionario;
            entity.IdImovelRural = folha.IdImovel;
            entity.IsConferida = folha.IsConferida;
            entity.MatriculaCEI = folha.MatriculaCEI;
            entity.ValorTotalLiquido = folha.ValorTotalLiquido;
            Copia(folha.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// The child adapters copy IdFolha from the business object, so a row's parent link is
        /// whatever the business object holds, and Id is again left alone.
        /// </summary>
        private void adapta(FolhaDePagamentoBO.Provento provento, ProventoEmFolhaDePagamentoEntity entity)
        {
            entity.IdFolha = provento.IdFolha;
            entity.IdEvento = provento.IdEvento;
            entity.Valor = provento.Valor;
            Copia(provento.TimeStamp, entity.TimeStamp);
        }

        private void adapta(FolhaDePagamentoBO.Desconto desconto, DescontoEmFolhaDePagamentoEntity entity)
        {
            entity.IdFolha = desconto.IdFolha;
            entity.IdEvento = desconto.IdEvento;
            entity.Valor = desconto.Valor;
            Copia(desconto.TimeStamp, entity.TimeStamp);
        }

        private void adapta(FolhaDePagamentoBO.Tributo tributo, TributoEmFolhaDePagamentoEntity entity)
        {
            entity.IdFolha = tributo.IdFolha;
            entity.IdEvento = tributo.IdEvento;
            entity.Valor = tributo.Valor;
            Copia(tributo.TimeStamp, entity.TimeStamp);
        }

        private void adapta(FolhaDePagamentoBO.Item item, ItemDeFolhaDePagamentoEntity entity)
        {
            entity.IdFolha = item.IdFolha;
            entity.IdContaContabil = item.IdContaContabil;
            entity.Natureza = item.Natureza;
            entity.Valor = item.Valor;
            Copia(item.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// IdContaAPagar is copied here as well, and both ListaCompromissos and excluiContasAPagar
        /// use it to tie the row to a payable account.
        /// </summary>
        private void adapta(FolhaDePagamentoBO.Compromisso compromisso, CompromissoDeFolhaDePagamentoEntity entity)
        {
            entity.IdFolha = compromisso.IdFolha;
            entity.IdContaAPagar = compromisso.IdContaAPagar;
            entity.IdContaContabil = compromisso.IdContaContabil;
            entity.IdFornecedor = compromisso.IdFornecedor;
            entity.Valor = compromisso.Valor;
            entity.Vencimento = compromisso.Vencimento;
            Copia(compromisso.TimeStamp, entity.TimeStamp);
        }
    }
}
