#!/usr/bin/env python3
"""Stand-in for PCAT's web servers: the firmware-version service, the PressureTrac upload
server and the directory's two ASMX services (customer information lookup, message routes).

    python3 stubs/http/server.py PORT RUN_DIR [DATA_JSON]

Listens on 127.0.0.1:PORT (PORT 0 picks a free one; the first line printed is the base URL).
  GET  /firmware/titania1, /firmware/titania2 -> {"LatestFirmware": "<text of RUN_DIR/titania1.version
       or titania2.version>"}, read per request; 404 while the file is missing.
  GET  /upload                                -> 200 (the program's test of its upload URL).
  POST /upload<rest>                          -> 200; the body is stored as
       RUN_DIR/uploads/<n>_<rest>.bin (n counts from 1, DeviceKey header noted in received.log).
       RUN_DIR/upload.refuse holding 404 makes the GET and the POSTs answer 404; holding 500 the
       POSTs answer 500 (read per request).
  POST /DirectoryServices/PortiaCustomerInformationLookup.asmx  GetExtendedCustomerInformation
  POST /DirectoryServices/PortiaMessageRoutes.asmx              GetRoutingCode
       SOAP 1.1 document/literal, namespace and SOAPAction prefix http://tempuri.org/, answered
       from DATA_JSON (default: directory.json beside this file), which holds per serial number
       the two APNs and two servers, sent in the order the program reads them, and the route code
       (an unknown serial gets ERROR code 1 and an empty route code). APN passwords are kept as
       the directory keeps them: AES-CBC text as Crypto reads it (Base64 of IV and cipher text,
       AES key = SHA-256 of the key text); "key" names the key text, the program's Key setting.
"""
import json
import os
import re
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.etree import ElementTree
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
TEMPURI = "http://tempuri.org/"
SERVICES = {
    "/DirectoryServices/PortiaCustomerInformationLookup.asmx": "GetExtendedCustomerInformation",
    "/DirectoryServices/PortiaMessageRoutes.asmx": "GetRoutingCode",
}


def element(name, children):
    return "<%s>%s</%s>" % (name, "".join(children), name)


def customer_information(devices, serial):
    """The XML document the customer lookup returns: ERROR (code, message) and, on success, DATA."""
    device = devices.get(serial)
    if device is None:
        return element("CustomerInformation", [element("ERROR", [
            element("CODE", ["1"]),
            element("MESSAGE", [escape("No customer information found for serial number %s" % serial)])])])
    apns = [element("APN", [element(k, [escape(str(apn[k.lower()]))]) for k in ("APN", "USERNAME", "PASSWORD", "DNS1", "DNS2")])
            for apn in device["apns"]]
    servers = [element("SERVER", [element(k, [escape(str(server[k.lower()]))]) for k in ("URL", "PORT", "SSL", "HQ")])
               for server in device["servers"]]
    return element("CustomerInformation", [
        element("ERROR", [element("CODE", ["0"]), element("MESSAGE", ["OK"])]),
        element("DATA", [element("APNS", apns), element("SERVERS", servers)])])


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body=b"", content_type="text/plain; charset=utf-8"):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(body)
        self.close_connection = True

    def refusal(self):
        try:
            with open(os.path.join(self.server.run_dir, "upload.refuse")) as f:
                return int(f.read().strip() or 0)
        except FileNotFoundError:
            return 0

    def do_GET(self):
        match = re.fullmatch(r"/firmware/(titania[12])", self.path)
        if match:
            try:
                with open(os.path.join(self.server.run_dir, match.group(1) + ".version")) as f:
                    version = f.read().strip()
            except FileNotFoundError:
                return self.reply(404)
            return self.reply(200, json.dumps({"LatestFirmware": version}).encode(), "application/json")
        if self.path.rstrip("/") == "/upload":
            return self.reply(404 if self.refusal() == 404 else 200, b"OK")
        self.reply(404)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if self.path.startswith("/upload"):
            return self.upload(body)
        if self.path in SERVICES:
            return self.soap(SERVICES[self.path], body)
        self.reply(404)

    def upload(self, body):
        refusal = self.refusal()
        if refusal in (404, 500):
            return self.reply(refusal)
        folder = os.path.join(self.server.run_dir, "uploads")
        os.makedirs(folder, exist_ok=True)
        with self.server.lock:
            self.server.uploads += 1
            name = "%d_%s.bin" % (self.server.uploads, re.sub(r"[^A-Za-z0-9.-]+", "_", self.path[len("/upload"):]).strip("_"))
            with open(os.path.join(folder, name), "wb") as f:
                f.write(body)
            with open(os.path.join(folder, "received.log"), "a") as f:
                f.write("%s %s DeviceKey=%s %d bytes\n" % (name, self.path, self.headers.get("DeviceKey"), len(body)))
        self.reply(200, b"OK")

    def soap(self, operation, body):
        """Answers one operation; a SOAPAction or body element other than the operation's is a client fault."""
        action = self.headers.get("SOAPAction", "").strip('"')
        request = ElementTree.fromstring(body).find("{%s}Body/{%s}%s" % (SOAP, TEMPURI, operation))
        if action != TEMPURI + operation or request is None:
            fault = element("soap:Fault", [element("faultcode", ["soap:Client"]),
                                           element("faultstring", [escape("Unknown operation or SOAPAction '%s'" % action)])])
            return self.reply(500, self.envelope(fault), "text/xml; charset=utf-8")
        serial = request.findtext("{%s}serialNumber" % TEMPURI, "")
        with open(self.server.data_file) as f:
            devices = json.load(f)["devices"]
        if operation == "GetRoutingCode":
            result = str(devices[serial]["routeCode"]) if serial in devices else ""
        else:
            result = customer_information(devices, serial)
        answer = '<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>' % (
            operation, TEMPURI, operation, escape(result), operation, operation)
        self.reply(200, self.envelope(answer), "text/xml; charset=utf-8")

    def envelope(self, content):
        return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s'
                '</soap:Body></soap:Envelope>' % (SOAP, content)).encode("utf-8")


def main():
    port, run_dir = int(sys.argv[1]), sys.argv[2]
    data_file = sys.argv[3] if len(sys.argv) > 3 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "directory.json")
    os.makedirs(run_dir, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.run_dir, server.data_file, server.lock, server.uploads = run_dir, data_file, threading.Lock(), 0
    print("http://127.0.0.1:%d/" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
