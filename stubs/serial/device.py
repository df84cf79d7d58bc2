#!/usr/bin/env python3
"""Stand-in for the pressure-logging device (the Osprey unit, with its optional MCA sensor adapter
on channels 2 and 3) that PCAT drives over a serial port.

socat runs it behind a pseudo-terminal (see `start`): commands arrive on stdin, one per CRLF line,
and replies go to stdout as CRLF lines. It answers the commands of 001_PCAT/src/Commands_Osprey.resx
and the CommandText values of TestCommands.json, and computes each reply from the command and its
own state, which lives in a JSON file (PCAT_DEVICE_STATE, default stubs/run/device-state.json):
re-read before each command, so that a test can flip a setting (e.g. "fail": ["FLASH"], "mca": false,
"sensor_config_firmware": true, a channel's "offset"), and written back after each change.

The pressure on every channel is the bench pressure, in mbar, read from the file named by
PCAT_BENCH_FILE (0 when absent, written by the gauge stand-in), plus the channel's offset; the
device turns it into raw counts and reports it through its own calibration, which zero offset,
low and high calibration change.

Replies: `CSS,<command id, 3 hex digits>,<device id>,<route code>,KEY=VALUE,...`.
"""
import calendar
import datetime
import json
import os
import sys
import time

HERE = os.path.dirname(os.path.abspath(__file__))
STATE_FILE = os.environ.get('PCAT_DEVICE_STATE') or os.path.join(HERE, '..', 'run', 'device-state.json')
BENCH_FILE = os.environ.get('PCAT_BENCH_FILE', '')

# amount of each unit in 1 mbar, as the program converts
PER_MBAR = {'MBAR': 1.0, 'BAR': 0.001, 'PSI': 0.0145038, 'KPA': 0.1, 'MPA': 0.0001, 'PA': 100.0}
LOCALES = ('USA', 'UK', 'CANADA', 'AUSTRALIA', 'EU')
SELF_TEST_PARTS = {'PANEL': ['MODEM', 'FLASH', 'EEPROM'], 'BOX': ['MODEM', 'FLASH', 'EEPROM', 'GPS', 'MEMS']}


def channel(address, max_mbar, gain):
    """A calibrated sensor: raw counts = zero + gain * mbar."""
    return {'address': address, 'max_mbar': max_mbar, 'gain': gain, 'zero_counts': 8000, 'offset': 0.0,
            'low_read': 8000, 'low_mbar': 0.0, 'high_read': 8000 + round(gain * max_mbar / 2),
            'high_mbar': max_mbar / 2.0, 'tare': 0, 'low_done': True, 'high_done': True,
            'cal_time': 1700000000, 'threshold_lower': 0.0, 'threshold_upper': 0.0}


def default_state():
    return {'serial': '02312345', 'route': 17, 'firmware': '1.23', 'model': 'TITANIA2',
            'factory_mode': True, 'locale': 'UK', 'battery_mv': 3420, 'battery_flag': 1,
            'clock_offset': 0, 'mca': True, 'sensor_config_firmware': False, 'sensor_serial': 0x0012ABCD,
            'sensor_pages': 1, 'fail': [], 'log_days': 14,
            'errors': [{'code': '0x0012', 'time': 1700000000}, {'code': '0x0031', 'time': 1700003600}],
            'mca_errors': [{'code': '0x0104', 'time': 1700000000}],
            'comms': {},
            'channels': {'1': channel(72, 7000, 12.5), '2': channel(20, 100, 400.0), '3': channel(30, 2000, 25.0)}}


class Device:
    def __init__(self):
        self.state = None
        self.load()

    # ---- state -------------------------------------------------------------------------------
    def load(self):
        """Read before every command, so that a change made to the file takes effect at once."""
        try:
            with open(STATE_FILE) as f:
                self.state = json.load(f)
        except (OSError, ValueError):
            self.state = default_state()
            self.save()

    def save(self):
        os.makedirs(os.path.dirname(os.path.abspath(STATE_FILE)), exist_ok=True)
        tmp = STATE_FILE + '.tmp'
        with open(tmp, 'w') as f:
            json.dump(self.state, f, indent=1)
        os.replace(tmp, STATE_FILE)

    def failing(self, part):
        return part.upper() in [p.upper() for p in self.state.get('fail', [])]

    def now(self):
        return int(time.time()) + int(self.state.get('clock_offset', 0))

    def css(self, command_id, *fields):
        s = self.state
        return ','.join(['CSS', command_id, str(int(s['serial'])), str(s['route'])] + [str(x) for x in fields])

    def channel(self, number):
        """The channel's sensor, or None when nothing is fitted there (2 and 3 need the MCA)."""
        ch = self.state['channels'].get(str(number))
        if ch is None or (number in (2, 3) and not self.state.get('mca')):
            return None
        return ch

    def log_error(self, code):
        self.state['errors'].append({'code': code, 'time': self.now()})

    # ---- sensor model ------------------------------------------------------------------------
    @staticmethod
    def bench():
        try:
            with open(BENCH_FILE) as f:
                return float(f.read().strip() or 0)
        except (OSError, ValueError):
            return 0.0

    def raw(self, ch):
        return int(round(ch['zero_counts'] + ch['gain'] * (self.bench() + ch['offset'])))

    @staticmethod
    def counts_per_mbar(ch):
        return (ch['high_read'] - ch['low_read']) / (ch['high_mbar'] - ch['low_mbar'])

    def pressure(self, ch):
        return ch['low_mbar'] + (self.raw(ch) - ch['tare'] - ch['low_read']) / self.counts_per_mbar(ch)

    @staticmethod
    def cal_status(ch):
        return {(True, True): 'CALIBRATED', (True, False): 'LOW_ONLY',
                (False, True): 'HIGH_ONLY', (False, False): 'NO_CAL'}[(ch['low_done'], ch['high_done'])]

    # ---- commands ----------------------------------------------------------------------------
    def handle(self, line):
        """Returns the reply lines for one command line (a list; empty means no reply)."""
        self.load()
        head, _, rest = line.partition(',')
        args = {}
        for item in rest.split(',') if rest else []:
            key, _, value = item.partition('=')
            args[key.strip().upper()] = value.strip()
        key, eq, value = head.partition('=')
        key = key.strip().upper()
        handler = getattr(self, 'cmd_' + key.replace('?', '_query'), None)
        if handler is None:
            return ['INVALID COMMAND']
        before = json.dumps(self.state, sort_keys=True)
        try:
            reply = handler(value.strip() if eq else None, args)
        except (ValueError, KeyError, ZeroDivisionError):
            return ['INVALID COMMAND']
        if json.dumps(self.state, sort_keys=True) != before:
            self.save()
        return reply

    def cmd_VERSION(self, value, args):
        s = self.state
        return [self.css('FE0', 'SERIAL=' + s['serial'], 'FIRMWARE=V' + s['firmware'], 'MODEL=' + s['model'])]

    def cmd_UNIT_INFO(self, value, args):
        s = self.state
        return [self.css('FE9', 'SERIAL=' + s['serial'], 'FIRMWARE=V' + s['firmware'], 'MODEL=' + s['model'],
                         'COUNTRY=' + s['locale'], 'ROUTE_CODE=%d' % s['route'], 'BATTERY_MV=%d' % s['battery_mv'],
                         'FACTORY_MODE=' + ('ON' if s['factory_mode'] else 'OFF'))]

    def cmd_SERIAL(self, value, args):
        if value is not None and len(value) == 8 and value.isdigit():
            self.state['serial'] = value
        return [self.css('FEB', 'SERIAL=' + self.state['serial'])]

    def cmd_COUNTRY_query(self, value, args):
        return [self.css('FE8', 'COUNTRY=' + self.state['locale'])]

    def cmd_COUNTRY(self, value, args):
        if value and value.upper() in LOCALES:
            self.state['locale'] = value.upper()
        return self.cmd_COUNTRY_query(None, args)

    def cmd_FACTORY_MODE_query(self, value, args):
        return [self.css('FEA', 'FACTORY_MODE=' + ('ON' if self.state['factory_mode'] else 'OFF'))]

    def cmd_FACTORY_MODE(self, value, args):
        if value and value.upper() in ('ON', 'OFF'):
            self.state['factory_mode'] = value.upper() == 'ON'
        return self.cmd_FACTORY_MODE_query(None, args)

    def cmd_POWER_DOWN(self, value, args):
        return ['POWER DOWN IN 5 SECONDS']

    def cmd_BATTERY(self, value, args):
        return [self.css('FE9', 'BATTERY_MV=%d' % self.state['battery_mv'], 'BATTERY_FLAG=%d' % self.state['battery_flag'])]

    def cmd_NEW_BATTERY(self, value, args):
        self.state['battery_mv'] = 3600
        return self.cmd_BATTERY(None, args)

    def cmd_RESET_BATTERY_FLAG(self, value, args):
        self.state['battery_flag'] = 0
        return [self.css('FD7', 'Battery Flag=FFFF')]

    def cmd_SET_TIME(self, value, args):
        self.state['clock_offset'] = int(args.get('TIME', '0')) - int(time.time())
        return [self.css('FE9', 'TIME=%d' % self.now())]

    def cmd_TIME_query(self, value, args):
        return [self.css('FE9', 'TIME=%d' % self.now())]

    # comms settings: SERVER1/2, APN1/2, ROUTE_CODE, read back by COMMS?
    def _server(self, slot, args):
        self.state['comms']['SERVER%d' % slot] = '%s:%s' % (args.get('URL', ''), args.get('PORT', ''))
        return [self.css('FE9', 'SERVER%d=%s' % (slot, self.state['comms']['SERVER%d' % slot]))]

    def cmd_SERVER1(self, value, args):
        return self._server(1, args)

    def cmd_SERVER2(self, value, args):
        return self._server(2, args)

    def _apn(self, slot, args):
        self.state['comms']['APN%d' % slot] = args.get('APN', '')
        return [self.css('FE9', 'APN%d=%s' % (slot, args.get('APN', '')))]

    def cmd_APN1(self, value, args):
        return self._apn(1, args)

    def cmd_APN2(self, value, args):
        return self._apn(2, args)

    def cmd_ROUTE_CODE(self, value, args):
        if value and value.isdigit() and int(value) > 0:
            self.state['route'] = int(value)
        return [self.css('FE9', 'ROUTE_CODE=%d' % self.state['route'])]

    def cmd_COMMS_query(self, value, args):
        comms = self.state['comms']
        return [self.css('FE9', *['%s=%s' % (k, comms[k]) for k in sorted(comms)] + ['ROUTE_CODE=%d' % self.state['route']])]

    # channels and calibration
    def cmd_READ(self, value, args):
        if 'CH' not in args:
            return [self.css('FE1', *['CH=%d' % n for n in (1, 2, 3) if self.channel(n)])]
        n, ch = self._ch(args)
        if ch is None:
            return [self.css('FE1', 'CH=%s' % n, 'SENSOR_ERROR')]
        return [self.css('FE1', 'CH=%s' % n, 'PRESSURE=%.3f' % self.pressure(ch), 'UNIT=MBAR')]

    def cmd_RAW(self, value, args):
        n, ch = self._ch(args)
        if ch is None:
            return [self.css('FE1', 'CH=%s' % n, 'SENSOR_ERROR')]
        return [self.css('FE1', 'CH=%s' % n, 'RAW_COUNTS=%d' % self.raw(ch))]

    def _ch(self, args):
        n = args.get('CH', '')
        return n, (self.channel(int(n)) if n.isdigit() else None)

    def cmd_CAL_INFO(self, value, args):
        n, ch = self._ch(args)
        if ch is None:
            return [self.css('FE3', 'CH=%s' % n, 'CAL_STATUS=INVALID')]
        return [self.css('FE3', 'CH=%s' % n, 'CAL_STATUS=' + self.cal_status(ch), 'TIMESTAMP=%d' % ch['cal_time'],
                         'COUNTS_PER_MBAR=%.3f' % self.counts_per_mbar(ch), 'HIGH_CAL_READ=%d' % ch['high_read'],
                         'HIGH_PRESSURE=%.3f' % ch['high_mbar'], 'LOW_CAL_READ=%d' % ch['low_read'],
                         'LOW_PRESSURE=%.3f' % ch['low_mbar'], 'TARE_OFFSET=%d' % ch['tare'],
                         'ADDRESS=%d' % ch['address'], 'RAW_COUNTS=%d' % self.raw(ch))]

    def cmd_ZERO(self, value, args):
        n, ch = self._ch(args)
        if ch is None:
            return [self.css('FE4', 'CH=%s' % n, 'SENSOR_ERROR')]
        # the tare makes the present pressure read as 0
        ch['tare'] = self.raw(ch) - ch['low_read'] + int(round(ch['low_mbar'] * self.counts_per_mbar(ch)))
        return [self.css('FE4', 'CH=%s' % n, 'TARE_OFFSET_COUNT=%d' % ch['tare'])]

    @staticmethod
    def _mbar(args):
        for unit, per_mbar in PER_MBAR.items():
            if unit in args:
                return float(args[unit]) / per_mbar
        return None

    def cmd_CAL_LOW(self, value, args):
        n, ch = self._ch(args)
        mbar = self._mbar(args)
        if ch is None or mbar is None or mbar >= ch['high_mbar']:
            return [self.css('FE5', 'CH=%s' % n, 'SENSOR_ERROR')]
        ch.update(low_read=self.raw(ch), low_mbar=mbar, tare=0, low_done=True, cal_time=self.now())
        return [self.css('FE5', 'CH=%s' % n, 'RAW_SENSOR=%d' % ch['low_read'])]

    def cmd_CAL_HIGH(self, value, args):
        n, ch = self._ch(args)
        mbar = self._mbar(args)
        if ch is None or mbar is None or mbar <= ch['low_mbar']:
            return [self.css('FE5', 'CH=%s' % n, 'SENSOR_ERROR')]
        raw = self.raw(ch)
        # a slope more than 10 % off the sensor's nominal one is refused
        if abs((raw - ch['low_read']) / (mbar - ch['low_mbar']) / ch['gain'] - 1) > 0.1:
            self.log_error('0x0051')
            return [self.css('FE5', 'CH=%s' % n, 'ALLOWED_VARIANCE_EXCEEDED')]
        ch.update(high_read=raw, high_mbar=mbar, high_done=True, tare=0, cal_time=self.now())
        return [self.css('FE5', 'CH=%s' % n, 'RAW_SENSOR=%d' % raw)]

    def cmd_DONOR_SENSOR_WIPE(self, value, args):
        self.state['channels']['1'].update(low_done=False, high_done=False, tare=0)
        return [self.css('FD4', 'WIPE=DONE')]

    def cmd_THRESHOLD_LOWER_query(self, value, args):
        return self._threshold('lower', args)

    def cmd_THRESHOLD_UPPER_query(self, value, args):
        return self._threshold('upper', args)

    def cmd_THRESHOLD_LOWER(self, value, args):
        return self._threshold('lower', args)

    def cmd_THRESHOLD_UPPER(self, value, args):
        return self._threshold('upper', args)

    def _threshold(self, which, args):
        n, ch = self._ch(args) if 'CH' in args else ('1', self.channel(1))
        if ch is None:
            return [self.css('FEE', 'CH=%s' % n, 'SENSOR_ERROR')]
        mbar = self._mbar(args)
        if mbar is not None:
            ch['threshold_' + which] = mbar
        return [self.css('FEE', 'CH=%s' % n, 'THRESHOLD_%s=%.3f' % (which.upper(), ch['threshold_' + which]))]

    # sensor configuration (answered only by the sensor configuration firmware)
    def cmd_SENSOR_STAT(self, value, args):
        if not self.state.get('sensor_config_firmware'):
            return ['INVALID COMMAND']
        s, ch = self.state, self.state['channels']['1']
        return [self.css('FEC', 'ADDRESS=%d' % ch['address'], 'SENSOR_SERIAL=%08X' % s['sensor_serial'],
                         'MAX_PRESSURE=%d' % ch['max_mbar'], 'PAGES=%d' % s['sensor_pages'], 'COUNTS=%d' % self.raw(ch))]

    def cmd_SENSOR_ADDRESS(self, value, args):
        s = self.state
        if not s.get('sensor_config_firmware'):
            return ['INVALID COMMAND']
        if value and value.isdigit() and 0 < int(value) < 128 and s['sensor_pages'] < 3:
            s['channels']['1']['address'] = int(value)
            s['sensor_pages'] += 1
        return self.cmd_SENSOR_STAT(None, args)

    # tests
    def cmd_MEMS_TEST(self, value, args):
        if 'CH' in args:
            n, ch = self._ch(args)
            if ch is None or n == '1':
                return [self.css('FE7', 'CH=%s' % n, 'SENSOR_ERROR')]
        return [self.css('FE7', 'MEMS_TEST=' + ('FAIL' if self.failing('MEMS') else 'PASS'))]

    def cmd_ORIENTATION_CAL(self, value, args):
        n, ch = self._ch(args)
        if ch is None:
            return [self.css('FE7', 'CH=%s' % n, 'SENSOR_ERROR')]
        if self.failing('ORIENTATION'):
            return [self.css('FE7', 'CH=%s' % n, 'SENS_OR_OFF=FAIL')]
        self.cmd_ZERO(None, args)
        return [self.css('FE7', 'CH=%s' % n, 'SENS_OR_OFF=PASS')]

    def cmd_SELF_TEST(self, value, args):
        kind = (value or '').upper()
        if kind not in SELF_TEST_PARTS:
            return ['INVALID COMMAND']
        lines = []
        for part in SELF_TEST_PARTS[kind]:
            lines.append('%s %s' % (part, 'FAILED' if self.failing(part) else 'OK'))
        for n in (1, 2, 3) if kind == 'BOX' else (1,):
            if self.channel(n):
                lines.append('SENSOR CH%d %s' % (n, 'FAILED' if self.failing('SENSOR') else 'OK'))
        if any(line.endswith('FAILED') for line in lines):
            self.log_error('0x0020')
        return lines + [self.css('FE2', 'SELF_TEST=COMPLETE')]

    def cmd_MCA_SELF_TEST(self, value, args):
        if not self.state.get('mca'):
            lines = ['MCA ADAPTER NOT FOUND, FAILED']
        else:
            lines = ['MCA SENSOR CH%d %s' % (n, 'FAILED' if self.failing('MCA') else 'OK') for n in (2, 3)]
            if self.failing('MCA'):
                self.state['mca_errors'].append({'code': '0x0120', 'time': self.now()})
        return lines + [self.css('FDA', 'MCA_SELF_TEST=COMPLETE')]

    def cmd_TEST(self, value, args):
        name = (value or '').upper()
        if not self.state['factory_mode'] or not name:
            return ['INVALID COMMAND']
        if self.failing(name):
            self.log_error('0x0040')
            return ['TEST %s FAILED' % name]
        if name == 'GPS':
            return [self.css('FE6', 'TEST=GPS', 'FIX=1', 'SATELLITES=7')]
        fields = ['CURRENT_UA=85'] if name in ('PANEL', 'RETURNS', 'POWER') else ['RESULT=PASS']
        return [self.css('FE6', 'TEST=' + name, *fields)]

    # error logs
    def cmd_VIEW_ERRORS(self, value, args):
        lines = [self.css('FD8', 'ERR=%s' % e['code'], 'TIME=%d' % e['time']) for e in self.state['errors']]
        return lines + ['ERROR_REPORT_COMPLETE']

    def cmd_CLEAR_ERRORS(self, value, args):
        count = len(self.state['errors'])
        self.state['errors'] = []
        return [self.css('FE6', 'CLEAR_ERRORS=DONE', 'CLEARED=%d' % count)]

    def cmd_MCA_CLEAR_ERRORS(self, value, args):
        count = len(self.state['mca_errors'])
        self.state['mca_errors'] = []
        return [self.css('FD9', 'MCA_ERRORS=CLEARED', 'CLEARED=%d' % count)]

    def cmd_ERASE_EEPROM(self, value, args):
        self.state['errors'] = []
        return [self.css('FED', 'EEPROM_ERASE_COMPLETE')]

    # logged data
    def cmd_UPLOAD(self, value, args):
        first, last = parse_date(args.get('FROM', '')), parse_date(args.get('TO', ''))
        if first is None or last is None:
            return ['INVALID COMMAND']
        today = datetime.datetime.fromtimestamp(self.now(), datetime.timezone.utc).date()
        logged_from = today - datetime.timedelta(days=int(self.state['log_days']) - 1)
        lines, day, count = [], max(first, logged_from), 0
        while day <= min(last, today):
            lines.append(self.css('400', 'RECORD_DATE=' + day.strftime('%Y%m%d')))
            data = record_bytes(day, self.bench())
            lines += [data[i:i + 32] for i in range(0, len(data), 32)] + ['}']
            day += datetime.timedelta(days=1)
            count += 1
        return lines + [self.css('FE6', 'UPLOAD=COMPLETE', 'RECORDS=%d' % count), '']


def parse_date(text):
    """The dates the program sends: the leading date part, day first or year first."""
    digits = ''.join(c for c in text if c.isdigit())
    for fmt, part in (('%Y%m%d', digits[:8]), ('%d%m%Y', digits[:8])):
        try:
            value = datetime.datetime.strptime(part, fmt).date()
            if value.year > 1990:
                return value
        except ValueError:
            pass
    return None


def record_bytes(day, bench):
    """One day of hourly readings as hex: the day's unix start, then 24 pressures (0.1 mbar, LE)."""
    start = calendar.timegm(day.timetuple())
    data = start.to_bytes(4, 'little')
    for hour in range(24):
        data += int(round((bench + (day.toordinal() * 7 + hour * 13) % 50) * 10)).to_bytes(2, 'little')
    return data.hex().upper()


def main():
    device = Device()
    for raw in sys.stdin.buffer:
        line = raw.decode('cp1252', 'replace').strip()
        if not line:
            continue
        for reply in device.handle(line):
            sys.stdout.write(reply + '\r\n')
            sys.stdout.flush()
            if reply.startswith(('MODEM', 'FLASH', 'EEPROM', 'GPS', 'MEMS', 'SENSOR', 'MCA')):
                time.sleep(0.1)


if __name__ == '__main__':
    main()
