using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public partial class BoletimDeVersaoRepository
    {
        /// <summary>The version bulletins the user has not seen yet, in order of date and version.</summary>
        public List<DataTransfer.DTO.BoletimDeVersaoDTO> ListaBoletinsNaoVisualizados(int idUsuario)
        {
            var vistos = new HashSet<int>(ListaBoletinsVisualizados(idUsuario).Select(b => b.Id));
            return ListaBoletins().Where(b => !vistos.Contains(b.Id)).ToList();
        }
    }
}
