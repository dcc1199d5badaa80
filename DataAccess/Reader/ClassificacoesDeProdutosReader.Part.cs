/*
 * Builds the classification list query and narrows it in three ways: by the user's filter, or to
 * the receiving or to the shipping classifications of a crop that have no linked document. Each
 * row carries the crop name, the supplier name when there is one, and the total discount of its
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ClassificacoesDeProdutosReader
    {
        IQueryable<ClassificacoesDeProdutosDTO.Item> QueryItens =>
            from c in Db.GetTable<ClassificacaoDeProdutoEntity>()
            join cultura in Db.GetTable<CulturaEntity>() on c.IdCultura equals cultura.Id
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on c.IdFornecedor equals (int?)fornecedor.Id into fs
            from fornecedor in fs.DefaultIfEmpty()
            select new ClassificacoesDeProdutosDTO.Item
            {
                // The supplier join is a left join, so a classification without a supplier stays
                // in the result with a null name. The discount sum is cast to int?, so a
                // classification with no items yields 0.
                Id = c.Id, DataEHora = c.DataEHora, Tipo = c.Tipo, PlacaDoVeiculo = c.PlacaDoVeiculo, IdCultura = c.IdCultura, NomeDaCultura = cultura.Nome,
                IdFornecedor = c.IdFornecedor, NomeDoFornecedor = fornecedor.Nome, IdPesagem = c.IdPesagem, QuantidadeBase = c.QuantidadeBase,
                QuantidadeDesconto = Db.GetTable<ItemDeClassificacaoDeProdutoEntity>().Where(i => i.IdClassificacao == c.Id).Sum(i => (int?)i.QuantidadeDesconto) ?? 0
            };

        IQueryable<ClassificacoesDeProdutosDTO.Item> recuperaItens(FiltroDeClassificacoesDeProdutosDTO filtro)
        {
            var query = QueryItens;
            // A null period or crop list is treated as empty, so a missing part of the filter adds
            // no condition.
            var periodo = filtro.Periodo ?? new PeriodoDTO();
            var idsCulturas = filtro.IdsCulturas ?? new List<int>();
            if (periodo.ConsiderarDataInicial) query = query.Where(c => c.DataEHora >= periodo.DataInicial.Date);
            // The end day is inclusive because the test is "before midnight of the next day": a
            // DataFinal of 10 Mar keeps everything up to 10 Mar 23:59:59, whatever time DataFinal
            // carries.
            if (periodo.ConsiderarDataFinal) query = query.Where(c => c.DataEHora < periodo.DataFinal.Date.AddDays(1));
            if (idsCulturas.Any()) query = query.Where(c => idsCulturas.Contains(c.IdCultura));
            if (!string.IsNullOrEmpty(filtro.PlacaDoVeiculo)) query = query.Where(c => c.PlacaDoVeiculo == filtro.PlacaDoVeiculo);
            return query;
        }

        /// <summary>The receiving classifications of the crop that no document (invoice, weighing) is linked to yet.</summary>
        IQueryable<ClassificacoesDeProdutosDTO.Item> recuperaItensSemVinculo(int idCultura) => semVinculo(idCultura, "ENTRADA");

        /// <summary>The shipping classifications of the crop that no document is linked to yet.</summary>
        IQueryable<ClassificacoesDeProdutosDTO.Item> recuperaItensDeExpedicaoSemVinculo(int idCultura) => semVinculo(idCultura, "SAIDA");

        IQueryable<ClassificacoesDeProdutosDTO.Item> semVinculo(int idCultura, string tipo)
        {
            // Left unexecuted, so the not-in check runs as a subquery in the database.
            var vinculadas = Db.GetTable<DocumentoVinculadoAClassificacaoDeProdutoDBView>().Select(d => d.IdClassificacao);
            return QueryItens.Where(c => c.IdCultura == idCultura && c.Tipo == tipo && !vinculadas.Contains(c.Id));
        }
    }
}
