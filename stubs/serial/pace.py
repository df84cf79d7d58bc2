#!/usr/bin/env python3
"""Stand-in for a PACE pressure controller (PACE5000/6000) or indicator (PACE1000) on the gauge
serial port, for PCAT's gauge commands. Reads commands from stdin and answers on stdout (run it behind
a pty with socat); lines end in CR. Set commands get no reply, as on the real instrument.

It keeps one bench pressure in mbar, the pressure the gauge's modules and the device's sensors
see, in PCAT_BENCH_FILE: read before each command (so that writing the file is pumping the bench by
hand) and written whenever it changes. A set-point (:SOURn:PRES) is approached while the module's
output is on: each read of that module halves the distance. An auto-zero (TARE) takes the module's
reading at that moment as its zero.

Environment:
  PCAT_GAUGE_MODEL    model named in the *IDN? reply (default PACE5000)
  PCAT_GAUGE_MODULES  comma-separated module ranges in barg (default 2.0,7.0)
  PCAT_BENCH_FILE     file that receives the bench pressure in mbar
"""
import os
import re
import sys

MODEL = os.environ.get("PCAT_GAUGE_MODEL", "PACE5000").upper()
RANGES = [float(r) for r in os.environ.get("PCAT_GAUGE_MODULES", "2.0,7.0").split(",")]
BENCH_FILE = os.environ.get("PCAT_BENCH_FILE")
PACE1000 = MODEL == "PACE1000"

# mbar in one of each unit
UNITS = {"MBAR": 1.0, "BAR": 1000.0, "PSI": 68.9476, "KPA": 10.0, "MPA": 10000.0, "PA": 0.01}
# reads answering "busy" after an auto-zero starts
TARE_BUSY_READS = 2


class Gauge:
    def __init__(self):
        self.bench = 0.0
        count = len(RANGES)
        self.unit = {n: "MBAR" for n in range(1, count + 1)}
        self.output = {n: False for n in range(1, count + 1)}
        self.setpoint = {}
        self.tare_busy = {}
        self.zero = {n: 0.0 for n in range(1, count + 1)}
        self.selected_range = '"%.1f barg"' % RANGES[0]
        self.read_bench()
        self.write_bench()

    def read_bench(self):
        try:
            with open(BENCH_FILE) as f:
                self.bench = float(f.read().strip() or 0)
        except (TypeError, OSError, ValueError):
            pass

    def write_bench(self):
        if BENCH_FILE:
            temp = BENCH_FILE + ".tmp"
            with open(temp, "w") as f:
                f.write("%.3f\n" % self.bench)
            os.replace(temp, BENCH_FILE)

    def module(self, text):
        """The module number in a command; the PACE1000 has one unit for all its ranges."""
        n = int(text) if text else 1
        if PACE1000:
            return 1
        return n if n in self.unit else None

    def read(self, n):
        """Moves the bench towards the set-point of a module whose output is on, then reads it
        in that module's unit, less its zero."""
        target = self.setpoint.get(n)
        if self.output.get(n) and target is not None and self.bench != target:
            self.bench += (target - self.bench) / 2
            if abs(target - self.bench) < 0.01:
                self.bench = target
            self.write_bench()
        return "%.4f" % ((self.bench - self.zero[n]) / UNITS[self.unit[n]])

    def answer(self, line):
        """The reply to one command line, or None."""
        self.read_bench()
        m = re.fullmatch(r"\*IDN\?", line, re.I)
        if m:
            return "STAND-IN,%s,0000001,1.00" % MODEL
        m = re.fullmatch(r":INST:CAT(\d*)\?", line, re.I)
        if m:
            if PACE1000 and not m.group(1):
                return ':INST:CAT "P1",' + ",".join('"%.1f barg"' % r for r in RANGES)
            n = int(m.group(1)) if m.group(1) and not PACE1000 else 0
            if 1 <= n <= len(RANGES):
                return ':INST:CAT%d "%.1f barg"%s' % (n, RANGES[n - 1], ',"BAROMETER"' if n == 1 else "")
            return None
        m = re.fullmatch(r":UNIT(\d*):PRES (\w+)", line, re.I)
        if m:
            n = self.module(m.group(1))
            if n and m.group(2).upper() in UNITS:
                for k in (self.unit if PACE1000 else [n]):
                    self.unit[k] = m.group(2).upper()
            return None
        m = re.fullmatch(r":UNIT(\d*):PRES\?", line, re.I)
        if m:
            n = self.module(m.group(1))
            return ":UNIT%s:PRES %s" % (m.group(1), self.unit[n]) if n else None
        # the short unit query *nO13 (the host sends a literal "\r\n" after it), answered "@pn UNIT"
        m = re.match(r"\*(\d+)O13", line, re.I)
        if m:
            n = self.module(m.group(1))
            return "@p%s %s" % (m.group(1), self.unit[n]) if n else None
        m = re.fullmatch(r":SENS(\d*)\?", line, re.I)
        if m:
            n = self.module(m.group(1))
            return ":SENS%s %s" % (m.group(1), self.read(n)) if n else None
        m = re.fullmatch(r":SENS:PRES:RANG (.+)", line, re.I)
        if m and PACE1000:
            self.selected_range = m.group(1).strip()
            return None
        if re.fullmatch(r":SENS:RANG\?", line, re.I) and PACE1000:
            return ":SENS:RANG %s" % self.selected_range
        m = re.fullmatch(r":OUTP(\d+):STAT (ON|OFF)", line, re.I)
        if m and not PACE1000 and self.module(m.group(1)):
            self.output[int(m.group(1))] = m.group(2).upper() == "ON"
            return None
        m = re.fullmatch(r":OUTP(\d+):STAT\?", line, re.I)
        if m and not PACE1000 and self.module(m.group(1)):
            return ":OUTP%s:STAT %d" % (m.group(1), self.output[int(m.group(1))])
        m = re.fullmatch(r":SOUR(\d+):PRES (\S+)", line, re.I)
        if m and not PACE1000 and self.module(m.group(1)):
            n = int(m.group(1))
            value = float(m.group(2).replace(",", ".")) * UNITS[self.unit[n]]
            # a set-point beyond the module's range drives it only to the end of its range
            self.setpoint[n] = min(max(value, -1000.0), RANGES[n - 1] * 1000) + self.zero[n]
            return None
        m = re.fullmatch(r":CAL(\d*):PRES:ZERO:AUTO( 1|\?)", line, re.I)
        if m and self.module(m.group(1)):
            n = self.module(m.group(1))
            if m.group(2) == " 1":
                self.tare_busy[n] = TARE_BUSY_READS
                self.zero[n] = self.bench
                return None
            busy = self.tare_busy.get(n, 0)
            self.tare_busy[n] = max(busy - 1, 0)
            return ":CAL%s:PRES:ZERO:AUTO %d" % (m.group(1), 1 if busy else 0)
        return None


def main():
    gauge = Gauge()
    buffer = b""
    while True:
        data = os.read(0, 4096)
        if not data:
            break
        buffer += data
        *lines, buffer = re.split(rb"[\r\n]", buffer)
        for raw in lines:
            line = raw.decode("latin-1").strip()
            if not line:
                continue
            reply = gauge.answer(line)
            print("pace: %r -> %r" % (line, reply), file=sys.stderr, flush=True)
            if reply is not None:
                os.write(1, (reply + "\r").encode("latin-1"))


if __name__ == "__main__":
    main()
