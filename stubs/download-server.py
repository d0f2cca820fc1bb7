#!/usr/bin/env python3
# Stand-in for the image download server: answers GET for any URL, also as an HTTP proxy, with the file of the same base name from FOLDER.
# Usage: download-server.py PORT FOLDER  (listens on 127.0.0.1:PORT)
import http.server
import os
import sys
import urllib.parse

port, folder = int(sys.argv[1]), sys.argv[2]


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        name = os.path.basename(urllib.parse.urlsplit(self.path).path)
        path = os.path.join(folder, name)
        if not name or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, 'rb') as f:
            data = f.read()
        self.send_response(200)
        self.send_header('Content-Type', 'application/octet-stream')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


http.server.ThreadingHTTPServer(('127.0.0.1', port), Handler).serve_forever()
