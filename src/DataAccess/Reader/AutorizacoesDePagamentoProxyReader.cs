/*
 * Declares a reader class that adds no members to its repository base.
 */
using DataAccess.Entity;
using DataAccess.Repository;

namespace DataAccess.Reader {
	public class AutorizacoesDePagamentoProxyReader : RepositoryBase {

	}
}
