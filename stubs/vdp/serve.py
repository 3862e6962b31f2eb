#!/usr/bin/env python3
"""Stand-in for the CUZK VFR download server (vdp.cuzk.cz/vymenny_format/soucasna/).

Serves the zipped VFR files of a folder (made by make_files.py) over HTTP on 127.0.0.1 only,
so vfrDownloadUrl in vfrgp.config can point at http://127.0.0.1:<port>/ (trailing slash).
Usage: python3 serve.py <folder> <port>     (port 0 picks a free one; the URL is printed)
"""
import functools
import http.server
import sys

folder, port = sys.argv[1], int(sys.argv[2])
handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=folder)
with http.server.ThreadingHTTPServer(("127.0.0.1", port), handler) as server:
    print("Serving %s at http://127.0.0.1:%d/" % (folder, server.server_address[1]), flush=True)
    server.serve_forever()
