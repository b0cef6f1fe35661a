#!/usr/bin/env python3
# Stands in for the club's SOAP 1.1 web services PublicService.asmx and PrivateService.asmx, which the
# program calls through its proxies (QuavaVan/src/PublicService, src/PrivateService) on
# https://localhost:44344/ (setting webServiceHost = 2). Standard library only.
# It answers from and into its data folder:
#   users.txt            sign-in list, "callsign password" a line (Logon3 sets the .ASPXAUTH cookie)
#   memberlist.csv       the club's member list in the CSV form FistsLookup.CreateMemberList imports
#                        (header "comment,version,DateTime.ToBinary date"; its version and date answer GetVersions3)
#   entries.bin          the entries list, 24-byte records (EntriesListBytes, GetEntries)
#   country.xml          the country list; the first quoted value in it is its Club Log date
#   eucwSnakesAndLaddersCountries.xml, activitydisables.txt
#   version.txt          program version info, key=value lines (GetFlcVersionInfo3)
#   approved.csv         awards approved before, "memberNo,awardId,certificateNumber,date" (award id as the
#                        program's AwardsConstants.AwardId number, date yyyy-mm-dd or empty): SubmitAwardApplication7
#                        answers "Award approved previously" with them for such an application
#   submitted/           activity entries (SubmitActivityEntry5) and award applications (SubmitAwardApplication7)
# The private methods refuse a caller without the cookie of a sign-in. It ends when the process that started it ends.
# Usage: server.py DATA_DIR CERT_PEM KEY_PEM [PORT]
import base64, datetime, http.server, os, re, secrets, ssl, sys, threading, time
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

SOAP = 'http://schemas.xmlsoap.org/soap/envelope/'
NS = 'http://tempuri.org/'
DATA = sys.argv[1]
sessions = {}
lock = threading.Lock()


class Fault(Exception):
    pass


def path(name):
    return os.path.join(DATA, name)


def read_bytes(name):
    with open(path(name), 'rb') as f:
        return f.read()


def read_text(name):
    with open(path(name), encoding='utf-8') as f:
        return f.read()


def from_binary(value):
    # DateTime.FromBinary: the low 62 bits hold the ticks (100 ns since 0001-01-01)
    ticks = int(value) & ((1 << 62) - 1)
    return datetime.datetime(1, 1, 1) + datetime.timedelta(microseconds=ticks // 10)


def member_list():
    lines = read_text('memberlist.csv').splitlines()
    header = lines[0].split(',')
    rows = [l.split(',') for l in lines[1:] if l.strip()]
    return int(header[1]), from_binary(header[2]), rows


def store(prefix, ext, head, body):
    os.makedirs(path('submitted'), exist_ok=True)
    stamp = datetime.datetime.now(datetime.timezone.utc).strftime('%Y%m%d%H%M%S%f')
    name = re.sub(r'[^A-Za-z0-9._-]', '_', '%s-%s.%s' % (prefix, stamp, ext))
    with open(path(os.path.join('submitted', name)), 'w', encoding='utf-8', newline='') as f:
        f.write(''.join('%s: %s\r\n' % kv for kv in head) + '\r\n' + body)
    return name


# ---- PublicService ----

def Logon3(a, h):
    with lock:
        users = dict(l.split()[:2] for l in read_text('users.txt').splitlines()
                     if len(l.split()) >= 2 and not l.startswith('#'))
        if users.get(a['userName'].upper()) != a['password']:
            return 1, []                                   # ValidationResult.InvalidUserPassword
        token = secrets.token_hex(20)
        sessions[token] = a['userName'].upper()
    h.cookie = '.ASPXAUTH=%s; path=/; HttpOnly' % token
    return 0, []                                           # ValidationResult.Success


def GetVersions3(a, h):
    version, date, rows = member_list()
    return None, [('memberListDate', date), ('memberListVersion', version),
                  ('activityDisables', read_text('activitydisables.txt').strip())]


def GetFlcVersionInfo3(a, h):
    info = dict(l.split('=', 1) for l in read_text('version.txt').splitlines() if '=' in l)
    return info['version'], [('warningMessage', info.get('message', '')),
                             ('versionDate', datetime.datetime.strptime(info['date'], '%Y-%m-%d')),
                             ('updatedFeatures', info.get('features', ''))]


def EucwSnakesAndLaddersCountriesBytes(a, h):
    return read_bytes('eucwSnakesAndLaddersCountries.xml'), []


def SubmitActivityEntry5(a, h):
    entry = base64.b64decode(a['entry'] or '').decode('utf-16-le')
    if not entry.strip():
        return 'The entry is empty', []
    keys = ('title', 'station', 'userEmail', 'entryPurpose', 'processDate', 'url', 'mimeType', 'includesHeaders')
    store('activity-' + a['station'], 'txt', [(k, a[k]) for k in keys], entry)
    return '', []


def SubmitAwardApplication7(a, h):
    version, date, rows = member_list()
    if not any(r[0].strip() == a['memberNo'] for r in rows):
        return 'Award available to current FISTS members only', [('certificateNumber', 0), ('generated', datetime.datetime(1900, 1, 1))]
    for r in [l.split(',') for l in read_text('approved.csv').splitlines()[1:] if l.strip()]:
        if r[0].strip() == a['memberNo'] and r[1].strip() == a['awardId']:
            generated = datetime.datetime.strptime(r[3].strip(), '%Y-%m-%d') if r[3].strip() else datetime.datetime(1900, 1, 1)
            return 'Award approved previously', [('certificateNumber', int(r[2] or 0)), ('generated', generated)]
    application = base64.b64decode(a['application'] or '').decode('utf-16-le')
    keys = ('awardTitle', 'awardId', 'callsign', 'memberNo', 'email', 'subject', 'submitToUrl', 'pointsRequired',
            'awardBand', 'endorsement', 'awardMedia', 'downUnderGold')
    store('award-%s-%s' % (a['callsign'], a['awardId']), a['extension'], [(k, a[k]) for k in keys], application)
    return '', [('certificateNumber', 0), ('generated', datetime.datetime(1900, 1, 1))]


# ---- PrivateService (the caller must carry the cookie of a sign-in) ----

def CheckAccess(a, h):
    return None, []


def MemlistCsvBytes(a, h):
    return read_bytes('memberlist.csv'), []


def EntriesListBytes(a, h):
    return read_bytes('entries.bin'), []


def GetEntries(a, h):
    return None, [('newRecords', read_bytes('entries.bin')[int(a['fromCount']) * 24:])]


def GetCountryXmlClubLogDate(a, h):
    return datetime.datetime.fromisoformat(read_text('country.xml').split('"')[1][:10]), []


def CountryListBytes(a, h):
    return read_bytes('country.xml'), []


SERVICES = {
    '/PublicService.asmx': (False, [Logon3, GetVersions3, GetFlcVersionInfo3, EucwSnakesAndLaddersCountriesBytes,
                                    SubmitActivityEntry5, SubmitAwardApplication7]),
    '/PrivateService.asmx': (True, [CheckAccess, MemlistCsvBytes, EntriesListBytes, GetEntries,
                                    GetCountryXmlClubLogDate, CountryListBytes]),
}


def xml_value(v):
    if isinstance(v, bytes):
        return base64.b64encode(v).decode('ascii')
    if isinstance(v, bool):
        return 'true' if v else 'false'
    if isinstance(v, datetime.datetime):
        return v.isoformat()
    return escape(str(v))


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        self.cookie = None
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        status = 200
        try:
            private, methods = SERVICES[self.path.split('?')[0]]
            call = ET.fromstring(body).find('{%s}Body' % SOAP)[0]
            name = call.tag.split('}')[-1]
            method = {m.__name__: m for m in methods}[name]
            if private:
                cookies = dict(c.strip().split('=', 1) for c in self.headers.get('Cookie', '').split(';') if '=' in c)
                if cookies.get('.ASPXAUTH') not in sessions:
                    raise Fault('Access denied: not signed in')
            args = {c.tag.split('}')[-1]: (c.text or '') for c in call}
            result, outs = method(args, self)
            parts = ([(name + 'Result', result)] if result is not None else []) + outs
            inner = '<%sResponse xmlns="%s">%s</%sResponse>' % (
                name, NS, ''.join('<%s>%s</%s>' % (k, xml_value(v), k) for k, v in parts), name)
        except Exception as e:
            status = 500
            inner = '<soap:Fault><faultcode>soap:%s</faultcode><faultstring>%s</faultstring><detail/></soap:Fault>' % (
                'Client' if isinstance(e, (Fault, KeyError)) else 'Server', escape('%s: %s' % (type(e).__name__, e)))
        out = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s</soap:Body>'
               '</soap:Envelope>' % (SOAP, inner)).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(out)))
        if self.cookie:
            self.send_header('Set-Cookie', self.cookie)
        self.end_headers()
        self.wfile.write(out)


def watch_parent(parent):
    while os.getppid() == parent:
        time.sleep(1)
    os._exit(0)


if __name__ == '__main__':
    threading.Thread(target=watch_parent, args=(os.getppid(),), daemon=True).start()
    server = http.server.ThreadingHTTPServer(('localhost', int(sys.argv[4]) if len(sys.argv) > 4 else 44344), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(sys.argv[2], sys.argv[3])
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print('ClubService stand-in on https://localhost:%d/ with data in %s' % (server.server_port, DATA), flush=True)
    server.serve_forever()
