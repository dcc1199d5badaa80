/*
 * Declares FazendaReader, which adds no members beyond BasicReader.
 */
namespace DataAccess.Reader {
	public class FazendaReader : BasicReader {
	}
}
