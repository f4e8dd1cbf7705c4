#!/usr/bin/env python3
"""Stand-in for the registration server of part 001 (etoh.exe); it is not that server.

It listens on 127.0.0.1 at the port given on its command line and answers every GET, whatever
its path, with status 200 and the body `false`: every registration is refused. It never answers
true and decodes nothing. Start etoh.exe with http_proxy=http://127.0.0.1:PORT to reach it.
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Refuse(BaseHTTPRequestHandler):
    def do_GET(self):
        body = b"false"
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Refuse).serve_forever()
