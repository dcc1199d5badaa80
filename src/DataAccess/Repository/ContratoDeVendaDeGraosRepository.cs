/*
 * Reads and writes grain sales contracts and their child rows (deliveries, installments and linked
 * purchases) through the LINQ to SQL context exposed as Db. Private query properties project each
 * table or view into business objects. Consulta builds a contract from those projections, while
 * the two Lista methods read shipped and confirmed loads from database views on their own. Salva
 * syncs the contract first and then each child collection, matching rows by Id: zero inserts, a
 * stored Id updates, and stored rows missing from the BO are deleted. Writes are only queued with
 * InsertOnSubmit/DeleteOnSubmit and reach the database when SubmitChanges runs on that context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Domain.Vendas;
using DataAccess.Entity;
using Domain;
using Domain.interfaces;
using System.Data.Linq;
using DataAccess.DBView;

namespace DataAccess.Repository
{
    /// <summary>
    /// Implements IContratoDeVendaDeGraosRepository; every read and write goes through the Db
    /// context inherited from RepositoryBase.
    /// </summary>
    public class ContratoDeVendaDeGraosRepository : RepositoryBase, IContratoDeVendaDeGraosRepository
    {
        /// <summary>
        /// Deferred query: each access builds a fresh IQueryable whose projection into the BO is
        /// done in the SQL select, so the returned BOs are not tracked by the context; saving
        /// therefore reloads the entity by Id instead of using them.
        /// </summary>
        private IQueryable<ContratoDeVendaDeGraosBO> QueryContratos
        {
            get
            {
                Table<ContratoDeVendaDeGraosEntity> contratoEntityTable = this.Db.GetTable<ContratoDeVendaDeGraosEntity>();
                var query = from contrato in contratoEntityTable
                            select new ContratoDeVendaDeGraosBO()
                            {
                                Criterio = contrato.Criterio,
                                Custos = contrato.Custos,
                                DataDoContrato = contrato.DataDoContrato,
                                DispensaFatura = contrato.DispensaFatura,
                                Id = contrato.Id,
                                IdAnoAgricola = contrato.IdAnoAgricola,
                                IdCliente = contrato.IdCliente,
                                IdCorretor = contrato.IdCorretor,
                                IdEmpresa = contrato.IdEmpresa,
                                IdItemDeEstoque = contrato.IdItemDeEstoque,
                                IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio,
                                LocalDeEntrega = contrato.LocalDeEntrega,
                                Numero = contrato.Numero,
                                NumeroDoContratoDoCliente = contrato.NumeroDoContratoDoCliente,
                                Observacoes = contrato.Observacoes,
                                PrecoDeVenda = contrato.PrecoDeVenda,
                                ResponsabilidadeDoFrete = contrato.ResponsabilidadeDoFrete,
                                Situacao = contrato.Situacao,
                                TimeStamp = contrato.TimeStamp,
                                Tipo = contrato.Tipo,
                                VolumeNegociado = contrato.VolumeNegociado,
                            };

                return query;
            }
        }
        /// <summary>
        /// Delivery windows of all contracts; Consulta narrows them by IdContratoDeVenda and sorts
        /// them by DataInicial.
        /// </summary>
        private IQueryable<ContratoDeVendaDeGraosBO.Entrega> QueryEntregas
        {
            get
            {
                Table<EntregaDeContratoDeVendaDeGraosEntity> entregaTable = this.Db.GetTable<EntregaDeContratoDeVendaDeGraosEntity>();
                var query = from entrega in entregaTable
                            select new ContratoDeVendaDeGraosBO.Entrega()
                            {
                                DataFinal = entrega.DataFinal,
                                DataInicial = entrega.DataInicial,
                                Id = entrega.Id,
                                IdContratoDeVenda = entrega.IdContratoDeVenda,
                                Quantidade = entrega.Quantidade,
                                TimeStamp = entrega.TimeStamp,
                            };

                return query;
            }
        }
        /// <summary>
        /// Installments are read from the Vencimento table and exposed as Parcela objects; Consulta
        /// sorts them by Data.
        /// </summary>
        private IQueryable<ContratoDeVendaDeGraosBO.Parcela> QueryParcelas
        {
            get
            {
                Table<VencimentoDeContratoDeVendaDeGraosEntity> parcelaTable = this.Db.GetTable<VencimentoDeContratoDeVendaDeGraosEntity>();
                var query = from parcela in parcelaTable
                            select new ContratoDeVendaDeGraosBO.Parcela()
                            {
                                Data = parcela.Data,
                                Id = parcela.Id,
                                IdContratoDeVenda = parcela.IdContratoDeVenda,
                                Quantidade = parcela.Quantidade,
                                TimeStamp = parcela.TimeStamp,
                                ValorEstimado = parcela.ValorEstimado,
                            };

                return query;
            }
        }
        private IQueryable<ContratoDeVendaDeGraosBO.CompraVinculada> QueryComprasVinculadas
        {
            get
            {
                Table<CompraVinculadaAContratoDeVendaEntity> comprasVinculadasTable = this.Db.GetTable<CompraVinculadaAContratoDeVendaEntity>();
                var query = from compra in comprasVinculadasTable
                            select new ContratoDeVendaDeGraosBO.CompraVinculada()
                            {
                                Id = compra.Id,
                                IdContrato = compra.IdContrato,
                                IdItemDeOrdem = compra.IdItemDeOrdem,
                                Quantidade = compra.Quantidade,
                                TimeStamp = compra.TimeStamp
                            };

                return query;
            }
        }
        /// <summary>
        /// Shipped loads come from a database view, so this repository only reads them, and
        /// Consulta doesn't attach them to the contract; callers fetch them with
        /// ListaCargasExpedidas.
        /// </summary>
        private IQueryable<ContratoDeVendaDeGraosBO.CargaExpedida> QueryCargasExpedidas
        {
            get
            {
                var query = from carga in this.Db.GetTable<CargaDeContratoExpedidaDBView>()
                            select new ContratoDeVendaDeGraosBO.CargaExpedida()
                            {
                                IdContrato = carga.IdContrato,
                                IdDocumento = carga.IdDocumento,
                                Quantidade = carga.Quantidade,
                                TipoDeDocumento = carga.TipoDeDocumento
                            };

                return query;
            }
        }
        /// <summary>
        /// Confirmed loads, read from their own view the same way as the shipped ones.
        /// </summary>
        private IQueryable<ContratoDeVendaDeGraosBO.CargaConfirmada> QueryCargasConfirmadas
        {
            get
            {
                var query = from carga in this.Db.GetTable<CargaDeContratoConfirmadaDBView>()
                            select new ContratoDeVendaDeGraosBO.CargaConfirmada()
                            {
                                IdContrato = carga.IdContrato,
                                IdDocumento = carga.IdDocumento,
                                Quantidade = carga.Quantidade,
                                TipoDeDocumento = carga.TipoDeDocumento
                            };

                return query;
            }
        }

        /// <summary>
        /// Returns null when no contract has the Id; otherwise three more queries attach deliveries
        /// by DataInicial, installments by Data and linked purchases by Id, so a found contract
        /// costs four round trips.
        /// </summary>
        public ContratoDeVendaDeGraosBO Consulta(int idContrato)
        {
            var contrato = this.QueryContratos.FirstOrDefault(c => c.Id == idContrato);
            if (contrato == null)
                return null;

            contrato.AdicionaEntregas(this.QueryEntregas.Where(e => e.IdContratoDeVenda == idContrato).OrderBy(e => e.DataInicial).ToList());
            contrato.AdicionaParcelas(this.QueryParcelas.Where(p => p.IdContratoDeVenda == idContrato).OrderBy(p => p.Data).ToList());
            contrato.AdicionaComprasVinculadas(this.QueryComprasVinculadas.Where(e => e.IdContrato == idContrato).OrderBy(e => e.Id).ToList());

            return contrato;
        }
        /// <summary>
        /// ToList gives an empty list, not null, when the contract has no shipped loads or doesn't
        /// exist.
        /// </summary>
        public List<ContratoDeVendaDeGraosBO.CargaExpedida> ListaCargasExpedidas(int idContrato)
        {
            var cargas = this.QueryCargasExpedidas.Where(c => c.IdContrato == idContrato).ToList();

            return cargas;
        }
        /// <summary>
        /// Same as ListaCargasExpedidas but against the confirmed-loads view.
        /// </summary>
        public List<ContratoDeVendaDeGraosBO.CargaConfirmada> ListaCargasConfirmadas(int idContrato)
        {
            var cargas = this.QueryCargasConfirmadas.Where(c => c.IdContrato == idContrato).ToList();

            return cargas;
        }

        /// <summary>
        /// Each child sync deletes stored rows missing from the BO, so a BO whose collections are
        /// empty (for example one not loaded through Consulta) queues deletion of all existing
        /// children of that contract. If a step throws, changes queued by the earlier steps stay
        /// pending on the context.
        /// </summary>
        public void Salva(ContratoDeVendaDeGraosBO contrato)
        {
            this.salvaContrato(contrato);
            this.salvaEntregas(contrato);
            this.salvaParcelas(contrato);
            this.salvaComprasVinculadas(contrato);
        }
        /// <summary>
        /// Throws when the Id is unknown. Only the contract row is queued for deletion; this method
        /// leaves child rows in the other tables as they are.
        /// </summary>
        public void Exclui(int idContrato)
        {
            ContratoDeVendaDeGraosEntity entityContrato = this.Db.GetTable<ContratoDeVendaDeGraosEntity>().Cast<ContratoDeVendaDeGraosEntity>().Where(c => c.Id == idContrato).FirstOrDefault();
            if (entityContrato == null)
                throw new Exception("Contrato não encontrado!");

            this.Db.GetTable<ContratoDeVendaDeGraosEntity>().DeleteOnSubmit(entityContrato);
        }

        /// <summary>
        /// Id 0 marks a new contract, which is queued for insert; any other Id must already exist
        /// in the table, or the method throws before copying anything.
        /// </summary>
        private void salvaContrato(ContratoDeVendaDeGraosBO contrato)
        {
            if (contrato.Id == 0)
            {
                ContratoDeVendaDeGraosEntity entityContrato = new ContratoDeVendaDeGraosEntity();
                copiaPropriedadesContratoBoParaEntity(contrato, entityContrato);

                this.Db.GetTable<ContratoDeVendaDeGraosEntity>().InsertOnSubmit(entityContrato);
            }
            else
            {
                // The tracked entity is loaded and overwritten in place, so LINQ to SQL can detect
                // the changed columns when the context submits.
                ContratoDeVendaDeGraosEntity entityContrato = this.Db.GetTable<ContratoDeVendaDeGraosEntity>().Cast<ContratoDeVendaDeGraosEntity>().Where(c => c.Id == contrato.Id).FirstOrDefault();
                if (entityContrato == null)
                    throw new Exception("Contrato não encontrado!");

                copiaPropriedadesContratoBoParaEntity(contrato, entityContrato);
            }

            // Copies every column from the BO; TimeStamp goes through the base class's Copia
            // rather than plain assignment.
            void copiaPropriedadesContratoBoParaEntity(ContratoDeVendaDeGraosBO bo, ContratoDeVendaDeGraosEntity entity)
            {
                entity.Criterio = bo.Criterio;
                entity.Custos = bo.Custos;
                entity.DataDoContrato = bo.DataDoContrato;
                entity.DispensaFatura = bo.DispensaFatura;
                entity.Id = bo.Id;
                entity.IdAnoAgricola = bo.IdAnoAgricola;
                entity.IdCliente = bo.IdCliente;
                entity.IdCorretor = bo.IdCorretor;
                entity.IdEmpresa = bo.IdEmpresa;
                entity.IdItemDeEstoque = bo.IdItemDeEstoque;
                entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
                entity.LocalDeEntrega = bo.LocalDeEntrega;
                entity.Numero = bo.Numero;
                entity.NumeroDoContratoDoCliente = bo.NumeroDoContratoDoCliente;
                entity.Observacoes = bo.Observacoes;
                entity.PrecoDeVenda = bo.PrecoDeVenda;
                entity.ResponsabilidadeDoFrete = bo.ResponsabilidadeDoFrete;
                entity.Situacao = bo.Situacao;
                entity.Tipo = bo.Tipo;
                entity.VolumeNegociado = bo.VolumeNegociado;

                // Subscribes the BO's EntityChanged handler, so property changes the entity raises
                // after this point reach the BO.
                entity.PropertyChanged += bo.EntityChanged;

                this.Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }
        private void salvaEntregas(ContratoDeVendaDeGraosBO contrato)
        {
            Table<EntregaDeContratoDeVendaDeGraosEntity> entregaTable = this.Db.GetTable<EntregaDeContratoDeVendaDeGraosEntity>();
            // Stored deliveries of this contract keyed by Id; each one the loop matches is
            // removed, so whatever remains afterwards is no longer in the BO. Example: stored Ids
            // {5, 7, 9}, BO holds 5, 9 and a new entry with Id 0; 5 and 9 are updated, the new one
            // is inserted, and 7 is left to be deleted.
            var entregasExistentes = entregaTable.Where(e => e.IdContratoDeVenda == contrato.Id).ToDictionary(e => e.Id);

            foreach (ContratoDeVendaDeGraosBO.Entrega entrega in contrato.Entregas)
            {
                EntregaDeContratoDeVendaDeGraosEntity entityEntrega;

                // Id 0 marks a delivery that has no stored row yet.
                if (entrega.Id == 0)
                {
                    entityEntrega = new EntregaDeContratoDeVendaDeGraosEntity();
                    copiaPropriedadesEntregaBoParaEntity(entrega, entityEntrega);

                    // Links both directions: entity changes reach the BO through EntityChanged,
                    // and BO changes reach the entity through BOChanged.
                    entityEntrega.PropertyChanged += entrega.EntityChanged;
                    entrega.PropertyChanged += entityEntrega.BOChanged;

                    entregaTable.InsertOnSubmit(entityEntrega);
                }
                else
                {
                    // A nonzero Id not stored for this contract throws. This also rejects a
                    // duplicate Id inside the BO, because its first occurrence has already been
                    // removed from the dictionary.
                    if (!entregasExistentes.ContainsKey(entrega.Id))
                        throw new Exception("Entrega não encontrada!");

                    entityEntrega = entregasExistentes[entrega.Id];

                    copiaPropriedadesEntregaBoParaEntity(entrega, entityEntrega);

                    entityEntrega.PropertyChanged += entrega.EntityChanged;
                    entrega.PropertyChanged += entityEntrega.BOChanged;

                    // Removing the match keeps it out of the delete set built below.
                    entregasExistentes.Remove(entrega.Id);
                }
            }

            // remove antigas..
            if (entregasExistentes.Any())
                entregaTable.DeleteAllOnSubmit(entregasExistentes.Values);

            // Copies columns only; the event links are made by the caller in each branch, unlike
            // the installment and purchase helpers.
            void copiaPropriedadesEntregaBoParaEntity(ContratoDeVendaDeGraosBO.Entrega bo, EntregaDeContratoDeVendaDeGraosEntity entity)
            {
                entity.DataInicial = bo.DataInicial;
                entity.DataFinal = bo.DataFinal;
                entity.Id = bo.Id;
                entity.IdContratoDeVenda = bo.IdContratoDeVenda;
                entity.Quantidade = bo.Quantidade;

                this.Copia(bo.TimeStamp, entity.TimeStamp);
            }
        }
        private void salvaParcelas(ContratoDeVendaDeGraosBO contrato)
        {
            Table<VencimentoDeContratoDeVendaDeGraosEntity> parcelaTable = this.Db.GetTable<VencimentoDeContratoDeVendaDeGraosEntity>();
            // Same matching as salvaEntregas: Id 0 inserts, a stored Id updates and is removed
            // from the dictionary, an unknown Id throws, and leftovers are deleted.
            var parcelasExistentes = parcelaTable.Where(v => v.IdContratoDeVenda == contrato.Id).ToDictionary(v => v.Id);

            foreach (ContratoDeVendaDeGraosBO.Parcela parcela in contrato.Parcelas)
            {
                VencimentoDeContratoDeVendaDeGraosEntity entityParcela;

                if (parcela.Id == 0)
                {
                    entityParcela = new VencimentoDeContratoDeVendaDeGraosEntity();
                    copiaPropriedadesParcelaBoParaEntity(parcela, entityParcela);

                    parcelaTable.InsertOnSubmit(entityParcela);
                }
                else
                {
                    // An unknown or repeated nonzero Id throws, as with deliveries.
                    if (!parcelasExistentes.ContainsKey(parcela.Id))
                        throw new Exception("Parcela não encontrada!");

                    entityParcela = parcelasExistentes[parcela.Id];

                    copiaPropriedadesParcelaBoParaEntity(parcela, entityParcela);

                    parcelasExistentes.Remove(parcela.Id);
                }
            }

            // remove antigas..
            if (parcelasExistentes.Any())
                parcelaTable.DeleteAllOnSubmit(parcelasExistentes.Values);

            // Besides copying columns, this helper wires both PropertyChanged directions, so every
            // installment, new or updated, is linked here.
            void copiaPropriedadesParcelaBoParaEntity(ContratoDeVendaDeGraosBO.Parcela bo, VencimentoDeContratoDeVendaDeGraosEntity entity)
            {
                entity.Data = bo.Data;
                entity.Id = bo.Id;
                entity.IdContratoDeVenda = bo.IdContratoDeVenda;
                entity.Quantidade = bo.Quantidade;
                entity.ValorEstimado = bo.ValorEstimado;

                this.Copia(bo.TimeStamp, entity.TimeStamp);

                entity.PropertyChanged += bo.EntityChanged;
                bo.PropertyChanged += entity.BOChanged;
            }
        }
        private void salvaComprasVinculadas(ContratoDeVendaDeGraosBO contrato)
        {
            var comprasVinculadasTable = this.Db.GetTable<CompraVinculadaAContratoDeVendaEntity>();
            // Stored linked purchases of this contract keyed by Id, matched and deleted by the
            // same rules as deliveries and installments.
            var comprasVinculadasExistentes = comprasVinculadasTable.Where(e => e.IdContrato == contrato.Id).ToDictionary(e => e.Id);

            foreach (ContratoDeVendaDeGraosBO.CompraVinculada compra in contrato.ComprasVinculadas)
            {
                CompraVinculadaAContratoDeVendaEntity entityCompra;

                if (compra.Id == 0)
                {
                    entityCompra = new CompraVinculadaAContratoDeVendaEntity();
                    copiaPropriedadesCompraVinculadaBoParaEntity(compra, entityCompra);

                    comprasVinculadasTable.InsertOnSubmit(entityCompra);
                }
                else
                {
                    // An Id that isn't stored for this contract, or that appears twice in the BO,
                    // throws.
                    if (!comprasVinculadasExistentes.ContainsKey(compra.Id))
                        throw new Exception("Compra não encontrada!");

                    entityCompra = comprasVinculadasExistentes[compra.Id];

                    copiaPropriedadesCompraVinculadaBoParaEntity(compra, entityCompra);

                    comprasVinculadasExistentes.Remove(compra.Id);
                }
            }

            // remove antigas..
            if (comprasVinculadasExistentes.Any())
                comprasVinculadasTable.DeleteAllOnSubmit(comprasVinculadasExistentes.Values);

            // Copies IdContrato, IdItemDeOrdem and Quantidade plus the timestamp; Id is left as it
            // is on the entity, and both event directions are wired.
            void copiaPropriedadesCompraVinculadaBoParaEntity(ContratoDeVendaDeGraosBO.CompraVinculada bo, CompraVinculadaAContratoDeVendaEntity entity)
            {
                entity.IdContrato = bo.IdContrato;
                entity.IdItemDeOrdem = bo.IdItemDeOrdem;
                entity.Quantidade = bo.Quantidade;

                this.Copia(bo.TimeStamp, entity.TimeStamp);

                entity.PropertyChanged += bo.EntityChanged;
                bo.PropertyChanged += entity.BOChanged;
            }
        }
    }
}
