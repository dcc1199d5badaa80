/*
 * Reads the animal count for one date and location and turns per-category rows into the fixed
 * counters of ContagemDeAnimaisDaPecuariaDTO. ConsultaContagem gets the query from
 * recuperaContagens, and carregaContagem runs it with ToList and copies each recognized category's
 * count into its matching field.
 */
using DataAccess.Contexto;
using DataAccess.QueryFilter;
using DataAccess.Repository;
using DataTransfer.DTO;
using System.Linq;
using System;

namespace DataAccess.Reader
{
    public partial class ContagemDeAnimaisDaPecuariaReader : BasicReader
    {
        /// <summary>
        /// Row shape of the count query: a category label paired with its animal count.
        /// </summary>
        private class ContagemPorCategoria
        {
            public string Categoria { get; set; }
            public int Contagem { get; set; }
        }

        public ContagemDeAnimaisDaPecuariaDTO ConsultaContagem(DateTime data, int idLocal)
        {
            var query = recuperaContagens(data, idLocal);
            return carregaContagem(query);
        }

        private ContagemDeAnimaisDaPecuariaDTO carregaContagem(IQueryable<ContagemPorCategoria> query)
        {
            ContagemDeAnimaisDaPecuariaDTO dto = new ContagemDeAnimaisDaPecuariaDTO();
            var categorias = query.ToList();
            foreach (var categoria in categorias)
            {
                // Matching is exact and case-sensitive. Labels outside these seven are ignored,
                // and counters with no matching row keep their initial value. If a label appears
                // twice, the later row overwrites the earlier one.
                if (categoria.Categoria == "Bezerro")
                {
                    dto.NumeroDeBezerros = categoria.Contagem;
                }
                else if (categoria.Categoria == "Bezerra")
                {
                    dto.NumeroDeBezerras = categoria.Contagem;
                }
                else if (categoria.Categoria == "Novilho")
                {
                    dto.NumeroDeNovilhos = categoria.Contagem;
                }
                else if (categoria.Categoria == "Novilha")
                {
                    dto.NumeroDeNovilhas = categoria.Contagem;
                }
                else if (categoria.Categoria == "Boi")
                {
                    dto.NumeroDeBois = categoria.Contagem;
                }
                else if (categoria.Categoria == "Vaca")
                {
                    dto.NumeroDeVacas = categoria.Contagem;
                }
                else if (categoria.Categoria == "Touro")
                {
                    dto.NumeroDeTouros = categoria.Contagem;
                }
            }

            return dto;
        }
    }
}
