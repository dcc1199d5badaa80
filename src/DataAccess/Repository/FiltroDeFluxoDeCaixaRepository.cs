/*
 * Stores named cash-flow filters and lists them with the owning user's name. Each public save
 * first upserts the filter header, matched by name, and then syncs its item rows against the DTO's
 * selections. There are two DTO shapes. The plain one keeps existing header flags and fills
 * defaults only on insert. The projected one overwrites every header field through adapta. Each
 * step calls SubmitChanges separately, so the header is written, and its Id read, before any item
 * refers to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using Domain.dto;
using DataTransfer.Proxy;
using DataTransfer.DTO;
using Domain.selectable;

namespace DataAccess.Repository {

    public class FiltroDeFluxoDeCaixaRepository : RepositoryBase {

        public List<FiltroDeFluxoDeCaixaProxy> ListaFiltrosProxy() {

            // The inner join drops filters whose IdUsuario matches no user, and results are sorted
            // by filter name.
            return (from filtro in Db.GetTable<FiltroDeFluxoDeCaixaEntity>()
                    join usuario in Db.GetTable<Entity.UsuarioEntity>() on filtro.IdUsuario equals usuario.Id
                    orderby filtro.Nome
                    select new FiltroDeFluxoDeCaixaProxy {
                        DataAlteracao = filtro.DataAlteracao,
                        Id = filtro.Id,
                        Nome = filtro.Nome,
                        NomeDoUsuario = usuario.Nome
                    }).ToList();
        }

        /// <summary>
        /// The header is saved before the items because the items need the filter's Id. For a new
        /// name, that Id only exists after the header's SubmitChanges.
        /// </summary>
        public void SalvaFiltro(FiltroFluxoDeCaixaDTO filtro, int idUsuario) {
            var idFiltro = salvaFiltro(filtro, idUsuario);
            salvaItens(filtro, idFiltro);
        }

        public void SalvaFiltro(FiltroDoFluxoDeCaixaProjetadoDTO filtro, int idUsuario) {
            var idFiltro = salvaFiltro(filtro, idUsuario);
            salvaItens(filtro, idFiltro);
        }

        /// <summary>
        /// Looks the filter up by name only, whatever user owns it, and returns its Id. On a match,
        /// only the change time and owner are updated, so flags chosen earlier are kept.
        /// </summary>
        int salvaFiltro(FiltroFluxoDeCaixaDTO filtro, int idUsuario) {
            FiltroDeFluxoDeCaixaEntity entity;
            try {
                entity = Db.GetTable<FiltroDeFluxoDeCaixaEntity>()
                          .Where(e => e.Nome == filtro.NomeDoFiltroPreferido)
                          .FirstOrDefault();
                if (entity == null) {
                    // Defaults for a new filter: every Considerar flag except services is true and
                    // CriterioVencimento is 1. ConsiderarServicosAFaturar is true only when the
                    // system parameter VERTICAL equals "Serviços" exactly, case and accent
                    // included.
                    entity = new FiltroDeFluxoDeCaixaEntity() {
                        DataAlteracao = DateTime.Now,
                        IdUsuario = idUsuario,
                        Nome = filtro.NomeDoFiltroPreferido,
                        ConsiderarContasAPagarVencidas = true,
                        ConsiderarContasAReceberVencidas = true,
                        ConsiderarOrdensDeCompra = true,
                        ConsiderarServicosAFaturar = new ParametroDeSistemaRepository().ValorDeParametro("VERTICAL") == "Serviços",
                        CriterioVencimento = 1};
                    Db.GetTable<FiltroDeFluxoDeCaixaEntity>().InsertOnSubmit(entity);
                } else {
                    entity.DataAlteracao = DateTime.Now;
                    entity.IdUsuario = idUsuario;
                }
                Db.SubmitChanges();
            } catch (Exception error) {
                // A database error whose message mentions the filter's unique-key constraint,
                // compared in upper case, becomes a readable duplicate-name message. Any other
                // error is rethrown unchanged with its stack.
                if (error.Message.ToUpper().Contains("FILTRODEFLUXODECAIXA_UK01"))
                    throw new Exception("Já existe outro filtro com o mesmo nome!");
                throw;
            }
            // Read after SubmitChanges, so a key assigned on insert is already on the entity.
            return entity.Id;
        }

        /// <summary>
        /// Same name-based upsert as the plain overload, but adapta copies every header field from
        /// the DTO on both the update path and the insert path.
        /// </summary>
        int salvaFiltro(FiltroDoFluxoDeCaixaProjetadoDTO filtro, int idUsuario) {
            FiltroDeFluxoDeCaixaEntity entity;
            try {
                entity = Db.GetTable<FiltroDeFluxoDeCaixaEntity>()
                          .Where(e => e.Nome == filtro.NomeDoFiltroPreferido)
                          .FirstOrDefault();
                if (entity != null)
                    adapta(filtro, idUsuario, entity);
                else{
                    entity = new FiltroDeFluxoDeCaixaEntity();
                    adapta(filtro, idUsuario, entity);
                    Db.GetTable<FiltroDeFluxoDeCaixaEntity>().InsertOnSubmit(entity);
                }
                Db.SubmitChanges();
            } catch (Exception error) {
                if (error.Message.ToUpper().Contains("FILTRODEFLUXODECAIXA_UK01"))
                    throw new Exception("Já existe outro filtro com o mesmo nome!");
                throw;
            }
            return entity.Id;
        }

        /// <summary>
        /// Syncs item rows so they match exactly the selected companies, business units and
        /// accounts. Rows already present for a still-selected object are kept, missing ones are
        /// inserted, and leftover rows are deleted. Example: stored EMPRESA rows 1 and 2, with 2
        /// and 3 selected, leaves 2 untouched, inserts 3 and deletes 1.
        /// </summary>
        void salvaItens(FiltroFluxoDeCaixaDTO filtro, int idFiltro) {
            try {
                // Loaded into a list because it works as a worklist. Matched rows are taken out,
                // and whatever remains at the end is what gets deleted.
                var itens = Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().Where(i => i.IdFiltro == idFiltro).ToList();

                foreach (var empresa in filtro.Empresas) {
                    // Unselected entries are skipped, so their existing rows stay in the list and
                    // are deleted below.
                    if (!empresa.Selected)
                        continue;
                    // Rows are keyed by Classe plus IdObjeto, since the same numeric id can appear
                    // under different classes. If an id is listed twice, the second pass finds its
                    // row already removed and queues another insert.
                    var item = itens.Where(e => e.Classe == "EMPRESA" && e.IdObjeto == empresa.Id).FirstOrDefault();
                    if (item != null)
                        itens.Remove(item);
                    else {
                        item = new ItemDeFiltroDeFluxoDeCaixa();
                        item.Classe = "EMPRESA";
                        item.IdFiltro = idFiltro;
                        item.IdObjeto = empresa.Id;
                        Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().InsertOnSubmit(item);
                    }
                }

                foreach (var unidadeDeNegocio in filtro.UnidadesDeNegocio) {
                    if (!unidadeDeNegocio.Selected)
                        continue;
                    var item = itens.Where(e => e.Classe == "UNIDADE_DE_NEGOCIO" && e.IdObjeto == unidadeDeNegocio.Id).FirstOrDefault();
                    if (item != null)
                        itens.Remove(item);
                    else {
                        item = new ItemDeFiltroDeFluxoDeCaixa();
                        item.Classe = "UNIDADE_DE_NEGOCIO";
                        item.IdFiltro = idFiltro;
                        item.IdObjeto = unidadeDeNegocio.Id;
                        Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().InsertOnSubmit(item);
                    }
                }

                foreach (var contaCorrente in filtro.Contas) {
                    if (!contaCorrente.Selected)
                        continue;
                    var item = itens.Where(e => e.Classe == "CONTA_CORRENTE" && e.IdObjeto == contaCorrente.Id).FirstOrDefault();
                    if (item != null)
                        itens.Remove(item);
                    else {
                        item = new ItemDeFiltroDeFluxoDeCaixa();
                        item.Classe = "CONTA_CORRENTE";
                        item.IdFiltro = idFiltro;
                        item.IdObjeto = contaCorrente.Id;
                        Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().InsertOnSubmit(item);
                    }
                }

                // Any rows still left matched no selected object.
                if (itens.Any())
                    Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().DeleteAllOnSubmit(itens);

                Db.SubmitChanges();
            } catch (Exception error) {
                // A message naming the item-to-filter foreign key becomes "Filtro inexistente!",
                // meaning idFiltro refers to no stored filter. Other errors are rethrown as they
                // are.
                if (error.Message.ToUpper().Contains("ITEMDEFILTRODEFLUXODECAIXA_FK01"))
                    throw new Exception("Filtro inexistente!");
                throw;
            }
        }

        /// <summary>
        /// Same keep/insert/delete sync as the other overload, but it takes plain id lists. Every
        /// id present counts as selected, with no Selected flag to check.
        /// </summary>
        void salvaItens(FiltroDoFluxoDeCaixaProjetadoDTO filtro, int idFiltro) {
            try {
                var itens = Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().Where(i => i.IdFiltro == idFiltro).ToList();

                foreach (var idEmpresa in filtro.IdsEmpresas) {
                    var item = itens.Where(e => e.Classe == "EMPRESA" && e.IdObjeto == idEmpresa).FirstOrDefault();
                    if (item != null)
                        itens.Remove(item);
                    else {
                        item = new ItemDeFiltroDeFluxoDeCaixa();
                        item.Classe = "EMPRESA";
                        item.IdFiltro = idFiltro;
                        item.IdObjeto = idEmpresa;
                        Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().InsertOnSubmit(item);
                    }
                }

                foreach (var idUnidadeDeNegocio in filtro.IdsUnidadesDeNegocio) {
                    var item = itens.Where(e => e.Classe == "UNIDADE_DE_NEGOCIO" && e.IdObjeto == idUnidadeDeNegocio).FirstOrDefault();
                    if (item != null)
                        itens.Remove(item);
                    else {
                        item = new ItemDeFiltroDeFluxoDeCaixa();
                        item.Classe = "UNIDADE_DE_NEGOCIO";
                        item.IdFiltro = idFiltro;
                        item.IdObjeto = idUnidadeDeNegocio;
                        Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().InsertOnSubmit(item);
                    }
                }

                foreach (var idContaCorrente in filtro.IdsContasCorrentes) {
                    var item = itens.Where(e => e.Classe == "CONTA_CORRENTE" && e.IdObjeto == idContaCorrente).FirstOrDefault();
                    if (item != null)
                        itens.Remove(item);
                    else {
                        item = new ItemDeFiltroDeFluxoDeCaixa();
                        item.Classe = "CONTA_CORRENTE";
                        item.IdFiltro = idFiltro;
                        item.IdObjeto = idContaCorrente;
                        Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().InsertOnSubmit(item);
                    }
                }

                // Rows whose Classe and IdObjeto appear in none of the three id lists are deleted
                // here.
                if (itens.Any())
                    Db.GetTable<ItemDeFiltroDeFluxoDeCaixa>().DeleteAllOnSubmit(itens);

                Db.SubmitChanges();
            } catch (Exception error) {
                if (error.Message.ToUpper().Contains("ITEMDEFILTRODEFLUXODECAIXA_FK01"))
                    throw new Exception("Filtro inexistente!");
                throw;
            }
        }

        /// <summary>
        /// Copies all header fields from the projected DTO and stamps the current time and user. It
        /// also sets Nome, which equals the name used for the lookup, so an update never renames
        /// the filter.
        /// </summary>
        void adapta(FiltroDoFluxoDeCaixaProjetadoDTO dto, int idUsuario, FiltroDeFluxoDeCaixaEntity entity) {
            entity.ConsiderarContasAPagarVencidas = dto.ConsiderarContasAPagarVencidas;
            entity.ConsiderarContasAReceberVencidas = dto.ConsiderarContasAReceberVencidas;
            entity.ConsiderarOrdensDeCompra = dto.ConsiderarOrdensDeCompra;
            entity.ConsiderarServicosAFaturar = dto.ConsiderarServicosAFaturar;
            entity.DataAlteracao = DateTime.Now;
            entity.IdUsuario = idUsuario;
            entity.Nome = dto.NomeDoFiltroPreferido;
            entity.CriterioVencimento = dto.CriterioVencimento;
    }

    }

}
