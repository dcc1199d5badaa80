/*
 * Lists, reads, saves and deletes sale options. Lista first fetches the ids of the companies the
 * user may see and passes them, with the agricultural year, to a query builder. It then
 * materialises the result and filters it in memory by status flags. Salva treats Id 0 as an insert
 * and any other Id as an update of a loaded, tracked row. After the submit it copies the row's
 * TimeStamp back to the DTO. Errors from saving map each foreign-key constraint name to a message,
 * and errors from deleting map any "_FK" name to one message about dependent records.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using DataTransfer.DTO;
using DataAccess.Entity;
using Infra.TypeExtension;
using System.Linq.Expressions;

namespace DataAccess.Repository {
    public partial class OpcaoDeVendaRepository : RepositoryBase {
         public List<OpcaoDeVendaDTO> Lista(bool aExercer, bool exercida, bool cancelada, int idAnoAgricola) {

            List<int> idsDasEmpresasPermitidas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            var queryOpcoes = recuperaOpcoes(idAnoAgricola, idsDasEmpresasPermitidas);

            var opcoes = carregaOpcoes(queryOpcoes, aExercer, exercida, cancelada);

            return opcoes;           
        }
        public OpcaoDeVendaDTO Consulta(int idOpcao) {
            return recuperaOpcao(idOpcao).FirstOrDefault();
         }
        public void Salva(OpcaoDeVendaDTO opcao) {
            try {
                // An Id of 0 marks an option that has not been stored yet.
                if (opcao.Id == 0) {
                    OpcaoDeVendaEntity entity = new OpcaoDeVendaEntity();
                    adapta(opcao, entity);
                    Db.GetTable<OpcaoDeVendaEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    opcao.Id = entity.Id;
                    // The TimeStamp is read back after the submit, so the caller holds the current
                    // row version for its next save.
                    opcao.TimeStamp = entity.TimeStamp;
                } else {
                    // The update loads the tracked entity first, so SubmitChanges issues an update
                    // for the columns that adapta changed. A missing Id throws before anything is
                    // written.
                    OpcaoDeVendaEntity entity = Db.GetTable<OpcaoDeVendaEntity>().Cast<OpcaoDeVendaEntity>().Where(o => o.Id == opcao.Id).FirstOrDefault();
                    if (entity == null) throw new Exception("Opção não encontrada!");
                    adapta(opcao, entity);
                    Db.SubmitChanges();
                    opcao.TimeStamp = entity.TimeStamp;
                }
            } catch (Exception ex) {
                if (ex.Message.ToUpper().Contains("OPCAODEVENDA_FK01")) throw new Exception("Ano não encontrado!");
                if (ex.Message.ToUpper().Contains("OPCAODEVENDA_FK02")) throw new Exception("Item de estoque não encontrado!");
                if (ex.Message.ToUpper().Contains("OPCAODEVENDA_FK03")) throw new Exception("Empresa não encontrada!");
                if (ex.Message.ToUpper().Contains("OPCAODEVENDA_FK04")) throw new Exception("Cliente não encontrado!");
                if (ex.Message.ToUpper().Contains("OPCAODEVENDA_FK05")) throw new Exception("Unidade de negócio não encontrada!");
                if (ex.Message.ToUpper().Contains("OPCAODEVENDA_FK06")) throw new Exception("MoedaDTO não encontrada!");
                throw;
            }
        }
        public void Exclui(int idOpcao) {
            try {
                OpcaoDeVendaEntity entity = Db.GetTable<OpcaoDeVendaEntity>().Cast<OpcaoDeVendaEntity>().Where(o => o.Id == idOpcao).FirstOrDefault();
                if (entity == null) throw new Exception("Opção não encontrada!");
                Db.GetTable<OpcaoDeVendaEntity>().DeleteOnSubmit(entity);
                Db.SubmitChanges();
            } catch (Exception ex) {
                // Any constraint name containing "_FK" is reported as a dependent record. The
                // "Opção não encontrada!" message has no "_FK", so it is rethrown as it is.
                if (ex.Message.ToUpper().Contains("_FK")) throw new Exception("Há outros cadastros que dependem desse item. Exclusão não permitida!");
                throw;
            }
        }


        /// <summary>
        /// An option is dropped when it has a status flag set that the caller did not ask for. For
        /// example, with aExercer=true, exercida=false and cancelada=false, an option with
        /// Exercida=true is dropped. An option with no flags set is always kept. An option with
        /// several flags set is kept only if every one of its set flags is requested.
        /// </summary>
        private List<OpcaoDeVendaDTO> carregaOpcoes(IQueryable<OpcaoDeVendaDTO> queryOpcoes, bool aExercer, bool exercida, bool cancelada) {

            // The query runs here, so all options of the year for the permitted companies are
            // loaded before the status filtering.
            List<OpcaoDeVendaDTO> opcoes = queryOpcoes.ToList();

            List<OpcaoDeVendaDTO> lista = new List<OpcaoDeVendaDTO>();

            foreach (OpcaoDeVendaDTO opcao in opcoes) {
                if (opcao.AExercer && !aExercer) {
                    continue;
                }
                if (opcao.Exercida && !exercida) {
                    continue;
                }
                if (opcao.Cancelada && !cancelada) {
                    continue;
                }
                lista.Add(opcao);
            }
            return lista;
        }

        private void adapta(OpcaoDeVendaDTO dto, OpcaoDeVendaEntity entity) {
            Copia(dto.TimeStamp, entity.TimeStamp);
            entity.DataDaOpcao              = dto.DataDaOpcao;
            entity.DataDoCancelamento       = dto.DataDoCancelamento;
            entity.DataDoExercicio          = dto.DataDoExercicio;
            entity.Id                       = dto.Id;
            entity.IdAnoAgricola            = dto.IdAnoAgricola;
            entity.IdComprador              = dto.IdComprador;
            entity.IdMoeda                  = dto.IdMoeda;
            entity.IdProduto                = dto.IdProduto;
            entity.IdUnidadeDeNegocio       = dto.IdUnidadeDeNegocio;
            entity.IdVendedor               = dto.IdVendedor;
            entity.Preco                    = dto.Preco;
            entity.Quantidade               = dto.Quantidade;
            entity.TaxaDeDescontos          = dto.TaxaDeDescontos;
        }


    }
}
