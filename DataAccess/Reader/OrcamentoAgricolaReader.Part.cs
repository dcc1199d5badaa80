using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrcamentoAgricolaReader
    {
        /// <summary>Os custos variáveis das lavouras na versão do orçamento, somados por conta contábil (só a conta do filtro, se houver), em ordem de classificação.</summary>
        private void carregaCustosVariaveis()
        {
            var itens = from custo in Db.GetTable<CustoVariavelDeLavouraEntity>()
                        where custo.IdVersao == Orcamento.IdVersao && (Filtro.IdContaContabil == 0 || custo.IdContaContabil == Filtro.IdContaContabil)
                        group custo by custo.IdContaContabil into g
                        join conta in Db.GetTable<ContaContabilEntity>() on g.Key equals conta.Id
                        orderby conta.Classificacao
                        select new OrcamentoAgricolaDTO.ItemDTO
                        {
                            IdContaContabil = g.Key, ClassificacaoDaConta = conta.Classificacao, NomeDaConta = conta.Nome, Valor = g.Sum(c => c.CustoVariavelTotal)
                        };
            Orcamento.Itens.AddRange(itens.ToList());
        }
    }
}
