/*
 * Reads operators through QueryOperadores, either all of them sorted by name or one by id.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class OperadorReader : BasicReader
    {
        public List<OperadorDTO> ListaOperadores()
        {
            var customQuery = QueryOperadores;
            var listaOperadoresQuery = customQuery.OrderBy(operador => operador.Nome);
            return listaOperadoresQuery.ToList();
        }

        public OperadorDTO ConsultaOperador(int idOperador)
        {
            var customQuery = QueryOperadores;
            var consultaOperadorQuery = customQuery.Where(operador => operador.Id == idOperador);
            // Returns null when no operator has the given id.
            return consultaOperadorQuery.FirstOrDefault();
        }
    }
}
