/*
 * Declares an empty reader class adding nothing beyond what BasicReader provides.
 */
namespace DataAccess.Reader {
    public class FormaDePagamentoDeLoteDeNotasDORNEVOReader : BasicReader {
    }
}
