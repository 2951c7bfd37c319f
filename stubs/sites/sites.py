#!/usr/bin/python3
"""A STAND-IN for the sites the download adapters serve: clevver.com, video.google.com,
metacafe.com, megaupload.com and a vBulletin forum. It is not those sites and does not show their
real behaviour; it plays each one only as src/DownloadManager/Network/Adapters/*.cs expect it, so
that the adapters can be tried and tested on a machine without those sites.

The program reaches it as an HTTP proxy: set a download's proxy (Options, Downloads > Proxy, or the
add-download dialog's proxy tab) to Custom, address 127.0.0.1 and the port printed at start.
Requests then come with absolute URIs (GET http://www.metacafe.com/watch/...), and the answer
follows from the host and path alone; nothing is fetched from the network. Only plain HTTP is
served (no adapter names https; CONNECT is refused).

  python3 stubs/sites/sites.py [PORT]     (none or 0: a free port; prints "port N" when ready)

What it plays (any host not named below is a vBulletin forum):
  http://*clevver.com/video/ID/TITLE      a page; POST http://clevver.com/api/get_fp_path with the form
                                          field request=<request>...<vid>ID</vid></request> answers
                                          XML whose videoPath is http://media.clevver.com/flv/ID.flv
  http://video.google.com/videoplay?docid=ID
                                          a page holding videoUrl\\x3d<encoded media link>\\x26thumbnailUrl
                                          (media link http://vp.video.google.com/videodownload?docid=ID)
  http://www.metacafe.com/watch/ID/NAME/  a page whose <embed flashvars="..."> holds mediaURL, gdaKey
                                          and sessionID; the media link
                                          http://media.metacafe.com/ItemFiles/ID.flv?__gda__=KEY&aksessionid=SID
                                          answers 403 without the right KEY and SID
  http://www.megaupload.com/?d=ID         redirects (302) to http://www99.megaupload.com/files/ID/ID.zip
  http://FORUM/.../login.php              POST do=login, vb_login_username=tester,
                                          vb_login_password=secret sets the cookies bbuserid and
                                          bbsessionhash; other credentials get a page without them
  http://FORUM/.../attachment.php?attachmentid=N
                                          the file with the bbsessionhash cookie, else a
                                          "not logged in" page
Media files are bytes computed from their path (with the query for attachments): the length is
100000 + 6 * (h[0] * 256 + h[1]) with h = SHA-256 of the path, and byte i is byte i % 32 of
SHA-256 of "PATH#(i // 32)". They serve byte ranges (206 with Content-Range).
Each request is printed on a line: METHOD URL STATUS [cookie=...] [user=...].
"""
import hashlib
import sys
from functools import lru_cache
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlsplit

USER, PASSWORD = "tester", "secret"


def digest(text):
    return hashlib.sha256(text.encode("utf-8")).digest()


@lru_cache(maxsize=32)
def media(key):
    h = digest(key)
    size = 100000 + 6 * (h[0] * 256 + h[1])
    return b"".join(digest("%s#%d" % (key, j)) for j in range((size + 31) // 32))[:size]


def token(kind, value):
    return hashlib.sha256(("%s:%s" % (kind, value)).encode("utf-8")).hexdigest()[:24]


class Site(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, *args):
        pass

    def handle(self):
        try:
            super().handle()
        except (BrokenPipeError, ConnectionResetError):
            pass  # the program closes a discovery answer it does not read

    def do_CONNECT(self):
        self.answer(501, b"HTTPS is not served by this stand-in", "text/plain")

    def do_HEAD(self):
        self.route()

    def do_GET(self):
        self.route()

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        self.form = parse_qs(self.rfile.read(length).decode("utf-8"))
        self.route()

    def route(self):
        if self.command != "POST":
            self.form = {}
        url = urlsplit(self.path)
        self.url = self.path if url.scheme else "http://%s%s" % (self.headers.get("Host", ""), self.path)
        url = urlsplit(self.url)
        host, path, query = (url.hostname or "").lower(), url.path, parse_qs(url.query)
        self.note = ""
        if self.headers.get("Cookie"):
            self.note += " cookie=" + self.headers["Cookie"]
        if host.endswith("clevver.com"):
            self.clevver(host, path)
        elif host.startswith("video.google.") or host == "vp.video.google.com":
            self.google(host, path, query)
        elif host.endswith("metacafe.com"):
            self.metacafe(host, path, query)
        elif host.endswith("megaupload.com"):
            self.megaupload(host, path, query)
        else:
            self.forum(path, url.query)

    def clevver(self, host, path):
        if host == "media.clevver.com" and path.startswith("/flv/"):
            return self.file(path)
        if path == "/api/get_fp_path" and self.command == "POST":
            request = self.form.get("request", [""])[0]
            vid = request.partition("<vid>")[2].partition("</vid>")[0]
            if not vid:
                return self.answer(200, b"<response><error>no video</error></response>", "text/xml")
            xml = ('<?xml version="1.0" encoding="UTF-8"?><response><status>ok</status>'
                   "<videoPath>http://media.clevver.com/flv/%s.flv</videoPath></response>" % vid)
            return self.answer(200, xml.encode(), "text/xml")
        self.page("Clevver", "<p>A video page.</p>")

    def google(self, host, path, query):
        docid = query.get("docid", [""])[0]
        if host == "vp.video.google.com" and path == "/videodownload":
            return self.file(path + "?docid=" + docid)
        link = quote("http://vp.video.google.com/videodownload?docid=%s" % docid, safe="")
        self.page("Google Video", "<script>var player = {flashvars: 'videoUrl\\x3d%s\\x26thumbnailUrl\\x3d"
                  "http%%3A%%2F%%2Fvideo.google.com%%2Fthumb.jpg'};</script>" % link)

    def metacafe(self, host, path, query):
        parts = [p for p in path.split("/") if p]
        if host == "media.metacafe.com" and len(parts) == 2 and parts[0] == "ItemFiles":
            vid = parts[1].rsplit(".", 1)[0]
            if query.get("__gda__") != [token("gda", vid)] or query.get("aksessionid") != [token("session", vid)]:
                return self.answer(403, b"Forbidden", "text/plain")
            return self.file(path)
        if len(parts) >= 2 and parts[0] == "watch":
            vid = parts[1]
            link = quote("http://media.metacafe.com/ItemFiles/%s.flv" % vid, safe="")
            return self.page("Metacafe", '<embed src="http://www.metacafe.com/fplayer/%s.swf" width="400" '
                             'flashvars="mediaURL=%s&gdaKey=%s&sessionID=%s">'
                             % (vid, link, token("gda", vid), token("session", vid)))
        self.page("Metacafe", "<p>No such video.</p>")

    def megaupload(self, host, path, query):
        parts = [p for p in path.split("/") if p]
        if len(parts) == 3 and parts[0] == "files":
            return self.file(path, parts[2])
        fid = query.get("d", [""])[0]
        if not fid:
            return self.page("Megaupload", "<p>No such file.</p>")
        self.answer(302, b"", "text/html", [("Location", "http://www99.megaupload.com/files/%s/%s.zip" % (fid, fid))])

    def forum(self, path, query):
        if path.endswith("/login.php") and self.command == "POST":
            form = self.form
            user = form.get("vb_login_username", [""])[0]
            self.note += " user=" + user
            if form.get("do") == ["login"] and user == USER and form.get("vb_login_password") == [PASSWORD]:
                cookies = [("Set-Cookie", "bbuserid=1; expires=Wed, 01-Jan-2031 00:00:00 GMT; path=/"),
                           ("Set-Cookie", "bbsessionhash=%s; path=/; HttpOnly" % token("user", user))]
                return self.page("Forum", "<p>Thank you for logging in, %s.</p>" % user, cookies)
            return self.page("Forum", "<p>You have entered an invalid username or password.</p>")
        if path.endswith("/attachment.php"):
            cookie = self.headers.get("Cookie") or ""
            if "bbsessionhash=" + token("user", USER) in cookie:
                aid = parse_qs(query).get("attachmentid", ["0"])[0]
                return self.file(path + "?" + query, "attachment%s.zip" % aid)
            return self.page("Forum", "<p>You are not logged in or you do not have permission to access this page.</p>")
        self.page("Forum", "<p>A forum.</p>")

    def page(self, title, body, headers=()):
        html = "<html><head><title>%s (stand-in)</title></head><body>%s</body></html>" % (title, body)
        self.answer(200, html.encode("utf-8"), "text/html; charset=utf-8", list(headers))

    def file(self, key, name=None):
        data = media(key)
        first, last, status = 0, len(data) - 1, 200
        headers = [("Accept-Ranges", "bytes")]
        if name:
            headers.append(("Content-Disposition", 'attachment; filename="%s"' % name))
        wanted = self.headers.get("Range", "")
        if wanted.startswith("bytes="):
            start, _, end = wanted[6:].split(",")[0].partition("-")
            first, last = (int(start), min(last, int(end) if end else last)) if start else (max(0, len(data) - int(end)), last)
            if first > last:
                return self.answer(416, b"", "text/plain", [("Content-Range", "bytes */%d" % len(data))])
            status = 206
            headers.append(("Content-Range", "bytes %d-%d/%d" % (first, last, len(data))))
        self.answer(status, data[first:last + 1], "application/octet-stream", headers)

    def answer(self, status, body, content_type, headers=()):
        print("%s %s %d%s" % (self.command, getattr(self, "url", self.path), status, getattr(self, "note", "")), flush=True)
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 0), Site)
    server.daemon_threads = True
    print("port %d" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
