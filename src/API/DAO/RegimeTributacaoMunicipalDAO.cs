/*
 * Lists, looks up and saves municipal tax regimes. Salva picks insert or update from the Id. It
 * translates a violation of the description's unique constraint into a readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.DAO
{
    public class RegimeTributacaoMunicipalDAO: DAO<RegimeTributacaoMunicipal>
    {
        public List<RegimeTributacaoMunicipal> Lista()
        {
            var regimes = db.GetTable<RegimeTributacaoMunicipal>().Cast<RegimeTributacaoMunicipal>().Select(regime => regime);
            return regimes.ToList();
        }

        public RegimeTributacaoMunicipal Salva(RegimeTributacaoMunicipal regime)
        {

            try
            {
                // An Id of 0 means a new regime to insert. Any other Id is attached as modified,
                // so SubmitChanges writes an update of that row.
                if (regime.Id == 0)
                    db.GetTable<RegimeTributacaoMunicipal>().InsertOnSubmit(regime);
                else
                    db.GetTable<RegimeTributacaoMunicipal>().Attach(regime, true);
                
                db.SubmitChanges();
            }
            catch (Exception e)
            {
                // ToUpper makes the constraint-name match case-insensitive. Any other error is
                // rethrown with its original stack.
                if (e.Message.ToUpper().Contains("REGIMETRIBUTACAOMUNICIPAL_UK01"))
                    throw new Exception("Já existe um regime com esta descrição!");
                else throw;
                
            }

            return regime;

        }

        public RegimeTributacaoMunicipal Consulta(int idRegimeTributacaoMunicipal)
        {
            var regimes = db.GetTable<RegimeTributacaoMunicipal>().Cast<RegimeTributacaoMunicipal>().Where(regime => regime.Id == idRegimeTributacaoMunicipal);
            // Returns null when no regime has this id.
            return regimes.FirstOrDefault();
        }
    }
}
