#!/bin/bash
# STAND-IN: the fleet system's MySQL database (read by OrdemDeServicoFrotasRepository and DataAccess.Context.MySqlUtil),
# played by Debian's MariaDB (package mariadb-server). Starts mariadbd on 127.0.0.1:${FROTAS_PORT:-3306} with its own data
# directory, creates the database ${FROTAS_DB:-frotas} holding the two tables those statements name (integracao_os and
# integracao_os_relatorio, with the columns they read and write) and the user ${FROTAS_USER:-frotas}/${FROTAS_PASSWORD:-frotas}.
# It also holds the database Teste with the table Empresa(id, nome) that EmpresaTesteRepository reads as root/YOUR_PASSWORD on
# localhost, the account its connection string names. The tests seed an OrigemDeIntegracao row pointing at 127.0.0.1 with these values. Idempotent: a running server is reused.
set -e
PORT=${FROTAS_PORT:-3306}; DB=${FROTAS_DB:-frotas}; USR=${FROTAS_USER:-frotas}; PWD_=${FROTAS_PASSWORD:-frotas}
DATA=${FROTAS_DATADIR:-/tmp/frotas-mariadb}; SOCK=$DATA/mysqld.sock
if ! mariadb -uroot --socket="$SOCK" -e 'select 1' >/dev/null 2>&1; then
  if [ ! -d "$DATA/mysql" ]; then
    mkdir -p "$DATA"; chown -R mysql:mysql "$DATA" 2>/dev/null || true
    mariadb-install-db --user=mysql --datadir="$DATA" --auth-root-authentication-method=socket >/dev/null
  fi
  (mariadbd --user=mysql --datadir="$DATA" --socket="$SOCK" --pid-file="$DATA/mysqld.pid" \
     --bind-address=127.0.0.1 --port="$PORT" --skip-name-resolve >"$DATA/server.log" 2>&1 &)
  for i in $(seq 1 60); do mariadb -uroot --socket="$SOCK" -e 'select 1' >/dev/null 2>&1 && break; sleep 0.5; done
fi
mariadb -uroot --socket="$SOCK" <<SQL
CREATE DATABASE IF NOT EXISTS \`$DB\`;
CREATE USER IF NOT EXISTS '$USR'@'127.0.0.1' IDENTIFIED BY '$PWD_';
CREATE USER IF NOT EXISTS '$USR'@'localhost' IDENTIFIED BY '$PWD_';
GRANT ALL ON \`$DB\`.* TO '$USR'@'127.0.0.1';
GRANT ALL ON \`$DB\`.* TO '$USR'@'localhost';
USE \`$DB\`;
CREATE TABLE IF NOT EXISTS integracao_os (
  numeroDaOS INT NOT NULL PRIMARY KEY,
  situacaoDaOS VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS integracao_os_relatorio (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  cnpjDoCliente VARCHAR(20) NOT NULL,
  numeroDaOS INT NOT NULL,
  Flag CHAR(1) NULL,
  NroNotaFiscal VARCHAR(50) NULL, DataEmissaoNF DATE NULL, NumeroDoRPS VARCHAR(50) NULL, UrlNFe VARCHAR(500) NULL,
  DataPagamentoNotaFiscal DATE NULL,
  NroNotaFiscal2 VARCHAR(50) NULL, DataEmissaoNF2 DATE NULL, NumeroDoRPS2 VARCHAR(50) NULL, UrlNFe2 VARCHAR(500) NULL,
  DataPagamentoNotaFiscal2 DATE NULL,
  NroNotaFiscalOficinaPecas VARCHAR(50) NULL, NroNotaFiscalOficinaServicos VARCHAR(50) NULL,
  DataPagamentoOficinaPecas DATE NULL, DataPagamentoOficinaServicos DATE NULL
);
CREATE DATABASE IF NOT EXISTS Teste;
CREATE TABLE IF NOT EXISTS Teste.Empresa (id INT NOT NULL PRIMARY KEY, nome VARCHAR(100) NOT NULL);
CREATE USER IF NOT EXISTS 'root'@'127.0.0.1' IDENTIFIED BY 'YOUR_PASSWORD';
GRANT ALL ON Teste.* TO 'root'@'127.0.0.1';
SQL
echo "MariaDB stand-in ready on 127.0.0.1:$PORT, database $DB, user $USR"
