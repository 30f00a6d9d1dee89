#!/usr/bin/env python3
# Stand-in for the VPN service's servers that VPNConnector talks to: the dashboard API server
# (jsonApiServer, /app.api), the landing/update server (LandingServer: notice, server.ini, ovpn.enc,
# rtable.res, qr.php, myip.php, the AppUpdate list and files) and the error-report address
# (/support/errReport.php). The program reaches it as an HTTP proxy (http_proxy=http://127.0.0.1:PORT),
# so it answers absolute-URL request lines for any host, and plain paths too. Answers come from
# data/<target>.json. Usage: python3 vpnservice.py [PORT]   (default 18900, bound to 127.0.0.1)
import base64, datetime, hashlib, json, os, re, sys, threading, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
DATA_DIR = os.path.join(HERE, "data")
ENDY_KEY = "VPNConnector.Endy".encode("utf-8")    # same key as Endy.Decrypt on the C# side
LANDING = "http://update1.vpnservice.example"
cleared = {}                                       # (target, id) -> times its sessions were cleared
lock = threading.Lock()


def endy_encode(text):
    """UTF-8(text) XOR SHA256(key + counter as 4-byte big-endian) blocks, then standard Base64."""
    data = text.encode("utf-8")
    stream = b"".join(hashlib.sha256(ENDY_KEY + i.to_bytes(4, "big")).digest()
                      for i in range((len(data) + 31) // 32))
    return base64.b64encode(bytes(a ^ b for a, b in zip(data, stream))).decode("ascii")


def load_target(target):
    if not target or not re.fullmatch(r"[A-Za-z0-9_-]+", target):
        return None
    path = os.path.join(DATA_DIR, target + ".json")
    if not os.path.isfile(path):
        return None
    with open(path, encoding="utf-8") as f:
        return json.load(f)


def update_dir():
    return os.environ.get("VPNSERVICE_UPDATE_DIR") or os.path.join(DATA_DIR, "update")


def api(req):
    """/app.api: Action Server / Config / Expire for a Target."""
    t = load_target(str(req.get("Target", "")))
    action = req.get("Action")
    if t is None:
        return {"status": "fail"}
    if action == "Server":
        return t["servers"]
    if action == "Config":
        return t["config"]
    if action == "Expire":
        acc = t["accounts"].get(str(req.get("LoginUser", "")))
        return {"status": "success", "expire": acc["expire"]} if acc else {"status": "fail"}
    return {"status": "fail"}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, code, body, ctype="text/plain; charset=utf-8"):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            out = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    while self.rfile.readline().strip():
                        pass
                    return out
                out += self.rfile.read(size)
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def do_GET(self):
        self.route(b"")

    def do_HEAD(self):
        self.route(b"")

    def do_POST(self):
        self.route(self.body())

    def route(self, body):
        u = urlsplit(self.path)
        path, q = u.path or "/", parse_qs(u.query, keep_blank_values=True)
        arg = lambda k: q.get(k, [""])[0]

        if path == "/app.api":
            try:
                raw = body.decode("utf-8") if self.command == "POST" and body else arg("json")
                req = json.loads(raw)
            except ValueError:
                return self.reply(400, json.dumps({"status": "fail"}), "application/json; charset=utf-8")
            return self.reply(200, json.dumps(api(req), ensure_ascii=False), "application/json; charset=utf-8")

        if path == "/support/errReport.php" and self.command == "POST":
            form = parse_qs(body.decode("utf-8", "replace"), keep_blank_values=True)
            target, value = form.get("target", [""])[0], form.get("value", [""])[0]
            folder = os.environ.get("VPNSERVICE_REPORTS") or os.path.join(HERE, "reports")
            os.makedirs(folder, exist_ok=True)
            name = datetime.datetime.now().strftime("%Y%m%d-%H%M%S-%f") + "_" + re.sub(r"\W", "_", target) + ".txt"
            with open(os.path.join(folder, name), "w", encoding="utf-8") as f:
                f.write("target: " + target + "\n\n" + value)
            return self.reply(200, "saved")

        m = re.fullmatch(r"/user/([^/]+)/(notice\.txt|server\.ini)", path)
        if m:
            t = load_target(m.group(1))
            if t is None:
                return self.reply(404, "not found")
            if m.group(2) == "notice.txt":
                return self.reply(200, t["notice"])
            ini = ["[Settings]", "Version=" + t["server_ini_version"]]
            for proto, items in t["servers"].items():
                ini += ["", "[" + proto + "]"] + [s["title"] + "=" + s["host"] for s in items]
            return self.reply(200, "\r\n".join(ini) + "\r\n")

        if path == "/user/" and "target" in q:                  # ovpn.enc
            t = load_target(arg("target"))
            if t is None:
                return self.reply(404, "not found")
            lines = [host.replace(".", "-") + "||" + endy_encode("\n".join(prof) + "\n")
                     for host, prof in t["ovpn_profiles"].items()]
            return self.reply(200, "\r\n".join(lines) + "\r\n")

        if path == "/user/qr.php" and arg("mode") == "session":
            t, uid = load_target(arg("target")), arg("id")
            if t is None or uid not in t["accounts"]:
                return self.reply(200, "fail")
            with lock:
                cleared[(arg("target"), uid)] = cleared.get((arg("target"), uid), 0) + 1
            sys.stderr.write("sessions cleared: %s/%s\n" % (arg("target"), uid))
            return self.reply(200, "ok")

        if path == "/user/myip.php":
            return self.reply(200, self.client_address[0])

        if path == "/AppUpdate/rtable.res":
            with open(os.path.join(DATA_DIR, "rtable.res"), "rb") as f:    # one route list for all targets
                return self.reply(200, f.read())

        if path == "/AppUpdate/update.lst":
            d, lines = update_dir(), []
            for name in sorted(os.listdir(d)):
                p = os.path.join(d, name)
                if os.path.isfile(p):
                    with open(p, "rb") as f:
                        data = f.read()
                    lines.append("%s=\\,%s/AppUpdate/files/%s,%d,%08x"
                                 % (name, LANDING, quote(name), len(data), zlib.crc32(data) & 0xFFFFFFFF))
            return self.reply(200, "\r\n".join(lines) + "\r\n")

        m = re.fullmatch(r"/AppUpdate/files/([^/]+)", path)
        if m:
            p = os.path.join(update_dir(), unquote(m.group(1)))
            if os.path.basename(p) == unquote(m.group(1)) and os.path.isfile(p):
                with open(p, "rb") as f:
                    return self.reply(200, f.read(), "application/octet-stream")

        return self.reply(404, "not found")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18900
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    sys.stderr.write("vpnservice stand-in on 127.0.0.1:%d\n" % port)
    server.serve_forever()
