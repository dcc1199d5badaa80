/*
 * Contract fetching NotaFiscalDeCompraBO objects: by id with an IRepositorio passed in, by access
 * key, supplier, number and series together, or as a list for several ids.
 */
using System.Collections.Generic;
using Domain.interfaces;
using Domain.Compras;
namespace DataAccess.Repository
{
    public interface INotaFiscalDeCompraRepository
    {
            NotaFiscalDeCompraBO ConsultaNota(int idNota, IRepositorio repositorio);
        NotaFiscalDeCompraBO ConsultaNota(string chaveDeAcesso, int idFornecedor , int numeroDaNota, string serieDaNota);
        List<NotaFiscalDeCompraBO> ListaNotas(IEnumerable<int> idsNotas);
}
}
