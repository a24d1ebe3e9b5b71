#!/usr/bin/env python3
"""Stand-in for the SWGEmu server's patch host (not part of DorneVia, only for trying it here).

Serves FOLDER over HTTP on 127.0.0.1:PORT and, at /manifest.xml, a manifest made from the files in FOLDER
as they are on each request, in the format the launcher reads: a <File> for each file (its URL on this
server, lower-case MD5, update="true"), a <TREOrder> of the .tre files (tag = the name, for mod_* files)
and <ServerInfo> with the login address and port given here (the game server itself is not rebuilt).

    python3 patch_server.py FOLDER PORT [LOGIN_IP [LOGIN_PORT]]
"""
import hashlib
import http.server
import os
import sys
from urllib.parse import quote
from xml.sax.saxutils import quoteattr


def make_manifest(folder, base, login_ip, login_port):
    files = sorted(os.path.relpath(os.path.join(top, name), folder).replace(os.sep, "/")
                   for top, _, names in os.walk(folder) for name in names)
    tres = [f for f in files if f.endswith(".tre")]
    lines = ["<ManifestFile>",
             "  <ServerInfo><Server ip=%s port=%s/></ServerInfo>" % (quoteattr(login_ip), quoteattr(login_port)),
             '  <TREOrder count="%d">' % len(tres)]
    for pos, tre in enumerate(tres):
        name = os.path.basename(tre)[:-4]
        tag = " tag=%s" % quoteattr(name) if name.startswith("mod_") else ""
        lines.append('    <TRE pos="%d" file=%s%s/>' % (pos, quoteattr(tre), tag))
    lines += ["  </TREOrder>", "  <Files>"]
    for f in files:
        with open(os.path.join(folder, f), "rb") as data:
            checksum = hashlib.md5(data.read()).hexdigest()
        lines.append('    <File path=%s url=%s checksum="%s" update="true"/>'
                     % (quoteattr(f), quoteattr(base + quote(f)), checksum))
    lines += ["  </Files>", "</ManifestFile>", ""]
    return "\n".join(lines).encode()


def main():
    folder, port = os.path.abspath(sys.argv[1]), int(sys.argv[2])
    login_ip = sys.argv[3] if len(sys.argv) > 3 else "127.0.0.1"
    login_port = sys.argv[4] if len(sys.argv) > 4 else "44453"
    base = "http://127.0.0.1:%d/" % port

    class Handler(http.server.SimpleHTTPRequestHandler):
        def __init__(self, *args, **kwargs):
            super().__init__(*args, directory=folder, **kwargs)

        def do_GET(self):
            if self.path != "/manifest.xml":
                return super().do_GET()
            body = make_manifest(folder, base, login_ip, login_port)
            self.send_response(200)
            self.send_header("Content-Type", "text/xml")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

    print("patch server: %s on %s (manifest: %smanifest.xml)" % (folder, base, base), flush=True)
    http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()


if __name__ == "__main__":
    main()
