/*
 * Declares part of a partial BasicReader subclass that holds one
 * RelatorioDeEstoquePorItemELocalDTO, created together with each reader instance.
 */
using Constants;
using DataAccess.Entity;
using DataTransfer.DTO;


namespace DataAccess.Reader
{
    public partial class RelatorioDeEstoquePorItemELocalReader : BasicReader
    {
        private readonly RelatorioDeEstoquePorItemELocalDTO relatorio = new RelatorioDeEstoquePorItemELocalDTO();
    }
}
