using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>Builds the accounting classification of a document: from the partidas of its accounting entry, or, while it has
    /// none, a single line still to be classified (of the document's company, or carrying the whole value).</summary>
    public class ClassificacaoContabilFactory
    {
        public ClassificacaoContabilDTO Cria(int idEmpresa) => new ClassificacaoContabilDTO { IdEmpresa = idEmpresa, Itens = new List<ClassificacaoContabilDTO.Item> { new ClassificacaoContabilDTO.Item() } };

        public ClassificacaoContabilDTO Cria(decimal valor) => new ClassificacaoContabilDTO { Itens = new List<ClassificacaoContabilDTO.Item> { new ClassificacaoContabilDTO.Item { Valor = valor } } };

        /// <summary>One line from one partida; with a value, the line carries that value (an item's share of the partida).</summary>
        public ClassificacaoContabilDTO Cria(int idEmpresa, LancamentoContabilDTO.Partida partida, decimal? valor = null)
        {
            var classificacao = Cria(idEmpresa, new[] { partida });
            if (valor.HasValue) classificacao.Itens[0].Valor = valor.Value;
            return classificacao;
        }

        public ClassificacaoContabilDTO Cria(int idEmpresa, IEnumerable<LancamentoContabilDTO.Partida> partidas) => new ClassificacaoContabilDTO
        {
            IdEmpresa = idEmpresa,
            Itens = partidas.Select(p => new ClassificacaoContabilDTO.Item { IdContaContabil = p.IdContaContabil, IdCentroDeCustos = p.IdCentroDeCustos, IdUnidadeDeNegocio = p.IdUnidadeDeNegocios, IdImovelRural = p.IdImovelRural, IdClienteFornecedor = p.IdClienteFornecedor, Valor = p.ValorDebito ?? p.ValorCredito ?? 0 }).ToList()
        };
    }
}
