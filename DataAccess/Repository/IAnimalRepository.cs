/*
 * Contract for fetching a single AnimalBO, either by its integer id or by a string code.
 */
using DataAccess.Entity;
using Domain.Pecuaria;
using Domain.interfaces;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IAnimalRepository
    {
        AnimalBO Consulta(int idAnimal);
        AnimalBO Consulta(string codigo);
    }
}
