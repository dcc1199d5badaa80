using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO {
    public partial class FormulaDeRacaoDAO {
        /// <summary>Every formula of the feed (active or not), in the order they were created.</summary>
        public List<FormulaDeRacao> ListaFormulasDoProduto(int idProduto) {
            return db.GetTable<FormulaDeRacao>().Where(formula => formula.IdProduto == idProduto).OrderBy(formula => formula.Id).ToList();
        }
    }
}
