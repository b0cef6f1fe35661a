#!/bin/sh
# Starts the stand-in of the club's web services (server.py here) on https://localhost:44344/.
# Makes its certificate for localhost once (openssl) and trusts it for Mono (cert-sync --user).
# With --program, first points that program at it: its user setting webServiceHost = 2 (localhost),
# written into the user.config that Mono keeps for the program.
# Usage: start.sh [--program PATH/QuavaVan.exe] [DATA_DIR]
#        (DATA_DIR defaults to the data folder beside this script; the server runs in the foreground
#        and ends when the process that started it ends)
set -e
here=$(cd "$(dirname "$0")" && pwd)
share=${XDG_DATA_HOME:-$HOME/.local/share}
if [ "$1" = "--program" ]; then
    python3 - "$2" "$share" <<'EOF'
import hashlib, os, sys
import xml.etree.ElementTree as ET
exe = os.path.abspath(sys.argv[1])
folder = os.path.join(sys.argv[2], 'QuavaVan', '%s_Url_%s' % (os.path.basename(exe), hashlib.sha1(('file://' + exe).encode()).hexdigest()))
path = os.path.join(folder, 'user.config')
if not os.path.exists(path):
    os.makedirs(folder, exist_ok=True)
    with open(path, 'w') as f:
        f.write('<?xml version="1.0" encoding="utf-8"?><configuration><configSections><sectionGroup name="userSettings" '
                'type="System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089">'
                '<section name="QuavaVan.Properties.Settings" type="System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, '
                'Culture=neutral, PublicKeyToken=b77a5c561934e089" requirePermission="false" /></sectionGroup></configSections>'
                '<userSettings><QuavaVan.Properties.Settings /></userSettings></configuration>')
tree = ET.parse(path)
settings = tree.getroot().find('userSettings/QuavaVan.Properties.Settings')
setting = settings.find("setting[@name='webServiceHost']")
if setting is None:
    setting = ET.SubElement(settings, 'setting', name='webServiceHost', serializeAs='String')
    ET.SubElement(setting, 'value')
setting.find('value').text = '2'
tree.write(path, encoding='utf-8', xml_declaration=True)
print('webServiceHost = 2 in ' + path)
EOF
    shift 2
fi
certs=$share/ClubService
if [ ! -f "$certs/cert.pem" ]; then
    mkdir -p "$certs"
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout "$certs/key.pem" -out "$certs/cert.pem" \
        -subj "/CN=localhost/O=ClubService stand-in" -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" \
        -addext "basicConstraints=critical,CA:TRUE" 2>/dev/null
fi
# Mono's user stores keep the stand-in's earlier certificates (same subject) beside a new one and then fail the
# chain: drop them before trusting this one.
mono=${XDG_CONFIG_HOME:-$HOME/.config}/.mono
for f in "$mono"/certs/Trust/* "$mono"/new-certs/Trust/*; do
    { openssl x509 -inform DER -in "$f" -noout -subject || openssl x509 -in "$f" -noout -subject; } 2>/dev/null \
        | grep -q "ClubService stand-in" && rm -f "$f"
done
cert-sync --quiet --user "$certs/cert.pem"
exec python3 "$here/server.py" "${1:-$here/data}" "$certs/cert.pem" "$certs/key.pem"
