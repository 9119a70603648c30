#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which can't be had here.

A small server speaking TDS 7.4 (the protocol of System.Data.SqlClient) on one address and port,
written with Python's standard library alone. Storage and queries are handed to SQLite: each
database is an in-memory SQLite database, and the T-SQL that SolveBex, its schema script and the
host's data script send is rewritten into SQLite's dialect. One SQL login, given on the command line.

    python3 serwer_sql.py --host 127.0.0.1 --port 14330 --login sa --password Haslo_123 --script dane_gt.sql

With --port 0 the system picks a free port; the first line printed is "port N" either way.
"""
import argparse
import datetime
import itertools
import re
import socketserver
import sqlite3
import struct
import sys
import threading

TOKEN = re.compile(r"(\s+|--[^\n]*|/\*.*?\*/)|([Nn]?'(?:[^']|'')*')|(\[[^\]]*\]|\"[^\"]*\"|@@?\w+|[A-Za-z_#][\w$#]*)"
                   r"|(\d+(?:\.\d*)?)|(::|<>|!=|>=|<=|\S)", re.S)
KINDS = (None, 'str', 'id', 'num', 'op')
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS
EPOCH = datetime.datetime(1900, 1, 1)
POCZATKI = ('SELECT', 'INSERT', 'UPDATE', 'DELETE', 'CREATE', 'DROP', 'EXEC', 'EXECUTE', 'USE')
CURCMD = {'SELECT': 0xC1, 'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}


class Bit(int):
    """A value of a bit column or of CONVERT(BIT, ...)."""


def na_date(wartosc):
    if isinstance(wartosc, bytes):
        wartosc = wartosc.decode()
    return datetime.datetime.fromisoformat(str(wartosc).strip())


sqlite3.register_converter('BIT', lambda b: Bit(int(b)))
for _typ in ('DATETIME', 'SMALLDATETIME', 'DATE', 'DATETIME2'):
    sqlite3.register_converter(_typ, na_date)
sqlite3.register_adapter(datetime.datetime, lambda d: d.isoformat(' ', 'milliseconds'))


class BladSQL(Exception):
    def __init__(self, numer, tekst, klasa=16):
        super().__init__(tekst)
        self.numer, self.tekst, self.klasa = numer, tekst, klasa


def tokeny(sql):
    out = []
    for m in TOKEN.finditer(sql):
        if m.lastindex > 1:
            out.append((KINDS[m.lastindex - 1], m.group(m.lastindex)))
    return out


def up(tok):
    return tok[1].upper() if tok[0] == 'id' else tok[1]


def goly(nazwa):
    return nazwa[1:-1] if nazwa[:1] in '["' else nazwa


def na_zewnatrz(t):
    """Yields each token of t with whether it stands outside parentheses (a closing ')' does)."""
    glebokosc = 0
    for tok in t:
        if tok[0] == 'op' and tok[1] in '()':
            glebokosc += 1 if tok[1] == '(' else -1
        yield tok, glebokosc == 0


def para(t, i):
    """Index of the ')' that closes the '(' at t[i]."""
    for j, (_, zewnatrz) in enumerate(na_zewnatrz(t[i:]), i):
        if zewnatrz:
            return j
    raise BladSQL(102, "Incorrect syntax near '('.")


def podziel(t, znak):
    """Splits t on the tokens `znak` that stand outside parentheses."""
    czesci, biezaca = [], []
    for tok, zewnatrz in na_zewnatrz(t):
        if zewnatrz and up(tok) == znak:
            czesci.append(biezaca)
            biezaca = []
        else:
            biezaca.append(tok)
    return czesci + [biezaca]


def instrukcje(t):
    """Splits t into statements where T-SQL does: at ';', and before a keyword that begins a
    statement outside parentheses, unless it continues the one before (INSERT ... SELECT,
    UNION [ALL] SELECT)."""
    czesci, biezaca = [], []
    for tok, zewnatrz in na_zewnatrz(t):
        u = up(tok)
        dalej = u == 'SELECT' and biezaca and (up(biezaca[-1]) in ('UNION', 'ALL') or up(biezaca[0]) == 'INSERT'
                                               and not any(up(x) in ('SELECT', 'VALUES') for x in biezaca))
        if zewnatrz and (u == ';' or u in POCZATKI and biezaca and not dalej):
            czesci.append(biezaca)
            biezaca = [] if u == ';' else [tok]
        else:
            biezaca.append(tok)
    return [c for c in czesci + [biezaca] if c]


def typ_sqlite(t):
    nazwa = goly(t[0][1]).lower() if t else ''
    return 'INTEGER' if nazwa in ('bit', 'int', 'bigint', 'smallint', 'tinyint') else 'TEXT'


def konwersja(funkcja, wnetrze):
    """(type, expression) of CONVERT(type, expression) or CAST(expression AS type)."""
    if funkcja == 'CONVERT':
        czesci = podziel(wnetrze, ',')
        return czesci[0], czesci[1]
    czesci = podziel(wnetrze, 'AS')
    return czesci[-1], list(itertools.chain(*czesci[:-1]))


def lista_select(t):
    """(start, end, items) of the select list of a statement that starts with SELECT."""
    i = 1
    if i < len(t) and up(t[i]) == 'DISTINCT':
        i += 1
    if i < len(t) and up(t[i]) == 'TOP':
        i += 2 if t[i + 1][1] != '(' else para(t, i + 1) - i + 1
    koniec = next((n for n, (tok, zewnatrz) in enumerate(na_zewnatrz(t[i:]), i)
                   if zewnatrz and up(tok) in ('FROM', 'WHERE', 'ORDER', 'GROUP', 'UNION', 'INTO')), len(t))
    return i, koniec, podziel(t[i:koniec], ',')


class Baza:
    def __init__(self, serwer, nazwa):
        self.nazwa, self.procedury = nazwa, {}
        self.uri = 'file:%s_%s?mode=memory&cache=shared' % (serwer.prefiks, nazwa.lower())
        self.conn = sqlite3.connect(self.uri, uri=True, detect_types=sqlite3.PARSE_DECLTYPES,
                                    isolation_level=None, check_same_thread=False)
        self.conn.create_function('databasepropertyex', 2, serwer.databasepropertyex)
        self.conn.execute('CREATE TABLE extended_properties (name nvarchar(128), value nvarchar(4000))')
        self.dolaczone = set()

    def kolumny_tekstowe(self):
        nazwy = set()
        for (tabela,) in self.conn.execute("SELECT name FROM sqlite_master WHERE type='table'").fetchall():
            for kolumna in self.conn.execute('PRAGMA table_info("%s")' % tabela.replace('"', '""')).fetchall():
                if re.search('CHAR|TEXT|SYSNAME', kolumna[2].upper()):
                    nazwy.add(kolumna[1].lower())
        return nazwy


class Serwer:
    def __init__(self, login, haslo):
        self.login, self.haslo = login, haslo
        self.prefiks = 'sqlstub%d' % id(self)
        self.bazy, self.blokada = {}, threading.RLock()
        self.bazy['master'] = Baza(self, 'master')
        self.bazy['master'].conn.execute('CREATE TABLE sysdatabases (name nvarchar(128), dbid int)')
        self.bazy['master'].conn.execute("INSERT INTO sysdatabases VALUES ('master', 1)")

    def databasepropertyex(self, nazwa, wlasciwosc):
        if str(wlasciwosc).lower() == 'status' and str(nazwa).lower() in self.bazy:
            return 'ONLINE'
        return None

    def baza(self, nazwa):
        baza = self.bazy.get((nazwa or 'master').lower())
        if baza is None:
            raise BladSQL(911, "Database '%s' does not exist. Make sure that the name is entered correctly." % nazwa)
        return baza

    def utworz_baze(self, nazwa):
        if nazwa.lower() in self.bazy:
            raise BladSQL(1801, "Database '%s' already exists. Choose a different database name." % nazwa)
        self.bazy[nazwa.lower()] = Baza(self, nazwa)
        self.bazy['master'].conn.execute('INSERT INTO sysdatabases VALUES (?, ?)', (nazwa, len(self.bazy)))

    def skrypt(self, sesja, tekst):
        for partia in re.split(r'(?im)^\s*GO\s*$', tekst):
            if partia.strip():
                sesja.partia(partia)


class Sesja:
    """One connection and its current database."""

    def __init__(self, serwer, baza):
        self.serwer, self.baza = serwer, serwer.baza(baza)

    # ---- T-SQL into SQLite ----------------------------------------------------------------
    def przetlumacz(self, t, zmienne):
        out, limit, i = [], None, 0
        tekstowe = None
        while i < len(t):
            k, s = t[i]
            u = up(t[i])
            nastepny = t[i + 1][1] if i + 1 < len(t) else ''
            if k == 'str':
                out.append(('str', s[1:] if s[0] in 'Nn' else s))
            elif k == 'id' and s[0] == '@' and s[1] != '@':
                out.append(('id', s.lower()))
            elif s == '::' and nastepny.lower() == 'fn_listextendedproperty':
                out.append(('id', 'extended_properties'))
                i = para(t, i + 2)
            elif u in ('DBO', '[DBO]') and nastepny == '.':
                if len(out) >= 2 and out[-1][1] == '.' and out[-2][0] == 'id':
                    del out[-1]
                    out[-1:] = self.schemat(goly(out[-1][1]))
                i += 1
            elif s == '.' and nastepny == '.' and out and out[-1][0] == 'id':
                out[-1:] = self.schemat(goly(out[-1][1]))
            elif u in ('CONVERT', 'CAST') and nastepny == '(':
                j = para(t, i + 1)
                typ, wyrazenie = konwersja(u, t[i + 2:j])
                out += [('id', 'CAST'), ('op', '(')] + self.przetlumacz(wyrazenie, zmienne)
                out += [('id', 'AS'), ('id', typ_sqlite(typ)), ('op', ')')]
                i = j
            elif u == 'TOP' and out and up(out[-1]) in ('SELECT', 'DISTINCT'):
                if nastepny == '(':
                    j = para(t, i + 1)
                    limit = self.przetlumacz(t[i + 2:j], zmienne)
                    i = j
                else:
                    limit = [t[i + 1]]
                    i += 1
            elif u == 'IDENTITY' and nastepny == '(':
                i = para(t, i + 1)
                while i + 1 < len(t) and up(t[i + 1]) in ('NOT', 'NULL', 'PRIMARY', 'KEY', 'CLUSTERED'):
                    i += 1
                out[-1:] = [('id', 'INTEGER PRIMARY KEY AUTOINCREMENT')]
            elif s == '(' and k == 'op':
                j = para(t, i)
                out += [t[i]] + self.przetlumacz(t[i + 1:j], zmienne) + [t[j]]
                i = j
            elif s == '+' and k == 'op':
                if tekstowe is None:
                    tekstowe = self.baza.kolumny_tekstowe()
                sasiedzi = [out[-1] if out else ('op', ''), t[i + 1] if i + 1 < len(t) else ('op', '')]
                napis = any(x[0] == 'str' or (x[0] == 'id' and (goly(x[1].split('.')[-1]).lower() in tekstowe
                            or isinstance(zmienne.get(x[1].lower()[1:]), str))) for x in sasiedzi)
                out.append(('op', '||' if napis else '+'))
            else:
                out.append(t[i])
            i += 1
        if limit:
            out += [('id', 'LIMIT')] + limit
        return out

    def schemat(self, nazwa):
        """The tokens that name database `nazwa` before a table name in the current database."""
        if nazwa.lower() == self.baza.nazwa.lower():
            return []
        baza = self.serwer.baza(nazwa)
        if baza.nazwa not in self.baza.dolaczone:
            self.baza.conn.execute('ATTACH DATABASE ? AS "%s"' % baza.nazwa, (baza.uri,))
            self.baza.dolaczone.add(baza.nazwa)
        return [('id', '"%s"' % baza.nazwa), ('op', '.')]

    # ---- statements -----------------------------------------------------------------------
    def partia(self, sql, zmienne=None):
        """Runs a batch; returns [(columns, rows, rowcount, statement kind)]."""
        zmienne = {} if zmienne is None else zmienne
        t = tokeny(sql)
        if len(t) > 1 and up(t[0]) == 'CREATE' and up(t[1]) in ('PROC', 'PROCEDURE'):
            return [self.utworz_procedure(t)]
        wyniki = []
        for instrukcja in instrukcje(t):
            wyniki += self.instrukcja(instrukcja, zmienne)
        return wyniki

    def instrukcja(self, t, zmienne):
        u0, u1 = up(t[0]), up(t[1]) if len(t) > 1 else ''
        if u0 == 'CREATE' and u1 == 'DATABASE':
            self.serwer.utworz_baze(goly(t[2][1]))
            return [(None, None, None, '')]
        if u0 == 'USE':
            self.baza = self.serwer.baza(goly(t[1][1]))
            return [(None, None, None, '')]
        if u0 in ('EXEC', 'EXECUTE'):
            return self.exec_tekst(t[1:], zmienne)
        przypisania, podpowiedzi = [], {}
        if u0 == 'SELECT':
            poczatek, koniec, pozycje = lista_select(t)
            if any(len(p) > 2 and p[0][1].startswith('@') and p[1][1] == '=' for p in pozycje):
                przypisania = [p[0][1][1:].lower() for p in pozycje]
                pozycje = [p[2:] for p in pozycje]
                t = t[:poczatek] + list(itertools.chain(*[p + [('op', ',')] for p in pozycje]))[:-1] + t[koniec:]
            for n, p in enumerate(pozycje):
                if len(p) > 2 and up(p[0]) in ('CONVERT', 'CAST') and p[1][1] == '(':
                    podpowiedzi[n] = goly(konwersja(up(p[0]), p[2:para(p, 1)])[0][0][1]).lower()
        sql = ' '.join(x[1] for x in self.przetlumacz(t, zmienne))
        try:
            kursor = self.baza.conn.execute(sql, zmienne)
            wiersze = kursor.fetchall() if kursor.description else None
        except sqlite3.Error as e:
            raise blad_sqlite(e)
        if przypisania:
            for wiersz in wiersze[-1:]:
                zmienne.update(zip(przypisania, wiersz))
            return [(None, None, None, 'SELECT')]
        if wiersze is None:
            return [(None, None, kursor.rowcount if kursor.rowcount >= 0 else None, u0)]
        kolumny = [(opis[0], podpowiedzi.get(n)) for n, opis in enumerate(kursor.description)]
        return [(kolumny, wiersze, len(wiersze), 'SELECT')]

    def utworz_procedure(self, t):
        nazwa = goly(t[2][1])
        i = 3
        if t[i][1] == '.':
            nazwa, i = goly(t[4][1]), 5
        naglowek = podziel(t[i:], 'AS')[0]
        cialo = t[i + len(naglowek) + 1:]
        if naglowek and naglowek[0][1] == '(' and naglowek[-1][1] == ')':
            naglowek = naglowek[1:-1]
        parametry = []
        for p in podziel(naglowek, ','):
            if not p:
                continue
            wyjscie = up(p[-1]) in ('OUTPUT', 'OUT')
            p = p[:-1] if wyjscie else p
            domyslna = podziel(p, '=')
            wartosc = literal(domyslna[1]) if len(domyslna) > 1 else BRAK
            parametry.append((p[0][1][1:].lower(), p[0][1], wartosc))
        if cialo and up(cialo[0]) == 'BEGIN' and up(cialo[-1]) == 'END':
            cialo = cialo[1:-1]
        if nazwa.lower() in self.baza.procedury:
            raise BladSQL(2714, "There is already an object named '%s' in the database." % nazwa)
        self.baza.procedury[nazwa.lower()] = (nazwa, parametry, cialo)
        return (None, None, None, '')

    def wywolaj(self, nazwa, argumenty):
        """Runs a procedure; argumenty: [(name or '', value, output, default)]. Returns
        (results, return status, [(name, value) of output parameters])."""
        nazwa = goly(nazwa.split('.')[-1])
        if nazwa.lower() == 'sp_executesql':
            sql = argumenty[0][1]
            zmienne = {a[0][1:].lower(): a[1] for a in argumenty[2:]}
            wyniki = self.partia(sql, zmienne)
            return wyniki, 0, [(a[0], zmienne[a[0][1:].lower()]) for a in argumenty[2:] if a[2]]
        if nazwa.lower() == 'sp_addextendedproperty':
            wartosci = {a[0][1:].lower() if a[0] else n: a[1] for n, a in enumerate(argumenty)}
            self.baza.conn.execute('INSERT INTO extended_properties VALUES (?, ?)',
                                   (wartosci.get('name', wartosci.get(0)), wartosci.get('value', wartosci.get(1))))
            return [], 0, []
        if nazwa.lower() not in self.baza.procedury:
            raise BladSQL(2812, "Could not find stored procedure '%s'." % nazwa)
        nazwa, parametry, cialo = self.baza.procedury[nazwa.lower()]
        podane = {}
        for n, (nazwa_arg, wartosc, wyjscie, domyslna) in enumerate(argumenty):
            klucz = nazwa_arg[1:].lower() if nazwa_arg else (parametry[n][0] if n < len(parametry) else '')
            if klucz not in [p[0] for p in parametry]:
                raise BladSQL(8145, '%s is not a parameter for procedure %s.' % (nazwa_arg, nazwa))
            if not domyslna:
                podane[klucz] = wartosc
        zmienne = {}
        for klucz, pelna, domyslna in parametry:
            if klucz in podane:
                zmienne[klucz] = podane[klucz]
            elif domyslna is not BRAK:
                zmienne[klucz] = domyslna
            else:
                raise BladSQL(201, "Procedure or function '%s' expects parameter '%s', which was not supplied."
                              % (nazwa, pelna), 16)
        wyniki = []
        for instrukcja in instrukcje(cialo):
            wyniki += self.instrukcja(instrukcja, zmienne)
        wyjscia = [(a[0] or '@' + parametry[n][0], zmienne[(a[0][1:] or parametry[n][0]).lower()])
                   for n, a in enumerate(argumenty) if a[2]]
        return wyniki, 0, wyjscia

    def exec_tekst(self, t, zmienne):
        dlugosc = len(list(itertools.takewhile(lambda x: x[1] == '.' or x[0] == 'id' and x[1][0] != '@', t)))
        nazwa, reszta = ''.join(x[1] for x in t[:dlugosc]), t[dlugosc:]
        argumenty = []
        for a in podziel(reszta, ',') if reszta else []:
            czesci = podziel(a, '=')
            nazwa_arg = czesci[0][0][1] if len(czesci) > 1 else ''
            argumenty.append((nazwa_arg, self.wartosc(czesci[-1], zmienne), False, False))
        return self.wywolaj(nazwa, argumenty)[0]

    def wartosc(self, t, zmienne):
        if len(t) == 1 and t[0][1].startswith('@'):
            return zmienne.get(t[0][1][1:].lower())
        return literal(t)


BRAK = object()


def literal(t):
    tekst = ''.join(x[1] for x in t)
    if tekst.upper() == 'NULL':
        return None
    if t[-1][0] == 'str':
        return t[-1][1].lstrip('Nn')[1:-1].replace("''", "'")
    return float(tekst) if '.' in tekst else int(tekst)


def blad_sqlite(e):
    tekst = str(e)
    for wzor, numer, szablon in ((r'no such table: (?:\w+\.)?(.*)', 208, "Invalid object name '%s'."),
                                 (r'no such column: (.*)', 207, "Invalid column name '%s'."),
                                 (r'table (.*) already exists', 2714, "There is already an object named '%s' in the database."),
                                 (r'near "(.*)": syntax error', 102, "Incorrect syntax near '%s'."),
                                 (r'You did not supply a value for binding parameter :(\w+)', 137,
                                  'Must declare the scalar variable "@%s".')):
        m = re.match(wzor, tekst)
        if m:
            return BladSQL(numer, szablon % goly(m.group(1).strip('"')))
    return BladSQL(50000, tekst)


# ---- TDS -------------------------------------------------------------------------------------
def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def token_bledu(numer, tekst, klasa):
    tresc = struct.pack('<iBB', numer, 1, klasa) + us_varchar(tekst) + b_varchar('SOLVEBEX') + b_varchar('')
    tresc += struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(tresc)) + tresc


def token_done(status=0, cmd=0, ile=None, token=0xFD):
    if ile is not None:
        status |= 0x10
    return struct.pack('<BHHQ', token, status, cmd, ile or 0)


def envchange(typ, nowa, stara):
    tresc = bytes([typ]) + nowa + stara
    return bytes([0xE3]) + struct.pack('<H', len(tresc)) + tresc


def rodzaj(wartosci, podpowiedz=None):
    """The TDS type of a column from its values (or a CONVERT's type)."""
    if podpowiedz == 'bit':
        return 'bit'
    if podpowiedz in ('int', 'bigint', 'smallint', 'tinyint'):
        return 'bigint' if podpowiedz == 'bigint' else 'int'
    if podpowiedz in ('datetime', 'date', 'smalldatetime', 'datetime2'):
        return 'datetime'
    niepuste = [w for w in wartosci if w is not None]
    if podpowiedz is None and niepuste:
        w = niepuste[0]
        if isinstance(w, (Bit, bool)):
            return 'bit'
        if isinstance(w, int):
            return 'bigint' if any(abs(x) > 2 ** 31 - 1 for x in niepuste) else 'int'
        if isinstance(w, datetime.datetime):
            return 'datetime'
    return 'nvarchar'


def typeinfo(r):
    return {'bit': b'\x68\x01', 'int': b'\x26\x04', 'bigint': b'\x26\x08', 'datetime': b'\x6F\x08',
            'nvarchar': b'\xE7\xFF\xFF' + COLLATION}[r]


def wartosc_tds(r, w):
    if r == 'nvarchar':
        if w is None:
            return b'\xFF' * 8
        dane = (w if isinstance(w, str) else str(w)).encode('utf-16-le')
        return struct.pack('<QI', len(dane), len(dane)) + dane + b'\x00' * 4 if dane else b'\0' * 12
    if w is None:
        return b'\x00'
    if r == 'bit':
        return b'\x01' + bytes([1 if int(w) else 0])
    if r == 'int':
        return b'\x04' + struct.pack('<i', int(w))
    if r == 'bigint':
        return b'\x08' + struct.pack('<q', int(w))
    if not isinstance(w, datetime.datetime):
        w = na_date(w)
    roznica = w - EPOCH
    return b'\x08' + struct.pack('<iI', roznica.days, round((roznica.seconds + roznica.microseconds / 1e6) * 300))


def zbior_wynikow(kolumny, wiersze):
    rodzaje = [rodzaj([w[n] for w in wiersze], k[1]) for n, k in enumerate(kolumny)]
    out = b'\x81' + struct.pack('<H', len(kolumny))
    for (nazwa, _), r in zip(kolumny, rodzaje):
        out += struct.pack('<IH', 0, 0x0001) + typeinfo(r) + b_varchar(nazwa or '')
    for w in wiersze:
        out += b'\xD1' + b''.join(wartosc_tds(r, x) for r, x in zip(rodzaje, w))
    return out


class Czytnik:
    def __init__(self, dane):
        self.dane, self.i = dane, 0

    def bajty(self, n):
        self.i += n
        return self.dane[self.i - n:self.i]

    def u(self, fmt):
        return struct.unpack('<' + fmt, self.bajty(struct.calcsize('<' + fmt)))[0]

    def parametr(self):
        """A parameter of an RPC: (name, value, output, default)."""
        nazwa = self.bajty(self.u('B') * 2).decode('utf-16-le')
        status, typ = self.u('B'), self.u('B')
        if typ in (0xE7, 0xA7):
            maks = self.u('H')
            self.bajty(5)
            if maks == 0xFFFF:
                dlugosc, dane = self.u('Q'), b''
                if dlugosc != 0xFFFFFFFFFFFFFFFF:
                    while True:
                        kawalek = self.u('I')
                        if not kawalek:
                            break
                        dane += self.bajty(kawalek)
                else:
                    dane = None
            else:
                dlugosc = self.u('H')
                dane = None if dlugosc == 0xFFFF else self.bajty(dlugosc)
            wartosc = None if dane is None else dane.decode('utf-16-le' if typ == 0xE7 else 'cp1252')
        elif typ in (0x26, 0x68, 0x6F):
            self.u('B')
            dlugosc = self.u('B')
            dane = self.bajty(dlugosc)
            if not dlugosc:
                wartosc = None
            elif typ == 0x6F:
                dni, trzysetne = struct.unpack('<iI', dane)
                wartosc = EPOCH + datetime.timedelta(days=dni, milliseconds=round(trzysetne * 10 / 3))
            else:
                wartosc = int.from_bytes(dane, 'little', signed=typ == 0x26)
                wartosc = bool(wartosc) if typ == 0x68 else wartosc
        else:
            raise BladSQL(8016, 'The incoming RPC has a parameter of type 0x%02X, which the stand-in does not take.' % typ)
        return nazwa, wartosc, bool(status & 1), bool(status & 2)


class Polaczenie(socketserver.BaseRequestHandler):
    def wiadomosc(self):
        typ, dane, status0 = None, b'', None
        while True:
            naglowek = self.czytaj(8)
            if not naglowek:
                return None, None, 0
            typ, status, dlugosc = struct.unpack('>BBH', naglowek[:4])
            status0 = status if status0 is None else status0
            dane += self.czytaj(dlugosc - 8)
            if status & 1:
                return typ, dane, status0

    def czytaj(self, n):
        dane = b''
        while len(dane) < n:
            kawalek = self.request.recv(n - len(dane))
            if not kawalek:
                return b''
            dane += kawalek
        return dane

    def wyslij(self, dane, typ=0x04):
        kawalki = [dane[i:i + 4088] for i in range(0, len(dane), 4088)] or [b'']
        for n, kawalek in enumerate(kawalki):
            status = 1 if n == len(kawalki) - 1 else 0
            self.request.sendall(struct.pack('>BBHHBB', typ, status, len(kawalek) + 8, 0, n + 1, 0) + kawalek)

    def handle(self):
        serwer = self.server.serwer
        sesja = None
        while True:
            typ, dane, status = self.wiadomosc()
            if typ is None:
                return
            if typ == 0x12:
                self.wyslij(prelogin())
            elif typ == 0x10:
                sesja, odpowiedz = zaloguj(serwer, dane)
                self.wyslij(odpowiedz)
                if sesja is None:
                    return
            elif typ == 0x06:
                self.wyslij(token_done(0x20))
            elif sesja is not None and typ in (0x01, 0x03):
                if status & 0x08:
                    sesja.baza = sesja.baza_logowania
                with serwer.blokada:
                    odpowiedz = obsluz(sesja, typ, dane)
                self.wyslij(odpowiedz)
            else:
                return


def prelogin():
    opcje = [(0, b'\x0F\x00\x07\xD0\x00\x00'), (1, b'\x02'), (2, b'\x00'), (3, b'\x00\x00\x00\x00'), (4, b'\x00')]
    naglowek, dane, poczatek = b'', b'', len(opcje) * 5 + 1
    for numer, wartosc in opcje:
        naglowek += struct.pack('>BHH', numer, poczatek + len(dane), len(wartosc))
        dane += wartosc
    return naglowek + b'\xFF' + dane


def zaloguj(serwer, dane):
    def pole(nr):
        poczatek, dlugosc = struct.unpack('<HH', dane[36 + nr * 4:40 + nr * 4])
        return dane[poczatek:poczatek + dlugosc * 2]
    haslo = bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in pole(2)).decode('utf-16-le')
    login, baza = pole(1).decode('utf-16-le'), pole(8).decode('utf-16-le')
    if login != serwer.login or haslo != serwer.haslo:
        return None, token_bledu(18456, "Login failed for user '%s'." % login, 14) + token_done(2)
    try:
        sesja = Sesja(serwer, baza or 'master')
    except BladSQL:
        tekst = 'Cannot open database "%s" requested by the login. The login failed.' % baza
        return None, token_bledu(4060, tekst, 11) + token_done(2)
    sesja.baza_logowania = sesja.baza
    nazwa = sesja.baza.nazwa
    odpowiedz = envchange(1, b_varchar(nazwa), b_varchar(''))
    odpowiedz += envchange(7, bytes([5]) + COLLATION, b'\x00')
    odpowiedz += envchange(4, b_varchar('4096'), b_varchar('4096'))
    ack = b'\x01\x74\x00\x00\x04' + b_varchar('Microsoft SQL Server') + b'\x0F\x00\x07\xD0'
    odpowiedz += b'\xAD' + struct.pack('<H', len(ack)) + ack
    return sesja, odpowiedz + token_done()


def obsluz(sesja, typ, dane):
    czytnik = Czytnik(dane)
    czytnik.bajty(czytnik.u('I') - 4)
    baza_przed = sesja.baza
    out = b''
    try:
        if typ == 0x01:
            wyniki = sesja.partia(dane[czytnik.i:].decode('utf-16-le'))
            out += wyniki_tds(wyniki, 0xFD, koncowy=True)
        else:
            dlugosc = czytnik.u('H')
            nazwa = 'sp_executesql' if dlugosc == 0xFFFF and czytnik.u('H') == 10 else \
                czytnik.bajty(dlugosc * 2).decode('utf-16-le')
            czytnik.u('H')
            argumenty = []
            while czytnik.i < len(dane):
                argumenty.append(czytnik.parametr())
            wyniki, zwrot, wyjscia = sesja.wywolaj(nazwa, argumenty)
            out += wyniki_tds(wyniki, 0xFF) + b'\x79' + struct.pack('<i', zwrot)
            for n, (nazwa_par, wartosc) in enumerate(wyjscia):
                r = rodzaj([wartosc])
                out += b'\xAC' + struct.pack('<H', n) + b_varchar(nazwa_par) + b'\x01' + struct.pack('<IH', 0, 1)
                out += typeinfo(r) + wartosc_tds(r, wartosc)
            out += token_done(0, 0, None, 0xFE)
    except BladSQL as e:
        out += token_bledu(e.numer, e.tekst, e.klasa) + token_done(2, 0, None, 0xFD if typ == 0x01 else 0xFE)
    if sesja.baza is not baza_przed:
        out = envchange(1, b_varchar(sesja.baza.nazwa), b_varchar(baza_przed.nazwa)) + out
    return out


def wyniki_tds(wyniki, token, koncowy=False):
    out = b''
    for n, (kolumny, wiersze, ile, rodzaj_instrukcji) in enumerate(wyniki):
        if kolumny is not None:
            out += zbior_wynikow(kolumny, wiersze)
        ostatni = koncowy and n == len(wyniki) - 1
        out += token_done(0 if ostatni else 1, CURCMD.get(rodzaj_instrukcji, 0), ile, token)
    if koncowy and not wyniki:
        out += token_done()
    return out


class SerwerTCP(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    parser = argparse.ArgumentParser(description='SQL Server stand-in (TDS over SQLite)')
    parser.add_argument('--host', required=True)
    parser.add_argument('--port', type=int, required=True)
    parser.add_argument('--login', required=True)
    parser.add_argument('--password', required=True)
    parser.add_argument('--script', action='append', default=[], help='T-SQL script run at start, batches split on GO')
    args = parser.parse_args()
    serwer = Serwer(args.login, args.password)
    sesja = Sesja(serwer, 'master')
    for sciezka in args.script:
        with open(sciezka, encoding='utf-8') as plik:
            serwer.skrypt(sesja, plik.read())
    tcp = SerwerTCP((args.host, args.port), Polaczenie)
    tcp.serwer = serwer
    print('port %d' % tcp.server_address[1], flush=True)
    tcp.serve_forever()


if __name__ == '__main__':
    sys.exit(main())
