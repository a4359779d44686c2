#!/usr/bin/env python3
"""Stand-in for the NHSO services, not the real ones: e-claim (eclaim.nhso.go.th) and Authen
(authenservice.nhso.go.th), for running and testing AutoStagement here. It is the program's http_proxy:
it answers CONNECT, ends TLS itself with a certificate for both hosts, and serves the calls the program
makes from the data file it is given. Report files are plain text rows of the matched records, not Excel.
Usage: server.py PORT DATA.json CERT.pem KEY.pem (started by ./run)."""
import json, secrets, ssl, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

port, data_file, cert, key = sys.argv[1:5]
with open(data_file, encoding="utf-8") as f:
    data = json.load(f)
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.load_cert_chain(cert, key)
tokens, sessions = {}, {}  # e-claim Bearer token -> user; Authen SESSION cookie -> user


def login(body):
    return next((u for u in data["users"]
                 if u["username"] == body.get("username") and u["password"] == body.get("password")), None)


def rows(records):
    return "".join("\t".join(str(v) for v in r.values()) + "\n" for r in records).encode("utf-8")


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body=b"", headers=()):
        self.send_response(status)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def send_json(self, value, headers=()):
        self.reply(200, json.dumps(value, ensure_ascii=False).encode("utf-8"),
                   (("Content-Type", "application/json"),) + tuple(headers))

    def do_CONNECT(self):
        self.send_response(200, "Connection established")
        self.end_headers()
        self.request = tls.wrap_socket(self.request, server_side=True)
        self.setup()  # read and write the requests inside the tunnel

    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        path = urlsplit(self.path).path
        if path in ("/authencode/public/api/authen-by-username", "/Client/backend/api/auth"):
            user = login(body)
            if not user:
                return self.reply(401)
            key = secrets.token_hex(16)
            if path.startswith("/authencode"):
                sessions[key] = user
                org = {"code": user["hcode"], "province": {"id": user["provinceId"], "zone": {"id": user["zoneId"]}}}
                return self.send_json({"principal": {"org": org}}, [("Set-Cookie", "SESSION=" + key + "; Path=/; HttpOnly")])
            tokens[key] = user
            return self.send_json({"token": key})
        user = tokens.get(self.headers.get("Authorization", "").replace("Bearer ", "", 1))
        if not user:
            return self.reply(401)
        if path == "/Client/backend/api/auth/info":
            hospital = {"hcode": user["hcode"], "provinceId": user["provinceId"], "hname": user["hname"]}
            return self.send_json({"user": {"fullName": user["fullName"], "hmain": {"refHospital": hospital}}})
        if path == "/Client/backend/api/center/m-uploads/search":
            low = body["where"][0]["greaterThanOrEqualTo"]["value"]
            high = body["where"][1]["lessThan"]["value"]
            found = sorted((u for u in data["uploads"] if u["hcode"] == body["hcode"] and low <= u["sendDate"][:10] < high),
                           key=lambda u: -u["uploadId"])
            page, size = body["page"], body["size"]
            return self.send_json({"totalPage": -(-len(found) // size), "totalSize": len(found),
                                   "data": found[page * size:(page + 1) * size]})
        if path == "/Client/backend/api/service/statements/search":
            model = body["statementModel"]
            keys = ("gmonth", "personType") if model["serviceToken"] == "ucs" else ("flag",)
            return self.send_json([s for s in data["statements"]
                                   if s["serviceToken"] == model["serviceToken"] and s["hcode"] == body["hcode"]
                                   and str(s.get("gyear", s.get("valueGyear"))) == str(model["gyear"])
                                   and all(s[k] == model[k] for k in keys)])
        self.reply(404)

    def do_GET(self):
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        found = []
        if url.path == "/eclaimapi/invoice/InvoiceReportExcelAction.do":
            found = [u for u in data["uploads"] if u["filename"] == query.get("filename")]
        elif url.path == "/eclaimapi/sev_ucs/statementUCSDownloadAction.do":
            found = [s for s in data["statements"] if s["serviceToken"] == "ucs" and s["hcode"] == query.get("hcode")
                     and s["documentNo"] == query.get("document_no")]
        elif url.path in ("/eclaimapi/sev_hpv/DownloadExcelPage.do", "/eclaimapi/sev_op43/DownloadExcelPage.do"):
            found = [s for s in data["statements"] if s["serviceToken"] == query.get("service_token")
                     and s["hcode"] == query.get("org") and s["stmtPeriod"] == query.get("return_stmt_period")
                     and s["flag"] == query.get("TYPE_STMT")]
        elif url.path == "/authencode/api/report/eclaim/export":
            cookie = dict(c.strip().split("=", 1) for c in self.headers.get("Cookie", "").split(";") if "=" in c)
            user = sessions.get(cookie.get("SESSION"))
            if not user:
                return self.reply(401)
            return self.reply(200, rows(a for a in data["authen"] if a["hcode"] == user["hcode"]
                                        and query["claimDateFrom"] <= a["claimDate"] <= query["claimDateTo"]))
        if found:
            return self.reply(200, rows(found))
        self.reply(404)


ThreadingHTTPServer(("127.0.0.1", int(port)), Handler).serve_forever()
