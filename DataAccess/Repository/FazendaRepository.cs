namespace DataAccess.Repository
{
    public class FazendaRepository : RepositoryBase, IFazendaRepository
    {
        public System.Collections.Generic.List<Domain.entity.Fazenda> ListaFazendas() => System.Linq.Enumerable.ToList(Db.GetTable<Domain.entity.Fazenda>());
    }
}
