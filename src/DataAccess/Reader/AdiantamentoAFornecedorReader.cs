/*
 * Loads one supplier advance by id and attaches its accounting classification. The classification
 * is built from the accounting entry recorded under "Adiantamento" for that id, taking the debit
 * side when the advance's Tipo is "Baixa" and the credit side otherwise. When no entry exists, a
 * placeholder classification for the advance's company with one empty item is returned instead.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Certificado;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.functions;
using DataAccess.Tabelas;
using DataTransfer.DTO;
using DataTransfer.interfaces;
using DataTransfer.Util;
using Domain;
using Domain.entity;
using Domain.interfaces;
using KeyValuePair = DataTransfer.Util.KeyValuePair;
using Domain.ContabilidadeGerencial;

namespace DataAccess.Reader {
    public partial class AdiantamentoAFornecedorReader : BasicReader {
        private readonly IRepositorio repositorio = new Repositorio();

        public AdiantamentoAFornecedorDTO Consulta(int idAdiantamento) {
            var adiantamento = QueryAdiantamentos.FirstOrDefault(a => a.Id == idAdiantamento);
            // The lookup is keyed by the literal "Adiantamento" plus the advance id, so a null
            // result means no entry was posted for this advance yet.
            var lancamento = repositorio.LancamentosContabeis.Consulta("Adiantamento", idAdiantamento);
            adiantamento.ClassificacaoContabil = lancamento == null 
                ? criaClassificacao(adiantamento.IdEmpresa) 
                : criaClassificacao(adiantamento.Tipo == "Baixa" ? lancamento.Debitos : lancamento.Creditos);
            return adiantamento;
        }

        /// <summary>
        /// Placeholder used before any posting exists: it carries only the company id and a single
        /// blank item.
        /// </summary>
        private ClassificacaoContabilDTO criaClassificacao(int idEmpresa) => new ClassificacaoContabilDTO {
            IdEmpresa = idEmpresa,
            Itens = new List<ClassificacaoContabilDTO.Item> { new ClassificacaoContabilDTO.Item() }
        };

        /// <summary>
        /// Turns each partida into one item, copying its cost centre, counterparty, account,
        /// business unit, rural property and amount. The result's IdEmpresa is left unset.
        /// </summary>
        private ClassificacaoContabilDTO criaClassificacao(IEnumerable<LancamentoContabilBO.Partida> partidas) {
            var classificacao = new ClassificacaoContabilDTO {
                Itens = new List<ClassificacaoContabilDTO.Item>()
            };

            foreach (var p in partidas) {
                var item = new ClassificacaoContabilDTO.Item {
                    IdCentroDeCustos = p.IdCentroDeCustos,
                    IdClienteFornecedor = p.IdClienteFornecedor,
                    IdContaContabil = p.IdContaContabil,
                    IdUnidadeDeNegocio = p.IdUnidadeDeNegocios,
                    IdImovelRural = p.IdImovelRural,
                    Valor = p.ValorDebito ?? p.ValorCredito.Value
                };

                classificacao.Itens.Add(item);
            }

            return classificacao;
        }
    }
}
