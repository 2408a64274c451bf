#!/usr/bin/env bash
# Starts the stand-in central unit (Program.cs says what it stands in for), all on 127.0.0.1:
#   PORT (default 55955): the unit's frame link (Tds_Port); PORT+4: HTTP (version.txt);
#   PORT+2: Debian's openssh-server, SFTP only, chrooted to STATE/files: the unit's files, for the
#   user "root" with the starting user's own key (~/.ssh/id_ed25519, made when missing);
#   UDP announcements to 127.0.0.1:55955 for the program's Search.
# Usage (as root, for sshd's chroot): stubs/CentralUnit/start.sh [PORT] [STATE]
# STATE (default stubs/CentralUnit/state/PORT) must lie on a path that only root can write.
# It runs until Ctrl+C or SIGTERM, then stops the sshd it started. "set FNC LOAD VALUE" typed on
# its input changes a function on the unit's side.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-55955}
state=${2:-$here/state/$port}
if ! command -v mono >/dev/null; then apt-get update && apt-get install -y mono-complete; fi
if [ ! -x /usr/sbin/sshd ]; then apt-get update && apt-get install -y openssh-server; fi

mkdir -p "$state/files" /run/sshd
chmod 755 "$state" "$state/files"
[ -f "$state/host_key" ] || ssh-keygen -q -t ed25519 -N "" -f "$state/host_key"
user=${SUDO_USER:-$(id -un)}
home=$(getent passwd "$user" | cut -d: -f6)
key="$home/.ssh/id_ed25519"
if [ ! -f "$key" ]; then
  mkdir -p "$home/.ssh"
  ssh-keygen -q -t ed25519 -N "" -f "$key"
  chown "$user" "$home/.ssh" "$key" "$key.pub"
fi
cp "$key.pub" "$state/authorized_keys"
cat > "$state/sshd_config" <<CONF
ListenAddress 127.0.0.1:$((port + 2))
HostKey $state/host_key
PidFile $state/sshd.pid
AuthorizedKeysFile $state/authorized_keys
StrictModes no
PermitRootLogin prohibit-password
PasswordAuthentication no
KbdInteractiveAuthentication no
UsePAM no
AllowUsers root
Subsystem sftp internal-sftp
ForceCommand internal-sftp
ChrootDirectory $state/files
CONF
dotnet build "$here/CentralUnit.csproj" -nologo -v q >/dev/null
/usr/sbin/sshd -f "$state/sshd_config"
unit=
stop() { trap - INT TERM EXIT; [ -n "$unit" ] && kill "$unit" 2>/dev/null; kill "$(cat "$state/sshd.pid")" 2>/dev/null; exit 0; }
trap stop INT TERM EXIT
mono "$here/bin/Debug/net48/CentralUnit.exe" --port "$port" --files "$state/files" <&0 &
unit=$!
wait "$unit"
