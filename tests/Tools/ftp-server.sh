#!/usr/bin/env bash
# Local FTP server for the Tools tests: Debian's vsftpd on 127.0.0.1, one test user.
# Usage: bash tests/Tools/ftp-server.sh start|stop   (as root; installs vsftpd if missing)
# The tests read FTP_TEST_SERVER (127.0.0.1:2121), FTP_TEST_USER (ftptest), FTP_TEST_PASSWORD (ftptest).
set -euo pipefail
PORT="${FTP_TEST_PORT:-2121}"
USER_NAME="${FTP_TEST_USER:-ftptest}"
PASSWORD="${FTP_TEST_PASSWORD:-ftptest}"
DIR=/tmp/ftp-server-tests
case "${1:-start}" in
start)
  command -v vsftpd >/dev/null || [ -x /usr/sbin/vsftpd ] || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq vsftpd >/dev/null; }
  id "$USER_NAME" >/dev/null 2>&1 || useradd -m -s /bin/sh "$USER_NAME"
  echo "$USER_NAME:$PASSWORD" | chpasswd
  mkdir -p "$DIR" /var/run/vsftpd/empty
  cat > "$DIR/vsftpd.conf" <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=$PORT
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chroot_local_user=YES
allow_writeable_chroot=YES
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=30000
pasv_max_port=30100
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
xferlog_enable=NO
CONF
  [ -f "$DIR/pid" ] && kill "$(cat "$DIR/pid")" 2>/dev/null || true
  /usr/sbin/vsftpd "$DIR/vsftpd.conf"
  sleep 1
  pgrep -n -f "vsftpd $DIR/vsftpd.conf" > "$DIR/pid"
  echo "vsftpd on 127.0.0.1:$PORT, user $USER_NAME"
  ;;
stop)
  [ -f "$DIR/pid" ] && kill "$(cat "$DIR/pid")" 2>/dev/null || true
  rm -f "$DIR/pid"
  ;;
esac
