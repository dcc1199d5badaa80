/*
 * Loads and saves service orders and their child rows (fields, inputs, machines, operators and
 * time entries) through a LINQ to SQL data context, converting between table entities and
 * OrdemDeServicoBO objects. Private query properties build deferred projections from the tables
 * into business objects, and the read methods add filters to them and attach each order's child
 * lists. The write methods copy business-object fields onto new or tracked entities through the
 * adapta overloads and queue inserts or deletes, which reach the database only when the context
 * submits; the two authorization methods submit on their own. Throughout, an Id of 0 marks a
 * record not yet stored.
 */
using DataAccess.Entity;
using Domain.ControleAgricola;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class OrdemDeServicoRepository : RepositoryBase, IOrdemDeServicoRepository
    {
        #region Consultas parciais

        /// <summary>
        /// Deferred query of orders joined to their material-requisition links; nothing runs until
        /// a caller filters and enumerates it, so the caller's Where becomes part of the SQL.
        /// </summary>
        private IQueryable<OrdemDeServicoBO> QueryOrdens
        {
            get
            {
                var ordens = Db.GetTable<OrdemDeServicoEntity>();
                // View rows linking an order to a material requisition, matched to orders by
                // IdOrdem.
                var vinculosRequisicao = Db.GetTable<DBView.VinculoOrdemDeServicoRequisicaoDeMaterialView>();

                // GroupJoin followed by SelectMany over DefaultIfEmpty is a left outer join: an
                // order with no link gives one row with a null requisition id, and an order with
                // two links gives two rows that differ only in IdRequisicaoDeMaterial.
                return ordens.GroupJoin(
                    vinculosRequisicao,
                    ordem => ordem.Id,
                    vinculoRequisicao => vinculoRequisicao.IdOrdem,
                    (ordem, vinculosRequisicao) => new { ordem, vinculosRequisicao }
                    )
                    .SelectMany(
                    h => h.vinculosRequisicao.DefaultIfEmpty(),
                    (h, vinculoRequisicao) => new OrdemDeServicoBO()
                    {
                        AreaTotal = h.ordem.AreaTotal,
                        CapacidadeDoTanque = h.ordem.CapacidadeDoTanque,
                        DataCancelamento = h.ordem.DataCancelamento,
                        DataDeEmissao = h.ordem.DataDeEmissao,
                        DataExecucaoFinal = h.ordem.DataExecucaoFinal,
                        DataExecucaoInicial = h.ordem.DataExecucaoInicial,
                        DataLiquidacao = h.ordem.DataLiquidacao,
                        Id = h.ordem.Id,
                        IdAnoAgricola = h.ordem.IdAnoAgricola,
                        IdAutorizacaoDePagamento = h.ordem.IdAutorizacaoDePagamento,
                        IdContratoDeServico = h.ordem.IdContratoDeServico,
                        IdCultura = h.ordem.IdCultura,
                        IdFazenda = h.ordem.IdFazenda,
                        IdOperacaoAgricola = h.ordem.IdOperacaoAgricola,
                        IdRequisicaoDeMaterial = (int?)vinculoRequisicao.IdRequisicao,
                        IdUsuario = h.ordem.IdUsuario,
                        MotivoCancelamento = h.ordem.MotivoCancelamento,
                        Numero = h.ordem.Numero,
                        NumeroDeTanques = h.ordem.NumerodeTanques,
                        Observacao = h.ordem.Observacao,
                        QuantidadeDeAgua = h.ordem.QuantidadeDeAgua,
                        QuantidadeDeLavouras = h.ordem.QuantidadeDeLavouras,
                        Safra = h.ordem.Safra,
                        Situacao = h.ordem.Situacao,
                        TimeStamp = h.ordem.TimeStamp,
                        ValorPorHa = h.ordem.ValorPorHa,
                        Vazao = h.ordem.Vazao,
                        UmidadeRelativa = h.ordem.UmidadeRelativa,
                        Temperatura = h.ordem.Temperatura,
                        VelocidadeDoVento = h.ordem.VelocidadeDoVento
                    }
                );
            }
        }

        /// <summary>
        /// Deferred projection of an order's field rows into LavouraAlvo objects, one per row with
        /// no joins.
        /// </summary>
        private IQueryable<OrdemDeServicoBO.LavouraAlvo> QueryLavouras
        {
            get
            {
                var lavourasDeOrdem = Db.GetTable<LavouraDeOrdemDeServicoEntity>();

                return lavourasDeOrdem.Select(
                    lavouraDeOrdem => new OrdemDeServicoBO.LavouraAlvo()
                    {
                        Area = lavouraDeOrdem.Area,
                        Id = lavouraDeOrdem.Id,
                        IdLavoura = lavouraDeOrdem.IdLavoura,
                        IdOrdemDeServico = lavouraDeOrdem.IdOrdemDeServico,
                        Sequencia = lavouraDeOrdem.Sequencia,
                        TimeStamp = lavouraDeOrdem.TimeStamp
                    }
                    );
            }
        }

        /// <summary>
        /// Deferred query of planned inputs, left-joined to the withdrawal view to carry quantities
        /// and values already taken out of stock.
        /// </summary>
        private IQueryable<OrdemDeServicoBO.Insumo> QueryInsumos
        {
            get
            {
                var insumosDeOrdem = Db.GetTable<InsumoDeOrdemDeServicoEntity>();
                var retiradasDeInsumo = Db.GetTable<DBView.RetiradaDeInsumoDBView>();

                // The join key pairs order and stock item; the anonymous types match only because
                // both sides use the same property names in the same order.
                return insumosDeOrdem.GroupJoin(
                    retiradasDeInsumo,
                    insumo => new { insumo.IdOrdemDeServico, insumo.IdItemDeEstoque },
                    retirada => new { retirada.IdOrdemDeServico, retirada.IdItemDeEstoque },
                    (insumo, retiradas) => new { insumo, retiradas }
                    )
                    .SelectMany(
                    h => h.retiradas.DefaultIfEmpty(),
                    (h, retirada) => new OrdemDeServicoBO.Insumo()
                    {
                        Dose = h.insumo.Dose,
                        DosePorTanque = h.insumo.DosePorTanque,
                        Id = h.insumo.Id,
                        IdItemDeEstoque = h.insumo.IdItemDeEstoque,
                        IdOrdemDeServico = h.insumo.IdOrdemDeServico,
                        QuantidadeTotal = h.insumo.QuantidadeTotal,
                        QuantidadeRetirada = retirada.QuantidadeRetirada,
                        QuantidadeDevolvida = retirada.QuantidadeDevolvida,
                        ValorRetirado = retirada.ValorRetirado,
                        ValorDevolvido = retirada.ValorDevolvido,
                        TimeStamp = h.insumo.TimeStamp
                    }
                    );
            }
        }

        /// <summary>
        /// Deferred projection of the machines assigned to orders, one object per row.
        /// </summary>
        private IQueryable<OrdemDeServicoBO.Maquina> QueryMaquinas
        {
            get
            {
                var maquinasDeOrdem = Db.GetTable<MaquinaDeOrdemDeServicoEntity>();

                return maquinasDeOrdem.Select(
                    maquinaDeOrdem => new OrdemDeServicoBO.Maquina()
                    {
                        Id = maquinaDeOrdem.Id,
                        IdOrdemDeServico = maquinaDeOrdem.IdOrdemDeServico,
                        IdItemDeImobilizado = maquinaDeOrdem.IdItemDeImobilizado,
                        TimeStamp = maquinaDeOrdem.TimeStamp
                    }
                    );
            }
        }

        /// <summary>
        /// Deferred projection of the operators assigned to orders, one object per row.
        /// </summary>
        private IQueryable<OrdemDeServicoBO.Operador> QueryOperadores
        {
            get
            {
                var operadoresDeOrdem = Db.GetTable<OperadorDeOrdemDeServicoEntity>();

                return operadoresDeOrdem.Select(
                    operadorDeOrdem => new OrdemDeServicoBO.Operador()
                    {
                        Id = operadorDeOrdem.Id,
                        IdOrdemDeServico = operadorDeOrdem.IdOrdemDeServico,
                        IdOperador = operadorDeOrdem.IdOperador,
                        TimeStamp = operadorDeOrdem.TimeStamp
                    }
                    );
            }
        }

        /// <summary>
        /// Deferred projection of time entries (dates, hour meters, area done, fuel) for orders.
        /// </summary>
        private IQueryable<OrdemDeServicoBO.Apontamento> QueryApontamentos
        {
            get
            {
                var apontamentosDeOrdem = Db.GetTable<ApontamentoDeOrdemDeServicoEntity>();

                return apontamentosDeOrdem.Select(
                    apontamento => new OrdemDeServicoBO.Apontamento()
                    {
                        AreaRealizada = apontamento.AreaRealizada,
                        DataEHoraInicio = apontamento.DataEHoraInicio,
                        DataEHoraTermino = apontamento.DataEHoraTermino,
                        HorasTrabalhadas = apontamento.HorasTrabalhadas,
                        HorimetroFinal = apontamento.HorimetroFinal,
                        HorimetroInicial = apontamento.HorimetroInicial,
                        Id = apontamento.Id,
                        IdImplemento1 = apontamento.IdImplemento1,
                        IdImplemento2 = apontamento.IdImplemento2,
                        IdLavoura = apontamento.IdLavoura,
                        IdMaquina = apontamento.IdMaquina,
                        IdOperador = apontamento.IdOperador,
                        IdOrdemDeServico = apontamento.IdOrdemDeServico,
                        Observacoes = apontamento.Observacoes,
                        PercentagemRealizada = apontamento.PercentagemRealizada,
                        TimeStamp = apontamento.TimeStamp,
                        QuantidadeDeCombustivel = apontamento.QuantidadeDeCombustivel,
                        IdCombustivel = apontamento.IdCombustivel,
                        IdLocalDeAbastecimento = apontamento.IdLocalDeAbastecimento
                    }
                    );
            }
        }
        #endregion

        #region Leitura de entities

        /// <summary>
        /// Loads several orders with all their children using six queries in total, one per
        /// collection, rather than one query per order; an empty id list yields an empty list.
        /// </summary>
        public List<OrdemDeServicoBO> ListaOrdens(IEnumerable<int> idsOrdens)
        {
            // Contains on the id list is translated to an IN filter, and the same list is
            // enumerated again by each query below.
            var ordens = QueryOrdens.Where(o => idsOrdens.Contains(o.Id)).ToList();
            // ToLookup groups each child set by order id in memory so the loop below can pick each
            // order's rows without more queries.
            var todasLavouras = QueryLavouras.Where(l => idsOrdens.Contains(l.IdOrdemDeServico))
                .ToLookup(l => l.IdOrdemDeServico);

            var todosInsumos = QueryInsumos.Where(i => idsOrdens.Contains(i.IdOrdemDeServico))
                .ToLookup(i => i.IdOrdemDeServico);

            var todasMaquinas = QueryMaquinas.Where(m => idsOrdens.Contains(m.IdOrdemDeServico))
                .ToLookup(i => i.IdOrdemDeServico);

            var todosOperadores = QueryOperadores.Where(m => idsOrdens.Contains(m.IdOrdemDeServico))
                .ToLookup(i => i.IdOrdemDeServico);

            var todosApontamentos = QueryApontamentos.Where(a => idsOrdens.Contains(a.IdOrdemDeServico))
                .ToLookup(a => a.IdOrdemDeServico);

            // Indexing a lookup with an id that has no rows returns an empty sequence, so orders
            // without children get empty lists rather than null.
            foreach (var ordem in ordens)
            {
                ordem.AdicionaLavouras(todasLavouras[ordem.Id].ToList());
                ordem.AdicionaInsumos(todosInsumos[ordem.Id].ToList());
                // Machines, operators and time entries are sorted by Id here; fields and inputs
                // keep the order the database returned.
                ordem.AdicionaMaquinas(todasMaquinas[ordem.Id].OrderBy(m => m.Id).ToList());
                ordem.AdicionaOperadores(todosOperadores[ordem.Id].OrderBy(o => o.Id).ToList());
                ordem.AdicionaApontamentos(todosApontamentos[ordem.Id].OrderBy(o => o.Id).ToList());
            }
            return ordens;
        }

        /// <summary>
        /// Returns the requested time entries sorted by Id; ids with no row are skipped.
        /// </summary>
        public List<OrdemDeServicoBO.Apontamento> ListaApontamentos(IEnumerable<int> idsApontamentos)
        {
            var apontamentos = QueryApontamentos.Where(apontamento => idsApontamentos.Contains(apontamento.Id)).OrderBy(apontamento => apontamento.Id);

            return apontamentos.ToList();
        }

        /// <summary>
        /// Loads one order and its five child collections with six separate queries; returns null
        /// when no order has that id.
        /// </summary>
        public OrdemDeServicoBO ConsultaOrdem(int idOrdem)
        {
            // FirstOrDefault keeps only one row even if the requisition join produced several for
            // this order.
            var ordem = QueryOrdens.FirstOrDefault(o => o.Id == idOrdem);
            if (ordem == null) return null;
            ordem.AdicionaLavouras(QueryLavouras.Where(l => l.IdOrdemDeServico == idOrdem).ToList());
            ordem.AdicionaInsumos(QueryInsumos.Where(i => i.IdOrdemDeServico == idOrdem).ToList());
            ordem.AdicionaMaquinas(QueryMaquinas.Where(m => m.IdOrdemDeServico == idOrdem).OrderBy(m => m.Id).ToList());
            ordem.AdicionaOperadores(QueryOperadores.Where(o => o.IdOrdemDeServico == idOrdem).OrderBy(o => o.Id).ToList());
            ordem.AdicionaApontamentos(QueryApontamentos.Where(a => a.IdOrdemDeServico == idOrdem).OrderBy(a => a.Id).ToList());
            return ordem;
        }

        /// <summary>
        /// Returns the time entry with that id, or null when none exists.
        /// </summary>
        public OrdemDeServicoBO.Apontamento ConsultaApontamento(int idApontamento)
        {
            return QueryApontamentos.FirstOrDefault(a => a.Id == idApontamento);
        }

        #endregion

        #region Persistência

        /// <summary>
        /// Writes the order first and then each child collection in a fixed order, all through the
        /// same context.
        /// </summary>
        public void SalvaOrdem(OrdemDeServicoBO ordem)
        {
            salvaOrdem(ordem);
            salvaLavouras(ordem);
            salvaInsumos(ordem);
            salvaMaquinas(ordem);
            salvaOperadores(ordem);
            salvaApontamentos(ordem);
        }

        /// <summary>
        /// Saves one time entry on its own: Id 0 queues an insert, any other Id updates the tracked
        /// entity and throws when that row no longer exists.
        /// </summary>
        public void SalvaApontamento(OrdemDeServicoBO.Apontamento apontamento)
        {
            var apontamentos = Db.GetTable<ApontamentoDeOrdemDeServicoEntity>();

            if (apontamento.Id == 0)
            {
                var apontamentoEntity = new ApontamentoDeOrdemDeServicoEntity();
                adapta(apontamento, apontamentoEntity);
                // adapta already subscribes EntityChanged on this entity, and this line adds the
                // handler once more.
                apontamentoEntity.PropertyChanged += apontamento.EntityChanged;
                // The insert is only queued; the row and its generated key appear after the
                // context submits.
                apontamentos.InsertOnSubmit(apontamentoEntity);
            }
            else
            {
                // Loading the entity through the context makes it tracked, so the field changes
                // made by adapta are written on the next submit.
                var entity = apontamentos.Cast<ApontamentoDeOrdemDeServicoEntity>().Where(a => a.Id == apontamento.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Apontamento não encontrado");
                adapta(apontamento, entity);
                entity.PropertyChanged += apontamento.EntityChanged;
            }
        }

        /// <summary>
        /// Queues deletion of every order whose id is in the list; ids that match no row are
        /// ignored, and nothing is removed until the context submits.
        /// </summary>
        public void ExcluiOrdens(IEnumerable<int> idsOrdens)
        {
            var ordens = Db.GetTable<OrdemDeServicoEntity>();
            // ToList runs the query now so DeleteAllOnSubmit receives loaded, tracked entities.
            var entitiesASeremExcluidas = ordens.Cast<OrdemDeServicoEntity>().Where(o => idsOrdens.Contains(o.Id)).ToList();
            ordens.DeleteAllOnSubmit(entitiesASeremExcluidas);
        }

        /// <summary>
        /// Queues deletion of the time entry with that id; the row is removed only when the context
        /// submits.
        /// </summary>
        public void ExcluiApontamento(int idApontamento)
        {
            var apontamentos = Db.GetTable<ApontamentoDeOrdemDeServicoEntity>();

            var apontamento = apontamentos.Cast<ApontamentoDeOrdemDeServicoEntity>().Where(a => a.Id == idApontamento).FirstOrDefault();
            apontamentos.DeleteOnSubmit(apontamento);
        }

        /// <summary>
        /// Queues deletion of all time entries in the id list; unknown ids are ignored.
        /// </summary>
        public void ExcluiApontamentos(IEnumerable<int> idsApontamentos)
        {
            var apontamentos = Db.GetTable<ApontamentoDeOrdemDeServicoEntity>();
            var entitiesASeremExcluidas = apontamentos.Cast<ApontamentoDeOrdemDeServicoEntity>().Where(a => idsApontamentos.Contains(a.Id)).ToList();
            apontamentos.DeleteAllOnSubmit(entitiesASeremExcluidas);
        }

        /// <summary>
        /// Marks every order listed in the authorization as paid by storing the authorization id
        /// and its date, then submits at once.
        /// </summary>
        public void VinculaAutorizacaoDePagamentoDeServicos(AutorizacaoDePagamentoDeServicosDTO autorizacao)
        {
            // Orders whose ids are in IdsOrigens but do not exist are simply absent from this list
            // and are skipped.
            var ordens = Db.GetTable<OrdemDeServicoEntity>().Where(o => autorizacao.IdsOrigens.Contains(o.Id)).ToList();

            foreach (var ordem in ordens)
            {
                // An order already settled or already tied to an authorization rejects the whole
                // call; since the submit comes after the loop, this submit does not run.
                if (ordem.DataLiquidacao.HasValue || ordem.IdAutorizacaoDePagamento.HasValue)
                    throw new Exception(String.Format("Ordem {0} já está com o pagamento autorizado!", ordem.Id));
                ordem.IdAutorizacaoDePagamento = autorizacao.Id;
                ordem.DataLiquidacao = autorizacao.Data;
            }

            // SubmitChanges writes every pending change on the context, including any queued by
            // earlier calls in the same unit of work.
            Db.SubmitChanges();
        }

        /// <summary>
        /// Undoes the authorization link: every order pointing at that authorization loses both the
        /// link and its settlement date, then the change is submitted.
        /// </summary>
        public void DesvinculaAutorizacaoDePagamentoDeServicos(int idAutorizacao)
        {
            // An authorization id with no orders gives an empty list, and the submit then writes
            // only whatever else is pending.
            var ordens = Db.GetTable<OrdemDeServicoEntity>().Where(o => o.IdAutorizacaoDePagamento == idAutorizacao).ToList();

            foreach (var ordem in ordens)
            {
                ordem.IdAutorizacaoDePagamento = null;
                ordem.DataLiquidacao = null;
            }

            Db.SubmitChanges();
        }

        /// <summary>
        /// Id 0 creates and queues a new order entity; otherwise the stored entity is loaded and
        /// overwritten, throwing when it is missing.
        /// </summary>
        private void salvaOrdem(OrdemDeServicoBO ordem)
        {
            var ordens = Db.GetTable<OrdemDeServicoEntity>();

            if (ordem.Id == 0)
            {
                var ordemEntity = new OrdemDeServicoEntity();
                adapta(ordem, ordemEntity);
                // Only queued here; the generated Id is known after the context submits.
                ordens.InsertOnSubmit(ordemEntity);
            }
            else
            {
                var entity = ordens.Cast<OrdemDeServicoEntity>().Where(o => o.Id == ordem.Id).FirstOrDefault();

                if (entity == null) throw new Exception("Ordem de serviço não encontrada!");

                adapta(ordem, entity);
            }
        }

        /// <summary>
        /// Copies the business object's editable fields onto the order entity; Id,
        /// IdAutorizacaoDePagamento and the requisition link are not written, so saving an order
        /// never changes its payment authorization.
        /// </summary>
        private void adapta(OrdemDeServicoBO bo, OrdemDeServicoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.AreaTotal = bo.AreaTotal;
            entity.CapacidadeDoTanque = bo.CapacidadeDoTanque;
            entity.DataCancelamento = bo.DataCancelamento;
            entity.DataDeEmissao = bo.DataDeEmissao;
            entity.DataExecucaoFinal = bo.DataExecucaoFinal;
            entity.DataExecucaoInicial = bo.DataExecucaoInicial;
            entity.DataLiquidacao = bo.DataLiquidacao;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdContratoDeServico = bo.IdContratoDeServico;
            entity.IdCultura = bo.IdCultura;
            entity.IdFazenda = bo.IdFazenda;
            entity.IdOperacaoAgricola = bo.IdOperacaoAgricola;
            entity.IdUsuario = bo.IdUsuario;
            entity.MotivoCancelamento = bo.MotivoCancelamento;
            entity.Numero = bo.Numero;
            entity.NumerodeTanques = bo.NumeroDeTanques;
            entity.Observacao = bo.Observacao;
            entity.QuantidadeDeAgua = bo.QuantidadeDeAgua;
            // The stored count is taken from the attached field list, not from the BO's own
            // QuantidadeDeLavouras; an order with 3 fields attached saves 3.
            entity.QuantidadeDeLavouras = bo.Lavouras.Count;
            entity.Safra = bo.Safra;
            entity.Situacao = bo.Situacao;
            entity.ValorPorHa = bo.ValorPorHa;
            entity.Vazao = bo.Vazao;
            entity.UmidadeRelativa = bo.UmidadeRelativa;
            entity.Temperatura = bo.Temperatura;
            entity.VelocidadeDoVento = bo.VelocidadeDoVento;
            // Only the entity-to-BO direction is wired for the order; the child overloads below
            // also subscribe the entity to the BO's changes.
            entity.PropertyChanged += bo.EntityChanged;
        }

        /// <summary>
        /// Copies a field row onto its entity and subscribes each side to the other's
        /// PropertyChanged; Id is left to the database.
        /// </summary>
        private void adapta(OrdemDeServicoBO.LavouraAlvo bo, LavouraDeOrdemDeServicoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Area = bo.Area;
            entity.IdLavoura = bo.IdLavoura;
            entity.Sequencia = bo.Sequencia;
            entity.IdOrdemDeServico = bo.IdOrdemDeServico;
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }

        /// <summary>
        /// Copies only the planned input fields; the withdrawal quantities and values come from the
        /// view and are never written back.
        /// </summary>
        private void adapta(OrdemDeServicoBO.Insumo bo, InsumoDeOrdemDeServicoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.IdOrdemDeServico = bo.IdOrdemDeServico;
            entity.Dose = bo.Dose;
            entity.DosePorTanque = bo.DosePorTanque;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.QuantidadeTotal = bo.QuantidadeTotal;
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }

        /// <summary>
        /// Unlike the field and input overloads, this one also copies Id, so a new machine row
        /// carries Id 0 into its entity.
        /// </summary>
        private void adapta(OrdemDeServicoBO.Maquina bo, MaquinaDeOrdemDeServicoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Id = bo.Id;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.IdOrdemDeServico = bo.IdOrdemDeServico;
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }

        /// <summary>
        /// Copies Id, operator and order onto the entity and wires change notifications both ways.
        /// </summary>
        private void adapta(OrdemDeServicoBO.Operador bo, OperadorDeOrdemDeServicoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Id = bo.Id;
            entity.IdOperador = bo.IdOperador;
            entity.IdOrdemDeServico = bo.IdOrdemDeServico;
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }

        /// <summary>
        /// Copies every stored field of a time entry, including Id and the fuel fields, and wires
        /// change notifications both ways; a new entry carries Id 0.
        /// </summary>
        private void adapta(OrdemDeServicoBO.Apontamento bo, ApontamentoDeOrdemDeServicoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Id = bo.Id;
            entity.IdOrdemDeServico = bo.IdOrdemDeServico;
            entity.AreaRealizada = bo.AreaRealizada;
            entity.DataEHoraInicio = bo.DataEHoraInicio;
            entity.DataEHoraTermino = bo.DataEHoraTermino;
            entity.HorasTrabalhadas = bo.HorasTrabalhadas;
            entity.HorimetroFinal = bo.HorimetroFinal;
            entity.HorimetroInicial = bo.HorimetroInicial;
            entity.IdImplemento1 = bo.IdImplemento1;
            entity.IdImplemento2 = bo.IdImplemento2;
            entity.IdLavoura = bo.IdLavoura;
            entity.IdMaquina = bo.IdMaquina;
            entity.IdOperador = bo.IdOperador;
            entity.Observacoes = bo.Observacoes;
            entity.PercentagemRealizada = bo.PercentagemRealizada;
            entity.IdCombustivel = bo.IdCombustivel;
            entity.IdLocalDeAbastecimento = bo.IdLocalDeAbastecimento;
            entity.QuantidadeDeCombustivel = bo.QuantidadeDeCombustivel;
            entity.PropertyChanged += bo.EntityChanged;
            bo.PropertyChanged += entity.BOChanged;
        }
        #endregion
    }
}
