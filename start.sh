#!/usr/bin/env bash
# Starts the whole program on this machine: installs what is missing from Debian's packages,
# builds, starts MariaDB with the schema of db/, the SQL Server stand-in (stubs/SqlServer),
# fastcgi-mono-server4 and nginx on 127.0.0.1, and prints the address.
#   bash start.sh          start (the database is loaded from db/ when it does not exist yet)
#   bash start.sh --reset  start with the database loaded anew from db/
#   bash start.sh --mail   also start a local SMTP/POP3 server with the test mailbox (combinable)
#   bash start.sh stop     stop what this script started
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=/tmp/eoffice-run
WEB="$ROOT/EOfficeWeb/web"
PORT=${EOFFICE_PORT:-8088}
SQLPORT=1433
FCGIPORT=9000
mkdir -p "$RUN"

stop() {
    for name in nginx fastcgi sqlserver; do
        if [ -f "$RUN/$name.pid" ]; then
            kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
            rm -f "$RUN/$name.pid"
        fi
    done
    pkill -f "fastcgi-mono-server4.exe.*$FCGIPORT" 2>/dev/null || true
    # wait until the ports are free again; Mono's host may not end on TERM, so KILL what is left
    local ours="fastcgi-mono-server4.exe.*$FCGIPORT|SqlServer.dll $SQLPORT|nginx -c $RUN"
    for i in $(seq 60); do
        pgrep -f "$ours" >/dev/null || break
        [ "$i" = 20 ] && pkill -9 -f "$ours"
        sleep 0.5
    done
}

if [ "${1:-}" = "stop" ]; then
    stop
    mysqladmin -uroot shutdown 2>/dev/null || true
    exit 0
fi

# 1. Packages
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx"
command -v mariadbd >/dev/null || need="$need mariadb-server"
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

# 2. Build
flock /tmp/eoffice-build.lock dotnet build "$ROOT/EOffice.sln" -c Release -v q -nologo
flock /tmp/eoffice-build.lock dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -c Release -v q -nologo -o "$RUN/sqlserver"

# 3. MariaDB, case-insensitive utf8mb4 and lower_case_table_names=1 (one started otherwise, as
#    by the package's own install, is restarted with these settings)
if [ "$(mysql -uroot -N -e 'SELECT @@lower_case_table_names' 2>/dev/null)" = "0" ]; then
    mysqladmin -uroot shutdown
    for i in $(seq 30); do mysqladmin -uroot ping >/dev/null 2>&1 || break; sleep 1; done
fi
if ! mysqladmin -uroot ping >/dev/null 2>&1; then
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql --datadir=/var/lib/mysql >/dev/null
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    mariadbd-safe --lower_case_table_names=1 --character-set-server=utf8mb4 \
        --collation-server=utf8mb4_general_ci --bind-address=127.0.0.1 >/dev/null 2>&1 &
    for i in $(seq 60); do mysqladmin -uroot ping >/dev/null 2>&1 && break; sleep 1; done
fi
# SQL Server converts values where strict MariaDB refuses them ('' into a number): not strict.
mysql -uroot -e "SET GLOBAL sql_mode='NO_ENGINE_SUBSTITUTION'"
if [[ " $* " == *" --reset "* ]] || ! mysql -uroot -e "USE eoffice" 2>/dev/null; then
    mysql -uroot -e "DROP DATABASE IF EXISTS eoffice; CREATE DATABASE eoffice CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
        CREATE USER IF NOT EXISTS 'eoffice'@'localhost' IDENTIFIED BY 'eoffice';
        CREATE USER IF NOT EXISTS 'eoffice'@'127.0.0.1' IDENTIFIED BY 'eoffice';
        GRANT ALL ON eoffice.* TO 'eoffice'@'localhost'; GRANT ALL ON eoffice.* TO 'eoffice'@'127.0.0.1';"
    for f in "$ROOT"/db/*.sql; do
        mysql -uroot --default-character-set=utf8mb4 eoffice < "$f"
    done
fi

# 3b. --mail: SMTP (exim4) and POP3 (dovecot) on 127.0.0.1 only, delivering to the local test
#     mailbox eofficetest@eoffice.test (system user eofficetest, password eofficetest)
if [[ " $* " == *" --mail "* ]]; then
    if ! command -v exim4 >/dev/null || ! command -v dovecot >/dev/null; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq exim4-daemon-light dovecot-pop3d >/dev/null
    fi
    id eofficetest >/dev/null 2>&1 || useradd -m eofficetest
    echo 'eofficetest:eofficetest' | chpasswd
    sed -i "s/^dc_eximconfig_configtype=.*/dc_eximconfig_configtype='local'/; s/^dc_other_hostnames=.*/dc_other_hostnames='eoffice.test'/;
        s/^dc_local_interfaces=.*/dc_local_interfaces='127.0.0.1'/" /etc/exim4/update-exim4.conf.conf
    update-exim4.conf
    sed -i 's/^ssl_\(cert\|key\) =/#&/' /etc/dovecot/conf.d/10-ssl.conf
    printf '%s\n' 'protocols = pop3' 'listen = 127.0.0.1' 'ssl = no' 'disable_plaintext_auth = no' \
        'auth_username_format = %Ln' 'log_path = /var/log/dovecot.log' > /etc/dovecot/local.conf
    if kill -0 "$(cat /run/exim4/exim.pid 2>/dev/null)" 2>/dev/null; then kill -HUP "$(cat /run/exim4/exim.pid)"; else exim4 -bd -q5m; fi
    if pidof dovecot >/dev/null; then dovecot reload; else dovecot; fi
fi

# 4. The SQL Server stand-in, the ASP.NET host and nginx
stop
nohup dotnet "$RUN/sqlserver/SqlServer.dll" $SQLPORT >"$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"
export MONO_IOMAP=all
# The host binds without SO_REUSEADDR: after a restart, wait for its port's TIME-WAIT connections.
for i in $(seq 90); do ss -Htan state time-wait "( sport = :$FCGIPORT )" 2>/dev/null | grep -q . || break; sleep 1; done
nohup fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGIPORT \
    >"$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
sed -e "s|@PORT@|$PORT|g; s|@FCGIPORT@|$FCGIPORT|g; s|@RUN@|$RUN|g; s|@WEB@|$WEB|g" \
    "$ROOT/nginx.conf.in" > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf"

# 5. Wait for the first page (Mono compiles the markup on its first request)
for i in $(seq 120); do
    code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/Login.aspx" || true)
    [ "$code" = "200" ] && break
    sleep 1
done
[ "$code" = "200" ] || { echo "the site did not answer: see $RUN/*.log" >&2; exit 1; }
echo "EOffice is running at http://127.0.0.1:$PORT/"
