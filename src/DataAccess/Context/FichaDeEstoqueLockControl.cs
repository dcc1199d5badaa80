/*
 * Provides in-process locks on stock records, keyed by database name, storage location, stock item
 * and optional lot number. All state is one static dictionary shared by every instance, and every
 * access goes through the synchronized executa, so only one thread touches it at a time.
 * BloqueiaFicha retries a held lock, and a lock older than ten seconds is taken over by the next
 * request. The batch methods lock keys in order; if one fails, they release those this call
 * already took and return false.
 */
using Domain.Estoques;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DataAccess.Context
{
    public class FichaDeEstoqueLockControl
    {
        /// <summary>
        /// Operation codes passed to executa to choose between locking and unlocking.
        /// </summary>
        private const int bloqueio = 1;
        private const int desbloqueio = 0;

        /// <summary>
        /// Locks each item at the given location with no lot. An empty sequence returns true
        /// without locking anything.
        /// </summary>
        public bool BloqueiaFichas(int idLocalDeArmazenagem, IEnumerable<int> idsItensDeEstoque)
        {
            var bloqueadas = new List<int>();
            foreach (int idItemDeEstoque in idsItensDeEstoque)
            {
                bool sucesso = BloqueiaFicha(idLocalDeArmazenagem, idItemDeEstoque, null);
                if (!sucesso)
                {
                    DesbloqueiaFichas(idLocalDeArmazenagem, bloqueadas);
                    return false;
                }
                bloqueadas.Add(idItemDeEstoque);
            }
            return true;
        }
        public bool BloqueiaFichas(IEnumerable<int> idsLocaisDeArmazenagem, int idItemDeEstoque)
        {
            var bloqueadas = new List<int>();
            foreach (var idLocalDeArmazenagem in idsLocaisDeArmazenagem)
            {
                bool sucesso = BloqueiaFicha(idLocalDeArmazenagem, idItemDeEstoque, null);
                if (!sucesso)
                {
                    DesbloqueiaFichas(bloqueadas, idItemDeEstoque);
                    return false;
                }
                bloqueadas.Add(idLocalDeArmazenagem);
            }
            return true;
        }
        /// <summary>
        /// A null lot falls back to the two-argument overload, which also locks with no lot, so
        /// both paths build the same keys.
        /// </summary>
        public bool BloqueiaFichas(IEnumerable<int> idsLocaisDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            if (numeroDoLote == null)
                return BloqueiaFichas(idsLocaisDeArmazenagem, idItemDeEstoque);

            var bloqueadas = new List<int>();
            foreach (var idLocalDeArmazenagem in idsLocaisDeArmazenagem)
            {
                bool sucesso = BloqueiaFicha(idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote);
                if (!sucesso)
                {
                    DesbloqueiaFichas(bloqueadas, idItemDeEstoque, numeroDoLote);
                    return false;
                }
                bloqueadas.Add(idLocalDeArmazenagem);
            }
            return true;
        }
        public bool BloqueiaFichas(IEnumerable<FichaDeEstoqueBO.Chave> chaves)
        {
            var bloqueadas = new List<FichaDeEstoqueBO.Chave>();
            foreach (FichaDeEstoqueBO.Chave key in chaves)
            {
                bool sucesso = BloqueiaFicha(key.IdLocalDeArmazenagem, key.IdItemDeEstoque, key.NumeroDoLote);
                if (!sucesso)
                {
                    DesbloqueiaFichas(bloqueadas);
                    return false;
                }
                bloqueadas.Add(key);
            }
            return true;
        }

        /// <summary>
        /// The key includes the current connection's database name in upper case, so the same
        /// record in two databases locks separately. Trace: attempts run while tentativas is 1 to
        /// 9, each failure sleeps 500 ms, and the tenth pass returns false, so a held lock is
        /// waited on for about 4.5 seconds. Locks carry no owner, so a repeat call for a held key
        /// waits and fails too.
        /// </summary>
        public bool BloqueiaFicha(int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            string databaseName = WorkingUnit.GetDb().Connection.Database.ToUpper();

            var tentativas = 0;
            while (true)
            {
                tentativas++;
                if (tentativas >= 10)
                    return false;

                if (executa(bloqueio, databaseName, idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote))
                    return true;

                Thread.Sleep(500);
            }
        }

        public void DesbloqueiaFichas(int idLocalDeArmazenagem, IEnumerable<int> idsItensDeEstoque)
        {
            foreach (int idItemDeEstoque in idsItensDeEstoque)
            {
                DesbloqueiaFicha(idLocalDeArmazenagem, idItemDeEstoque, null);
            }
        }
        public void DesbloqueiaFichas(IEnumerable<int> idsLocaisDeArmazenagem, int idItemDeEstoque)
        {
            foreach (var idLocalDeArmazenagem in idsLocaisDeArmazenagem)
            {
                DesbloqueiaFicha(idLocalDeArmazenagem, idItemDeEstoque, null);
            }
        }
        public void DesbloqueiaFichas(IEnumerable<int> idsLocaisDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            if (numeroDoLote == null)
            {
                DesbloqueiaFichas(idsLocaisDeArmazenagem, idItemDeEstoque);
                return;
            }

            foreach (var idLocalDeArmazenagem in idsLocaisDeArmazenagem)
            {
                DesbloqueiaFicha(idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote);
            }
        }
        public void DesbloqueiaFichas(IEnumerable<FichaDeEstoqueBO.Chave> chaves)
        {
            foreach (FichaDeEstoqueBO.Chave key in chaves)
            {
                DesbloqueiaFicha(key.IdLocalDeArmazenagem, key.IdItemDeEstoque, key.NumeroDoLote);
            }
        }
        /// <summary>
        /// Unlocking checks no owner, and releasing a key that is not held does nothing.
        /// </summary>
        public void DesbloqueiaFicha(int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            string databaseName = WorkingUnit.GetDb().Connection.Database.ToUpper();

            executa(desbloqueio, databaseName, idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote);
        }

        /// <summary>
        /// Static, so locks are shared by all instances in the process. A null lot is stored as an
        /// empty string in the key.
        /// </summary>
        private static readonly Dictionary<Tuple<string, int, int, string>, FichaBloqueada> fichasBloqueadas = new Dictionary<Tuple<string, int, int, string>, FichaBloqueada>();

        /// <summary>
        /// Synchronized on a static method locks on the type, so every dictionary access from any
        /// thread runs one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static bool executa(int operacao, string databaseName, int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            return (operacao == bloqueio)
                ? bloqueiaFicha(databaseName, idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote)
                : desbloqueiaFicha(databaseName, idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote);
        }

        private static bool bloqueiaFicha(string databaseName, int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            Tuple<string, int, int, string> chave = Tuple.Create(databaseName, idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote ?? string.Empty);

            if (!fichasBloqueadas.ContainsKey(chave))
            {
                fichasBloqueadas.Add(chave, new FichaBloqueada());
                return true;
            }

            FichaBloqueada fichaBloqueada = fichasBloqueadas[chave];

            // A lock held for more than ten seconds counts as abandoned: it gets a fresh timestamp
            // and goes to the caller. E.g. if a key was locked at t=0 s, a request at t=11 s
            // succeeds, while one at t=9 s fails.
            if (fichaBloqueada.ElapsedTime > 10)
            {
                fichasBloqueadas.Remove(chave);
                fichasBloqueadas.Add(chave, new FichaBloqueada());
                return true;
            }

            return false;
        }
        private static bool desbloqueiaFicha(string databaseName, int idLocalDeArmazenagem, int idItemDeEstoque, string numeroDoLote)
        {
            Tuple<string, int, int, string> chave = Tuple.Create(databaseName, idLocalDeArmazenagem, idItemDeEstoque, numeroDoLote ?? string.Empty);

            if (!fichasBloqueadas.ContainsKey(chave))
                return true;

            fichasBloqueadas.Remove(chave);
            return true;
        }

        /// <summary>
        /// Records when a key was locked; ElapsedTime is the number of seconds since then, by local
        /// clock time.
        /// </summary>
        private class FichaBloqueada
        {
            private readonly DateTime lockTime;

            public FichaBloqueada()
            {
                lockTime = DateTime.Now;
            }

            public double ElapsedTime => (DateTime.Now - lockTime).TotalSeconds;
        }
    }
}
