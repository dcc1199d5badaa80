/*
 * Loads the maintenance records of one fixed-asset item for a detail report. QueryItens joins the
 * maintenance view to the item entity table and projects each pair into a DTO row ordered by date.
 * Consulta narrows that query by permitted companies, item, agricultural year and an optional
 * period, then runs it once with ToList.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class DetalhesDasManutencoesDoAtivoFixoReader : BasicReader
    {
        /// <summary>
        /// The query stays deferred: nothing reaches the database until a caller enumerates it, so
        /// each Where added in Consulta becomes part of the same SQL. Maintenance rows without a
        /// matching item are dropped by the inner join.
        /// </summary>
        public IQueryable<DetalhesDasManutencoesDoAtivoFixoDTO.Item> QueryItens {
            get { return
            from manutencao in Db.GetTable<ManutencaoDeAtivoFixoDBView>()
            join item in Db.GetTable<ItemDeImobilizadoEntity>() on manutencao.IdItemDeImobilizado equals item.Id
            orderby manutencao.Data
            select new DetalhesDasManutencoesDoAtivoFixoDTO.Item
            {
                AbreviaturaDaUnidadeDeMedida = manutencao.AbreviaturaDaUnidadeDeMedida,
                Data = manutencao.Data,
                Documento = manutencao.Documento,
                Especialidade = manutencao.Especialidade,
                Especificacoes = manutencao.Especificacoes,
                IdAnoAgricola = manutencao.IdAnoAgricola,
                IdEmpresa = item.IdEmpresa,
                IdItemDeImobilizado = manutencao.IdItemDeImobilizado,
                LeituraHorimetro = manutencao.LeituraHorimetro,
                NomeDoFornecedor = manutencao.NomeDoFornecedor,
                NumeroDoDocumento = manutencao.NumeroDoDocumento,
                Quantidade = manutencao.Quantidade,
                TipoDeManutencao = manutencao.TipoDeManutencao,
                ValorLiquido = manutencao.ValorLiquido,
            }; }
        }

        private readonly Repositorio repositorio = new Repositorio();

        public DetalhesDasManutencoesDoAtivoFixoDTO Consulta(int idItemDeImobilizado, BasicPeriodoDTO periodo, int idAnoAgricola)
        {
            // If no company is permitted, Contains matches nothing and Itens comes back as an
            // empty list.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            var manutencoes = QueryItens;
                manutencoes = manutencoes.Where(i => idsEmpresas.Contains(i.IdEmpresa));
                manutencoes = manutencoes.Where(i => i.IdItemDeImobilizado == idItemDeImobilizado);
                manutencoes = manutencoes.Where(i => i.IdAnoAgricola == idAnoAgricola);

            // A null periodo, or a flag left false, leaves that side unbounded. Both comparisons
            // are inclusive, so a record whose Data equals DataInicial or DataFinal is kept.
            if (periodo != null && periodo.ConsiderarDataInicial)
                manutencoes = manutencoes.Where(i => i.Data >= periodo.DataInicial);
            if (periodo != null && periodo.ConsiderarDataFinal)
                manutencoes = manutencoes.Where(i => i.Data <= periodo.DataFinal);

            var detalhes = new DetalhesDasManutencoesDoAtivoFixoDTO
            {
                Itens = manutencoes.ToList()
            };

            return detalhes;
        }
    }
}
