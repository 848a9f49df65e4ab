#!/usr/bin/env python3
"""Stand-in for the vendor's website (a host, not rebuilt here).

Serves the files of a folder on 127.0.0.1 by the request's path, also when the request names
an absolute URL, as a client that goes through a proxy (http_proxy) sends it.
Usage: server.py [port] [folder]; by default port 8642 and site/ beside this file.
"""
import functools
import http.server
import os
import sys
import urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8642
folder = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "site")
http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder)).serve_forever()
