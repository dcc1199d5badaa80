using Constants;
using DataAccess.Entity;
using DataTransfer.DTO;


namespace DataAccess.Reader
{
    public class RelatorioDeEstoquePorItemELocalReader : BasicReader
    {
        private readonly RelatorioDeEstoquePorItemELocalDTO relatorio = new RelatorioDeEstoquePorItemELocalDTO();
    }
}
